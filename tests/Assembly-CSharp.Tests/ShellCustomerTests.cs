using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using BestHTTP;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// J13: a dealer's customers listed, created (with the province and city boxes), edited and deleted
    /// through CustomerView and CreateCustomerView, against the backend stand-in.
    /// </summary>
    public class ShellCustomerTests
    {
        private static string ResourcesRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources"));
        }

        /// <summary>
        /// Runs frames, ticking App's scheduler as AppEnter.Update does, until the condition holds.
        /// </summary>
        /// <summary>
        /// Points the program's HTTP clients at the backend stand-in. BestHTTP's stand-in keeps one
        /// HttpClient that fixes its proxy on first use, so it is dropped here (and again when the test
        /// ends) to let each test's server be reached whatever ran before.
        /// </summary>
        private static void UseProxy(string proxy)
        {
            Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
            System.Net.Http.HttpClient.DefaultProxy = proxy == null ? new WebProxy() : new WebProxy(proxy);
            typeof(BestHTTP.HTTPRequest).Assembly.GetType("BestHTTP.HTTPManager")
                .GetField("client", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, null);
        }

        private static void RunUntil(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                Frame();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        private static void Frame()
        {
            EngineLoop.Tick();
            App.Schedule.Update();
        }

        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        [Fact]
        public void DealerCreatesEditsAndDeletesACustomer()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    lock (server.Store.Sync)
                    {
                        // The seed's accounts are expired; this dealer is given another year.
                        server.Store.Accounts.First(a => a.username == "dealer1").recharged_at = DateTime.Now.AddYears(1).ToString(Store.DateFormat);
                    }

                    EngineLoop.Reset();
                    EngineLoop.ResourcesRoot = ResourcesRoot();
                    EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), "shell-customers-" + Path.GetRandomFileName());
                    Directory.CreateDirectory(EngineLoop.DataRoot);
                    var stage = new GameObject("Stage");
                    UnityEngine.Object.DontDestroyOnLoad(stage);
                    FairyGUI.Stage.inst.ToString();
                    new GameObject("InitPath").AddComponent<InitPath>();
                    App.Init(new GameObject("AppEnter").transform);

                    // What the login leaves behind: the token, the user and the cached province list.
                    string body = null;
                    var login = SunHouseHelper.Request(SunHouseHelper.ApiOfLogin, (q, r) => { body = r.DataAsText; }, HTTPMethods.Post);
                    login.AddField("username", "dealer1");
                    login.AddField("password", "dealer123");
                    login.Send();
                    RunUntil(() => body != null);
                    SunHouseHelper.Access_token = SunHouseHelper.DeserializeString<ServerDataRoot<string>>(body).data;
                    body = null;
                    SunHouseHelper.Request(SunHouseHelper.ApiOfUserInfo, (q, r) => { body = r.DataAsText; }, HTTPMethods.Get).Send();
                    RunUntil(() => body != null);
                    SunHouseHelper.userInfo = SunHouseHelper.DeserializeString<ServerDataRoot<UserInfo>>(body).data;
                    body = null;
                    SunHouseHelper.Request(SunHouseHelper.GetProvinces(), (q, r) => { body = Regex.Unescape(Encoding.UTF8.GetString(r.Data)); }, HTTPMethods.Get).Send();
                    RunUntil(() => body != null);
                    File.WriteAllText(PathManager.AddressFilePath(), body);
                    App.Data.AddressData = AddressData.Create(PathManager.AddressFilePath());
                    int before = server.Store.Customers.Count;

                    // The list, then a new customer from the form.
                    CustomerView list = UIManager<CustomerView>.ShowView();
                    list.UpdateView();
                    Frames(5);
                    CreateCustomerView form = UIManager<CreateCustomerView>.ShowView();
                    form._view._boxSheng.selectedIndex = 1;
                    form.OnShnegfenChanged(null);
                    form._view._boxShi.selectedIndex = 1;
                    form._view._txtName.text = "王先生";
                    form._view._txtTel.text = "13800000000";
                    form._view._txtAddress.text = "香港东路1号";
                    form._view._btnSave.onClick.Call();
                    RunUntil(() => server.Store.Customers.Count == before + 1);
                    var stored = server.Store.Customers.Last();
                    Assert.Equal("王先生", stored.name);
                    Assert.Equal(form.GetShengId(), stored.province_id);
                    Assert.Equal(form.GetShiId(), stored.city_id);
                    RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Name == "王先生"));
                    CustomerBean bean = App.Data.CustomerData.CustomerBeans.First(c => c.Name == "王先生");

                    // Edit it through the same form.
                    list = UIManager<CustomerView>.GetView();
                    list.onModifyClick(bean);
                    form = UIManager<CreateCustomerView>.GetView();
                    Assert.Equal("王先生", form._view._txtName.text);
                    form._view._txtName.text = "王女士";
                    form._view._btnSave.onClick.Call();
                    RunUntil(() => server.Store.Customers.Any(c => c.id == bean.Id && c.name == "王女士"));
                    RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Name == "王女士"));

                    // Delete it from its row, confirming the dialog.
                    list = UIManager<CustomerView>.GetView();
                    var view = (Customer.UICustomerView)list.GetInnerView();
                    int row = App.Data.CustomerData.CustomerBeans.FindIndex(c => c.Id == bean.Id);
                    var item = (Customer.UICustomerItem)view._list.GetChildAt(row);
                    item._btnDelete.onClick.Call();
                    Frames(3);
                    var dialog = UIManager<Assets.Scripts.App.Module.Tips.DialogView>.GetView();
                    Assert.NotNull(dialog);
                    ((Tips.UIDialogView)dialog.GetInnerView())._dialog._btnConfirm.onClick.Call();
                    RunUntil(() => !server.Store.Customers.Any(c => c.id == bean.Id));
                    RunUntil(() => !App.Data.CustomerData.CustomerBeans.Any(c => c.Id == bean.Id));
                }
                finally
                {
                    EngineLoop.Reset();
                    UseProxy(null);
                }
            }
        }
    }
}
