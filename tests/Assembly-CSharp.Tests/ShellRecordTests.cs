using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using BestHTTP;
using Newtonsoft.Json;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// J8: a dealer's saved records listed in RecordView, one opened in RecordDetailView and renamed,
    /// against the backend stand-in.
    /// </summary>
    public class ShellRecordTests
    {
        private static string ResourcesRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources"));
        }

        /// <summary>
        /// Points the program's HTTP clients at the backend stand-in (BestHTTP's stand-in client is
        /// dropped so it picks the proxy up again).
        /// </summary>
        private static void UseProxy(string proxy)
        {
            Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
            System.Net.Http.HttpClient.DefaultProxy = proxy == null ? new WebProxy() : new WebProxy(proxy);
            typeof(BestHTTP.HTTPRequest).Assembly.GetType("BestHTTP.HTTPManager")
                .GetField("client", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, null);
        }

        private static void RunUntil(Func<bool> condition, int frames = 900)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                EngineLoop.Tick();
                App.Schedule.Update();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(condition());
        }

        private static string Get(string url)
        {
            string body = null;
            SunHouseHelper.Request(url, (q, r) => { body = Encoding.UTF8.GetString(r.Data); }, HTTPMethods.Get).Send();
            RunUntil(() => body != null);
            return body;
        }

        [Fact]
        public void DealerListsOpensAndRenamesARecord()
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
                    EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), "shell-records-" + Path.GetRandomFileName());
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
                    App.Init(enter.transform);

                    // What the boot and the login leave behind: the cloud configuration, the token and the user.
                    AppInfo info;
                    Assets.Scripts.Comm.CCJsonHelper.FromJson<AppInfo>(Get(SunHouseHelper.ApiOfAppCloudConfig), out info);
                    Assets.Scripts.Comm.VirtualCCHelper.appInfo = info.data;
                    string body = null;
                    var login = SunHouseHelper.Request(SunHouseHelper.ApiOfLogin, (q, r) => { body = r.DataAsText; }, HTTPMethods.Post);
                    login.AddField("username", "dealer1");
                    login.AddField("password", "dealer123");
                    login.Send();
                    RunUntil(() => body != null);
                    SunHouseHelper.Access_token = SunHouseHelper.DeserializeString<ServerDataRoot<string>>(body).data;
                    SunHouseHelper.userInfo = SunHouseHelper.DeserializeString<ServerDataRoot<UserInfo>>(Get(SunHouseHelper.ApiOfUserInfo)).data;

                    // A house saved earlier by this dealer.
                    var save = new HouseSave { JsonUrl = "http://records.example/SunHouse/Records/h-test.json", ImageUrl = "http://records.example/SunHouse/Records/h-test.jpg" };
                    House house;
                    lock (server.Store.Sync)
                    {
                        string now = server.Store.Now();
                        house = new House
                        {
                            id = server.Store.NewId(),
                            name = "南阳台",
                            content = JsonConvert.SerializeObject(save),
                            owner_type = "distributor",
                            owner_id = SunHouseHelper.userInfo.distributor.id,
                            creator_id = SunHouseHelper.userInfo.id,
                            created_at = now,
                            updated_at = now,
                        };
                        server.Store.Houses.Add(house);
                        // Its screenshot and sunroom file on the records host.
                        server.Store.Files["/SunHouse/Records/h-test.jpg"] = new StoredFile { Data = server.Store.Files["/SunHouse/Banner/banner1.png"].Data, ContentType = "image/jpeg" };
                        server.Store.Files["/SunHouse/Records/h-test.json"] = new StoredFile { Data = Encoding.UTF8.GetBytes("{}"), ContentType = "application/json" };
                    }

                    // The record screen lists it.
                    RecordView list = UIManager<RecordView>.ShowView();
                    RunUntil(() => list.currentRecords.Any(r => r.Id == house.id));
                    RecordBean bean = list.currentRecords.First(r => r.Id == house.id);
                    Assert.Equal("南阳台", bean.Name);
                    // Its thumbnail is fetched next to where the sunroom file will go.
                    Assert.True(File.Exists(bean.ImagePath()));

                    // Its details, renamed from the name field.
                    RecordDetailView detail = UIManager<RecordDetailView>.ShowView();
                    detail.UpdateView(bean);
                    var view = (RecordDetail.UIRecordDetailView)detail.GetInnerView();
                    Assert.Equal("南阳台", view._txtName.text);
                    view._txtName.text = "北阳台";
                    view._txtName.inputTextField.onSubmit.Call();
                    RunUntil(() => { lock (server.Store.Sync) { return house.name == "北阳台"; } });
                    RunUntil(() => list.currentRecords.Any(r => r.Id == house.id && r.Name == "北阳台"));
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
