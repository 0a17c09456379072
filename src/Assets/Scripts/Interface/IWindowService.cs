namespace Assets.Scripts.Interface
{
    /// <summary>
    /// 窗户服务，CCSHContext 绑定为单例（WindowService），注入到保存和返回阳光房的命令中
    /// </summary>
    public interface IWindowService
    {
        void UpdateWindow();
    }
}
