using System.Threading.Tasks;
using Assets.Scripts.Comm;
using UnityEngine;

/// <summary>
/// 启动时在后台创建 OSS 客户端（它会检查并创建 bucket，要走网络），免得第一次上传卡住主线程。
/// </summary>
public class OssManager : MonoBehaviour
{
    private void Start()
    {
        Task.Run(() => OssApi.GetInstance());
    }
}
