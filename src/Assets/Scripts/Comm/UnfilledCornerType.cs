namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 不填角（缺角）的形状。Null is the default value, meaning no corner is cut.
    /// </summary>
    public enum UnfilledCornerType
    {
        Null,
        Rectangle, //矩形缺角
        BevelEdge, //斜边缺角
        OutArc, //外凸弧缺角
        InArc //内凹弧缺角
    }
}
