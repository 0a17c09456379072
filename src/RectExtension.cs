using UnityEngine;

/// <summary>
/// 截图区域相关
/// </summary>
public static class RectExtension
{
    /// <summary>
    /// 整个屏幕，从左下角(0,0)到(Screen.width, Screen.height)
    /// </summary>
    public static Rect FullScree()
    {
        return new Rect(0, 0, Screen.width, Screen.height);
    }
}
