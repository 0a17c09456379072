using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using Assets.Scripts.App.Core;
using BestHTTP;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// What the tests that run the program share: its resources folder, the proxy setting that
    /// points it at the backend stand-in, running frames until something holds, and a dealer's login.
    /// </summary>
    internal static class TestHost
    {
        internal static string ResourcesRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources"));
        }

        /// <summary>
        /// Points the program's HTTP clients at the backend stand-in (and, with null, away from it when
        /// the test ends), so each test's server is reached whatever ran before.
        /// </summary>
        internal static void UseProxy(string proxy)
        {
            Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
            System.Net.Http.HttpClient.DefaultProxy = proxy == null ? new WebProxy() : new WebProxy(proxy);
            // WebClient (RecordView's thumbnails) keeps the proxy it first read unless it is set here.
            WebRequest.DefaultWebProxy = System.Net.Http.HttpClient.DefaultProxy;
        }

        /// <summary>Runs frames until the condition holds; fails if it doesn't within that many frames.</summary>
        internal static void RunUntil(Func<bool> condition, int frames = 900)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                EngineLoop.Tick();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// As RunUntil, ticking App's scheduler too as AppEnter.Update does (for tests that start App
        /// without AppEnter).
        /// </summary>
        internal static void RunAppUntil(Func<bool> condition, int frames = 900)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                EngineLoop.Tick();
                App.Schedule.Update();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// A new run of the program: the app's data module (a process-wide singleton, as in Unity)
        /// starts empty again instead of keeping what an earlier test's run loaded.
        /// </summary>
        private static void FreshAppData()
        {
            typeof(AppModule).GetField("_ins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        private static string Get(string url)
        {
            string body = null;
            SunHouseHelper.Request(url, (q, r) => { body = Encoding.UTF8.GetString(r.Data); }, HTTPMethods.Get).Send();
            RunAppUntil(() => body != null);
            return body;
        }

        /// <summary>
        /// A first start of the order app from the Player's scene 0: a fresh data folder (no company, login or
        /// catalogue remembered) and the designer's shared state empty, as in a new run of the program.
        /// </summary>
        internal static void StartOrderApp(string folder)
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = ResourcesRoot();
            EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), folder + Path.GetRandomFileName());
            VirtualCCHelper.undoList.Clear();
            VirtualCCHelper.redoList.Clear();
            VirtualCCHelper.ReleationMap.Clear();
            VirtualCCHelper.ObjectScript.Clear();
            VirtualCCHelper.DrawTree = new BoTree<int>() { Data = -1 };
            VirtualCCHelper.JsonFileName = null;
            VirtualCCHelper.currentProjectCategory = null;
            Player.OrderScenes.Start();
            EngineLoop.Tick();
        }

        /// <summary>
        /// The boot and dealer1's login, as AppEnter and LoginView leave them: a fresh world with App
        /// started, the cloud configuration, the token and the user (the seed's expired dealer is
        /// given another year).
        /// </summary>
        internal static void StartAsDealer(ServerApp server, string folder)
        {
            lock (server.Store.Sync)
            {
                server.Store.Accounts.First(a => a.username == "dealer1").recharged_at = DateTime.Now.AddYears(1).ToString(Store.DateFormat);
            }

            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = ResourcesRoot();
            EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), folder + Path.GetRandomFileName());
            Directory.CreateDirectory(EngineLoop.DataRoot);
            // InitPath empties the folders these name before it assigns them: fresh subfolders of this test's own.
            Assets.Scripts.Comm.VirtualCCHelper.JsonFolderPath = Path.Combine(EngineLoop.DataRoot, "old-json");
            Assets.Scripts.Comm.VirtualCCHelper.OrderFolderPath = Path.Combine(EngineLoop.DataRoot, "old-order");
            Assets.Scripts.Comm.VirtualCCHelper.ConfigFolderPath = Path.Combine(EngineLoop.DataRoot, "old-config");
            var stage = new GameObject("Stage");
            UnityEngine.Object.DontDestroyOnLoad(stage);
            FairyGUI.Stage.inst.ToString();
            new GameObject("InitPath").AddComponent<InitPath>();
            // As AppEnter.Awake does: the resource loader sits on the start object.
            var enter = new GameObject("AppEnter");
            enter.AddComponent<ResouceUtil>();
            FreshAppData();
            App.Init(enter.transform);

            AppInfo info;
            Assets.Scripts.Comm.CCJsonHelper.FromJson<AppInfo>(Get(SunHouseHelper.ApiOfAppCloudConfig), out info);
            Assets.Scripts.Comm.VirtualCCHelper.appInfo = info.data;
            string body = null;
            var login = SunHouseHelper.Request(SunHouseHelper.ApiOfLogin, (q, r) => { body = r.DataAsText; }, HTTPMethods.Post);
            login.AddField("username", "dealer1");
            login.AddField("password", "dealer123");
            login.Send();
            RunAppUntil(() => body != null);
            SunHouseHelper.Access_token = SunHouseHelper.DeserializeString<ServerDataRoot<string>>(body).data;
            SunHouseHelper.userInfo = SunHouseHelper.DeserializeString<ServerDataRoot<UserInfo>>(Get(SunHouseHelper.ApiOfUserInfo)).data;
        }
    }
}
