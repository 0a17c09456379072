namespace Assets.Scripts.Views
{
    /// <summary>
    /// KShow 渲染方式（CCCaptureCameraView）：离线渲染或单张渲染。声明在本命名空间，以免与 UnityEngine.RenderMode 混淆。
    /// </summary>
    public enum RenderMode
    {
        OfflineRernder,
        SignalRernder
    }
}
