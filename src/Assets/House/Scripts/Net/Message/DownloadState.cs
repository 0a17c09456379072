/*
 * States reported with each installer progress update: running, done, or failed.
 */
namespace Assets.House.Scripts.Net.Message
{
    /// <summary>
    /// 安装包下载的状态，随进度回调一起报告。
    /// </summary>
    public enum DownloadState
    {
        DOWNLOADING,
        FINISHED,
        ERROR
    }
}
