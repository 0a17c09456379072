namespace Assets.House.Scripts.Net
{
    /// <summary>
    /// 网络模块配置。App.Init 把它加进 Robotlegs 上下文；网络类（HttpManager、DownloadManager、FileUpload）
    /// 都是静态或单例，不经注入，所以这里没有要映射的事件和视图。
    /// </summary>
    class NetConfig : BaseConfig
    {
        public override void Configure()
        {
            base.Configure();
        }
    }
}
