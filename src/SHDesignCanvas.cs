/*
 * Turns design commands into Unity scene objects and keeps the shared lookup tables of
 * VirtualSunHouseHelper in step with them. OnAdd dispatches on the command type to an Add method.
 * That method asks the owning frame model to create the element, builds GameObjects from the
 * returned vertex, triangle, UV and normal arrays, and parents them under the frame's root
 * GameObject. A successful Add records the element under the caller's id in GALSARENReleationMap,
 * maps its root GameObject to the model in GALSARENObjectScript, and adds a BoTree node to
 * DrawTree; child elements also get linked from the nodes of related elements. OnUndo reverses
 * this for one id, and each frame's dimension labels are rebuilt by destroying the old label
 * objects and instantiating new ones from the frame's recomputed label lists.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Awake looks up a CCSHCenterView on the same GameObject. Every frame root created here becomes a
/// child of this component's transform, so moving or destroying the canvas object carries all drawn
/// frames with it.
/// </summary>
class SHDesignCanvas : MonoBehaviour
{
    #region 定义物体模型

    /// <summary>
    /// Prefab templates, loaded once in Awake. They are typed as UnityEngine.Object because that is
    /// what Resources.Load returns. Resources.Load yields null when a path has no asset, and a null
    /// template makes the later Instantiate call throw, so each builder depends on its template
    /// having loaded here.
    /// </summary>
    private Object _frameHDownInfoLabelPrefab;
    private Object _frameVRightInfoLabelPrefab;
    private Object _frameHUpInfoLabelPrefab;
    private Object _frameVLeftInfoLabelPrefab;
    private Object _barPrefab;
    private Object _joinBarPrefab;
    private Object _hUpInfoLabelPrefab;
    private Object _archUpInfoLabelPrefab;
    private Object _hDownInfoLabelPrefab;
    private Object _vRightInfoLabelPrefab;
    private Object _vLeftInfoLabelPrefab;
    private Object _brickWallPrefab;
    private Object _glassPrefab;
    private Object _glassHolePrefab;
    private Object _flyScreenPrefab;
    private Object _glassLeafPrefab;
    private Object _screenLeafPrefab;
    private Object _leafInLeafPrefab;
    private Object _doubleGlassLeafPrefab;
    private Object _doubleScreenLeafPrefab;
    private Object _SashGroupPrefab;
    private Object _GlassSashLeafPrefab;
    private Object _ScreenSashLeafPrefab;
    private Object _cornerPrefab;
    private Object _frameTopHeightInfoLabelPrefab;
    private Object _lockPrefab; 
    private Object _wallPrefab;
    private Object _anyBarPrefab;
    private Object _anyLinePressPrefab;
    private Object _anyLeafBarPrefab;
    private Object _posPointPrefab;
    private Object _anyGlassPrefab;
    private Object _anyFlyScreenPrefab;
    private Object _anyXGSPrefab;
    private Object _anyGRBPrefab;
    private Object _anyHQBPrefab;
    private Object _anyHQBBarPrefab;
    private Object _anyWallPrefab;
    private Object _anyLockPrefab;
    private Object _anyDoorLockPrefab;
    private Object _anyHingePrefab;
    private Object _anySashLockPrefab;
    private Object _anySashDoorLockPrefab;
    private Object _anyFrameHInfoLabelPrefab;
    private Object _anyFrameVInfoLabelPrefab;
    private Object _anyHInfoLabelPrefab;
    private Object _anyVInfoLabelPrefab;
    private Object _anyArcInfoLabelPrefab;

    /// <summary>
    /// Filled in Awake by GetComponent, which leaves it null when no CCSHCenterView is attached to
    /// this GameObject.
    /// </summary>
    private CCSHCenterView _ccCenterView;
    #endregion

    #region init

    /// <summary>
    /// Unity calls Awake once when it initialises the component, so OnAdd and the label builders
    /// must only run after that point, or every template is still null. Each load asks for
    /// typeof(GameObject), so an asset of another type at a path also gives null. The
    /// Prefab/AnyFrame templates are the ones the builders below instantiate; the InfoLabel
    /// subfolder supplies the dimension label templates used by CreateAnyInfo.
    /// </summary>
    internal void Awake()
    {
        _posPointPrefab = Resources.Load("Prefab/AnyFrame/PosPoint", typeof(GameObject));
        _anyBarPrefab = Resources.Load("Prefab/AnyFrame/AnyBar", typeof(GameObject));
        _anyGlassPrefab = Resources.Load("Prefab/AnyFrame/AnyGlass", typeof(GameObject));
        _anyFlyScreenPrefab = Resources.Load("Prefab/AnyFrame/AnyFlyScreen", typeof(GameObject));
        _anyXGSPrefab = Resources.Load("Prefab/AnyFrame/AnyXGS", typeof(GameObject));
        _anyGRBPrefab = Resources.Load("Prefab/AnyFrame/AnyGRB", typeof(GameObject));
        _anyHQBPrefab = Resources.Load("Prefab/AnyFrame/AnyHQB", typeof(GameObject));
        _anyHQBBarPrefab = Resources.Load("Prefab/AnyFrame/AnyHQBBar", typeof(GameObject));
        _anyWallPrefab = Resources.Load("Prefab/AnyFrame/AnyWall", typeof(GameObject));
        _anyLinePressPrefab = Resources.Load("Prefab/AnyFrame/AnyLinePress", typeof(GameObject));
        _anyLeafBarPrefab = Resources.Load("Prefab/AnyFrame/AnyLeafBar", typeof(GameObject));
        _anyLockPrefab = Resources.Load("Prefab/AnyFrame/AnyLock", typeof(GameObject));
        _anyDoorLockPrefab = Resources.Load("Prefab/AnyFrame/AnyDoorLock", typeof(GameObject));
        _anyHingePrefab = Resources.Load("Prefab/AnyFrame/AnyHinge", typeof(GameObject));
        _anySashLockPrefab = Resources.Load("Prefab/AnyFrame/AnySashLock", typeof(GameObject));
        _anySashDoorLockPrefab = Resources.Load("Prefab/AnyFrame/AnySashDoorLock", typeof(GameObject));
        // Label templates in pairs: frame-level H and V projections, then per-bar H and V spacing
        // labels, then arc labels. CreateAnyInfo picks one of these for each entry of the frame's
        // label lists.
        _anyFrameHInfoLabelPrefab = Resources.Load("Prefab/AnyFrame/InfoLabel/AnyFrameHInfo", typeof(GameObject));
        _anyFrameVInfoLabelPrefab = Resources.Load("Prefab/AnyFrame/InfoLabel/AnyFrameVInfo", typeof(GameObject));
        _anyHInfoLabelPrefab = Resources.Load("Prefab/AnyFrame/InfoLabel/AnyHInfo", typeof(GameObject));
        _anyVInfoLabelPrefab = Resources.Load("Prefab/AnyFrame/InfoLabel/AnyVInfo", typeof(GameObject));
        _anyArcInfoLabelPrefab = Resources.Load("Prefab/AnyFrame/InfoLabel/AnyArcInfo", typeof(GameObject));

        _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
        _joinBarPrefab = Resources.Load("Prefab/JoinBar", typeof(GameObject));
        //框信息
        _frameHDownInfoLabelPrefab = Resources.Load("Prefab/FrameHDownInfo", typeof(GameObject));
        _frameVRightInfoLabelPrefab = Resources.Load("Prefab/FrameVRightInfo", typeof(GameObject));
        _frameHUpInfoLabelPrefab = Resources.Load("Prefab/FrameHUpInfo", typeof(GameObject));
        _frameVLeftInfoLabelPrefab = Resources.Load("Prefab/FrameVLeftInfo", typeof(GameObject));
        _frameTopHeightInfoLabelPrefab = Resources.Load("Prefab/FrameTopHeightInfo", typeof(GameObject));
        //横竖梃
        _hUpInfoLabelPrefab = Resources.Load("Prefab/HUpInfo", typeof(GameObject));
        _archUpInfoLabelPrefab = Resources.Load("Prefab/ArcHUpInfo", typeof(GameObject));

        _hDownInfoLabelPrefab = Resources.Load("Prefab/HDownInfo", typeof(GameObject));
        _vRightInfoLabelPrefab = Resources.Load("Prefab/VRightInfo", typeof(GameObject));
        _vLeftInfoLabelPrefab = Resources.Load("Prefab/VLeftInfo", typeof(GameObject));

        _glassPrefab = Resources.Load("Prefab/Glass", typeof(GameObject));
        _glassHolePrefab = Resources.Load("Prefab/GlassHole", typeof(GameObject));
        _flyScreenPrefab = Resources.Load("Prefab/FlyScreen", typeof(GameObject));

        _wallPrefab = Resources.Load("Prefab/Wall", typeof(GameObject));

        _glassLeafPrefab = Resources.Load("Prefab/GlassLeaf", typeof(GameObject));
        _screenLeafPrefab = Resources.Load("Prefab/ScreenLeaf", typeof(GameObject));
        _leafInLeafPrefab = Resources.Load("Prefab/LeafInLeaf", typeof(GameObject));

        _brickWallPrefab = Resources.Load("Prefab/BrickWall", typeof(GameObject));

        _doubleGlassLeafPrefab = Resources.Load("Prefab/DoubleGlassLeaf", typeof(GameObject));
        _doubleScreenLeafPrefab = Resources.Load("Prefab/DoubleScreenLeaf", typeof(GameObject));

        _GlassSashLeafPrefab = Resources.Load("Prefab/GlassSashLeaf", typeof(GameObject));
        _ScreenSashLeafPrefab = Resources.Load("Prefab/ScreenSashLeaf", typeof(GameObject));
        _SashGroupPrefab = Resources.Load("Prefab/GlassSashGroup", typeof(GameObject));

        _cornerPrefab = Resources.Load("Prefab/CornerInfo", typeof(GameObject));
        _lockPrefab = Resources.Load("Prefab/LockGroup/Lock", typeof(GameObject));
        // Fetched from this same GameObject rather than searched for in the scene.
        _ccCenterView = GetComponent<CCSHCenterView>();
    }
    #endregion

    #region public
    /// <summary>
    /// Entry point for every create command. _id is the key the new element is registered under in
    /// GALSARENReleationMap and DrawTree, and it is the value OnUndo later receives to remove it.
    /// Each case casts paramterObj to the parameter type its builder expects; a mismatch throws
    /// InvalidCastException before anything is drawn. A command type with no case falls through, so
    /// nothing is created and nothing is registered.
    /// </summary>
    public void OnAdd(AnyBaseParameter paramterObj, int _id)
    {
        // Several command types share one builder. In those cases the builder or the frame model
        // tells them apart again from paramterObj.cmdType, so the command type must stay set on
        // the parameter.
        switch (paramterObj.cmdType)
        {
            case SHCommandType.Create_AnyFrame:
                AddAnyFrame((AnyFrameParameter)paramterObj, _id);
                break;
            // Horizontal and vertical mullions take the same path. Their direction travels in the
            // parameter's BarPosition, which the frame's AddBar reads.
            case SHCommandType.Create_AnyHBar:
                AddAnyBar((GALSARENBarParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnyVBar:
                AddAnyBar((GALSARENBarParameter)paramterObj, _id);
                break;
            // Walls go to their own builder, which uses the frame's AddWall rather than AddGlass.
            case SHCommandType.Create_AnyWall:
                AddAnyWall((GALSARENSingleDrawParameter)paramterObj, _id);
                break;
            // Glass, fly screen and XGS share one builder that picks the prefab and name from
            // cmdType. GRB has its own builder, although it also goes through the frame's AddGlass
            // with its command type.
            case SHCommandType.Create_AnyGlass:
            case SHCommandType.Create_AnyFlyScreen:
            case SHCommandType.Create_AnyXGS:
                AddAnySingleDraw((GALSARENSingleDrawParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnyGRB:
                AddAnyGRB((GALSARENSingleDrawParameter)paramterObj, _id);
                break;
            // HQB uses the draw-base parameter type, like the leaves, because it is drawn as a
            // group of bars and a background panel.
            case SHCommandType.Create_AnyHQB:
                AddAnyHQB((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            // Single window leaves share AddAnyLeaf, which picks a glass or fly-screen pane from
            // the command. The double variants below share AddAnyDoubleLeaf, which builds two
            // halves.
            case SHCommandType.Create_AnyGlassLeaf:
            case SHCommandType.Create_AnyScreenLeaf:
                AddAnyLeaf((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnyDoubleGlassLeaf:
            case SHCommandType.Create_AnyDoubleScreenLeaf:
                AddAnyDoubleLeaf((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            //......................合并折叠
            //     有可能是一个折叠扇也有可能是多个折叠扇
            case SHCommandType.Create_FoldLeafDoor:
                //多个折叠扇
                AddAnyFoldableLeafGroup((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            // Both fold commands reach the same builder. The cmdType forwarded to the frame's
            // AddFoldableLeafGroup, together with FoldableOptions, is what decides how many leaves
            // the group gets.
            case SHCommandType.Create_FoldLeaf:
                //一个折叠扇
                AddAnyFoldableLeafGroup((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            //......................合并折叠
            case SHCommandType.Create_AnyGlassSashs:
                // Sash sets for windows; the door form of sash sets is AddAnySashsDoor further
                // down.
                AddAnyGlassSashs((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            // Roof shapes take the single-draw parameter. The three, four and six arc variants
            // share AddAnyArcUniform, which forwards cmdType to the frame model.
            case SHCommandType.Create_AnyTriangleRoofUniformFour:
                AddAnyTriRoof((GALSARENSingleDrawParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnyArcUniformThree:
            case SHCommandType.Create_AnyArcUniformFour:
            case SHCommandType.Create_AnyArcUniformSix:
                AddAnyArcUniform((GALSARENSingleDrawParameter)paramterObj, _id);
                break;
            // Door commands have their own builders. Those builders always use the glass prefab
            // for panes and also draw floor locks, which the window builders do not.
            case SHCommandType.Create_AnyLeafDoor:
                AddAnyLeafDoor((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnyDoubleLeafDoor:
                AddAnyDoubleLeafDoor((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
            case SHCommandType.Create_AnySashDoor:
                AddAnySashsDoor((GALSARENDrawBaseParameter)paramterObj, _id);
                break;
        }
    }

    /// <summary>
    /// Removes the element registered under _id. If no GameObject is found for the id, nothing
    /// changes at all: not the frame lists, not the tree, not the maps. Otherwise the steps run
    /// model first, then the draw tree, then both lookup tables, and Destroy last. Because of this
    /// order, lookups through the GameObject still work while the earlier steps run.
    /// </summary>
    public void OnUndo(int _id)
    {
        GameObject rgameObject = VirtualSunHouseHelper.GetCCGameObjectByID(_id);
        if (rgameObject != null)
        {
            //获得框，删除对应的梃 
            foreach (var item in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (item.Value.TypeName == "AnyFrame")
                {
                    AnyFrame frame = item.Value as AnyFrame;
                    if (frame != null)
                    {
                        MullionBar framMullionBar = null;
                        // Loops run backwards so that RemoveAt does not shift entries that have
                        // not been visited yet. Example: with matches at indices 1 and 2 of a
                        // three-item list, index 2 goes first and index 1 is still in place for
                        // the next step.
                        for (int i = frame.HBarList.Count - 1; i >= 0; i--)
                        {
                            if (frame.HBarList[i].AttachObject == rgameObject)
                            {
                                framMullionBar = frame.HBarList[i];
                                frame.HBarList.RemoveAt(i);
                            }
                        }
                        for (int i = frame.VBarList.Count - 1; i >= 0; i--)
                        {
                            if (frame.VBarList[i].AttachObject == rgameObject)
                            {
                                framMullionBar = frame.VBarList[i];
                                frame.VBarList.RemoveAt(i);
                            }
                        }
                        for (int i = frame.HVBarList.Count - 1; i >= 0; i--)
                        {
                            if (frame.HVBarList[i].AttachObject == rgameObject)
                            {
                                framMullionBar = frame.HVBarList[i];
                                frame.HVBarList.RemoveAt(i);
                            }
                        }
                        // framMullionBar ends up as the last match found across the horizontal,
                        // vertical and HV lists, in that order. It is handed to DelBar once, after
                        // it has already been taken out of the lists.
                        if (framMullionBar != null)
                        {
                            frame.DelBar(framMullionBar);
                        }
                        //玻璃/纱扇/开启扇//纱网
                        for (int i = frame.GALSARENDrawList.Count - 1; i >= 0; i--)
                        {
                            // Each draw item (glass, screen, leaf, sash) attached to the removed
                            // object is handed to DelGALSARENDrawBase while it is still in
                            // GALSARENDrawList, and only then removed. The backward loop keeps the
                            // remaining indices valid.
                            if (frame.GALSARENDrawList[i].AttachObject == rgameObject)
                            {
                                frame.DelGALSARENDrawBase(frame.GALSARENDrawList[i]);
                                frame.GALSARENDrawList.RemoveAt(i);
                            }
                        }
                        //纱扇
                        var sashsleaf = frame.GALSARENDrawList.Find(item => item.AttachObject == rgameObject);
                        if (sashsleaf != null)
                        {
                            frame.DelGALSARENDrawBase(sashsleaf);
                        }
                    }
                } 
            } 
            //删除租主
            if (VirtualSunHouseHelper.GetBoTree(_id) != null)
            {
                // Before the element's own node leaves DrawTree, every other node that lists it in
                // ReleationData drops that link, so no node keeps pointing at a removed id. The
                // x.Data != _id test skips the node itself.
                VirtualSunHouseHelper.DrawTree.Nodes.ForEach(x =>
                {
                    if (x.Data != _id && x.ReleationData.Contains(VirtualSunHouseHelper.GetBoTree(_id)))
                    {
                        x.ReleationData.Remove(VirtualSunHouseHelper.GetBoTree(_id));
                    }
                });
                VirtualSunHouseHelper.DrawTree.Remove(VirtualSunHouseHelper.GetBoTree(_id));
            }
            // Both tables are cleared for this element. GALSARENObjectScript is keyed by
            // GameObject and always cleared; GALSARENReleationMap is cleared by id only when _id
            // is zero or more. Negative ids are the same ones UpdateReleationList treats as
            // unregistered.
            VirtualSunHouseHelper.GALSARENObjectScript.Remove(rgameObject);
            if (_id >= 0)
            {
                VirtualSunHouseHelper.GALSARENReleationMap.Remove(_id);
            } 
            // Unity's Destroy also removes every child of the object, at the end of the current
            // frame. A leaf's bars, pane, hardware and open-way marker, or a frame's bars, points
            // and labels, therefore go with their root.
            Destroy(rgameObject);
        }
    }

    /// <summary>
    /// Writes one element into both lookup tables, overwriting an earlier entry with the same id or
    /// GameObject instead of throwing as Dictionary.Add would on a duplicate key. A null GameObject
    /// or model leaves both tables unchanged. Callers pass only the root object, so child meshes
    /// such as leaf bars do not map back to the model through GALSARENObjectScript.
    /// </summary>
    private void UpdateStactReleation(int _id, GameObject _obj, GALSARENBase _ccBase)
    {
        if (_obj == null || _ccBase == null)
        {
            return;
        }

        if (VirtualSunHouseHelper.GALSARENReleationMap.ContainsKey(_id))
        {
            VirtualSunHouseHelper.GALSARENReleationMap[_id] = _ccBase;
        }
        else
        {
            VirtualSunHouseHelper.GALSARENReleationMap.Add(_id, _ccBase);
        }

        if (VirtualSunHouseHelper.GALSARENObjectScript.ContainsKey(_obj))
        {
            VirtualSunHouseHelper.GALSARENObjectScript[_obj] = _ccBase;
        }
        else
        {
            VirtualSunHouseHelper.GALSARENObjectScript.Add(_obj, _ccBase);
        }
    }
    #endregion

    #region private

    /// <summary>
    /// Builds a whole frame. Unlike the other builders it needs no owner frame. Only FrameTypeName
    /// "AnyFrame" produces a model, through AnyFrameFactory.CreateCustom. Any other name, or a null
    /// result from the factory, returns before any object is created or registered.
    /// </summary>
    private void AddAnyFrame(AnyFrameParameter anyframeParameter, int _id)
    {
        FrameBase frame = null;

        if (anyframeParameter.FrameTypeName == "AnyFrame")
        {
            frame = AnyFrameFactory.CreateCustom(anyframeParameter);
        }

        if (frame == null)
        {
            return;
        }
        // The frame root is an empty GameObject under this canvas. Every later element for this
        // frame is parented to it, so destroying it through OnUndo removes all of them.
        var frameObject = new GameObject("Frame" + Guid.NewGuid().GetHashCode());
        frameObject.transform.SetParent(transform);
        frame.AttachObject = frameObject;

        if (frame.FrameBarGroup != null)
        {
            // Each profile bar becomes a copy of the AnyBar prefab. The mesh initializer assigns
            // vertices before triangles; Unity checks triangle indices against the current vertex
            // count, so that order is needed. CCMathHelper converts the model's VectorD arrays to
            // Unity vectors.
            frame.FrameBarGroup.ForEach(x =>
            {
                // Instantiate returns UnityEngine.Object, and the as cast yields a GameObject
                // because the template was loaded as typeof(GameObject).
                var any = Instantiate(_anyBarPrefab) as GameObject;
                any.name = "FrameBar" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                    triangles = x.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                };
                meshFilter.mesh = mesh;
                // A MeshCollider is added only when the prefab has none, so each bar can be hit by
                // physics queries. A collider already on the prefab is left as it is.
                var meshCollider = any.GetComponent<MeshCollider>();
                if (meshCollider == null)
                {
                    any.AddComponent<MeshCollider>();
                }
                // The bar has no parent yet, so localPosition here is its world position.
                // SetParent below keeps the world pose by default, so the bar stays at
                // DrawCenterPt3 in world space under the frame root.
                any.transform.localPosition = x.DrawCenterPt3;

                //关联属性
                var bar = any.GetComponent<AnyBarSelfMgr>();
                bar.Vertices = x.OutLineVertices;
                bar.OwnGameObject = any;
                bar.OwnFrameGameObject = frameObject;
                any.transform.SetParent(frameObject.transform);
                x.AttachObject = any;
                x.OwnElement = frame;
            });
        }

        if (frame.PosPointList != null)
        {
            // Each position point goes to entry Index of its frame's PtOutGroup, and PosPointData
            // receives the frame and that same index. Each point gets its own Material copied from
            // Mat_PosPoint, so changing one point's material leaves the others as they are.
            frame.PosPointList.ForEach(item =>
            {
                // Position points are parented to the frame object, so they are removed along with
                // the frame.
                var any = Instantiate(_posPointPrefab) as GameObject;
                any.name = "PosPoint_" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.transform.position = item.FrameBase.PtOutGroup[item.Index];
                any.GetComponent<MeshRenderer>().material = new Material(Resources.Load<Material>("Materials/AnyFrame/Mat_PosPoint"));
                any.GetComponent<PosPointData>().SetData(frame, item.Index);
                item.AttachObject = any;
            });
        }

        // The frame's DrawTree node gets no incoming links here. Elements added later link
        // themselves to related nodes through UpdateReleationList. The frame is registered before
        // UpdateAnyInfo runs; the label code reads the frame's AttachObject, which was set above.
        var tree = new BoTree<int>();
        tree.Data = _id;
        VirtualSunHouseHelper.DrawTree.AddNode(tree);
        UpdateStactReleation(_id, frameObject, frame);  

        //更新信息提示
        UpdateAnyInfo(frame);
    }

    /// <summary>
    /// Adds a mullion to a registered frame. It returns without touching the scene when OwnID does
    /// not resolve to a frame, when AddBar returns null, or when the result is not a MullionBar.
    /// The frame model computes the bar from the world position and BarPosition; this method only
    /// draws and registers it.
    /// </summary>
    private void AddAnyBar(GALSARENBarParameter parameter, int _id)
    {
        var frame = LoadParameterFrame(parameter.OwnID);
        if (frame == null)
        {
            return;
        }
        GameObject drawBaseObject = null;
        MullionBar MullbarBase = null;
        GALSARENBaseStruct ccBaseStruct = frame.AddBar(parameter.WorldPosVector, parameter.BarPosition);

        if (ccBaseStruct == null)
        {
            return;
        }
        // The struct carries both the new model and releationlist, the related elements that
        // UpdateReleationList links into the draw tree.
        MullbarBase = ccBaseStruct.ccBase as MullionBar;

        if (MullbarBase == null)
        {
            return;
        }
        // Object names are a prefix plus the hash of a fresh GUID, an int that can be negative.
        // They only help reading the hierarchy; this class finds objects through the lookup
        // tables, not by name.
        drawBaseObject = Instantiate(_anyBarPrefab) as GameObject;
        drawBaseObject.name = "MullionBar" + Guid.NewGuid().GetHashCode(); ;
        var meshFilter = drawBaseObject.GetComponent<MeshFilter>();
        var mesh = new Mesh()
        {
            vertices = CCMathHelper.TransVectorDToVectorArray(MullbarBase.Vertices),
            triangles = MullbarBase.Triangles,
            uv = CCMathHelper.TransVectorDToVectorArray(MullbarBase.Uvs),
            normals = CCMathHelper.TransVectorDToVectorArray(MullbarBase.Normals),
        };
        meshFilter.mesh = mesh;
        var meshCollider = drawBaseObject.GetComponent<MeshCollider>();
        if (meshCollider == null)
        {
            drawBaseObject.AddComponent<MeshCollider>();
        }
        // Placed in world space before it is parented to the frame root, the same order used for
        // the frame's own bars.
        drawBaseObject.transform.localPosition = MullbarBase.DrawCenterPt3;

        //关联属性
        var bar = drawBaseObject.GetComponent<AnyBarSelfMgr>();
        bar.Vertices = MullbarBase.OutLineVertices;
        bar.OwnGameObject = drawBaseObject;
        bar.OwnFrameGameObject = frame.AttachObject;
        drawBaseObject.transform.SetParent(frame.AttachObject.transform);
        MullbarBase.AttachObject = drawBaseObject;
        // Order of the last steps: first the tree links from related nodes, then the two lookup
        // tables, then the frame's labels are rebuilt so the bar labels include the new bar.
        UpdateReleationList(_id, ccBaseStruct); 
        UpdateStactReleation(_id, drawBaseObject, MullbarBase);
        //更新信息提示
        UpdateAnyInfo(frame);
    }

    /// <summary>
    /// Draws a wall panel in a registered frame. The frame returned by LoadParameterFrame is used
    /// directly, so OwnID must name a registered frame. When AddWall returns null, or a model that
    /// is not an AnyWall, nothing is drawn or registered. Unlike AddAnyBar, it does not rebuild the
    /// frame's labels.
    /// </summary>
    private void AddAnyWall(GALSARENSingleDrawParameter parameter, int _id)
    {
        var frame = LoadParameterFrame(parameter.OwnID);

        AnyWall anyWall = null;
        GALSARENBaseStruct ccBaseStruct = frame.AddWall(parameter.WorldPosVector);
        if (ccBaseStruct != null)
        {
            anyWall = ccBaseStruct.ccBase as AnyWall;
        }

        if (anyWall != null)
        {
            //画框体
            GameObject drawBaseObject = null;
            // The wall uses its own prefab but the same AnyBarSelfMgr links as a bar, with the
            // wall object as its own OwnGameObject.
            drawBaseObject = Instantiate(_anyWallPrefab) as GameObject;
            drawBaseObject.name = "AnyWall" + Guid.NewGuid().GetHashCode();
            var meshFilter = drawBaseObject.GetComponent<MeshFilter>();
            var mesh = new Mesh()
            {
                vertices = CCMathHelper.TransVectorDToVectorArray(anyWall.Vertices),
                triangles = anyWall.Triangles,
                uv = CCMathHelper.TransVectorDToVectorArray(anyWall.Uvs),
                normals = CCMathHelper.TransVectorDToVectorArray(anyWall.Normals),
            };
            meshFilter.mesh = mesh;
            var meshCollider = drawBaseObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                drawBaseObject.AddComponent<MeshCollider>();
            }
            drawBaseObject.transform.localPosition = anyWall.DrawCenterPt3;

            //关联属性
            var bar = drawBaseObject.GetComponent<AnyBarSelfMgr>();
            bar.Vertices = anyWall.OutLineVertices;
            bar.OwnGameObject = drawBaseObject;
            bar.OwnFrameGameObject = frame.AttachObject;
            drawBaseObject.transform.SetParent(frame.AttachObject.transform);
            anyWall.AttachObject = drawBaseObject;
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, drawBaseObject, anyWall);

        }
    }

    /// <summary>
    /// Draws a GRB panel. The model comes from the frame's AddGlass called with the GRB command
    /// type, the same call used for glass and screens, and it must be an AnyGlass. Compared with
    /// AddAnySingleDraw, only the prefab and name prefix differ, and no line-press bars are drawn
    /// here.
    /// </summary>
    private void AddAnyGRB(GALSARENSingleDrawParameter parameter, int _id)
    {
        var frame = LoadParameterFrame(parameter.OwnID);

        AnyGlass glass = null;
        
        GALSARENBaseStruct ccBaseStruct = frame.AddGlass(parameter.WorldPosVector,parameter.cmdType);
        if (ccBaseStruct != null)
        {
            glass = ccBaseStruct.ccBase as AnyGlass;
        }

        if (glass != null)
        {
            GameObject drawBaseObject = null;
            // The GRB prefab gives the panel its look; mesh, collider and links are set up exactly
            // as for plain glass.
            drawBaseObject = Instantiate(_anyGRBPrefab) as GameObject;
            drawBaseObject.name = "AnyGRB" + Guid.NewGuid().GetHashCode();
            var meshFilter = drawBaseObject.GetComponent<MeshFilter>();
            var mesh = new Mesh()
            {
                vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                triangles = glass.Triangles,
                uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
            };
            meshFilter.mesh = mesh;
            var meshCollider = drawBaseObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                drawBaseObject.AddComponent<MeshCollider>();
            }
            drawBaseObject.transform.localPosition = glass.DrawCenterPt3;

            //关联属性
            var bar = drawBaseObject.GetComponent<AnyBarSelfMgr>();
            bar.Vertices = glass.OutLineVertices;
            bar.OwnGameObject = drawBaseObject;
            bar.OwnFrameGameObject = frame.AttachObject;
            drawBaseObject.transform.SetParent(frame.AttachObject.transform);
            glass.AttachObject = drawBaseObject;
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, drawBaseObject, glass);
        }
    }

    /// <summary>
    /// Builds an HQB as an empty container carrying its own AnyBarSelfMgr. The container holds one
    /// HQB-bar copy per leaf bar and one background panel. The container is what gets registered,
    /// so OnUndo removes bars and background together.
    /// </summary>
    private void AddAnyHQB(GALSARENDrawBaseParameter parameter, int _id)
    {
        GameObject drawBaseObject = null;
        //获得框
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyHQB anyhqb = null;
        // OwnID must name a registered frame, since frm is used without a null test.
        GALSARENBaseStruct ccBaseStruct = frm.AddHQB(parameter.WorldPosVector);
        if (ccBaseStruct != null)
        {
            anyhqb = ccBaseStruct.ccBase as AnyHQB;
        }

        if (anyhqb != null)
        {
            //画框体. 
            drawBaseObject = new GameObject("AnyHQB" + Guid.NewGuid().GetHashCode()); ;
            // Positioned in world space before parenting, so the container keeps DrawCenterPt3
            // under the frame root.
            drawBaseObject.transform.position = anyhqb.DrawCenterPt3;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyhqb.AttachObject = drawBaseObject;
            //关联属性
            var bar = (AnyBarSelfMgr)drawBaseObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = drawBaseObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyhqb.AttachObject = drawBaseObject;

            if (anyhqb.LeafBarList != null)
            {
                // Each bar's AnyBarSelfMgr names the container as OwnGameObject, so code that
                // follows OwnGameObject from a bar reaches the whole HQB rather than that single
                // bar.
                anyhqb.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyHQBBarPrefab) as GameObject;
                    any.transform.SetParent(drawBaseObject.transform);
                    any.name = "AnyHQBBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = drawBaseObject;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (anyhqb.AnyGlass != null)
            {
                // The background panel uses the HQB prefab. Unlike the bars, it names itself as
                // OwnGameObject.
                AnyGlass glass = (AnyGlass)anyhqb.AnyGlass;
                if (glass != null)
                {
                    var any = Instantiate(_anyHQBPrefab) as GameObject;
                    any.name = "AnyHQBBackground" + Guid.NewGuid().GetHashCode();
                    any.transform.SetParent(drawBaseObject.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    glass.AttachObject = any;
                }
            }
            // Relations and lookup entries are written only after all children exist. If building
            // a child throws, the element stays unregistered and OnUndo cannot find it by id.
            UpdateReleationList(_id, ccBaseStruct);

            UpdateStactReleation(_id, drawBaseObject, anyhqb);
        }
    }

    /// <summary>
    /// Draws a glass, fly screen or XGS panel from the AnyGlass that the frame's AddGlass returns
    /// for cmdType. The command type picks both the prefab and the name prefix; the three command
    /// types that OnAdd sends here each have their own branch.
    /// </summary>
    private void AddAnySingleDraw(GALSARENSingleDrawParameter parameter, int _id)
    {
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyGlass glass = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddGlass(parameter.WorldPosVector,parameter.cmdType);
        if (ccBaseStruct != null)
        {
            glass = ccBaseStruct.ccBase as AnyGlass;
        }

        if (glass != null)
        {
            GameObject singleDrawObject = null;
            // The prefab differs per command, while mesh, collider and link setup below are shared
            // by all three kinds.
            if (parameter.cmdType == SHCommandType.Create_AnyGlass)
            {
                singleDrawObject = Instantiate(_anyGlassPrefab) as GameObject;
                singleDrawObject.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
            }else if (parameter.cmdType == SHCommandType.Create_AnyFlyScreen)
            {
                singleDrawObject = Instantiate(_anyFlyScreenPrefab) as GameObject;
                singleDrawObject.name = "AnyFlyScreen" + Guid.NewGuid().GetHashCode();
            }else if (parameter.cmdType == SHCommandType.Create_AnyXGS)
            {
                singleDrawObject = Instantiate(_anyXGSPrefab) as GameObject;
                singleDrawObject.name = "AnyXGS" + Guid.NewGuid().GetHashCode();
            }
            else
            {
                singleDrawObject.name = "AnySingleDraw" + Guid.NewGuid().GetHashCode();
            }
           
            var meshFilter = singleDrawObject.GetComponent<MeshFilter>();
            var mesh = new Mesh()
            {
                vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                triangles = glass.Triangles,
                uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
            };
            meshFilter.mesh = mesh;
            var meshCollider = singleDrawObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                singleDrawObject.AddComponent<MeshCollider>();
            }
            // Set while the panel has no parent, so it is a world position that SetParent keeps.
            singleDrawObject.transform.localPosition = glass.DrawCenterPt3;

            //关联属性
            var bar = singleDrawObject.GetComponent<AnyBarSelfMgr>();
            bar.Vertices = glass.OutLineVertices;
            bar.OwnGameObject = singleDrawObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            singleDrawObject.transform.SetParent(frm.AttachObject.transform);
            glass.AttachObject = singleDrawObject;

            //气压线
            if (glass.AnyLinePressGroup != null && parameter.cmdType != SHCommandType.Create_AnyWall)
            {
                // Line-press bars are children of the panel and name it as OwnGameObject, so they
                // belong to the panel and are destroyed with it.
                glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLinePressPrefab) as GameObject;
                    any.transform.SetParent(singleDrawObject.transform);
                    any.name = "LinePress" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = singleDrawObject;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    any.transform.SetParent(any.transform);
                    x.AttachObject = any;
                });
            }
            // The panel object, not its line-press children, is what GALSARENObjectScript maps to
            // the AnyGlass and what OnUndo later destroys.
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, singleDrawObject, glass);
        }
    }

    /// <summary>
    /// Builds an opening leaf from the AnyLeaf that AddLeaf returns. The result is an empty
    /// container holding leaf bars, a glass or screen pane with its line-press bars, an open-way
    /// marker, a lock and up to two hinges. Each part is created only when its model reference is
    /// not null, so a leaf without hardware yields just bars and pane.
    /// </summary>
    private void AddAnyLeaf(GALSARENDrawBaseParameter parameter, int _id)
    {
        //原来为存在
        GameObject drawBaseObject = null;
        //获得框
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyLeaf anyLeaf = null;
        // cmdType is passed on so the frame model can build a glass leaf or a screen leaf.
        GALSARENBaseStruct ccBaseStruct = frm.AddLeaf(parameter.WorldPosVector,parameter.cmdType);
        if (ccBaseStruct != null)
        {
            anyLeaf = ccBaseStruct.ccBase as AnyLeaf;
        }

        if (anyLeaf != null)
        {
            drawBaseObject = new GameObject();
            // Only the two leaf commands set a name; any other command leaves Unity's default name
            // on the container.
            if (parameter.cmdType == SHCommandType.Create_AnyGlassLeaf)
            {
                drawBaseObject.name = "AnyGlassLeaf" + Guid.NewGuid().GetHashCode();
            }else if (parameter.cmdType == SHCommandType.Create_AnyScreenLeaf)
            {
                drawBaseObject.name = "AnyScreenLeaf" + Guid.NewGuid().GetHashCode();
            }
            // Placed in world space before parenting, so parts positioned later by their own
            // DrawCenterPt3 line up with it in world space.
            drawBaseObject.transform.position = anyLeaf.DrawCenterPt3 ;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyLeaf.AttachObject = drawBaseObject;

            //关联属性
            var bar = (AnyBarSelfMgr)drawBaseObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = drawBaseObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyLeaf.AttachObject = drawBaseObject;

            //扇框料
            if (anyLeaf.LeafBarList != null)
            {
                // Leaf bars use the leaf-bar prefab and, like HQB bars, name the container as
                // OwnGameObject, so they stand for the whole leaf.
                anyLeaf.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(drawBaseObject.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = drawBaseObject;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (anyLeaf.AnyGlass != null)
            {
                AnyGlass glass = anyLeaf.AnyGlass;
                if (glass != null)
                {
                    GameObject any = null;
                    // The pane prefab follows the command: glass for Create_AnyGlassLeaf and fly
                    // screen for any other command. From OnAdd, the only other command that
                    // arrives here is Create_AnyScreenLeaf.
                    if (parameter.cmdType ==SHCommandType.Create_AnyGlassLeaf)
                    {
                        any = Instantiate(_anyGlassPrefab) as GameObject;
                        any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
                    }
                    else
                    {
                        any = Instantiate(_anyFlyScreenPrefab) as GameObject;
                        any.name = "AnyFlyScreen" + Guid.NewGuid().GetHashCode();
                    }
                    any.transform.SetParent(drawBaseObject.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    // The pane names itself as OwnGameObject, so unlike the leaf bars it resolves
                    // to the pane rather than the leaf.
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    glass.AttachObject = any;

                    if (glass.AnyLinePressGroup != null)
                    {
                        // Line-press bars hang under the pane, one level deeper than the leaf
                        // bars, and name the pane as OwnGameObject.
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = frm.AttachObject;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
              
            //开启方向
            if (anyLeaf.AnyLeafOpenWayObject != null)
            {
                // The opening direction has no mesh. An empty object carries AnyOpenWaySelfMgr
                // with the full line, length and vertices from AnyLeafOpenWayObject, and names the
                // leaf container as OwnGameObject.
                var any = new GameObject();
                any.transform.position = anyLeaf.AnyLeafOpenWayObject.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "LeafOpenWay" + Guid.NewGuid().GetHashCode();
                //关联属性
                var baritem = any.AddComponent<AnyOpenWaySelfMgr>();
                baritem.FullLine = anyLeaf.AnyLeafOpenWayObject.FullLine;
                baritem.OpenWayLength = anyLeaf.AnyLeafOpenWayObject.OpenWayPtLength;
                baritem.Vertices = anyLeaf.AnyLeafOpenWayObject.OpenWayVertices;
                baritem.OwnGameObject = drawBaseObject;
                baritem.OwnFrameGameObject = frm.AttachObject;
                anyLeaf.AnyLeafOpenWayObject.AttachObject = any;
            }
            //把手
            if (anyLeaf.AnyLeafLock != null)
            {
                // Hardware gets a mesh but no AnyBarSelfMgr setup and no collider code; whatever
                // the lock prefab carries is what it keeps. Its position is set before parenting,
                // so it is a world position.
                var any = Instantiate(_anyLockPrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Lock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Vertices),
                    triangles = anyLeaf.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafLock.AttachObject = any;
            }
            //合页
            if (anyLeaf.AnyLeafHinge0 != null)
            {
                // Hinge0 and Hinge1 are built the same way from the hinge prefab. Each is drawn
                // only when its model is not null, so a leaf can show none, one or two hinges.
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafHinge0.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Vertices),
                    triangles = anyLeaf.AnyLeafHinge0.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafHinge0.AttachObject = any;
            }
            //合页
            if (anyLeaf.AnyLeafHinge1 != null)
            {
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafHinge1.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Vertices),
                    triangles = anyLeaf.AnyLeafHinge1.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafHinge1.AttachObject = any;
            }
            UpdateReleationList(_id, ccBaseStruct);

            UpdateStactReleation(_id, drawBaseObject, anyLeaf);
        }
    }

    /// <summary>
    /// Draws a double leaf as one container holding a left and a right half, each built by
    /// CreateFixedLeaf. Only the container is registered under _id. The halves are reached through
    /// AttachObject on LeftLeaf and RightLeaf, and they are destroyed with the container.
    /// </summary>
    private void AddAnyDoubleLeaf(GALSARENDrawBaseParameter parameter, int _id)
    {
        GameObject frameObject = null;
        //获得框. 
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyDoubleLeaf doubleLeaf = null;
        // cmdType tells the frame model whether both halves are glass or screen, and is passed on
        // again to CreateFixedLeaf for the pane prefab.
        GALSARENBaseStruct ccBaseStruct = frm.AddDoubleLeaf(parameter.WorldPosVector, parameter.cmdType);
        if (ccBaseStruct != null)
        {
            doubleLeaf = ccBaseStruct.ccBase as AnyDoubleLeaf;
        }

        if (doubleLeaf != null)
        {
            frameObject = new GameObject();
            if (parameter.cmdType ==SHCommandType.Create_AnyDoubleGlassLeaf)
            {
                frameObject.name = "AnyDoubleGlassLeaf" + Guid.NewGuid().GetHashCode();
            }
            else if (parameter.cmdType == SHCommandType.Create_AnyDoubleScreenLeaf)
            {
                frameObject.name = "AnyDoubleScreenLeaf" + Guid.NewGuid().GetHashCode();
            } 
            frameObject.transform.position = doubleLeaf.DrawCenterPt3;
            frameObject.transform.SetParent(frm.AttachObject.transform);
            doubleLeaf.AttachObject = frameObject;

            //关联属性
            var bar = (AnyBarSelfMgr)frameObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = frameObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            frameObject.transform.SetParent(frm.AttachObject.transform);
             
            // CreateFixedLeaf skips a null half, so a model with only one side still draws that
            // side.
            CreateFixedLeaf(parameter, frameObject, doubleLeaf.LeftLeaf);
            CreateFixedLeaf(parameter, frameObject, doubleLeaf.RightLeaf); 
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, frameObject, doubleLeaf);
        }
    }

    /// <summary>
    /// Draws one or more folding leaves as children of a single group object. FoldableOptions goes
    /// to the frame together with the command type. Each entry of Leafs is drawn by
    /// CreateFoldableLeaf, in list order. An empty Leafs list still produces and registers an empty
    /// group.
    /// </summary>
    private void AddAnyFoldableLeafGroup(GALSARENDrawBaseParameter parameter, int _id)
    {
        GameObject frameObject = null;
        //获得框. 
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyFoldableLeafGroup foldableLeafGroup = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddFoldableLeafGroup(parameter.WorldPosVector, parameter.cmdType, parameter.FoldableOptions);
        if (ccBaseStruct != null)
        {
            foldableLeafGroup = ccBaseStruct.ccBase as AnyFoldableLeafGroup;
        }

        if (foldableLeafGroup != null)
        {
            frameObject = new GameObject();
            frameObject.name = "AnyFoldableLeafGroup" + Guid.NewGuid().GetHashCode();
            frameObject.transform.position = foldableLeafGroup.DrawCenterPt3;
            frameObject.transform.SetParent(frm.AttachObject.transform);
            foldableLeafGroup.AttachObject = frameObject;

            //关联属性
            var bar = (AnyBarSelfMgr)frameObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = frameObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            frameObject.transform.SetParent(frm.AttachObject.transform);

            // Leafs is iterated without a null test, so a non-null group model is expected to
            // supply the list, even if it is empty.
            foreach (var leaf in foldableLeafGroup.Leafs)
            {
                CreateFoldableLeaf(parameter, frameObject, leaf);
            }

            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, frameObject, foldableLeafGroup);
        }
    }
    //添加天窗
    private void AddAnyGlassSashs(GALSARENDrawBaseParameter parameter, int _id)
    {
        // Draws a sash set from the AnyGlassSashs that AddGlassSashs builds for SashType. It
        // creates one group object and makes one CreateSashFixedLeaf call per entry of
        // SashLeafList. SashLeafList is iterated without a null test, so the model must supply a
        // list, even an empty one.
        GameObject doubleLeafObject = null;
        //获得框. 
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyGlassSashs glassSashs = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddGlassSashs(parameter.WorldPosVector, parameter.cmdType, parameter.SashType);
        if (ccBaseStruct != null)
        {
            glassSashs = ccBaseStruct.ccBase as AnyGlassSashs;
        }

        if (glassSashs != null)
        {
            doubleLeafObject = new GameObject();
            doubleLeafObject.name = "AnyGlassSashs" + Guid.NewGuid().GetHashCode();
            doubleLeafObject.transform.position = glassSashs.DrawCenterPt3;
            doubleLeafObject.transform.SetParent(frm.AttachObject.transform);
            glassSashs.AttachObject = doubleLeafObject;

            //关联属性
            var bar = (AnyBarSelfMgr)doubleLeafObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = doubleLeafObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            doubleLeafObject.transform.SetParent(frm.AttachObject.transform);


            // Each sash goes under the same group object. Only the group is registered, so undo
            // removes every sash of the set at once.
            glassSashs.SashLeafList.ForEach(item => { CreateSashFixedLeaf(parameter, doubleLeafObject, item); });
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, doubleLeafObject, glassSashs);
        }
    }

    /// <summary>
    /// Same pipeline as AddAnyLeaf, but the pane always uses the glass prefab, whatever the
    /// command. A floor lock from AnyLeafDoorLock is drawn in addition to the lock and hinges.
    /// </summary>
    private void AddAnyLeafDoor(GALSARENDrawBaseParameter parameter, int _id)
    {  
        //原来为存在
        GameObject drawBaseObject = null;
        //获得框
        var frm = LoadParameterFrame(parameter.OwnID);
        AnyLeaf anyLeaf = null;
        // The same AddLeaf model call as for window leaves. The door command in cmdType is what
        // makes the frame model build a door leaf.
        GALSARENBaseStruct ccBaseStruct = frm.AddLeaf(parameter.WorldPosVector, parameter.cmdType);
        if (ccBaseStruct != null)
        {
            anyLeaf = ccBaseStruct.ccBase as AnyLeaf;
        }

        if (anyLeaf != null)
        {
            drawBaseObject = new GameObject();
            drawBaseObject.name = "AnyLeafDoor" + Guid.NewGuid().GetHashCode();
            drawBaseObject.transform.position = anyLeaf.DrawCenterPt3;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyLeaf.AttachObject = drawBaseObject;

            //关联属性
            var bar = (AnyBarSelfMgr)drawBaseObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = drawBaseObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            drawBaseObject.transform.SetParent(frm.AttachObject.transform);
            anyLeaf.AttachObject = drawBaseObject;

            //扇框料
            if (anyLeaf.LeafBarList != null)
            {
                anyLeaf.LeafBarList.ForEach(x =>
                {
                    // Door leaf bars, like window leaf bars, name the door container as
                    // OwnGameObject.
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(drawBaseObject.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = drawBaseObject;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (anyLeaf.AnyGlass != null)
            {
                AnyGlass glass = anyLeaf.AnyGlass;
                if (glass != null)
                {
                    var any = Instantiate(_anyGlassPrefab) as GameObject;
                    any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
                    any.transform.SetParent(drawBaseObject.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = frm.AttachObject;
                    glass.AttachObject = any;

                    //气压线
                    if (glass.AnyLinePressGroup != null)
                    {
                        // Line-press bars sit under the pane and name it as OwnGameObject, the
                        // same nesting as in window leaves.
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = frm.AttachObject;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
             
            //开启方向
            if (anyLeaf.AnyLeafOpenWayObject != null)
            {
                // The open-way marker carries only line data through AnyOpenWaySelfMgr; it has no
                // mesh and no collider.
                var any = new GameObject();
                any.transform.position = anyLeaf.AnyLeafOpenWayObject.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "LeafOpenWay" + Guid.NewGuid().GetHashCode();
                //关联属性
                var baritem = any.AddComponent<AnyOpenWaySelfMgr>();
                baritem.FullLine = anyLeaf.AnyLeafOpenWayObject.FullLine;
                baritem.OpenWayLength = anyLeaf.AnyLeafOpenWayObject.OpenWayPtLength;
                baritem.Vertices = anyLeaf.AnyLeafOpenWayObject.OpenWayVertices;
                baritem.OwnGameObject = drawBaseObject;
                baritem.OwnFrameGameObject = frm.AttachObject;
                anyLeaf.AnyLeafOpenWayObject.AttachObject = any;
            }
            //把手
            if (anyLeaf.AnyLeafLock != null)
            {
                var any = Instantiate(_anyLockPrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Lock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Vertices),
                    triangles = anyLeaf.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafLock.AttachObject = any;
            }

            //地锁
            if (anyLeaf.AnyLeafDoorLock != null)
            {
                // The floor lock uses the door-lock prefab and, like the other hardware, sits
                // under the door container so it goes with it on undo.
                var any = Instantiate(_anyDoorLockPrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafDoorLock.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "DoorLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafDoorLock.Vertices),
                    triangles = anyLeaf.AnyLeafDoorLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafDoorLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafDoorLock.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafDoorLock.AttachObject = any;
            }

            //合页
            if (anyLeaf.AnyLeafHinge0 != null)
            {
                // Hinges are built as on window leaves, each only when its model is not null.
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafHinge0.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Vertices),
                    triangles = anyLeaf.AnyLeafHinge0.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge0.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafHinge0.AttachObject = any;
            }
            //合页
            if (anyLeaf.AnyLeafHinge1 != null)
            {
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = anyLeaf.AnyLeafHinge1.DrawCenterPt3;
                any.transform.SetParent(drawBaseObject.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Vertices),
                    triangles = anyLeaf.AnyLeafHinge1.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(anyLeaf.AnyLeafHinge1.Normals),
                };
                meshFilter.mesh = mesh;
                anyLeaf.AnyLeafHinge1.AttachObject = any;
            }
            UpdateReleationList(_id, ccBaseStruct);

            UpdateStactReleation(_id, drawBaseObject, anyLeaf);
        } 
         
    }

    /// <summary>
    /// Door form of AddAnyDoubleLeaf. The two halves are built by CreateFixedDoor, which always
    /// uses glass panes and adds floor locks.
    /// </summary>
    private void AddAnyDoubleLeafDoor(GALSARENDrawBaseParameter parameter, int _id)
    {
        GameObject frameObject = null;
        //获得框. 
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyDoubleLeaf doubleLeaf = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddDoubleLeaf(parameter.WorldPosVector, parameter.cmdType);

        if (ccBaseStruct != null)
        {
            doubleLeaf = ccBaseStruct.ccBase as AnyDoubleLeaf;
        }

        if (doubleLeaf != null)
        {
            frameObject = new GameObject();
            frameObject.name = "AnyDoubleLeafDoor" + Guid.NewGuid().GetHashCode();
            frameObject.transform.position = doubleLeaf.DrawCenterPt3;
            frameObject.transform.SetParent(frm.AttachObject.transform);
            doubleLeaf.AttachObject = frameObject;

            //关联属性
            var bar = (AnyBarSelfMgr)frameObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = frameObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            frameObject.transform.SetParent(frm.AttachObject.transform);
             
            // Both halves share frameObject as parent, so their bars and open-way markers resolve
            // to this one group through OwnGameObject.
            CreateFixedDoor(parameter, frameObject, doubleLeaf.LeftLeaf);
            CreateFixedDoor(parameter, frameObject, doubleLeaf.RightLeaf);

            UpdateReleationList(_id, ccBaseStruct);

            UpdateStactReleation(_id, frameObject, doubleLeaf);
        }
    }

    /// <summary>
    /// Door form of AddAnyGlassSashs. It uses the same AddGlassSashs call and the same group
    /// object, but each sash is built by CreateSashFixedDoor, which can also add a sash floor lock.
    /// </summary>
    private void AddAnySashsDoor(GALSARENDrawBaseParameter parameter, int _id)
    {
        GameObject doubleLeafObject = null;
        //获得框. 
        var frm = LoadParameterFrame(parameter.OwnID);

        AnyGlassSashs glassSashs = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddGlassSashs(parameter.WorldPosVector, parameter.cmdType, parameter.SashType);
        if (ccBaseStruct != null)
        {
            glassSashs = ccBaseStruct.ccBase as AnyGlassSashs;
        }

        if (glassSashs != null)
        {
            doubleLeafObject = new GameObject();
            doubleLeafObject.name = "AnySashsDoor" + Guid.NewGuid().GetHashCode();
            doubleLeafObject.transform.position = glassSashs.DrawCenterPt3;
            doubleLeafObject.transform.SetParent(frm.AttachObject.transform);
            glassSashs.AttachObject = doubleLeafObject;

            //关联属性
            var bar = (AnyBarSelfMgr)doubleLeafObject.AddComponent<AnyBarSelfMgr>();
            bar.OwnGameObject = doubleLeafObject;
            bar.OwnFrameGameObject = frm.AttachObject;
            doubleLeafObject.transform.SetParent(frm.AttachObject.transform);


            // One CreateSashFixedDoor call per sash, all parented to the registered group.
            glassSashs.SashLeafList.ForEach(item => { CreateSashFixedDoor(parameter, doubleLeafObject, item); });
            UpdateReleationList(_id, ccBaseStruct);
            UpdateStactReleation(_id, doubleLeafObject, glassSashs);
        }
    }
     
    //三角型的下垂墙
    private void AddAnyTriRoof(GALSARENSingleDrawParameter parameter, int _id)
    {
        // Draws a triangular roof panel inside a wrapper object under the frame root. The roof
        // mesh uses the glass prefab, and its line-press bars are drawn when AnyLinePressGroup is
        // not null. The wrapper is created and parented before the model is asked for the roof.
        var frm = LoadParameterFrame(parameter.OwnID);
        var wrapper = new GameObject(); 
        wrapper.transform.SetParent(frm.AttachObject.transform);

        AnyTriRoof anyTriRoof = null;
        GALSARENBaseStruct ccBaseStruct = frm.AddTriRoof(parameter.WorldPosVector);
        if (ccBaseStruct != null)
        {
            anyTriRoof = ccBaseStruct.ccBase as AnyTriRoof;
        }

        if (anyTriRoof != null)
        {

            //画框体
            GameObject singleDrawObject = null;
            // The roof panel is a copy of the glass prefab with the roof's own mesh.
            singleDrawObject = Instantiate(_anyGlassPrefab) as GameObject;
            singleDrawObject.name = "AnyTriRoof" + Guid.NewGuid().GetHashCode();
            singleDrawObject.transform.SetParent(wrapper.transform);

            var meshFilter = singleDrawObject.GetComponent<MeshFilter>();
            var mesh = new Mesh()
            {
                vertices = CCMathHelper.TransVectorDToVectorArray(anyTriRoof.Vertices),
                triangles = anyTriRoof.Triangles,
                uv = CCMathHelper.TransVectorDToVectorArray(anyTriRoof.Uvs),
                normals = CCMathHelper.TransVectorDToVectorArray(anyTriRoof.Normals),
            };
            meshFilter.mesh = mesh;
            var meshCollider = singleDrawObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                singleDrawObject.AddComponent<MeshCollider>();
            }
            // localPosition is set after the panel is parented to the wrapper, so DrawCenterPt3 is
            // read relative to the wrapper here. The other builders set world positions before
            // parenting.
            singleDrawObject.transform.localPosition = anyTriRoof.DrawCenterPt3;

            //关联属性
            var bar = singleDrawObject.GetComponent<AnyBarSelfMgr>();
            bar.Vertices = anyTriRoof.OutLineVertices;
            bar.OwnGameObject = singleDrawObject;
            bar.OwnFrameGameObject = frm.AttachObject;

            anyTriRoof.AttachObject = singleDrawObject;

            //气压线
            if (anyTriRoof.AnyLinePressGroup != null && parameter.cmdType != SHCommandType.Create_AnyWall)
            {
                // Line-press bars go under the roof panel and name it as OwnGameObject.
                anyTriRoof.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLinePressPrefab) as GameObject;
                    any.transform.SetParent(singleDrawObject.transform);
                    any.name = "LinePress" + Guid.NewGuid().GetHashCode();
                    var meshFilter2 = any.GetComponent<MeshFilter>();
                    var mesh2 = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter2.mesh = mesh2;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem1 = any.GetComponent<AnyBarSelfMgr>();
                    baritem1.Vertices = x.OutLineVertices;
                    baritem1.OwnGameObject = singleDrawObject;
                    baritem1.OwnFrameGameObject = frm.AttachObject;
                    any.transform.SetParent(any.transform);
                    x.AttachObject = any;
                });
            }
            UpdateReleationList(_id, ccBaseStruct);

            // The roof panel, not the wrapper, is mapped to the model and is the object OnUndo
            // looks up and destroys.
            UpdateStactReleation(_id, singleDrawObject, anyTriRoof);
        }
    }

    /// <summary>
    /// 添加弧形屋顶
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddAnyArcUniform(GALSARENSingleDrawParameter parameter, int _id)
    {
        // Draws an arc roof as a group object holding one panel and its arc mullion bars. Any
        // failure of AddArcUniform, whether a null result or a model that is not an AnyArc,
        // returns before anything is created.
        var frm = LoadParameterFrame(parameter.OwnID);

        var ccBaseStruct = frm.AddArcUniform(parameter.WorldPosVector, parameter.cmdType);
        if (ccBaseStruct == null)
        {
            return;
        }

        AnyArc arc = ccBaseStruct.ccBase as AnyArc;
        if (arc == null)
        {
            return;
        }

        if (arc != null)
        {
            //编组
            //画框体 
            GameObject anyArcObject = new GameObject("AnyArc" + Guid.NewGuid().GetHashCode());
            // The group is parented under the frame root and linked to the model before any child
            // exists, so both children below can be placed inside it.
            anyArcObject.transform.SetParent(frm.AttachObject.transform);
            arc.AttachObject = anyArcObject;

            // The arc panel uses the glass prefab. Its position is set while it has no parent, so
            // it is a world position that SetParent keeps.
            var any = Instantiate(_anyGlassPrefab) as GameObject;
            any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
            var frameAny = arc;

            var meshFilter = any.GetComponent<MeshFilter>();
            var mesh = new Mesh()
            {
                vertices = CCMathHelper.TransVectorDToVectorArray(frameAny.Vertices),
                triangles = frameAny.Triangles,
                uv = CCMathHelper.TransVectorDToVectorArray(frameAny.Uvs),
                normals = CCMathHelper.TransVectorDToVectorArray(frameAny.Normals),
            };
            meshFilter.mesh = mesh;
            var meshCollider = any.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                any.AddComponent<MeshCollider>();
            }
            any.transform.localPosition = frameAny.DrawCenterPt3;

            //关联属性
            var bar = any.GetComponent<AnyBarSelfMgr>();
            bar.Vertices = frameAny.OutLineVertices;
            bar.OwnGameObject = any;
            bar.OwnFrameGameObject = frm.AttachObject;
            any.transform.SetParent(anyArcObject.transform);

            // Arc mullions are drawn with the line-press prefab and name the group as
            // OwnGameObject. AnyMullionBarList is iterated without a null test, so the model must
            // supply a list.
            arc.AnyMullionBarList.ForEach(x =>
            {
                var item = Instantiate(_anyLinePressPrefab) as GameObject;
                item.transform.SetParent(anyArcObject.transform);
                item.name = "AnyMullionBar" + Guid.NewGuid().GetHashCode();
                var meshFilter1 = item.GetComponent<MeshFilter>();
                var mesh1 = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                    triangles = x.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                };
                meshFilter1.mesh = mesh1;
                var meshCollider1 = item.GetComponent<MeshCollider>();
                if (meshCollider1 == null)
                {
                    item.AddComponent<MeshCollider>();
                }
                item.transform.position = x.DrawCenterPt3;

                //关联属性
                var baritem1 = item.GetComponent<AnyBarSelfMgr>();
                baritem1.Vertices = x.OutLineVertices;
                baritem1.OwnGameObject = anyArcObject;
                baritem1.OwnFrameGameObject = frm.AttachObject;
                x.AttachObject = item;
            });

 
            UpdateReleationList(_id, ccBaseStruct);

            // The group object is what gets registered, so undo removes the panel and the mullions
            // together.
            UpdateStactReleation(_id, anyArcObject, arc);
        }

    } 

    /// <summary>
    /// Resolves OwnID to a frame model through GALSARENReleationMap. It returns null when the id is
    /// absent or when its entry is not a FrameBase, for example when OwnID names a bar. Of its
    /// callers, only AddAnyBar returns early on null; the others read members of the result
    /// directly.
    /// </summary>
    private static FrameBase LoadParameterFrame(int _ownID)
    {
        FrameBase frm = null;
        if (VirtualSunHouseHelper.GALSARENReleationMap.ContainsKey(_ownID))
        {
            FrameBase tframe = VirtualSunHouseHelper.GALSARENReleationMap[_ownID] as FrameBase;
            if (tframe != null)
            {
                frm = tframe;
            }
        }

        if (frm != null && frm.AttachObject == null)
        {
            if (VirtualSunHouseHelper.GALSARENReleationMap.ContainsKey(_ownID))
            {
                FrameBase tframe = VirtualSunHouseHelper.GALSARENReleationMap[_ownID] as FrameBase;
                if (tframe != null)
                {
                    frm = tframe;
                }
            }
        }

        return frm;
    }

    //更新引用
    private static void UpdateReleationList(int _id, GALSARENBaseStruct ccBaseStruct)
    {
        //对齐树
        var frameTree = new BoTree<int>();
        // Adds a DrawTree node for the new element and links it from the node of each related
        // owner. For each entry in releationlist, the owner element's GameObject is turned back
        // into an id, and ids below zero are skipped. A link is added only if that node does not
        // already hold one with Data equal to _id. Example: new id 7 with two related items owned
        // by frame 3 gives node 3 one link to node 7, not two.
        frameTree.Data = _id;
        VirtualSunHouseHelper.DrawTree.AddNode(frameTree);
        ccBaseStruct.releationlist.ForEach(x =>
        {
            int targetID = VirtualSunHouseHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
            if (targetID >= 0)
            {
                // FirstOrDefault takes the first node with that id, so if DrawTree held two nodes
                // with equal Data, only the first would gain the link.
                BoTree<int> temp_bit = VirtualSunHouseHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                if (!temp_bit.ReleationData.Any(item => item.Data == _id))
                {
                    temp_bit.ReleationData.Add(frameTree);
                }
            }
        });
    }

    /// <summary>
    /// Draws one half of a double window leaf inside _parentObject. It creates a child container,
    /// then leaf bars, a pane with line-press bars, an open-way marker, a lock and hinges. The
    /// frame is looked up again from OwnID only to read its root GameObject, which every part
    /// stores as OwnFrameGameObject.
    /// </summary>
    private void CreateFixedLeaf(GALSARENDrawBaseParameter _parameter, GameObject _parentObject, AnyFixedLeaf _anyFixedLeaf)
    {
        var frame = LoadParameterFrame(_parameter.OwnID);
        if (_anyFixedLeaf != null)
        {
            var item = _anyFixedLeaf;
            var ownframe = frame.AttachObject;

            // The half's container gets an AnyBarSelfMgr pointing at the group. The container is
            // not entered in the lookup tables; only item.AttachObject links the model half to it.
            var any1 = new GameObject("AnyFixedLeaf" + Guid.NewGuid().GetHashCode());
            any1.transform.position = item.DrawCenterPt3;
            any1.transform.SetParent(_parentObject.transform);
            item.AttachObject = any1;

            //关联属性
            var baritem1 = any1.AddComponent<AnyBarSelfMgr>();
            baritem1.OwnGameObject = _parentObject;
            baritem1.OwnFrameGameObject = ownframe;
            any1.transform.SetParent(_parentObject.transform);

            //扇框料
            if (item.LeafBarList != null)
            {
                // Leaf bars of a half name _parentObject, the double-leaf group, as OwnGameObject.
                // Code that follows OwnGameObject from a bar therefore reaches the whole double
                // leaf, not this half.
                item.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(any1.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = _parentObject;
                    baritem.OwnFrameGameObject = ownframe;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (item.AnyGlass != null)
            {
                var glass = item.AnyGlass;
                if (glass != null)
                {
                    GameObject any = null;
                    // Pane prefab by command: glass for Create_AnyDoubleGlassLeaf or
                    // Create_AnyDoubleLeafDoor, fly screen for Create_AnyDoubleScreenLeaf.
                    // AddAnyDoubleLeaf sends only the two double-leaf commands, and each of them
                    // has a branch.
                    if (_parameter.cmdType ==SHCommandType.Create_AnyDoubleGlassLeaf||_parameter.cmdType ==SHCommandType.Create_AnyDoubleLeafDoor)
                    {
                        any = Instantiate(_anyGlassPrefab) as GameObject;
                        any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
                    }
                    else if (_parameter.cmdType == SHCommandType.Create_AnyDoubleScreenLeaf)
                    {
                        any = Instantiate(_anyFlyScreenPrefab) as GameObject;
                        any.name = "AnyFlyScreen" + Guid.NewGuid().GetHashCode();
                    }

                    any.transform.SetParent(any1.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = ownframe;
                    glass.AttachObject = any;

                    if (glass.AnyLinePressGroup != null)
                    {
                        // Inside this lambda, any1 is the new line-press object, not the half's
                        // container. It goes under the pane and names the pane as OwnGameObject.
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = ownframe;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
             
            //开启方向
            if (item.AnyLeafOpenWayObject != null)
            {
                // The open-way marker of a half names the group, not the half's own container, as
                // OwnGameObject, matching the leaf bars.
                var any = new GameObject();
                any.transform.position = item.AnyLeafOpenWayObject.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "LeafOpenWay" + Guid.NewGuid().GetHashCode();
                //关联属性
                var baritem = any.AddComponent<AnyOpenWaySelfMgr>();
                baritem.FullLine = item.AnyLeafOpenWayObject.FullLine;
                baritem.OpenWayLength = item.AnyLeafOpenWayObject.OpenWayPtLength;
                baritem.Vertices = item.AnyLeafOpenWayObject.OpenWayVertices;
                baritem.OwnGameObject = _parentObject;
                baritem.OwnFrameGameObject = ownframe;
                item.AnyLeafOpenWayObject.AttachObject = any;
            }
            //把手
            if (item.AnyLeafLock != null)
            {
                // The lock and hinges of a half are parented under that half's container, so each
                // half carries its own hardware.
                var any = Instantiate(_anyLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Lock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Vertices),
                    triangles = item.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafLock.AttachObject = any;
            }
            //合页
            if (item.AnyLeafHinge0 != null)
            {
                // Hinges are optional per half; each is built only when its model is not null.
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge0.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Vertices),
                    triangles = item.AnyLeafHinge0.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge0.AttachObject = any;
            }

            //合页
            if (item.AnyLeafHinge1 != null)
            {
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge1.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Vertices),
                    triangles = item.AnyLeafHinge1.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge1.AttachObject = any;
            }
        }
    }

    /// <summary>
    /// Draws one folding leaf of a group. It builds the same parts as CreateFixedLeaf plus a floor
    /// lock, but the pane always uses the glass prefab. Bars and the open-way marker name the fold
    /// group as OwnGameObject. The container uses the same AnyFixedLeaf name prefix as the halves
    /// of a double leaf.
    /// </summary>
    private void CreateFoldableLeaf(GALSARENDrawBaseParameter _parameter, GameObject _parentObject, AnyFoldableLeaf _anyFixedLeaf)
    {
        var frame = LoadParameterFrame(_parameter.OwnID);
        if (_anyFixedLeaf != null)
        {
            var item = _anyFixedLeaf;
            var ownframe = frame.AttachObject;

            // Each fold leaf gets its own container under the group, placed in world space at its
            // own DrawCenterPt3, so the leaves keep separate positions inside the group.
            var any1 = new GameObject("AnyFixedLeaf" + Guid.NewGuid().GetHashCode());
            any1.transform.position = item.DrawCenterPt3;
            any1.transform.SetParent(_parentObject.transform);
            item.AttachObject = any1;

            //关联属性
            var baritem1 = any1.AddComponent<AnyBarSelfMgr>();
            baritem1.OwnGameObject = _parentObject;
            baritem1.OwnFrameGameObject = ownframe;
            any1.transform.SetParent(_parentObject.transform);

            //扇框料
            if (item.LeafBarList != null)
            {
                // Bars go under the leaf's container but name the whole fold group as
                // OwnGameObject.
                item.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(any1.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = _parentObject;
                    baritem.OwnFrameGameObject = ownframe;
                    x.AttachObject = any;
                });
            }

            //玻璃
            if (item.AnyGlass != null)
            {
                var glass = item.AnyGlass;
                if (glass != null)
                {
                    GameObject any = null;
                    // No command test here: every folding leaf gets the glass prefab for its pane.
                    any = Instantiate(_anyGlassPrefab) as GameObject;
                    any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();

                    any.transform.SetParent(any1.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = ownframe;
                    glass.AttachObject = any;

                    if (glass.AnyLinePressGroup != null)
                    {
                        // The line-press object created in this lambda is also called any1, but it
                        // refers to the new bar, which is parented under the pane.
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = ownframe;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }

            //开启方向
            if (item.AnyLeafOpenWayObject != null)
            {
                // The open-way marker carries line data only and names the fold group as
                // OwnGameObject.
                var any = new GameObject();
                any.transform.position = item.AnyLeafOpenWayObject.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "LeafOpenWay" + Guid.NewGuid().GetHashCode();
                //关联属性
                var baritem = any.AddComponent<AnyOpenWaySelfMgr>();
                baritem.FullLine = item.AnyLeafOpenWayObject.FullLine;
                baritem.OpenWayLength = item.AnyLeafOpenWayObject.OpenWayPtLength;
                baritem.Vertices = item.AnyLeafOpenWayObject.OpenWayVertices;
                baritem.OwnGameObject = _parentObject;
                baritem.OwnFrameGameObject = ownframe;
                item.AnyLeafOpenWayObject.AttachObject = any;
            }
            //把手
            if (item.AnyLeafLock != null)
            {
                var any = Instantiate(_anyLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Lock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Vertices),
                    triangles = item.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafLock.AttachObject = any;
            }

            //地锁
            if (item.AnyLeafDoorLock != null)
            {
                // Folding leaves can carry a floor lock, drawn from the door-lock prefab;
                // CreateFixedLeaf has no such branch.
                var any = Instantiate(_anyDoorLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafDoorLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "DoorLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Vertices),
                    triangles = item.AnyLeafDoorLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafDoorLock.AttachObject = any;
            }

            //合页
            if (item.AnyLeafHinge0 != null)
            {
                // Each hinge is drawn only when its model is present, under this leaf's container.
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge0.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Vertices),
                    triangles = item.AnyLeafHinge0.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge0.AttachObject = any;
            }
            //合页
            if (item.AnyLeafHinge1 != null)
            {
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge1.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Vertices),
                    triangles = item.AnyLeafHinge1.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge1.AttachObject = any;
            }
        }
    }

    /// <summary>
    /// Door half of a double leaf door. It works like CreateFixedLeaf but always uses a glass pane,
    /// adds a floor lock from AnyLeafDoorLock, and names the container with the AnyFixedDoor
    /// prefix. AddAnyDoubleLeafDoor calls it once per side, with the same group as parent.
    /// </summary>
    private void CreateFixedDoor(GALSARENDrawBaseParameter _parameter, GameObject _parentObject, AnyFixedLeaf _anyFixedLeaf)
    {
        var frame = LoadParameterFrame(_parameter.OwnID);
        if (_anyFixedLeaf != null)
        {
            var item = _anyFixedLeaf;
            var ownframe = frame.AttachObject;

            // item.AttachObject links the model half to this container. The half is not in the
            // lookup tables, so this link is the way from the model to its scene object.
            var any1 = new GameObject("AnyFixedDoor" + Guid.NewGuid().GetHashCode());
            any1.transform.position = item.DrawCenterPt3;
            any1.transform.SetParent(_parentObject.transform);
            item.AttachObject = any1;

            //关联属性
            var baritem1 = any1.AddComponent<AnyBarSelfMgr>();
            baritem1.OwnGameObject = _parentObject;
            baritem1.OwnFrameGameObject = ownframe;
            any1.transform.SetParent(_parentObject.transform);

            //扇框料
            if (item.LeafBarList != null)
            {
                // Door bars name the door group as OwnGameObject, like the window halves.
                item.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(any1.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = _parentObject;
                    baritem.OwnFrameGameObject = ownframe;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (item.AnyGlass != null)
            {
                var glass = item.AnyGlass;
                if (glass != null)
                {
                    // Door panes always use the glass prefab, whatever cmdType holds.
                    var any = Instantiate(_anyGlassPrefab) as GameObject;
                    any.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
                    any.transform.SetParent(any1.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = ownframe;
                    glass.AttachObject = any;

                    //气压线
                    if (glass.AnyLinePressGroup != null)
                    {
                        // The line-press object named any1 in this lambda hangs under the pane and
                        // names the pane as OwnGameObject.
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = ownframe;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
  
            //开启方向
            if (item.AnyLeafOpenWayObject != null)
            {
                // The open-way marker for a door half names the group as OwnGameObject.
                var any = new GameObject();
                any.transform.position = item.AnyLeafOpenWayObject.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "LeafOpenWay" + Guid.NewGuid().GetHashCode();
                //关联属性
                var baritem = any.AddComponent<AnyOpenWaySelfMgr>();
                baritem.FullLine = item.AnyLeafOpenWayObject.FullLine;
                baritem.OpenWayLength = item.AnyLeafOpenWayObject.OpenWayPtLength;
                baritem.Vertices = item.AnyLeafOpenWayObject.OpenWayVertices;
                baritem.OwnGameObject = _parentObject;
                baritem.OwnFrameGameObject = ownframe;
                item.AnyLeafOpenWayObject.AttachObject = any;
            }
            //把手
            if (item.AnyLeafLock != null)
            {
                var any = Instantiate(_anyLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Lock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Vertices),
                    triangles = item.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafLock.AttachObject = any;
            }
    
            //地锁
            if (item.AnyLeafDoorLock != null)
            {
                // The floor lock uses the door-lock prefab and sits under the half's container.
                var any = Instantiate(_anyDoorLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafDoorLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "DoorLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Vertices),
                    triangles = item.AnyLeafDoorLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafDoorLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafDoorLock.AttachObject = any;
            }

            //合页
            if (item.AnyLeafHinge0 != null)
            {
                // Hinges for door halves are built like window hinges, each only when its model is
                // not null.
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge0.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Vertices),
                    triangles = item.AnyLeafHinge0.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge0.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge0.AttachObject = any;
            }
            //合页
            if (item.AnyLeafHinge1 != null)
            {
                var any = Instantiate(_anyHingePrefab) as GameObject;
                any.transform.position = item.AnyLeafHinge1.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "Hinge0" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Vertices),
                    triangles = item.AnyLeafHinge1.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafHinge1.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafHinge1.AttachObject = any;
            }
        }
    }

    /// <summary>
    /// Draws one sash of a sash set: leaf bars, a pane whose prefab follows item.IsGlass, and a
    /// lock from the sash-lock prefab. This builder draws no open-way marker and no hinges for
    /// sashes.
    /// </summary>
    private void CreateSashFixedLeaf(GALSARENDrawBaseParameter _parameter, GameObject _parentObject, AnySashFixedLeaf _anyFixedLeaf)
    {
        var frame = LoadParameterFrame(_parameter.OwnID);
        if (_anyFixedLeaf != null)
        {
            var item = _anyFixedLeaf;
            var ownframe = frame.AttachObject;

            // The sash container sits in world space at DrawCenterPt3 under the set's group and
            // names the group as OwnGameObject.
            var any1 = new GameObject("AnySashFixedLeaf" + Guid.NewGuid().GetHashCode());
            any1.transform.position = item.DrawCenterPt3;
            any1.transform.SetParent(_parentObject.transform);
            item.AttachObject = any1;

            //关联属性
            var baritem1 = any1.AddComponent<AnyBarSelfMgr>();
            baritem1.OwnGameObject = _parentObject;
            baritem1.OwnFrameGameObject = ownframe;
            any1.transform.SetParent(_parentObject.transform);

            //扇框料
            if (item.LeafBarList != null)
            {
                // Sash bars name the set's group, not the single sash, as OwnGameObject.
                item.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(any1.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = _parentObject;
                    baritem.OwnFrameGameObject = ownframe;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (item.AnyGlass != null)
            {
                var glass = item.AnyGlass;
                if (glass != null)
                {
                    // IsGlass picks both the prefab and the name prefix for each sash separately:
                    // true gives glass, false gives fly screen. One set can therefore mix glass
                    // and screen sashes.
                    var any = Instantiate(item.IsGlass ? _anyGlassPrefab : _anyFlyScreenPrefab) as GameObject;
                    any.name = (item.IsGlass ? "AnyGlass" : "AnyFlyScreen") + Guid.NewGuid().GetHashCode();
                    any.transform.SetParent(any1.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = ownframe;
                    glass.AttachObject = any;

                    // Line-press bars are drawn for either pane kind whenever the pane has a
                    // line-press group.
                    if (glass.AnyLinePressGroup != null)
                    {
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = ownframe;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
            //把手
            if (item.AnyLeafLock != null)
            {
                // Sashes use the sash-lock prefab rather than the lock prefab used on hinged
                // leaves.
                var any = Instantiate(_anySashLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "SashLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Vertices),
                    triangles = item.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafLock.AttachObject = any;
            }
        }
    }

    /// <summary>
    /// Door form of CreateSashFixedLeaf. It draws the same bars, pane and sash lock, plus a floor
    /// lock read from item.AnyDoorLock (not AnyLeafDoorLock, as on hinged leaves) and drawn with
    /// the sash floor-lock prefab.
    /// </summary>
    private void CreateSashFixedDoor(GALSARENDrawBaseParameter _parameter, GameObject _parentObject, AnySashFixedLeaf _anyFixedLeaf)
    {
        var frame = LoadParameterFrame(_parameter.OwnID);
        if (_anyFixedLeaf != null)
        {
            var item = _anyFixedLeaf;
            var ownframe = frame.AttachObject;

            // The container uses the AnySashFixedDoor prefix; its links to the group match those
            // of window sashes.
            var any1 = new GameObject("AnySashFixedDoor" + Guid.NewGuid().GetHashCode());
            any1.transform.position = item.DrawCenterPt3;
            any1.transform.SetParent(_parentObject.transform);
            item.AttachObject = any1;

            //关联属性
            var baritem1 = any1.AddComponent<AnyBarSelfMgr>();
            baritem1.OwnGameObject = _parentObject;
            baritem1.OwnFrameGameObject = ownframe;
            any1.transform.SetParent(_parentObject.transform);

            //扇框料
            if (item.LeafBarList != null)
            {
                item.LeafBarList.ForEach(x =>
                {
                    var any = Instantiate(_anyLeafBarPrefab) as GameObject;
                    any.transform.SetParent(any1.transform);
                    any.name = "LeafBar" + Guid.NewGuid().GetHashCode();
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                        triangles = x.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = x.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = x.OutLineVertices;
                    baritem.OwnGameObject = _parentObject;
                    baritem.OwnFrameGameObject = ownframe;
                    x.AttachObject = any;
                });
            }

            //画玻璃
            if (item.AnyGlass != null)
            {
                var glass = item.AnyGlass;
                if (glass != null)
                {
                    // As for window sashes, IsGlass picks the prefab and the name prefix for each
                    // sash.
                    var any = Instantiate(item.IsGlass ? _anyGlassPrefab : _anyFlyScreenPrefab) as GameObject;
                    any.name = (item.IsGlass ? "AnyGlass" : "AnyFlyScreen") + Guid.NewGuid().GetHashCode();
                    any.transform.SetParent(any1.transform);
                    var meshFilter = any.GetComponent<MeshFilter>();
                    var mesh = new Mesh()
                    {
                        vertices = CCMathHelper.TransVectorDToVectorArray(glass.Vertices),
                        triangles = glass.Triangles,
                        uv = CCMathHelper.TransVectorDToVectorArray(glass.Uvs),
                        normals = CCMathHelper.TransVectorDToVectorArray(glass.Normals),
                    };
                    meshFilter.mesh = mesh;
                    var meshCollider = any.GetComponent<MeshCollider>();
                    if (meshCollider == null)
                    {
                        any.AddComponent<MeshCollider>();
                    }
                    any.transform.position = glass.DrawCenterPt3;

                    //关联属性
                    var baritem = any.GetComponent<AnyBarSelfMgr>();
                    baritem.Vertices = glass.OutLineVertices;
                    baritem.OwnGameObject = any;
                    baritem.OwnFrameGameObject = ownframe;
                    glass.AttachObject = any;

                    if (glass.AnyLinePressGroup != null)
                    {
                        glass.AnyLinePressGroup.LinePressBarList.ForEach(x =>
                        {
                            var any1 = Instantiate(_anyLinePressPrefab) as GameObject;
                            any1.transform.SetParent(any.transform);
                            any1.name = "LinePress" + Guid.NewGuid().GetHashCode();
                            var meshFilter1 = any1.GetComponent<MeshFilter>();
                            var mesh1 = new Mesh()
                            {
                                vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices),
                                triangles = x.Triangles,
                                uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs),
                                normals = CCMathHelper.TransVectorDToVectorArray(x.Normals),
                            };
                            meshFilter1.mesh = mesh1;
                            var meshCollider1 = any1.GetComponent<MeshCollider>();
                            if (meshCollider1 == null)
                            {
                                any1.AddComponent<MeshCollider>();
                            }
                            any1.transform.position = x.DrawCenterPt3;

                            //关联属性
                            var baritem1 = any1.GetComponent<AnyBarSelfMgr>();
                            baritem1.Vertices = x.OutLineVertices;
                            baritem1.OwnGameObject = any;
                            baritem1.OwnFrameGameObject = ownframe;
                            any1.transform.SetParent(any1.transform);
                            x.AttachObject = any1;
                        });
                    }
                }
            }
            //把手
            if (item.AnyLeafLock != null)
            {
                // The sash lock is built first, then the optional floor lock; both are parented
                // under this sash's container.
                var any = Instantiate(_anySashLockPrefab) as GameObject;
                any.transform.position = item.AnyLeafLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "SashLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Vertices),
                    triangles = item.AnyLeafLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyLeafLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyLeafLock.AttachObject = any;
            }
            //地锁
            if (item.AnyDoorLock != null)
            {
                var any = Instantiate(_anySashDoorLockPrefab) as GameObject;
                any.transform.position = item.AnyDoorLock.DrawCenterPt3;
                any.transform.SetParent(any1.transform);
                any.name = "SashDoorLock" + Guid.NewGuid().GetHashCode();
                var meshFilter = any.GetComponent<MeshFilter>();
                var mesh = new Mesh()
                {
                    vertices = CCMathHelper.TransVectorDToVectorArray(item.AnyDoorLock.Vertices),
                    triangles = item.AnyDoorLock.Triangles,
                    uv = CCMathHelper.TransVectorDToVectorArray(item.AnyDoorLock.Uvs),
                    normals = CCMathHelper.TransVectorDToVectorArray(item.AnyDoorLock.Normals),
                };
                meshFilter.mesh = mesh;
                item.AnyDoorLock.AttachObject = any;
            }
        }
    }
    #endregion

    #region AnyFrame信息文字
    /// <summary>
    /// Rebuilds the labels of every frame whose root GameObject is registered in
    /// GALSARENObjectScript. Entries whose model is not a FrameBase, such as bars or leaves, are
    /// skipped.
    /// </summary>
    public void UpdateAllAnyInfo()
    {
        foreach (var item in VirtualSunHouseHelper.GALSARENObjectScript)
        {
            FrameBase frm = item.Value as FrameBase;
            if (frm != null)
            {
                UpdateAnyInfo(frm);
            }
        }
    }

    /// <summary>
    /// Clean must run first. CleanAnyInfo destroys the current label objects and empties the lists;
    /// CreateAnyInfo then calls ReCalInfoLabel and draws one object per entry. In the reverse
    /// order, the cleaning step would destroy the labels that were just created.
    /// </summary>
    public void UpdateAnyInfo(FrameBase _frm)
    {
        CleanAnyInfo(_frm);
        CreateAnyInfo(_frm);
    }

    /// <summary>
    /// 销毁所有
    /// </summary>
    private void CleanAnyInfo(FrameBase _frm)
    {
        // A null frame is ignored, but each of the five label lists must be non-null. Unity defers
        // Destroy to the end of the frame, so the old labels are still in the scene while new ones
        // are built in the same frame. Clearing the lists right away keeps them from holding
        // objects that are about to be destroyed.
        if (_frm == null)
        {
            return;
        }
        _frm.HBarInfoLabelList.ForEach(x => { Destroy(x.AttachObject); });
        _frm.HBarInfoLabelList.Clear();

        _frm.VBarInfoLabelList.ForEach(x => { Destroy(x.AttachObject); });
        _frm.VBarInfoLabelList.Clear();

        _frm.FrameHProjectionInfoLabelList.ForEach(x => { Destroy(x.AttachObject); });
        _frm.FrameHProjectionInfoLabelList.Clear();

        _frm.FrameVProjectionInfoLabelList.ForEach(x => { Destroy(x.AttachObject); });
        _frm.FrameVProjectionInfoLabelList.Clear();

        _frm.ArcBarInfoLabelList.ForEach(x => { Destroy(x.AttachObject); });
        _frm.ArcBarInfoLabelList.Clear();
    }
    /// <summary>
    /// 创建所有
    /// </summary>
    private void CreateAnyInfo(FrameBase _frm)
    {
        //创建信息
        if (_frm == null)
        {
            return;
        }

        // ReCalInfoLabel runs before any list is read, so the loops below see whatever label
        // entries it leaves for the frame's current layout.
        _frm.ReCalInfoLabel();
        var frameObject = _frm.AttachObject;

        if (_frm.FrameHProjectionInfoLabelList != null)
        {
            _frm.FrameHProjectionInfoLabelList.ForEach(item =>
            {
                // Every label is parented to the frame root, so destroying the frame also removes
                // its labels. AnyInfoLabelData keeps the label model, and the SetLineRender
                // helpers apply its start line, end line and value to the new object.
                var any = Instantiate(_anyFrameHInfoLabelPrefab) as GameObject;
                any.name = "InfoLabel_FrameH" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.GetComponent<AnyInfoLabelData>().anyInfoLabel = item;
                VirtualSunHouseHelper.SetLineRenderStart(any, item.SLineArray);
                VirtualSunHouseHelper.SetLineRenderEnd(any, item.ELineArray);
                VirtualSunHouseHelper.SetLineRenderValue(any, item);
                item.AttachObject = any;
            });

        }
        if (_frm.FrameVProjectionInfoLabelList != null)
        {
            _frm.FrameVProjectionInfoLabelList.ForEach(item =>
            {
                // Vertical projection labels follow the same steps with the frame V prefab.
                var any = Instantiate(_anyFrameVInfoLabelPrefab) as GameObject;
                any.name = "InfoLabel_FrameV" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.GetComponent<AnyInfoLabelData>().anyInfoLabel = item;
                VirtualSunHouseHelper.SetLineRenderStart(any, item.SLineArray);
                VirtualSunHouseHelper.SetLineRenderEnd(any, item.ELineArray);
                VirtualSunHouseHelper.SetLineRenderValue(any, item);
                item.AttachObject = any;
            });

        }
        if (_frm.ArcBarInfoLabelList != null)
        {
            _frm.ArcBarInfoLabelList.ForEach(item =>
            {
                // Arc labels set both attached bars to the same FrameBar and leave anyInfoLabel
                // null. The arc label model reaches the object only through the line-render
                // helpers and item.AttachObject.
                var any = Instantiate(_anyArcInfoLabelPrefab) as GameObject;
                any.name = "InfoLabel_FrameArcBar" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.GetComponent<AnyInfoLabelData>().attachMinBar = item.FrameBar;
                any.GetComponent<AnyInfoLabelData>().attachMaxBar = item.FrameBar;
                any.GetComponent<AnyInfoLabelData>().anyInfoLabel = null;
                VirtualSunHouseHelper.SetLineRenderStart(any, item.SLineArray);
                VirtualSunHouseHelper.SetLineRenderEnd(any, item.ELineArray);
                VirtualSunHouseHelper.SetLineRenderValue(any, item);
                item.AttachObject = any;
            });

        }
        if (_frm.HBarInfoLabelList != null)
        {
            _frm.HBarInfoLabelList.ForEach(item =>
            {
                // Entries of HBarInfoLabelList are drawn with the V label prefab, and entries of
                // VBarInfoLabelList below with the H prefab. Each label object gets the entry's
                // AttachMinBar and AttachMaxBar along with the entry itself.
                var any = Instantiate(_anyVInfoLabelPrefab) as GameObject;
                any.name = "InfoLabel_MullionHBar" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.GetComponent<AnyInfoLabelData>().attachMinBar = item.AttachMinBar;
                any.GetComponent<AnyInfoLabelData>().attachMaxBar = item.AttachMaxBar;
                any.GetComponent<AnyInfoLabelData>().anyInfoLabel = item;
                VirtualSunHouseHelper.SetLineRenderStart(any, item.SLineArray);
                VirtualSunHouseHelper.SetLineRenderEnd(any, item.ELineArray);
                VirtualSunHouseHelper.SetLineRenderValue(any, item);
                item.AttachObject = any;
            });
        }
        if (_frm.VBarInfoLabelList != null)
        {
            _frm.VBarInfoLabelList.ForEach(item =>
            {
                // Each vertical-bar label is parented to the frame root and linked back through
                // item.AttachObject, which CleanAnyInfo later destroys.
                var any = Instantiate(_anyHInfoLabelPrefab) as GameObject;
                any.name = "InfoLabel_MullionV" + Guid.NewGuid().GetHashCode();
                any.transform.SetParent(frameObject.transform);
                any.GetComponent<AnyInfoLabelData>().attachMinBar = item.AttachMinBar;
                any.GetComponent<AnyInfoLabelData>().attachMaxBar = item.AttachMaxBar;
                any.GetComponent<AnyInfoLabelData>().anyInfoLabel = item;
                VirtualSunHouseHelper.SetLineRenderStart(any, item.SLineArray);
                VirtualSunHouseHelper.SetLineRenderEnd(any, item.ELineArray);
                VirtualSunHouseHelper.SetLineRenderValue(any, item);
                item.AttachObject = any;
            });
        }
    }
     
    #endregion
}
