namespace Assets.Scripts
{
    /// <summary>
    /// 门窗/阳光房的显示模式：二维线框或三维渲染。None is the default value, which the frames
    /// draw as 2D.
    /// </summary>
    public enum ShowMode
    {
        None,
        TwoDMode, //二维
        ThreeDMode //三维
    }
}
