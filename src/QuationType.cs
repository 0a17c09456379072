/// <summary>
/// Null is the default value; the other members follow in declared order, so inserting one shifts
/// the numbers of all later ones.
/// </summary>
public enum QuationType
{
    Null,
    FrameBar, //窗框
    MullionBar, //窗梃
    LeafBar, //扇梃
    Glass, //玻璃
    FlyScreen, //纱
    GlassLeaf, //玻璃扇
    ScreenLeaf, //纱窗扇
    DoubleGlassLeaf, //双玻璃扇
    DoubleScreenLeaf, //双玻纱扇
    SashLeaf, //推拉扇
    GRB, //格条
    HQB, //毫秋
    LeafDoor, //平开门
    DoubleLeafDoor, //子母门
    /// <summary>
    /// The only entry here without a Chinese label beside it.
    /// </summary>
    SashDoor,
    Wall, //墙体
    FoldableLeaf,//折叠扇
    FoldableLeafDoor //折叠门

}
