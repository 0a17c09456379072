using System.Linq;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// Logging in with user name and password on the login screen, up to the account check,
    /// the home menu and its 我的记录 listing a stored house (the chain from AppEnter to RecordView),
    /// against the backend stand-in.
    /// </summary>
    public class ShellLoginTests
    {
        [Fact]
        public void DealerLogsInAndReachesTheHomeMenu()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-login-");
                    Assert.Equal(102, SunHouseHelper.userInfo.id);
                    Assert.Equal("distributor", SunHouseHelper.userInfo.account_type);
                    Assert.False(string.IsNullOrEmpty(SunHouseHelper.Access_token));

                    // The login also fills the colour library (official and the dealer's own colours).
                    var mats = App.Data.MatData;
                    int colours;
                    lock (server.Store.Sync)
                    {
                        colours = server.Store.Colours.Count(c => c.owner_type == "official" || (c.owner_type == "distributor" && c.owner_id == 11));
                    }
                    Assert.True(colours > 0);
                    TestHost.RunUntil(() => mats.XingCaiList.Count + mats.BoliList.Count + mats.LQWList.Count + mats.DalishiList.Count + mats.ZhuangQiangList.Count
                        + mats.QiQiangList.Count + mats.FloorList.Count + mats.FontList.Count + mats.SlantList.Count == colours);

                    // And it caches the provinces as the address file the customer form reads.
                    TestHost.RunUntil(() => App.Data.AddressData != null);
                    Assert.Equal(new[] { "201", "202", "203" }, App.Data.AddressData.GetShiIds(2));
                    Assert.Equal("青岛市", App.Data.AddressData.GetShiName(2, 202));
                    Assert.Equal(string.Empty, App.Data.AddressData.GetShiName(1, 202));
                    Assert.Null(App.Data.AddressData.GetShiNames(99));

                    // 我的记录 on the home menu opens the records, listing the dealer's house stored on the server.
                    Assert.Equal(new[] { "新建设计", "我的记录" }, UIManager<HomeView>.GetView().List.ConvertAll(b => b.Title).ToArray());
                    House house = ShellRecordTests.AddHouse(server, "东花园", "h-start");
                    RecordView records = TestHost.OpenRecords();
                    TestHost.RunUntil(() => records.currentRecords.Any(r => r.Id == house.id && r.Name == "东花园"));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        /// <summary>A key pressed in the next frame, as the host feeds it.</summary>
        private static void PressKey(KeyCode key)
        {
            Input.Feed(Vector2.zero, -1, key);
            EngineLoop.Tick();
        }

        /// <summary>
        /// The login screen (its banner pages, the console's log, Tab and Enter) and the logins it refuses: a wrong password gets the
        /// program's tip and no token; the seed's dealer1, whose paid time has run out, is refused at login (code 2) and
        /// gets the renewal panel. Neither reaches the home menu.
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
                    LoginView view = TestHost.StartToLoginScreen("shell-login-");
                    // The boot also shows the notice and shortcut views.
                    Assert.NotNull(UIManager<NoticeView>.GetView());
                    Assert.NotNull(UIManager<Assets.Scripts.App.Module.Shortcuts.ShortcutsView>.GetView());
                    // The login screen's banner gets a page with its picture for each of the server's two banners.
                    Transform pages = GameObject.Find("LoginCanvas-PC").transform.Find("Login/BannerPanel/Scroll View/Viewport/Content");
                    TestHost.RunUntil(() => pages.childCount == 2 && pages.GetChild(1).GetComponent<RawImage>().texture != null);
                    // A logged error shows as the console's last row.
                    Debug.LogError("控制台里的错误");
                    ConsoleView.ShowLog();
                    var log = ((Tips.UIConsoleView)UIManager<ConsoleView>.GetView().GetInnerView())._list;
                    Assert.Equal("控制台里的错误", ((Tips.UIConsoleItem)log.GetChildAt(log.numItems - 1))._txtContent.text);
                    Assert.Null(UIManager<Assets.Scripts.App.Module.Tips.TipsView>.GetView());

                    // Typed into the user name field (a click focuses it), Tab moves to the password and back; Enter logs in.
                    view.usernameInput.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                    view.usernameInput.text = "dealer1";
                    PressKey(KeyCode.Tab);
                    Assert.True(view.passwordInput.isFocused && !view.usernameInput.isFocused);
                    view.passwordInput.text = "dealer321";
                    PressKey(KeyCode.Tab);
                    Assert.True(view.usernameInput.isFocused);
                    PressKey(KeyCode.Return);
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
