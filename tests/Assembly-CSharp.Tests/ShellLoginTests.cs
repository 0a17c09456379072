using System;
using System.IO;
using System.Linq;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using SunHouse.Server;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// J1: logging in with user name and password on the login screen, up to the account check,
    /// the home menu and its 我的记录 listing a stored house (the chain from AppEnter to RecordView),
    /// against the backend stand-in.
    /// </summary>
    public class ShellLoginTests
    {
        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// The boot scene's UGUI login canvas, with the children LoginView looks up by path.
        /// </summary>
        private static void LoginCanvas()
        {
            var canvas = new GameObject("LoginCanvas-PC");
            var login = Child(canvas, "Login");
            login.SetActive(false);
            var banner = Child(login, "BannerPanel");
            Child(Child(Child(banner, "Scroll View"), "Viewport"), "Content");
            var input = Child(login, "InputPanel");
            Child(Child(input, "UsernameInput"), "Input").AddComponent<InputField>();
            Child(Child(input, "PasswordInput"), "Input").AddComponent<InputField>();
            Child(input, "RememberToggle").AddComponent<Toggle>();
            Child(input, "ResetPwdBtn").AddComponent<Button>();
            Child(input, "RegisterBtn").AddComponent<Button>();
            Child(input, "LoginBtn").AddComponent<Button>();
            var logo = Child(login, "LogoThinker");
            logo.AddComponent<Button>();
            logo.AddComponent<ObservableLongPointerDownTrigger>();
            Child(login, "HelpBtn").AddComponent<Button>();
        }

        /// <summary>
        /// The start up to the login screen: the boot scene's objects and AppEnter with the ShareSdk
        /// object it is handed; it fetches the cloud configuration and opens LoginView.
        /// </summary>
        private static LoginView StartToLoginScreen()
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = TestHost.ResourcesRoot();
            EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), "shell-login-" + Path.GetRandomFileName());
            Directory.CreateDirectory(EngineLoop.DataRoot);
            var stage = new GameObject("Stage");
            UnityEngine.Object.DontDestroyOnLoad(stage);
            FairyGUI.Stage.inst.ToString();
            new GameObject("InitPath").AddComponent<InitPath>();
            LoginCanvas();
            var enter = new GameObject("AppEnter");
            enter.SetActive(false);
            enter.AddComponent<AppEnter>().ShareSdk = new GameObject("ShareSdk");
            enter.SetActive(true);
            TestHost.RunUntil(() => UIManager<LoginView>.GetView() != null && Assets.Scripts.Comm.VirtualCCHelper.appInfo != null);
            return UIManager<LoginView>.GetView();
        }

        [Fact]
        public void DealerLogsInAndReachesTheHomeMenu()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    lock (server.Store.Sync)
                    {
                        // The seed's accounts are expired; this dealer is given another year.
                        server.Store.Accounts.First(a => a.username == "dealer1").recharged_at = DateTime.Now.AddYears(1).ToString(Store.DateFormat);
                    }

                    LoginView view = StartToLoginScreen();
                    // App.Data is one per process: count what an earlier login in this run left in the colour library.
                    var mats = App.Data.MatData;
                    Func<int> loaded = () => mats.XingCaiList.Count + mats.BoliList.Count + mats.LQWList.Count + mats.DalishiList.Count + mats.ZhuangQiangList.Count
                        + mats.QiQiangList.Count + mats.FloorList.Count + mats.FontList.Count + mats.SlantList.Count;
                    int before = loaded();
                    view.usernameInput.text = "dealer1";
                    view.passwordInput.text = "dealer123";
                    view.loginBtn.onClick.Invoke();

                    TestHost.RunUntil(() => UIManager<HomeView>.GetView() != null);
                    Assert.Equal(102, SunHouseHelper.userInfo.id);
                    Assert.Equal("distributor", SunHouseHelper.userInfo.account_type);
                    Assert.False(string.IsNullOrEmpty(SunHouseHelper.Access_token));

                    // The login also fills the colour library (official and the dealer's own colours).
                    int colours;
                    lock (server.Store.Sync)
                    {
                        colours = server.Store.Colours.Count(c => c.owner_type == "official" || (c.owner_type == "distributor" && c.owner_id == 11));
                    }
                    Assert.True(colours > 0);
                    TestHost.RunUntil(() => loaded() - before == colours);

                    // 我的记录 on the home menu opens the records, listing the dealer's house stored on the server.
                    House house = ShellRecordTests.AddHouse(server, "东花园", "h-start");
                    var home = (global::Home.UIHomeView)UIManager<HomeView>.GetView().GetInnerView();
                    ((global::Home.UIHomeItem)home._list.GetChildAt(1)).onClick.Call();
                    TestHost.RunUntil(() => UIManager<RecordView>.GetView() != null);
                    TestHost.RunUntil(() => UIManager<RecordView>.GetView().currentRecords.Any(r => r.Id == house.id && r.Name == "东花园"));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        /// <summary>
        /// J1/J3 refused: a wrong password gets the program's tip and no token; the seed's dealer1,
        /// whose paid time has run out, is refused at login (code 2) and gets the renewal panel.
        /// Neither reaches the home menu.
        /// </summary>
        [Fact]
        public void WrongPasswordAndExpiredAccountAreRefused()
        {
            string token = SunHouseHelper.Access_token;
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    SunHouseHelper.Access_token = string.Empty;
                    LoginView view = StartToLoginScreen();
                    // The boot scene's UGUI canvas.
                    new GameObject("Canvas");
                    Assert.Null(UIManager<Assets.Scripts.App.Module.Tips.TipsView>.GetView());

                    view.usernameInput.text = "dealer1";
                    view.passwordInput.text = "dealer321";
                    view.loginBtn.onClick.Invoke();
                    // The server's 401 gets the tip 帐号或密码错误 (its text is cleared when the tip's transition ends, here at once).
                    TestHost.RunUntil(() => UIManager<Assets.Scripts.App.Module.Tips.TipsView>.GetView() != null);

                    view.passwordInput.text = "dealer123";
                    view.loginBtn.onClick.Invoke();
                    TestHost.RunUntil(() => GameObject.Find("FormalRenew") != null);
                    Assert.Contains("已到期", GameObject.Find("FormalRenew").GetComponentInChildren<Text>().text);
                    Assert.Null(UIManager<HomeView>.GetView());
                    Assert.Equal(string.Empty, SunHouseHelper.Access_token);
                    lock (server.Store.Sync)
                    {
                        Assert.Empty(server.Store.Tokens);
                    }
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                    SunHouseHelper.Access_token = token;
                }
            }
        }
    }
}
