using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.Comm;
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

        /// <summary>
        /// Runs frames until the condition holds; fails if it doesn't within that many frames, or within 20 s where a slow
        /// machine takes longer to run them (a reply from the server, a file written).
        /// </summary>
        internal static void RunUntil(Func<bool> condition, int frames = 900)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; (i < frames || clock.Elapsed.TotalSeconds < 20) && !condition(); i++)
            {
                EngineLoop.Tick();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        /// <summary>A click as the host feeds it: the left button pressed at that screen point in one frame, let go in the next.</summary>
        internal static void Click(Vector2 screen)
        {
            Input.Feed(screen, 0);
            EngineLoop.Tick();
            Input.Feed(screen);
            EngineLoop.Tick();
        }

        /// <summary>A drag as the host feeds it: pressed at from, moved there to in steps, one a frame, let go at to.</summary>
        internal static void Drag(Vector2 from, Vector2 to, int steps = 5)
        {
            for (int i = 0; i <= steps; i++)
            {
                Input.Feed(Vector2.Lerp(from, to, (float)i / steps), 0);
                EngineLoop.Tick();
            }
            Input.Feed(to);
            EngineLoop.Tick();
        }

        /// <summary>
        /// A new run of the program: the app's data module and the undo history (process-wide singletons,
        /// as in Unity) start empty again instead of keeping what an earlier test's run left.
        /// </summary>
        private static void FreshAppData()
        {
            typeof(AppModule).GetField("_ins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            UndoMethods.UndoRedoManager.Instance().Clear();
        }

        /// <summary>
        /// A first start of the order app from the Player's scene 0: a fresh data folder (no company, login,
        /// catalogue, colours, projects, customers or orders remembered) and the designer's shared state empty, as in a new run of the program.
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
            VirtualCCHelper.currentProjectCategory = null;
            VirtualCCHelper.ProjectCategoryInfoData = null;
            VirtualCCHelper.ProductCategoryInfoData = null;
            VirtualCCHelper.currentProductCategory = null;
            VirtualCCHelper.UserDB = null;
            VirtualCCHelper.OrderDB = null;
            VirtualCCHelper.MainOrderDB = null;
            VirtualCCHelper.CurrentERPColorData = null;
            VirtualCCHelper.TextureDicDB.Clear();
            Player.OrderScenes.Start();
            EngineLoop.Tick();
        }

        /// <summary>
        /// The program's start on a fresh world: the Player's scenes (the boot scene, later scenes as they load),
        /// run until AppEnter has the cloud configuration and shows the login screen.
        /// </summary>
        internal static LoginView StartToLoginScreen(string folder)
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = ResourcesRoot();
            EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), folder + Path.GetRandomFileName());
            Directory.CreateDirectory(EngineLoop.DataRoot);
            // InitPath empties the folders these name before it assigns them: fresh subfolders of this test's own.
            VirtualCCHelper.JsonFolderPath = Path.Combine(EngineLoop.DataRoot, "old-json");
            VirtualCCHelper.OrderFolderPath = Path.Combine(EngineLoop.DataRoot, "old-order");
            VirtualCCHelper.ConfigFolderPath = Path.Combine(EngineLoop.DataRoot, "old-config");
            VirtualCCHelper.appInfo = null;
            FreshAppData();
            Player.SunroomScenes.Start();
            RunUntil(() => UIManager<LoginView>.GetView() != null && VirtualCCHelper.appInfo != null);
            return UIManager<LoginView>.GetView();
        }

        /// <summary>
        /// The start and dealer1's login through the login screen's inputs and button, up to the home menu
        /// (the seed's expired dealer is given another year).
        /// </summary>
        internal static void StartAsDealer(ServerApp server, string folder)
        {
            server.Store.ExtendAccount("dealer1", DateTime.Now.AddYears(1));
            LoginView view = StartToLoginScreen(folder);
            view.usernameInput.text = "dealer1";
            view.passwordInput.text = "dealer123";
            view.loginBtn.onClick.Invoke();
            RunUntil(() => UIManager<HomeView>.GetView() != null);
        }

        /// <summary>Picks an entry of the home menu (0: 新建设计, 1: 我的记录).</summary>
        internal static void HomeMenu(int entry)
        {
            var home = (global::Home.UIHomeView)UIManager<HomeView>.GetView().GetInnerView();
            ((global::Home.UIHomeItem)home._list.GetChildAt(entry)).onClick.Call();
        }

        /// <summary>
        /// 新建设计 on the home menu: an empty house in the DesignScene, up once its toolbar has started and
        /// what that start defers has run (the op view's Start, the plan's lines a frame later).
        /// </summary>
        internal static SunHouse.Bean.SunHouseBean NewDesign()
        {
            HomeMenu(0);
            RunUntil(() => GameObject.Find("SunHouseOp") != null);
            EngineLoop.RunFrames(2);
            return SunHouse.Bean.SunHouseBean.Cur();
        }

        /// <summary>我的记录 on the home menu: the record screen.</summary>
        internal static RecordView OpenRecords()
        {
            HomeMenu(1);
            RunUntil(() => UIManager<RecordView>.GetView() != null);
            return UIManager<RecordView>.GetView();
        }
    }
}
