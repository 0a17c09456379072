using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Shortcuts;
using Assets.Scripts.Comm;
using cn.sharesdk.unity3d;
using Newtonsoft.Json;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The start: AppEnter.Start runs App.Init (data, scheduler, the Robotlegs context and its configs),
    /// adds the managers, asks the backend for the cloud config and, ten scheduler ticks later, puts the
    /// login, notice and shortcuts views on the Stage.
    /// </summary>
    public class StartChainTests
    {
        [Fact]
        public void BootSceneGetsCloudConfigAndShowsLoginNoticeAndShortcuts()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                // The program reaches the backend's hosts through the proxy setting, as in the player.
                string proxy = "http://127.0.0.1:" + server.Port;
                IWebProxy before = HttpClient.DefaultProxy;
                Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
                HttpClient.DefaultProxy = new WebProxy(proxy);
                EngineLoop.Reset();
                string root = Path.Combine(Path.GetTempPath(), "start-chain-" + Path.GetRandomFileName());
                EngineLoop.DataRoot = root;
                Directory.CreateDirectory(root);
                VirtualCCHelper.appInfo = null;
                ForgetFolders();
                try
                {
                    GameObject stage = BuildBootScene();

                    // 15 frames at the player's pace; the backend's reply may take a few more.
                    for (int i = 0; i < 15 || (VirtualCCHelper.appInfo == null && i < 600); i++)
                    {
                        EngineLoop.Tick();
                        Thread.Sleep(16);
                    }

                    Assert.NotNull(VirtualCCHelper.appInfo);
                    Assert.NotNull(stage.GetComponent<LoginView>());
                    Assert.NotNull(stage.GetComponent<NoticeView>());
                    Assert.NotNull(stage.GetComponent<ShortcutsView>());
                }
                finally
                {
                    EngineLoop.Shutdown();
                    EngineLoop.Reset();
                    Environment.SetEnvironmentVariable("HTTP_PROXY", null);
                    HttpClient.DefaultProxy = before;
                    Directory.Delete(root, true);
                }
            }
        }
    
        /// <summary>
        /// As in a fresh process the folder fields start empty: InitPath.Awake empties the folders they
        /// name before it sets them, and other tests leave them naming shared folders (the temp folder).
        /// </summary>
        private static void ForgetFolders()
        {
            VirtualCCHelper.JsonFolderPath = VirtualCCHelper.OrderFolderPath = VirtualCCHelper.ConfigFolderPath = null;
            VirtualCCHelper.HouseTmpPath = VirtualCCHelper.HouseCachePath = VirtualCCHelper.HouseCustomTexturePath = null;
            VirtualCCHelper.HouseMatPath = VirtualCCHelper.HouseMatMinPath = VirtualCCHelper.HouseReportPicPath = null;
            VirtualCCHelper.HouseExportObjPath = VirtualCCHelper.HouseTmpDownloadPath = VirtualCCHelper.HouseVtextPath = null;
            VirtualCCHelper.HouseAddressDir = null;
        }

        /// <summary>
        /// What the boot scene holds, every field set before the first Awake (as stubs/Player does),
        /// with InitPath first: App.Init's RecordData needs the folders it sets.
        /// </summary>
        private static GameObject BuildBootScene()
        {
            new GameObject("InitPath").AddComponent<InitPath>();
            GameObject shareSdk = new GameObject("ShareSdk");
            shareSdk.SetActive(false);
            shareSdk.AddComponent<ShareSDK>();
            shareSdk.AddComponent<CCShareSDK>();
            GameObject enter = new GameObject("AppEnter");
            enter.SetActive(false);
            enter.AddComponent<AppEnter>().ShareSdk = shareSdk;
            GameObject stage = new GameObject("Stage");
            UnityEngine.Object.DontDestroyOnLoad(stage);
            shareSdk.SetActive(true);
            enter.SetActive(true);
            return stage;
        }

        private static string ResourcesRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources"));
        }

        /// <summary>The object at a path under root, made along the way (what the scene holds).</summary>
        private static GameObject At(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string name in path.Split('/'))
            {
                Transform next = t.Find(name);
                if (next == null)
                {
                    next = new GameObject(name).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t.gameObject;
        }

        private static void RunUntil(Func<bool> condition, int frames = 1500)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                EngineLoop.Tick();
                Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// From the boot: the login screen's handler with a valid dealer's name and password, the account
        /// check, TurnHome to the home menu, 我的记录 to RecordView, which lists the dealer's stored house.
        /// </summary>
        [Fact]
        public void DealerLogsInFromTheBootAndSeesItsRecord()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                string proxy = "http://127.0.0.1:" + server.Port;
                IWebProxy before = HttpClient.DefaultProxy;
                Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
                HttpClient.DefaultProxy = new WebProxy(proxy);
                // BestHTTP's stand-in fixes its proxy on first use: dropped so this server is reached.
                FieldInfoOfBestHttpClient().SetValue(null, null);
                EngineLoop.Reset();
                EngineLoop.ResourcesRoot = ResourcesRoot();
                string root = Path.Combine(Path.GetTempPath(), "start-record-" + Path.GetRandomFileName());
                EngineLoop.DataRoot = root;
                Directory.CreateDirectory(root);
                VirtualCCHelper.appInfo = null;
                ForgetFolders();
                try
                {
                    // The seed's accounts are expired; this dealer is given another year, and has a house saved earlier.
                    server.Store.ExtendAccount("dealer1", DateTime.Now.AddYears(1));
                    House house;
                    lock (server.Store.Sync)
                    {
                        Account dealer = server.Store.Accounts.First(a => a.username == "dealer1");
                        string now = server.Store.Now();
                        house = new House
                        {
                            id = server.Store.NewId(),
                            name = "东花园",
                            content = JsonConvert.SerializeObject(new HouseSave { JsonUrl = "http://records.example/SunHouse/Records/h-start.json", ImageUrl = "http://records.example/SunHouse/Records/h-start.jpg" }),
                            owner_type = "distributor",
                            owner_id = dealer.distributor_id.Value,
                            creator_id = dealer.id,
                            created_at = now,
                            updated_at = now,
                        };
                        server.Store.Houses.Add(house);
                    }

                    // The boot scene as stubs/Player makes it, with the login canvas it holds.
                    GameObject canvas = new GameObject("LoginCanvas-PC");
                    At(canvas, "Login/BannerPanel/Scroll View/Viewport/Content");
                    At(canvas, "Login/InputPanel/UsernameInput/Input").AddComponent<InputField>();
                    At(canvas, "Login/InputPanel/PasswordInput/Input").AddComponent<InputField>();
                    At(canvas, "Login/InputPanel/RememberToggle").AddComponent<Toggle>();
                    foreach (string button in new[] { "InputPanel/ResetPwdBtn", "InputPanel/RegisterBtn", "InputPanel/LoginBtn", "LogoThinker", "HelpBtn" })
                    {
                        At(canvas, "Login/" + button).AddComponent<Button>();
                    }
                    At(canvas, "Login/LogoThinker").AddComponent<UniRx.ObservableLongPointerDownTrigger>();
                    BuildBootScene();

                    RunUntil(() => UIManager<LoginView>.GetView() != null && VirtualCCHelper.appInfo != null);
                    LoginView login = UIManager<LoginView>.GetView();
                    login.usernameInput.text = "dealer1";
                    login.passwordInput.text = "dealer123";
                    login.loginBtn.onClick.Invoke();

                    // The account check passes and TurnHome opens the home menu; 我的记录 opens the records.
                    RunUntil(() => UIManager<HomeView>.GetView() != null);
                    var home = (global::Home.UIHomeView)UIManager<HomeView>.GetView().GetInnerView();
                    ((global::Home.UIHomeItem)home._list.GetChildAt(1)).onClick.Call();
                    RunUntil(() => UIManager<RecordView>.GetView() != null);
                    RecordView records = UIManager<RecordView>.GetView();
                    RunUntil(() => records.currentRecords.Any(r => r.Id == house.id));
                    Assert.Equal("东花园", records.currentRecords.First(r => r.Id == house.id).Name);
                }
                finally
                {
                    EngineLoop.Shutdown();
                    EngineLoop.Reset();
                    Environment.SetEnvironmentVariable("HTTP_PROXY", null);
                    HttpClient.DefaultProxy = before;
                    FieldInfoOfBestHttpClient().SetValue(null, null);
                    Directory.Delete(root, true);
                }
            }
        }

        private static System.Reflection.FieldInfo FieldInfoOfBestHttpClient()
        {
            return typeof(BestHTTP.HTTPRequest).Assembly.GetType("BestHTTP.HTTPManager")
                .GetField("client", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        }
    }
}
