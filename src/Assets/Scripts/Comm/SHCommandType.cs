namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 阳光房（任意外框 AnyFrame）编辑命令类型。None is the default value; the members are numbered
    /// by declared order like CommandType, the window editor's enum.
    /// </summary>
    public enum SHCommandType
    {
        None,

        /// <summary>
        /// 撤销
        /// </summary>
        Undo,

        /// <summary>
        /// 重做
        /// </summary>
        Redo,

        /// <summary>
        /// 删除
        /// </summary>
        Delete,

        //创建
        Create_AnyFrame, //任意外框
        Create_AnyGlass, //玻璃
        Create_AnyGlassLeaf, //玻璃扇
        Create_AnyDoubleGlassLeaf, //双玻璃扇
        Create_AnyScreenLeaf, //纱扇
        Create_AnyDoubleScreenLeaf, //双纱扇
        Create_AnyLeafDoor, //门扇
        Create_AnyDoubleLeafDoor, //双门扇
        Create_AnySashDoor, //推拉门
        Create_AnyGlassSashs, //推拉窗
        Create_AnyFlyScreen, //纱窗
        Create_AnyHBar, //横梃
        Create_AnyVBar, //竖梃
        Create_AnyHQB, //护墙板
        Create_AnyGRB, //隔热板
        Create_AnyXGS, //铝板
        Create_AnyWall, //墙体
        Create_AnyUniform, //等分
        Create_AnyArcUniformThree, //弧形三等分
        Create_AnyArcUniformFour, //弧形四等分
        Create_AnyArcUniformSix, //弧形六等分
        Create_AnyArcSecondUniformThree, //弧形二级三等分
        Create_AnyArcSecondUniformFour, //弧形二级四等分
        Create_AnyArcSecondUniformSix, //弧形二级六等分
        Create_AnyTriangleRoofUniformFour, //三角顶四等分
        Create_FoldLeaf, //折叠扇
        Create_FoldLeafDoor, //折叠门

        //更新
        Update_AnyBar,
        Update_AnyBarList,
        Update_AnyFrameBar,
        Update_AnyFrameValue,
        Update_AnyLeaf,
        Update_AnyDoubleLeaf,
        Update_AnyFoldableLeaf,
        Update_AnyGlass,
        Update_AnyGlassSashs,
        Update_AnyPosPoint
    }
}
