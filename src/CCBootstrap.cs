using strange.extensions.context.impl;

/// <summary>
/// 门窗绘图程序各场景的入口（场景根物体）：建立 CCContext。其下的视图向它注册并得到各自的 mediator。
/// </summary>
public class CCBootstrap : ContextView
{
    void Awake()
    {
        context = new CCContext(this);
    }
}
