namespace Assets.Scripts.App.Core
{
    /// <summary>
    /// 对话框样式，作为 App.ShowDilog 的 index（DialogView 按钮控制器的页）
    /// </summary>
    public enum DialogStyle
    {
        //确定和取消按钮
        Normal = 0,
        //浮动提示，只有一个按钮
        FloatWindow = 1
    }
}
