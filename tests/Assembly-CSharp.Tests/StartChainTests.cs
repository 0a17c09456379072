using System;
using System.IO;
using System.Threading;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Shortcuts;
using Assets.Scripts.Comm;
using cn.sharesdk.unity3d;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The start: AppEnter.Start runs App.Init (data, scheduler, the Robotlegs context and its configs),
    /// adds the managers, asks the backend for the cloud config and, ten scheduler ticks later, puts the
    /// login, notice and shortcuts views on the Stage; the engine's log reaches the console.
    /// </summary>
    public class StartChainTests
    {
        [Fact]
        public void BootSceneGetsCloudConfigAndShowsLoginNoticeAndShortcuts()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                // The program reaches the backend's hosts through the proxy setting, as in the player.
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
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

                    // A logged error shows as the console's last row.
                    Debug.LogError("控制台里的错误");
                    ConsoleView.ShowLog();
                    var list = ((Tips.UIConsoleView)UIManager<ConsoleView>.GetView().GetInnerView())._list;
                    Assert.Equal("控制台里的错误", ((Tips.UIConsoleItem)list.GetChildAt(list.numItems - 1))._txtContent.text);
                }
                finally
                {
                    EngineLoop.Shutdown();
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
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
    }
}
