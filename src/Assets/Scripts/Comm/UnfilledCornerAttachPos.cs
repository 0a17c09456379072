namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 不填角所在的外框角。Null is the default value.
    /// </summary>
    public enum UnfilledCornerAttachPos
    {
        Null,
        LeftDown, //左下
        LeftUp, //左上
        RightDown, //右下
        RightUp //右上
    }
}
