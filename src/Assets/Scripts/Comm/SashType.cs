namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 推拉扇类型。Null is the default value.
    /// </summary>
    public enum SashType
    {
        Null,
        GlassSash, //玻璃推拉扇
        ScreenSash //纱推拉扇
    }
}
