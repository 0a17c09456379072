/*
 * Five ordered render levels, numbered implicitly from 0 (XLow) to 4 (XHight).
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 效果图截图的渲染等级，从最低到最高。
    /// </summary>
    public enum KShowRenderLevel
    {
        XLow,
        Low,
        Middle,
        Hight,
        XHight
    }
}
