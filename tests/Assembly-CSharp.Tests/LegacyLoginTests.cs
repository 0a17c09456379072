using System;
using System.Linq;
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
    /// The order app's ERP login, as its scene 0 runs it: the registry, then the order server's
    /// answer through the account's validity check, then scene 1's product list.
    /// </summary>
    public class LegacyLoginTests
    {
        /// <summary>
        /// A first start of the order app pointed at the test's server: its order server as a
        /// registration would name it, and the account server over plain HTTP through the proxy
        /// (the process has no trust for the stand-in's https authority).
        /// </summary>
        private static void StartOrderApp(ServerApp server)
        {
            TestHost.UseProxy("http://127.0.0.1:" + server.Port);
            VirtualCCHelper.ServerIP = "127.0.0.1";
            VirtualCCHelper.ServerName = "Wincc_test";
            VirtualCCHelper.UCenterApiWeb = "http://ucenter.account.example";
            TestHost.StartOrderApp("order-app-");
        }

        /// <summary>Types agent1's name and password into scene 0's form and presses it.</summary>
        private static void LogIn()
        {
            LoginIdentify form = UnityEngine.Object.FindObjectsOfType<LoginIdentify>().Single();
            form.User.GetComponent<InputField>().text = "agent1";
            form.Password.GetComponent<InputField>().text = "agent123";
            form.GetComponent<Button>().onClick.Invoke();
        }

        private static string ShownMessage()
        {
            return UnityEngine.Object.FindObjectsOfType<IdentifyConfirmManager>()
                .Select(m => m.infoLabel.text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
        }

        /// <summary>
        /// The order app logged in as agent1 (its account extended by the test) and in scene 1, whose
        /// local-data view has downloaded the agency's product list.
        /// </summary>
        internal static void StartLegacyApp(ServerApp server)
        {
            StartOrderApp(server);
            server.Store.ExtendErpAccount("agent1", DateTime.Now.AddYears(1));
            LogIn();
            TestHost.RunUntil(() => VirtualCCHelper.LoadProductFlag);
        }

        [Fact]
        public void RegistryAndExpiredAccountRefuseUntilExtendedThenTheProductListLoads()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    StartOrderApp(server);

                    // A first start asks for the company's code; the registry knows none.
                    SwitchServerView company = UnityEngine.Object.FindObjectsOfType<SwitchServerView>().Single();
                    Assert.Equal("切换空间", company.titleTextGameObject.GetComponent<Text>().text);
                    company.dialogGameObject.transform.Find("OK").GetComponent<Button>().onClick.Invoke();
                    TestHost.RunUntil(() => company.ShowMessage.activeSelf);
                    Assert.Equal("注册码不正确，请联系示例科技工程师！", company.ShowMessage.GetComponent<Text>().text);

                    // The seed's account has no days left: the login stops at the expiry notice.
                    LogIn();
                    TestHost.RunUntil(() => ShownMessage() != null);
                    Assert.Equal("提醒: 当前账户已过期,请及时续费", ShownMessage());
                    Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

                    // Extended by a year, the same login loads scene 1, which downloads agent1's agency's (2001)
                    // products: a category, its group and the group's two products (the menus' three levels),
                    // also cached in Config/ProduceJson.
                    server.Store.ExtendErpAccount("agent1", DateTime.Now.AddYears(1));
                    LogIn();
                    TestHost.RunUntil(() => VirtualCCHelper.LoadProductFlag);
                    Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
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
    }
}
