/*
 * Unity entry component that boots the app in Start. It hooks log capture, sets Newtonsoft.Json
 * defaults and initializes App. It then adds the service components to its own persistent
 * GameObject, asks for the cloud config with retries and opens the first views ten frames later.
 * Update advances App.Schedule on every frame.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Comm.Scripts;
using BestHTTP;
using System.Text;
using Assets.House.Scripts.Utils;
using Assets.Scripts.App.Module.Shortcuts;

public class AppEnter : MonoBehaviour
{
    //分享用的 for guest
    public GameObject ShareSdk;

    private void Start()
    {
        // From here on, every Unity log message is also passed to LogUtils' Push.
        Application.logMessageReceived += LogUtils.Instance().Push;
        var setting = new JsonSerializerSettings();
        // The same settings object comes back on every call, so all default JsonConvert calls
        // ignore null values.
        JsonConvert.DefaultSettings = () =>
        {
            setting.NullValueHandling = NullValueHandling.Ignore;
            return setting;
        };
        DontDestroyOnLoad(ShareSdk);

        App.ShareSdk = ShareSdk;
        // Must run before the ScheduleByFrameOnce call below, which needs the App.Schedule that
        // Init creates.
        Assets.Scripts.App.Core.App.Init(transform);

        gameObject.AddComponent<Bmob>();
        gameObject.AddComponent<HttpManager>();
        gameObject.AddComponent<WindowMod>();
        gameObject.AddComponent<LoadingPage>();
        gameObject.AddComponent<AssetBundleManager>();
        gameObject.AddComponent<OssManager>();
        gameObject.AddComponent<FileUpload>();
        gameObject.AddComponent<ResouceUtil>();
        Loom.Initialize();

        // Keeps this object, and every component added above, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        RequestCloudConfig();

        // The ten frames are counted by App.Schedule, which only moves forward when Update calls
        // it.
        App.Schedule.ScheduleByFrameOnce(10, () => {
            UIManager<LoginView>.ShowView();
            UIManager<NoticeView>.ShowView();
            UIManager<ShortcutsView>.ShowView();
        });

        
    }


    private void Update()
    {
        if (App.Schedule != null)
        {
            App.Schedule.Update();
        }
    }

    private void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Failures recurse with a higher index. Indexes 0, 1 and 2 each send a request, and the call
    /// with index 3 only logs and stops, so there are at most three requests.
    /// </summary>
    private void RequestCloudConfig(int currentIndex = 0)
    {
        if (currentIndex >= 3)
        {
            Debug.LogError("请求超时");
            return;
        }
        var asyncGet = SunHouseHelper.Request(SunHouseHelper.ApiOfAppCloudConfig, (req, res) =>
        {


            if (res != null && res.IsSuccess)
            {
                AppInfo data;
                var json = Encoding.UTF8.GetString(res.Data);
                CCJsonHelper.FromJson<AppInfo>(json, out data);
                // Only a successful response sets VirtualCCHelper.appInfo. After three failures it
                // keeps its previous value.
                VirtualCCHelper.appInfo = data.data;             
            }
            else{
                RequestCloudConfig(++currentIndex);
            }
        }, HTTPMethods.Get);

        asyncGet.Send();
    }
}
