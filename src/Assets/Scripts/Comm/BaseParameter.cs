/*
 * Serializable parameter records, all deriving from BaseParameter, that carry the data one command
 * needs to create or edit a part of a window model. The creation records hold the frame being
 * worked on, its ID and two pointer positions, and the join bar and corner bar records set their
 * command type in their constructors. Most edit records pair a PreData snapshot with a CurrentData
 * snapshot of the same detail type, next to a live reference to the edited object and its
 * TargetID. The glass record keeps whole hole lists before and after instead of a detail pair.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    [System.Serializable]
    public class SecurityParameter : BaseParameter
    {
        /// <summary>
        /// Count is the one field that sets this creation record apart from the double-leaf, sash
        /// and fold-leaf records, which carry only the same four fields.
        /// </summary>
        [SerializeField] public int OwnID;
        /// <summary>
        /// The frame reference has no [SerializeField] mark, unlike the ID and position fields
        /// beside it.
        /// </summary>
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
        [SerializeField] public int Count;
    }

    /// <summary>
    /// 创建斜对开窗
    /// </summary>
    [System.Serializable]
    public class DoubleLeafParameter : BaseParameter
    {
        /// <summary>
        /// Same field set as SashParameter and FoldLeafParameter; the three differ only in their
        /// class, so the class itself tells the consumer which part to create.
        /// </summary>
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
    }

    /// <summary>
    /// 创建平开窗
    /// </summary>
    [System.Serializable]
    public class SashParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
    }

    /// <summary>
    /// 创建折叠门
    /// </summary>
    [System.Serializable]
    public class FoldLeafParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
    }

    [System.Serializable]
    public class JoinBarParameter : BaseParameter
    {
        /// <summary>
        /// The parameter order differs from the assignment order (dependOnID comes before
        /// frameJoinType), so callers must pass arguments by position in the signature, not in
        /// field order.
        /// </summary>
        public JoinBarParameter(Vector2 p1MM, Vector2 p2MM, JoinBarPosition joinBarPosition,
            int dependOnID, FrameJoinType frameJoinType)
        {
            // Fixing the inherited type here means every instance built through this constructor
            // is a join bar creation command, without the caller setting it.
            type = CommandType.Create_JoinBar;
            P1MM = p1MM;
            P2MM = p2MM;
            JoinBarPosition = joinBarPosition;
            FrameJoinType = frameJoinType;
            DependOnID = dependOnID;
        }

        /// <summary>
        /// 起点
        /// </summary>
        [SerializeField] public Vector2 P1MM;

        /// <summary>
        /// 终点
        /// </summary>
        [SerializeField] public Vector2 P2MM;

        /// <summary>
        /// 位置左中右
        /// </summary>
        [SerializeField] public JoinBarPosition JoinBarPosition;

        /// <summary>
        /// 框类型：阴框阳框
        /// </summary>
        [SerializeField] public FrameJoinType FrameJoinType;

        /// <summary>
        /// Set from the constructor's dependOnID argument; no check is made on the value here.
        /// </summary>
        [SerializeField] public int DependOnID;
    }

    /// <summary>
    /// 创建转角料参数
    /// </summary>
    [System.Serializable]
    public class CornerBarParameter : BaseParameter
    {
        /// <summary>
        /// All seven values are copied as given, with no range check on CornerAngle or on the two
        /// points.
        /// </summary>
        public CornerBarParameter(Vector2 p1MM, Vector2 p2MM,
            CornerBarPosition cornerBarPosition, FrameJoinPos frameJoinPos,
            int dependOnID, FrameJoinType frameJoinType, float cornerAngle)
        {
            // As in JoinBarParameter, the constructor fixes the inherited command type, here to
            // corner bar creation.
            type = CommandType.Create_CornerBar;
            P1MM = p1MM;
            P2MM = p2MM;
            CornerBarPosition = cornerBarPosition;
            FrameJoinType = frameJoinType;
            FrameJoinPos = frameJoinPos;
            DependOnID = dependOnID;
            CornerAngle = cornerAngle;
        }

        /// <summary>
        /// 起点
        /// </summary>
        [SerializeField] public Vector2 P1MM;

        /// <summary>
        /// 终点
        /// </summary>
        [SerializeField] public Vector2 P2MM;

        /// <summary>
        /// 位置上下左右
        /// </summary>
        [SerializeField] public CornerBarPosition CornerBarPosition;

        /// <summary>
        /// 框类型：阴框阳框
        /// </summary>
        [SerializeField] public FrameJoinType FrameJoinType;

        /// <summary>
        /// 依附在谁上
        /// </summary>
        [SerializeField] public FrameJoinPos FrameJoinPos;

        [SerializeField] public int DependOnID;

        /// <summary>
        /// 转角2料角度
        /// </summary>
        [SerializeField] public float CornerAngle;
    }

    ///UI菜单数据以及实体数据

    #region CC系列

    /// 拼接
    [System.Serializable]
    public class UICCBaseOffsetParameter : BaseParameter
    {
        /// <summary>
        /// PreData and CurrentData use the same detail type, so one record holds the state both
        /// before and after a single edit.
        /// </summary>
        [SerializeField] public UICCBaseOffsetParaDetile PreData;
        [SerializeField] public UICCBaseOffsetParaDetile CurrentData;

        /// <summary>
        /// The live object is held beside TargetID; the two are separate fields, and nothing here
        /// keeps them in step.
        /// </summary>
        public Interface.CCBase ccBase;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 框模型数据

    #region 矩形框边宽性能参数

    [System.Serializable]
    public class UIFrameParameter : BaseParameter
    {
        /// <summary>
        /// Same Pre/Current pattern as the other UI records; the record only stores both snapshots
        /// and applies neither.
        /// </summary>
        [SerializeField] public UIFrameParaDetile PreData;
        [SerializeField] public UIFrameParaDetile CurrentData;
        public Frame Frame;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 正方形边宽性能参数

    /// <summary>
    /// Each frame-shape record below repeats this layout and changes only the detail type and the
    /// type of the object reference.
    /// </summary>
    [System.Serializable]
    public class UIFrameBEWParameter : BaseParameter
    {
        [SerializeField] public UIFrameBEWParaDetile PreData;
        [SerializeField] public UIFrameBEWParaDetile CurrentData;
        public FrameBEW FrameBEW;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 三角形框性能参数

    [System.Serializable]
    public class UIFrameTRParameter : BaseParameter
    {
        [SerializeField] public UIFrameTRParaDetile PreData;
        [SerializeField] public UIFrameTRParaDetile CurrentData;
        public FrameTR FrameTR;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 正三角形框性能参数

    [System.Serializable]
    public class UIFrameSAParameter : BaseParameter
    {
        [SerializeField] public UIFrameSAParaDetile PreData;
        [SerializeField] public UIFrameSAParaDetile CurrentData;
        public FrameSA FrameSA;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 圆形框性能参数

    [System.Serializable]
    public class UIFrameCAParameter : BaseParameter
    {
        [SerializeField] public UIFrameCAParaDetile PreData;
        [SerializeField] public UIFrameCAParaDetile CurrentData;
        public FrameCA FrameCA;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 同心圆形框性能参数

    [System.Serializable]
    public class UIFrameCASParameter : BaseParameter
    {
        [SerializeField] public UIFrameCASParaDetile PreData;
        [SerializeField] public UIFrameCASParaDetile CurrentData;
        public FrameCAS FrameCAS;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 异形框一参数

    [System.Serializable]
    public class UIFrameAParameter : BaseParameter
    {
        [SerializeField] public UIFrameAParaDetile PreData;
        [SerializeField] public UIFrameAParaDetile CurrentData;
        /// <summary>
        /// This field is named Frame but its type is FrameA, unlike UIFrameParameter, where field
        /// and type share the name.
        /// </summary>
        public FrameA Frame;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 异形框二参数

    [System.Serializable]
    public class UIFrameTFParameter : BaseParameter
    {
        [SerializeField] public UIFrameTFParaDetile PreData;
        [SerializeField] public UIFrameTFParaDetile CurrentData;
        /// <summary>
        /// Named Frame like its neighbours, but typed FrameTF.
        /// </summary>
        public FrameTF Frame;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 异形框三参数

    [System.Serializable]
    public class UIFrameUCParameter : BaseParameter
    {
        [SerializeField] public UIFrameUCParaDetile PreData;
        [SerializeField] public UIFrameUCParaDetile CurrentData;
        /// <summary>
        /// Named Frame, typed FrameUC.
        /// </summary>
        public FrameUC Frame;
        [SerializeField] public int TargetID;
    }

    #endregion

    #region 玻璃框内参数

    [System.Serializable]
    public class UIGlassParameter : BaseParameter
    {
        /// <summary>
        /// The glass with its circular and rectangular hole lists after the edit; the Pre lists are
        /// the glass's own lists before it, which Undo gives back.
        /// </summary>
        public Glass Glass;
        /// <summary>
        /// No detail snapshot pair here: the hole state is held as four separate lists, two current
        /// and two previous.
        /// </summary>
        public List<CircleHole> CircleHoleList;
        public List<RectangleHole> RectHoleList;
        /// <summary>
        /// These lists are plain references; whether they share storage with the glass's own lists
        /// depends on who fills them.
        /// </summary>
        public List<CircleHole> PreCircleHoleList;
        public List<RectangleHole> PreRectHoleList;
        [SerializeField] public int TargetID; //框ID
    }

    #endregion

    #region 分格条参数

    [System.Serializable]
    public class UIJoinBarParameter : BaseParameter
    {
        /// <summary>
        /// The PreData and CurrentData snapshots describe the bar held in TargetJoinBar.
        /// </summary>
        [SerializeField] public UIJoinBarParaDetile PreData;

        [SerializeField] public UIJoinBarParaDetile CurrentData;

        public JoinBar TargetJoinBar;
        [SerializeField] public int TargetID; //分格条ID
    }

    #endregion

    #region 转角料组外观参数

    [System.Serializable]
    public class UICornerBarGroupParameter : BaseParameter
    {
        /// <summary>
        /// Pre and Current appearance snapshots of the corner bar group held in
        /// TargetCornerBarGroup.
        /// </summary>
        [SerializeField] public UICornerBarGroupParaDetile PreData;

        [SerializeField] public UICornerBarGroupParaDetile CurrentData;
        public CornerBarGroup TargetCornerBarGroup;
        [SerializeField] public int TargetID; //转角料组ID
    }

    #endregion

    #region 型材参数

    [System.Serializable]
    public class UIBarParameter : BaseParameter
    {
        /// <summary>
        /// Snapshots for a single bar, held with the Bar reference and its TargetID.
        /// </summary>
        [SerializeField] public UIBarParaDetile PreData;
        [SerializeField] public UIBarParaDetile CurrentData;
        public Bar Bar;
        [SerializeField] public int TargetID; //型材ID
    }

    #endregion

    #region 玻璃扇

    [System.Serializable]
    public class UIGlassLeafParameter : BaseParameter
    {
        /// <summary>
        /// The snapshot type here is LeafUIParameter, not a ParaDetile type like the other records,
        /// though the Pre/Current pair is used the same way.
        /// </summary>
        [SerializeField] public LeafUIParameter PreData;
        [SerializeField] public LeafUIParameter CurrentData;
        public Leaf GlassLeaf;
        [SerializeField] public int TargetID; //ID
    }

    #endregion

    #region 防护框
    [System.Serializable]
    public class UISecurityFrameParameter : BaseParameter
    {
        /// <summary>
        /// Pre and Current snapshots for the security frame, stored in the same pattern as the
        /// other UI edit records.
        /// </summary>
        [SerializeField] public UISecurityFrameParaDetile PreData;
        [SerializeField] public UISecurityFrameParaDetile CurrentData;

        public SecurityFrame SecurityFrame;
        [SerializeField] public int TargetID; //防护框ID
    }
    #endregion

    #endregion
}
