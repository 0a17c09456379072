using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The legacy (mobile CC) app's ERP login: the order server's answer goes through the
    /// account's validity check.
    /// </summary>
    public class LegacyLoginTests
    {
        private static void Set(LoginIdentify login, string field, object value)
        {
            typeof(LoginIdentify).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(login, value);
        }

        /// <summary>The login form's parts, wired the way Start would wire them, and the confirm prefab.</summary>
        private static LoginIdentify LoginForm(string user, string password)
        {
            var prefab = new GameObject("IdentifyTimeConfirm");
            prefab.SetActive(false);
            var confirm = prefab.AddComponent<IdentifyConfirmManager>();
            var label = new GameObject("Info");
            label.transform.SetParent(prefab.transform, false);
            confirm.infoLabel = label.AddComponent<Text>();

            var form = new GameObject("LoginButton");
            form.SetActive(false);
            form.AddComponent<LevelSelect>();
            LoginIdentify login = form.AddComponent<LoginIdentify>();
            var userField = new GameObject("User").AddComponent<InputField>();
            userField.text = user;
            var passwordField = new GameObject("Password").AddComponent<InputField>();
            passwordField.text = password;
            var remember = new GameObject("Remember").AddComponent<Toggle>();
            remember.isOn = false;
            Set(login, "_userField", userField);
            Set(login, "_passwordField", passwordField);
            Set(login, "_button", form.AddComponent<Button>());
            Set(login, "_rememberPasswordToggle", remember);
            Set(login, "identifyPrefab", prefab);
            return login;
        }

        private static void Login(LoginIdentify login)
        {
            typeof(LoginIdentify).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, null);
        }

        private static string ShownMessage()
        {
            return UnityEngine.Object.FindObjectsOfType<IdentifyConfirmManager>()
                .Select(m => m.infoLabel.text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
        }

        /// <summary>
        /// The legacy app up to its main scene: the boot scene's folders (InitPath), a login with the
        /// account extended by the test, then the main scene's root (CCBootstrap) with its local-data
        /// view, whose mediator starts the product download.
        /// </summary>
        internal static void StartLegacyApp(ServerApp server)
        {
            TestHost.UseProxy("http://127.0.0.1:" + server.Port);
            EngineLoop.Reset();
            VirtualCCHelper.ServerIP = "127.0.0.1";
            VirtualCCHelper.ServerName = "Wincc_test";
            VirtualCCHelper.UCenterApiWeb = "http://ucenter.account.example";
            // A first launch: a fresh data folder, so no cached catalogue stands in for the server's
            EngineLoop.DataRoot = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "legacy-app-" + System.IO.Path.GetRandomFileName());
            VirtualCCHelper.JsonFolderPath = VirtualCCHelper.OrderFolderPath = VirtualCCHelper.ConfigFolderPath = null;
            VirtualCCHelper.ProductInfoData = null;
            new GameObject("InitPath").AddComponent<InitPath>();

            server.Store.ExtendErpAccount("agent1", DateTime.Now.AddYears(1));
            Login(LoginForm("agent1", "agent123"));
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);

            var root = new GameObject("CCRoot");
            root.AddComponent<CCBootstrap>();
            var localData = new GameObject("LocalData");
            localData.SetActive(false);
            localData.transform.SetParent(root.transform);
            var view = localData.AddComponent<CCLocalDataView>();
            view.produceLoadGameObject = new GameObject("ProduceLoad");
            view.produceLoadGameObject.AddComponent<Text>();
            localData.SetActive(true);
            TestHost.RunUntil(() => VirtualCCHelper.LoadProductFlag);
        }

        [Fact]
        public void ProductListOfTheAgencyLoadsAfterTheLogin()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    StartLegacyApp(server);

                    // agent1's agency (2001): a category, its group and the group's two products (the menus'
                    // three levels); they are also cached in Config/ProduceJson
                    Assert.Equal(2001, VirtualCCHelper.AgencyId);
                    var list = VirtualCCHelper.ProductInfoData.ProductInfoList;
                    Assert.Equal(new[] { "门窗", "铝合金窗", "平开窗", "推拉窗" }, list.Select(p => p.Name));
                    Assert.Equal(new[] { 0, list[0].Id, list[1].Id, list[1].Id }, list.Select(p => p.ParentId));
                    Assert.Equal("单价", list[2].OrderFormats[3].label);
                    Assert.Contains("推拉窗", System.IO.File.ReadAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName));
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void ExpiredErpAccountIsRefusedAndLogsInOnceExtended()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.ServerIP = "127.0.0.1";
                    VirtualCCHelper.ServerName = "Wincc_test";
                    // The account server's token call goes over plain HTTP through the same proxy
                    // (the process has no trust for the stand-in's https authority).
                    VirtualCCHelper.UCenterApiWeb = "http://ucenter.account.example";

                    // The seed's account has no days left: the login stops at the expiry notice.
                    LoginIdentify login = LoginForm("agent1", "agent123");
                    Login(login);
                    TestHost.RunUntil(() => ShownMessage() != null);
                    Assert.Equal("提醒: 当前账户已过期,请及时续费", ShownMessage());
                    Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

                    // Extended by a year, the same login passes the check and loads level 1.
                    server.Store.ExtendErpAccount("agent1", DateTime.Now.AddYears(1));
                    EngineLoop.Reset();
                    login = LoginForm("agent1", "agent123");
                    Login(login);
                    TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);
                    Assert.Null(ShownMessage());
                    Assert.Equal(2001, VirtualCCHelper.AgencyId);
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
