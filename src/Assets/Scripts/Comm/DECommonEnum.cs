#region

using System;
using System.ComponentModel;

#endregion

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// The joint style uses BarJoinType, not AnyBarJoinType, although both share the first three
    /// numbers.
    /// </summary>
    public struct AntiTheftFrameUIParameter
    {
        public LeafOpenWay _leafOpenWay;
        public int _angle;
        public BarJoinType _frameJoinType;
    }

    /// <summary>
    /// The values 0 to 2 match StraightV, StraightH and Straight45 in BarJoinType, so a cast
    /// between the two keeps meaning only for these three.
    /// </summary>
    public enum AnyBarJoinType
    {
        StraightV = 0, //竖通
        StraightH = 1, //横通
        Straight45 = 2 //合角
    }

    /// <summary>
    /// Any is the default value, so an unset bar type allows every direction.
    /// </summary>
    public enum AnyBarType
    {
        Any,
        Horizental,
        Vertical,
        Arc
    }

    /// <summary>
    /// Implicit numbering: Null is 0 and later members count up in declared order, so inserting a
    /// member shifts all following values.
    /// </summary>
    public enum AnyFrameType
    {
        Null,
        TrapezoidOnTopWithArc,
        IsoScelesTriangle,
        MiscellaneousTriangle,
        RightTriangleOnLeftDown,
        RightTriangleOnRightDown,
        RightTriangleOnLeftUp,
        RightTriangleOnRightUp,
        Trapezium,
        RightTrapeziumOnRightUp,
        RightTrapeziumOnRightDown,
        RightTrapeziumOnLeftUp,
        RightTrapeziumOnLeftDown,
        RightTrapeziumOnTopLeft,
        RightTrapeziumOnTopRight,
        RightTrapeziumOnBottomLeft,
        RightTrapeziumOnBottomRight,
        Rectangle,
        Rhombus,
        RightPentagonLeftUp,
        RightPentagonRightUp,
        RightPentagonLeftDown,
        RightPentagonRightDown,
        PentagonWithStairsOnLeft,
        PentagonWithStairsOnRight,
        Pentagon,
        PentagonCC,
        HexagonGapLeftUp,
        HexagonGapRightUp,
        HexagonGapLeftDown,
        HexagonGapRightDown,
        RightHexagon,
        Hexagon,
        QuadrantOnRightUp,
        QuadrantOnRightDown,
        QuadrantOnLeftUp,
        QuadrantOnLeftDown,
        RectangleTopArc,
        SemiOval,
        RightTrapeziumOnTopLeftArc,
        RightTrapeziumOnTopRightArc,
        Heptagon,
        Octagon,
        /// <summary>
        /// UnKnow is a plain member in the middle of the list, not a fallback default; the default
        /// is Null.
        /// </summary>
        UnKnow,
        RectangleWith2Quadrants,
        RectangleWith1QuadrantOnLeftUp,
        RectangleWith1QuadrantOnRightUp,
        RectangleWith1QuadrantOnRightDown,
        RectangleWith1QuadrantOnLeftDown,
        Curve,
        /// <summary>
        /// From Two onward the members follow the shape members in the numbering and are not tied
        /// to the count in their names.
        /// </summary>
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        nine,
        Custom
    }

    /// <summary>
    /// in aniframe, bar's label info,  H direction's show mode
    /// </summary>
    public enum AnyInfoHShowModeEnum
    {
        /// <summary>
        /// un know
        /// </summary>
        Null,

        /// <summary>
        /// right
        /// </summary>
        Right,

        /// <summary>
        /// left
        /// </summary>
        Left
    }

    /// <summary>
    /// dimension in AnyFrame
    /// </summary>
    public enum AnyInfoLabelDirection
    {
        /// <summary>
        /// Null is the default value here, unlike InfoLabelDirection, where Any is the default.
        /// </summary>
        Null,

        HorizentalDown,

        HorizentalUp,

        VerticalLeft,

        VerticalRight,

        Any,

        /// <summary>
        /// 默认方向：不额外指定标注位置
        /// </summary>
        Default,

        /// <summary>
        /// 不显示标注
        /// </summary>
        None
    }

    public enum AnyInfoLabelType
    {
        Null,

        /// <summary>
        /// Level members count up from 1 after Null, so Level1 is 1 and Level5 is 5.
        /// </summary>
        Level1,

        Level2,

        Level3,

        Level4,

        Level5
    }

    public enum AnyInfoVShowModeEnum
    {
        /// <summary>
        /// un know
        /// </summary>
        Null,

        /// <summary>
        /// down
        /// </summary>
        Down,

        /// <summary>
        /// up
        /// </summary>
        Up
    }

    /// <summary>
    /// Numbering starts at 1, so default(ArcBarType) is 0 and matches no named member.
    /// </summary>
    public enum ArcBarType
    {
        Horizental = 1,
        Vertical = 2,
        FrameArc = 3,
        FrameUC = 4
    }

    /// <summary>
    /// field inside of the frame related to the position of frame join 
    /// </summary>
    public enum BarAlign
    {
        /// <summary>
        /// Center is the default value, so an unset alignment is centred.
        /// </summary>
        Center, //center
        Top, //top
        Bottom, //bottom
        Left, //left
        Right //right
    }

    public enum BarCutType
    {
        /// <summary>
        /// Cut90 is the default value.
        /// </summary>
        Cut90, //垂直相切
        Cut45, //45度接角
        Cut9045, //垂直45接角
        Cut4590, //45垂直接角
        CutAny //任意角
    }

    /// <summary>
    /// Values 0 to 2 are fixed to match AnyBarJoinType; the values from 3 up exist only here.
    /// </summary>
    public enum BarJoinType
    {
        /// <summary>
        /// pre-defined  竖通
        /// </summary>
        StraightV = 0,

        /// <summary>
        /// pre-defined 横通
        /// </summary>
        StraightH = 1,

        /// <summary>
        /// pre-defined 45合角
        /// </summary>
        Straight45 = 2,

        /// <summary>
        /// new-defined 竖45 斜角 竖通且保留袴角（角部梃料先预留袴角，然后按照横梃影响的插入方式获取角度对横梃最终插入点位置的影响）
        /// 返回袴角的 BarJoinType
        /// </summary>
        StraightV45 = 3,

        /// <summary>
        /// new-defined 45竖 斜接竖通（角部梃料直接竖通，对横梃进行插对角，插入点的对角侧相交部位长度固定，插对角插入尺寸始终按照45度角以角部梃料长腿为边长等腰取值）
        /// 返回竖角的 BarJoinType
        /// </summary>
        Straight45V = 4,

        /// <summary>
        /// new-defined 高低平切 观感感觉 类似合角 两边都直通到角部 横梃插入较低的侧 对角 横梃直接割到最高点
        /// </summary>
        Strict45 = 5,

        /// <summary>
        /// new-defined 横通带盖角 竖梃 角部梃料竖通，且竖梃预留绘制横梃时向两侧扩大的面积   横梃角部斜接
        /// </summary>
        StraightUHDV = 6, //新增

        /// <summary>
        /// 无连接方式（按直切处理）
        /// </summary>
        None,

        /// <summary>
        /// 横通（型材算量用）
        /// </summary>
        HStraight,

        /// <summary>
        /// 横向 L 型 90 度直切
        /// </summary>
        HL90,

        /// <summary>
        /// 直通
        /// </summary>
        Straight,

        /// <summary>
        /// 栓接（三角顶框）
        /// </summary>
        Boltism,

        /// <summary>
        /// 垂直直切
        /// </summary>
        Cut90,

        /// <summary>
        /// 分段弧框直切
        /// </summary>
        S,

        /// <summary>
        /// 紧贴横通（弧框）
        /// </summary>
        ExTightH,

        /// <summary>
        /// 弧形直切
        /// </summary>
        ArcC
    }

    /// <summary>
    /// FrameCASAny is the default value, so an unset position reads as FrameCASAny, not Top.
    /// </summary>
    public enum BarPosition
    {
        FrameCASAny,
        Top,
        Right,
        Bottom,
        Left,
        Horizental,
        Vertical,
        AnyHorizental,
        AnyVertical,
        Any,
        FrameUC,
        FrameTF
    }

    /// <summary>
    /// Line is the default value.
    /// </summary>
    public enum BarType
    {
        Line, //直线
        Triangle, //菱形
        Arc //圆弧
    }

    /// <summary>
    /// NationalStandard is the default value.
    /// </summary>
    public enum CasementWindowsStandard
    {
        /// <summary>
        /// The Description strings give a display text per member, separate from the member names.
        /// </summary>
        [Description("国标")] NationalStandard, //国标标准

        [Description("欧标")] EuropeanStandard, //欧盟标准

        [Description("示例门窗")] TORRIVOStandard,

        /// <summary>
        /// 媒体窗默认标准（SunHouseParaConfig 的初值）
        /// </summary>
        YSBTStandard
    }

    /// <summary>
    /// None is the default value; other commands are numbered by declared order, so inserting one
    /// shifts every later value.
    /// </summary>
    public enum CommandType
    {
        None,

        /// <summary>
        /// 撤销
        /// </summary>
        Undo,

        /// <summary>
        /// 反撤销
        /// </summary>
        Redo,

        /// <summary>
        /// 删除
        /// </summary>
        Delete,

        /// <summary>
        /// 球
        /// </summary>
        Create_Sphere,

        /// <summary>
        /// 正方形
        /// </summary>
        Create_Cube,

        /// <summary>
        /// field-只包含窗框的对象
        /// </summary>
        Create_Frame,

        /// <summary>
        /// field -分割梃
        /// </summary>
        Create_JoinBar,

        /// <summary>
        /// field横梃
        /// </summary>
        Create_HBar,

        /// <summary>
        /// field 竖梃
        /// </summary>
        Create_VBar,

        /// <summary>
        ///  玻璃与窗框组合的对象(玻璃地板) window only with frame and glass
        /// </summary>
        Create_Glass,

        /// <summary>
        /// window only with frame, glass and leaf
        /// </summary>
        Create_GlassLeaf,

        /// <summary>
        /// 只包含窗框和纱的对象
        /// </summary>
        Create_FlyScreen,

        /// <summary>
        /// window only with frame, screen and leaf
        /// </summary>
        Create_ScreenLeaf,

        /// <summary>
        ///平开窗
        /// </summary>
        Create_Leaf,

        /// <summary>
        ///只包含窗框玻璃和梃料的对象 双开不带交角
        /// </summary>
        Create_DoubleLeaf,

        /// <summary>
        /// field 推拉（玻璃推）
        /// </summary>
        Create_DoubleGlassLeaf,

        /// <summary>
        /// 推拉(纱推)
        /// </summary>
        Create_DoubleScreenLeaf,

        //field 玻璃推拉门窗
        Create_GlassSashs,

        //field 纱推拉门窗
        Create_ScreenSashs,

        /// <summary>
        ///组合只包含窗框和梃料对象
        /// </summary>
        Create_FoldLeaf,

        /// <summary>
        ///组合扇对象
        /// </summary>
        Create_LeafInLeaf,

        /// <summary>
        /// 角部梃料
        /// </summary>
        Create_CornerBar,

        //field-防盗窗
        Create_SecurityFrame,

        //field-防盗窗组合
        Create_leaf10,

        //field-防盗窗组合后的玻璃组合
        Create_Leaf11,

        //field-防盗窗组合后的梃料和玻璃组合
        Create_leaf12,

        /// <summary>
        /// 修改窗框
        /// </summary>
        Update_Frame,

        /// <summary>
        /// 修改梃料 
        /// </summary>
        Update_Bar,

        /// <summary>
        /// 修改横梃
        /// </summary>
        Update_HBar,

        /// <summary>
        /// 修改竖梃 
        /// </summary>
        Update_VBar,

        /// <summary>
        /// 修改玻璃
        /// </summary>
        Update_Glass,

        /// <summary>
        ///field-平开窗扇命令
        /// </summary>
        Update_Leaf,

        /// <summary>
        /// 修改玻璃扇
        /// </summary>
        Update_GlassLeaf,

        /// <summary>
        ///field-容器里有纱窗扇
        /// </summary>
        Update_ScreenLeaf,

        /// <summary>
        ///双开扇
        /// </summary>
        Update_DoubleLeaf,

        /// <summary>
        ///field-容器里有组合扇
        /// </summary>
        Update_Sash,

        /// <summary>
        ///field-容器里有组合玻璃窗
        /// </summary>
        Update_GlassSash,

        /// <summary>
        ///field-容器里有组合纱窗
        /// </summary>
        Update_ScreenSash,

        /// <summary>
        ///field-容器里有扇
        /// </summary>
        Update_FoldLeaf,

        /// <summary>
        /// 创建窗框
        /// </summary>
        Create_FramePolygon,

        /// <summary>
        /// The Update_Frame variants from here on have no description beside them; they are told
        /// apart only by name.
        /// </summary>
        Update_FrameBEW,


        Update_FrameTR,


        Update_FrameSA,


        Update_FrameCA,

        Update_FrameCAS,

        Update_GlassLeafInLeaf,

        Update_JoinBar,

        Update_CornerBarGroup,

        /// <summary>
        /// take place of FrameAD including a accumulation of more zhengge frame styles
        /// 定格窗的总集合
        /// </summary>
        Update_FrameA,


        /// <summary>
        /// 不填角 
        /// </summary>
        Update_FrameUC,

        /// <summary>
        /// 斜玻璃
        /// </summary>
        Update_FrameTF,


        /// <summary>
        /// Numbering continues implicitly; new commands added at the end keep earlier values
        /// stable.
        /// </summary>
        Create_DockBar,


        Update_Offset,

        Create_Wall, //无框门窗墙体

        Update_Wall, //tw_无框门窗墙体

        Create_UniformGlass, //通剖,

        Create_Uniform, //通剖 (有开启扇)

        Update_SecurityFrame //防盗窗 更新
    }

    /// <summary>
    /// Same members in the same order as JoinBarPosition, so the two match by numeric value.
    /// </summary>
    public enum CornerBarPosition
    {
        Any,
        Left,
        Right,
        Up
    }

    /// <summary>
    /// Null is the default value.
    /// </summary>
    public enum DoorWindowType
    {
        [Description("null")] Null,

        [Description("左单耳窗")] LeftSingleWindow,

        [Description("右单耳窗")] RightSingleWindow,

        /// <summary>
        ///  双耳窗
        /// </summary>
        [Description("双耳窗")] DoubleWindow
    }


    /// <summary>
    /// HGT and VGT are plain counts with no range check here; zero is the default.
    /// </summary>
    public struct DoubleLeafUIParameter
    {
        public LeafOpenMethod _leafOpenMethod;
        public int _angle;
        public BarJoinType _frameJoinType;
        public int HGT;
        public int VGT;
    }

    /// <summary>
    /// Width is stored in a field spelled Weight; Height and Weight default to 0.
    /// </summary>
    public struct DrawElementStruct
    {
        public CommandType Type; //水平,垂直 别的扩展
        public UnityEngine.Vector2 CenterPt; //底边线一半的左侧坐标
        public float Height;
        public float Weight;
    }

    /// <summary>
    /// Both counts default to 0, and nothing here rejects negative values.
    /// </summary>
    public struct FoldLeafUIParameter
    {
        public int _leftCount;
        public int _rightCount;
        public bool _existJointBar;
        public LeafOpenMethod _leafOpenMethod;
        public BarJoinType _barJoinType;
    }

    public struct FoldableLeafUIParameter
    {
        //扇打开方式
        public LeafOpenMethod _leafOpenMethod;
    }

    /// <summary>
    /// Null is the default value, so an unset join position has no side.
    /// </summary>
    public enum FrameJoinPos
    {
        Null,
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// Null is the default value.
    /// </summary>
    public enum FrameJoinType
    {
        Null,
        SeparationWithJoin, //分割梃 带窗洞连接
        SeparationWithOutJoin, //分割梃 不带连接
        MiddleInFrame, //中梃插入式边框
        WithOutFrameCorner, //角部梃料 不插入窗框
        WithFrameCorner //角部梃料 插入窗框
    }

    /// <summary>
    /// The first eight members take 0 to 7 by order; 8 is skipped, because UnfilledCorner is set to
    /// 9 and TriangleFrame follows as 10.
    /// </summary>
    public enum FrameType
    {
        Normal, //矩形
        DoorWindow, //门窗  标准 类似飘窗 
        ConjoinedArc, //圆弧-圆弧
        TriangleRoof, //三角圆弧
        BevelEdgeWindow, //直-直-横向缺角
        SeparationArc, //直-弧-横向缺角           
        ConjoinedArcSecond, //直-直-横向缺角
        ArcFrame, //圆弧窗 弧-弧-纵向缺角         
        /// <summary>
        /// The explicit 9 leaves 8 unused, so a cast from 8 gives no named member.
        /// </summary>
        UnfilledCorner = 9, //直-直-不填角    鱼鳍 可任意调整各个边的角度                                 
        TriangleFrame //三角框           直-直-横竖缺角   下边是固定的
    }

    /// <summary>
    /// Vertical is the default value.
    /// </summary>
    public enum GTType
    {
        Vertical, //垂直
        Horizontal //水平
    }

    /// <summary>
    /// Null is the default value.
    /// </summary>
    public enum GlassTypeEnum
    {
        Null,
        Normal,

        /// <summary>
        /// diy FrameBezierCirve
        /// </summary>
        Vertices,
        FrameUC,

        /// <summary>
        /// diy FrameBezierCirve
        /// </summary>
        GlassTF
    }

    /// <summary>
    /// in aniframe, bar's label info,  H direction's show mode
    /// </summary>
    public enum HBarInfoModeEnum
    {
        /// <summary>
        /// un know
        /// </summary>
        Null,

        /// <summary>
        /// right
        /// </summary>
        Right,

        /// <summary>
        /// left
        /// </summary>
        Left,

        /// <summary>
        /// 不显示
        /// </summary>
        None,

        /// <summary>
        /// 关闭（隐藏横梃标注）
        /// </summary>
        Close
    }

    /// <summary>
    /// Cal and ReCal are separate members, so an implementer may treat a first calculation and a
    /// repeat differently.
    /// </summary>
    public interface IMCCBase
    {
        void Cal();

        void ReCal();

        /// <summary>
        /// Takes a 3D point for the hit test.
        /// </summary>
        bool CheckIn(UnityEngine.Vector3 touchPt);
    }

    /// <summary>
    /// Any is the default value here, unlike AnyInfoLabelDirection, whose default is Null.
    /// </summary>
    public enum InfoLabelDirection
    {
        Any,

        HorizentalDown,

        HorizentalUp,

        VerticalLeft,

        VerticalRight
    }

    public enum InfoLabelType
    {
        Null,

        Level1,

        Level2,

        Level3,

        Level4,

        Level5
    }

    /// <summary>
    /// Same members in the same order as CornerBarPosition, so values match numerically.
    /// </summary>
    public enum JoinBarPosition
    {
        Any,
        Left,
        Right,
        Up
    }

    /// <summary>
    /// LDDoubleOut is the default value.
    /// </summary>
    public enum LeafInLeafOpenMethod
    {
        LDDoubleOut,
        DDDoubleIn,
        DDInOut
    }

    /// <summary>
    /// The open way defaults to LeafOpenWay.None, a fixed leaf, and the angle defaults to 0.
    /// </summary>
    public struct LeafInLeafUIParameter
    {
        public LeafInLeafOpenMethod _leafInLeafOpenMethod;
        public LeafOpenWay _leafOpenWay;
        public int _angle;
        public BarJoinType _frameJoinType;
    }

    /// <summary>
    /// Fixed is the default value, so an unset method means a fixed leaf.
    /// </summary>
    public enum LeafOpenMethod
    {
        Fixed, //固定
        In, //内开
        Out //外开
    }

    /// <summary>
    /// always as a param in API function, for the open way of one leaf
    /// </summary>
    public enum LeafOpenWay
    {
        /// <summary>
        /// None is the default value and stands for a fixed leaf; its Description gives the display
        /// text.
        /// </summary>
        [Description("固定")] None, //固定扇
        [Description("外右开")] OutwardRight,
        [Description("外左开")] OutwardLeft,
        [Description("外悬")] OutwardUp,
        [Description("外上悬右开")] OutwardRightUp, //外右开外悬
        [Description("外上悬左开")] OutwardLeftUp, //外左开外悬

        [Description("内右开")] InwardRight,
        [Description("内左开")] InwardLeft,
        [Description("内倒")] InwardDown, //内倒直接
        [Description("内倒右开")] InwardRightDown, //内倒右开带下悬
        [Description("内倒左开")] InwardLeftDown, //内倒左开带下悬
        [Description("左推")] LeftPush, //左推
        /// <summary>
        /// The member names RigthPush and LeftRigthPush are spelled this way; renaming them breaks
        /// code or data that refers to them by name.
        /// </summary>
        [Description("右推")] RigthPush, //右推
        [Description("左右推")] LeftRigthPush, //左右推
        [Description("上推")] UpPush, //上推
        [Description("下推")] DownPush, //下推
        [Description("上下推")] UpDownPush, //上下推


        /// <summary>
        /// OutwardDown and InwardUp come after the push members, so their numbers follow
        /// UpDownPush.
        /// </summary>
        [Description("外倒")] OutwardDown, //外倒 直接
        [Description("内悬")] InwardUp, //内悬

        /// <summary>
        /// The members below come after the old list, so the stored numbers of the members above
        /// stay as they were.
        /// </summary>
        [Description("空")] Null,
        [Description("不开启")] FixNoOpen, //不开启
        [Description("左固定")] FixedLeft,
        [Description("居中")] Center,
        [Description("无开启线")] NoOpenWay,
        [Description("下固定")] BottomFixed //从此值起画全线框
    }

    /// <summary>
    /// The angle is a plain int with no range check here; it defaults to 0.
    /// </summary>
    public struct LeafUIParameter
    {
        //扇打开方式
        public LeafOpenWay _leafOpenWay;
        public int _angle; //角度
        public BarJoinType _frameJoinType;
        public int _hgt;
        public int _vgt;
    }

    /// <summary>
    /// Any is the default value.
    /// </summary>
    public enum LineBarType
    {
        Any,
        Horizental,
        Vertical
    }

    /// <summary>
    /// StraightV is the default value; this numbering does not match BarJoinType past the first
    /// member.
    /// </summary>
    public enum QuaDrangleBarJoinType
    {
        /// <summary>
        /// 竖通
        /// </summary>
        [Description("竖通")] StraightV,

        /// <summary>
        /// 斜接
        /// </summary>
        [Description("斜接")] StraightInclined,

        /// <summary>
        /// 横通
        /// </summary>
        [Description("横通")] StraightH,

        /// <summary>
        /// 低点平切
        /// </summary>
        [Description("低点平切")] StraightLowCut,

        /// <summary>
        /// 横通（型材算量用）
        /// </summary>
        [Description("横通")] HStraight
    }

    public enum RefBarPos
    {
        /// <summary>
        /// Null is the default value.
        /// </summary>
        Null,
        Up,
        Down,
        Left,
        Right
    }
}
