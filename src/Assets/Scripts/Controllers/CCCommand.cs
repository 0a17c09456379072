/*
 * Defines undoable editing commands that change the design model. CreateCommand adds an object
 * through the DesignCanvas on a GameObject and removes it by ID on undo. UpdateCommand writes a
 * frame, bar or glass-leaf parameter's current values, and its Undo restores the previous ones.
 * DeleteCommand gathers related IDs from the draw tree and passes them to a CCCenterView for
 * deletion and later restoring. All three share the ICCCmd shape of Execute, Undo, JSON saving and
 * ID getters, and Undo reverses Execute, so it should follow it on the same instance. Two Strange
 * command classes sit alongside and only hold a contextView.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Views;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.Scripts.Controllers {
    /// <summary>
    /// Strange command whose Execute and Init bodies are empty, so running it changes no state.
    /// </summary>
    public class CCCommand : strange.extensions.command.impl.Command {
        public CCCommand() {
            
        }
        /// <summary>
        /// Marked for injection under the context view key.
        /// </summary>
        [CCInject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }
        public override void Execute() {

        }
        private void Init() {

        }
    }
    /// <summary>
    /// Same shape as CCCommand: a contextView property and an empty Execute, so executing it
    /// changes no state.
    /// </summary>
    public class CCMainCommand : strange.extensions.command.impl.Command {
        public CCMainCommand() {

        }
        [CCInject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }
        public override void Execute() {

        }
        private void Init() {
        }
    }
}

/// <summary>
/// T fixes the stored parameter to one BaseParameter subtype; id links the add in Execute to the
/// removal in Undo.
/// </summary>
internal class CreateCommand<T> : ICCCmd where T : BaseParameter {

    /// <summary>
    /// Marked for serialization so SaveToString includes it; _object has no such mark and is left
    /// out of the JSON.
    /// </summary>
    [SerializeField]
    private int id;
    GameObject _object;
    [SerializeField]
    T _paramterObj;


    public CreateCommand(int _id,GameObject obj, T paramterObj) {
        id = _id;
        _object = obj;
        _paramterObj = paramterObj;
    }
    public void Execute() {
        // Needs a DesignCanvas component on _object, since GetComponent returns null without one.
        _object.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    public void Undo() {
        // Removes by id alone, matching the id Execute passed to OnAdd.
        _object.GetComponent<DesignCanvas>().OnUndo(id);
    }

    public virtual string SaveToString() {
        // JsonUtility writes only the fields marked for serialization here, id and _paramterObj.
        return JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID() {
        // Create commands report -1 for both command and target IDs, and no CCBase.
        return -1;
    }
    public virtual int GetTargetID() {
        return -1;
    }
    public virtual CCBase GetCCBase() {
        return null;
    }
}
/// <summary>
/// Applies one parameter object to a frame, bar or glass leaf, picking the branch by its type tag.
/// The parameter carries both PreData and CurrentData, so one instance can go forward and back. Any
/// other type does nothing.
/// </summary>
internal class UpdateCommand : ICCCmd {

    [SerializeField]
    private int id;
    [SerializeField]
    BaseParameter _paramterObj;

    public UpdateCommand(int _id, BaseParameter paramterObj) {
        id = _id;
        _paramterObj = paramterObj;
    }
    public void Execute() {
        // The cast below assumes the type tag matches the parameter's runtime class; a mismatch
        // throws InvalidCastException.
        if (_paramterObj.type == CommandType.Update_Frame) {
            UIFrameParameter p = (UIFrameParameter)_paramterObj;
            // When the held Frame has no AttachObject, the Frame registered under TargetID in
            // ReleationMap replaces it, so the change lands on the object currently mapped to that
            // ID.
            if (p.Frame.AttachObject == null) {
                p.Frame = VirtualCCHelper.ReleationMap[p.TargetID] as Frame;
            }
            // The Pre fields take the old values before the current ones are written, so the frame
            // holds both states.
            p.Frame.WallHeightMMPre = p.PreData.WallHeightMM;
            p.Frame.WallHeightMM = p.CurrentData.WallHeightMM;
            p.Frame.P1MMPre = p.PreData.P1MM;
            p.Frame.P2MMPre = p.PreData.P2MM;
            p.Frame.P1MM = p.CurrentData.P1MM;
            p.Frame.P2MM = p.CurrentData.P2MM;
            p.Frame.FrameBarJoinType = p.CurrentData.BarJonType;
            // ReCal runs after every field is set, so it works from the complete new state.
            p.Frame.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_Bar) {
            UIBarParameter p = (UIBarParameter)_paramterObj;
            if (p.Bar.AttachObject == null) {
                p.Bar = VirtualCCHelper.ReleationMap[p.TargetID] as Bar;
            }
            p.Bar._barAlign = p.CurrentData.Align;

            // Offset is in millimetres. It is scaled to metres, then rounded by formatting with
            // MAccuracy and parsing back; for example 25 becomes 0.025 before rounding.
            float d = p.CurrentData.Offset;
            d = float.Parse((d * 0.001f).ToString(VirtualCCHelper.MAccuracy));
            // Up and Right references flip the sign, so the same offset moves the bar the other
            // way along its axis, e.g. 0.025 becomes -0.025.
            if(p.CurrentData.RefBar == RefBarPos.Up || p.CurrentData.RefBar == RefBarPos.Right) {
                d = -d;
            }
            // A horizontal bar shifts along y and a vertical one along x; a bar that is neither
            // keeps its position and only gets the new alignment and ReCal.
            if(p.Bar.IsHorizontal()) {
                p.Bar.UpdateBar(p.Bar.P1M + new Vector2(0, d), p.Bar.P2M + new Vector2(0, d));
            }
            else if(p.Bar.IsVertical()) {
                p.Bar.UpdateBar(p.Bar.P1M + new Vector2(d, 0), p.Bar.P2M + new Vector2(d, 0));
            }
            else {

            }
            p.Bar.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_GlassLeaf) {
            UIGlassLeafParameter p = (UIGlassLeafParameter)_paramterObj;
            if (p.GlassLeaf.AttachObject == null) {
                p.GlassLeaf = VirtualCCHelper.ReleationMap[p.TargetID] as Leaf;
            }
            p.GlassLeaf.LeafOpenWay = p.CurrentData._leafOpenWay;
            p.GlassLeaf.Angle = p.CurrentData._angle;
            p.GlassLeaf.BarJoinType = p.CurrentData._frameJoinType;
            p.GlassLeaf.ReCal();
        }
    }
    public void Undo() {
        // Mirrors Execute with PreData and CurrentData swapped.
        if (_paramterObj.type == CommandType.Update_Frame) {
            UIFrameParameter p = (UIFrameParameter)_paramterObj;
            if (p.Frame.AttachObject == null) {
                p.Frame = VirtualCCHelper.ReleationMap[p.TargetID] as Frame;
            }
            // The values being undone become the Pre values, so the frame again holds both states.
            p.Frame.WallHeightMMPre = p.CurrentData.WallHeightMM;
            p.Frame.WallHeightMM = p.PreData.WallHeightMM;
            p.Frame.P1MMPre = p.CurrentData.P1MM;
            p.Frame.P2MMPre = p.CurrentData.P2MM;
            p.Frame.P1MM = p.PreData.P1MM;
            p.Frame.P2MM = p.PreData.P2MM;
            p.Frame.FrameBarJoinType = p.PreData.BarJonType;
            p.Frame.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_Bar) {
            UIBarParameter p = (UIBarParameter)_paramterObj;
            if (p.Bar.AttachObject == null) {
                p.Bar = VirtualCCHelper.ReleationMap[p.TargetID] as Bar;
            }
            // Alignment goes back to PreData. The shift is recomputed from CurrentData.Offset and
            // subtracted, which cancels exactly the move Execute added.
            p.Bar._barAlign = p.PreData.Align;
            float d = p.CurrentData.Offset;
            d = float.Parse((d * 0.001f).ToString(VirtualCCHelper.MAccuracy));
            if (p.CurrentData.RefBar == RefBarPos.Up || p.CurrentData.RefBar == RefBarPos.Right) {
                d = -d;
            }
            if (p.Bar.IsHorizontal()) {
                p.Bar.UpdateBar(p.Bar.P1M - new Vector2(0, d), p.Bar.P2M - new Vector2(0, d));
            }
            else if (p.Bar.IsVertical()) {
                p.Bar.UpdateBar(p.Bar.P1M - new Vector2(d, 0), p.Bar.P2M - new Vector2(d, 0));
            }
            else {

            }
            p.Bar.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_GlassLeaf) {
            UIGlassLeafParameter p = (UIGlassLeafParameter)_paramterObj;
            if (p.GlassLeaf.AttachObject == null) {
                p.GlassLeaf = VirtualCCHelper.ReleationMap[p.TargetID] as Leaf;
            }
            p.GlassLeaf.LeafOpenWay = p.PreData._leafOpenWay;
            p.GlassLeaf.Angle = p.PreData._angle;
            p.GlassLeaf.BarJoinType = p.PreData._frameJoinType;
            p.GlassLeaf.ReCal();
        }
    }


    public virtual string SaveToString() {
        return JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID() {
        return -1;
    }
    public virtual int GetTargetID() {
        return -1;
    }
    public virtual CCBase GetCCBase() {
        return null;
    }
}
/// <summary>
/// Deletes the node holding targetID together with its related IDs. It keeps those ID lists so Undo
/// can pass the same lists back for restoring.
/// </summary>
internal class DeleteCommand : ICCCmd {

    #region Variable
    [SerializeField]
    private int id;
    [SerializeField]
    private int targetID;
    
    /// <summary>
    /// Filled by Execute and not marked for serialization, so Undo works only on the instance that
    /// executed.
    /// </summary>
    List<int> delIDList;
    List<int> contionRelIDList;
    public GameObject gameObject;
    /// <summary>
    /// Returned by GetCmdID; create and update commands return -1 instead.
    /// </summary>
    public int cmdID = 800;
    #endregion

    #region Life
    public DeleteCommand(int _id, int _targetID, GameObject _gameObject) {
        id = _id;
        targetID = _targetID;
        gameObject = _gameObject;
    }
    #endregion
    
    public void Execute() {
        // FirstOrDefault yields null when no tree node holds targetID, and that null goes straight
        // to the helpers.
        BoTree<int> node = VirtualCCHelper.DrawTree.Nodes.FirstOrDefault(x => x.Data == targetID);
        delIDList = VirtualCCHelper.GetAllReleationID(node, true);
        contionRelIDList = VirtualCCHelper.GetContionReleationID(node, true);
        // Needs a CCCenterView component on gameObject.
        gameObject.GetComponent<CCCenterView>().OnDel(delIDList, contionRelIDList);
    }

    public void Undo() {
        // Passes the lists captured by the last Execute; before any Execute they are still null.
        gameObject.GetComponent<CCCenterView>().OnDelUndo(delIDList, contionRelIDList);
    }
    public virtual string SaveToString() {
        return JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID() {
        return cmdID;
    }
    public virtual int GetTargetID() {
        return -1;
    }
    public virtual CCBase GetCCBase() {
        return null;
    }
}
