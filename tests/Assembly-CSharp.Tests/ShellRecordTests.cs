using System;
using System.IO;
using System.Linq;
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
    /// A dealer's saved records listed in RecordView, one opened in RecordDetailView,
    /// renamed, shared as a QR code and deleted; the current design saved as a new record with its
    /// quotation; all against the backend stand-in.
    /// </summary>
    public class ShellRecordTests
    {
        /// <summary>A house saved earlier by the dealer, with its screenshot and sunroom file on the records host.</summary>
        internal static House AddHouse(ServerApp server, string name, string file)
        {
            var save = new HouseSave { JsonUrl = "http://records.example/SunHouse/Records/" + file + ".json", ImageUrl = "http://records.example/SunHouse/Records/" + file + ".jpg" };
            lock (server.Store.Sync)
            {
                string now = server.Store.Now();
                House house = new House
                {
                    id = server.Store.NewId(),
                    name = name,
                    content = JsonConvert.SerializeObject(save),
                    owner_type = "distributor",
                    owner_id = SunHouseHelper.userInfo.distributor.id,
                    creator_id = SunHouseHelper.userInfo.id,
                    created_at = now,
                    updated_at = now,
                };
                server.Store.Houses.Add(house);
                server.Store.Files["/SunHouse/Records/" + file + ".jpg"] = new StoredFile { Data = server.Store.Files["/SunHouse/Banner/banner1.png"].Data, ContentType = "image/jpeg" };
                server.Store.Files["/SunHouse/Records/" + file + ".json"] = new StoredFile { Data = Encoding.UTF8.GetBytes("{}"), ContentType = "application/json" };
                return house;
            }
        }

        /// <summary>Opens the record's details from the record screen, as its "more" button does.</summary>
        internal static RecordDetail.UIRecordDetailView OpenDetails(RecordView list, House house, out RecordBean bean)
        {
            TestHost.RunUntil(() => list.currentRecords.Any(r => r.Id == house.id));
            bean = list.currentRecords.First(r => r.Id == house.id);
            RecordDetailView detail = UIManager<RecordDetailView>.ShowView();
            detail.UpdateView(bean);
            return (RecordDetail.UIRecordDetailView)detail.GetInnerView();
        }

        /// <summary>Reads a QR code off a texture's pixels (bottom row first, as Texture2D keeps them) with ZXing.Net's reader.</summary>
        private static string DecodeQr(Texture2D texture)
        {
            int w = texture.width, h = texture.height;
            byte[] gray = new byte[w * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    Color c = texture.GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h);
                    gray[(h - 1 - y) * w + x] = (byte)((c.r + c.g + c.b) / 3f * 255);
                }
            }
            var source = new ZXing.RGBLuminanceSource(gray, w, h, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
            ZXing.Result result = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source)));
            return result == null ? null : result.Text;
        }

        [Fact]
        public void DealerListsOpensAndRenamesARecord()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-records-");
                    House house = AddHouse(server, "南阳台", "h-test");

                    // The record screen lists it.
                    RecordView list = TestHost.OpenRecords();
                    RecordBean bean;
                    var view = OpenDetails(list, house, out bean);
                    Assert.Equal("南阳台", bean.Name);
                    // Its thumbnail is fetched next to where the sunroom file will go.
                    TestHost.RunUntil(() => File.Exists(bean.ImagePath()));

                    // Its details, renamed from the name field.
                    Assert.Equal("南阳台", view._txtName.text);
                    view._txtName.text = "北阳台";
                    view._txtName.inputTextField.onSubmit.Call();
                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return house.name == "北阳台"; } });
                    TestHost.RunUntil(() => list.currentRecords.Any(r => r.Id == house.id && r.Name == "北阳台"));

                    // 我的记录 pressed again while the list shows: the list keeps what it shows until the new one comes.
                    var screen = (Record.UIRecordView)list.GetInnerView();
                    screen._btnMyRecord.onClick.Call();
                    Assert.Equal(screen._listMyRecords.numItems, list.currentRecords.Count);
                    TestHost.RunUntil(() => list.currentRecords.Any(r => r.Id == house.id));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void RecordScreenLetsGoOfTheWaitingViewWhenTheServerDoesNotAnswer()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-records-noanswer-");
                    // The server is gone when the record screen asks for the count of friends' records.
                    var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                    probe.Start();
                    int deadPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    TestHost.UseProxy("http://127.0.0.1:" + deadPort);
                    TestHost.OpenRecords();
                    TestHost.RunUntil(() =>
                    {
                        var msg = UIManager<Assets.Scripts.App.Module.Tips.MsgView>.GetView();
                        return msg != null && ((Tips.UIMsgView)msg.GetInnerView())._txtContent.text == "服务器未响应";
                    });
                    // The screen is not left behind the waiting view.
                    Assert.Null(UIManager<Assets.Scripts.App.Module.Tips.WattingView>.GetView());
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void DealerSharesARecordAsQrCodeAndDeletesIt()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-record-delete-");
                    House house = AddHouse(server, "东阳台", "h-delete");
                    RecordBean bean;
                    var view = OpenDetails(TestHost.OpenRecords(), house, out bean);

                    // Web share: the QR code carries the record's simulator page.
                    view._btnShareWeb.onClick.Call();
                    QRCodeView qr = UIManager<QRCodeView>.GetView();
                    Assert.NotNull(qr);
                    var texture = (Texture2D)((Tips.UIQRCodeView)qr.GetInnerView())._img.texture.nativeTexture;
                    Assert.Equal(SunHouseHelper.ServerApiWeb + "/admin/resources/" + house.id + "/simulator", DecodeQr(texture));
                    UIManager<QRCodeView>.CloseView();

                    // Delete, confirming the dialog: the house leaves the server and the home menu opens.
                    view._btnDel.onClick.Call();
                    EngineLoop.RunFrames(3);
                    var dialog = UIManager<Assets.Scripts.App.Module.Tips.DialogView>.GetView();
                    Assert.NotNull(dialog);
                    ((Tips.UIDialogView)dialog.GetInnerView())._dialog._btnConfirm.onClick.Call();
                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return !server.Store.Houses.Any(h => h.id == house.id); } });
                    TestHost.RunUntil(() => UIManager<HomeView>.GetView() != null);
                    Assert.Null(UIManager<RecordDetailView>.GetView());
                    Assert.DoesNotContain(bean, App.Data.RecordData.Records);
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        /// <summary>
        /// A new design drawn as a 4 x 3 m plan (each canvas line's view needs a prefab, so the
        /// outline goes into the canvas bean as the drawing tools join it), its 3D frame made at 3 m
        /// (生成3d框架), ready for the save button of the toolbar the DesignScene showed.
        /// </summary>
        private static SunHouse.Bean.SunHouseBean FramedDesign()
        {
            var house = TestHost.NewDesign();
            var canvas = house.CanvasBean;
            var corners = new[] { new Vector3(-2f, 0, 1.5f), new Vector3(2f, 0, 1.5f), new Vector3(2f, 0, -1.5f), new Vector3(-2f, 0, -1.5f) };
            for (int i = 0; i < corners.Length; i++)
            {
                canvas.CanvasLineBeans.Add(new CanvasLineBean { Start = canvas.GetOrCreateVertex(corners[i]), End = canvas.GetOrCreateVertex(corners[(i + 1) % corners.Length]) });
            }
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, 3f));
            TestHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType<SunHouse.View.SunHouseView>().Length == 1, 60);
            EngineLoop.RunFrames(60);
            return house;
        }

        [Fact]
        public void DealerSavesTheDesignAsARecordWithItsQuotation()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    // The OSS bucket is there in the cloud.
                    lock (server.Store.Sync)
                    {
                        server.Store.Buckets.Add("example-bucket");
                    }
                    int before = server.Store.Houses.Count;
                    TestHost.StartAsDealer(server, "shell-record-save-");

                    var house = FramedDesign();
                    string quotation = house.Statistics4Baojia();
                    // Windows of 4 and of 5 vertexes drawn in the CC designer this session, kept for the template library.
                    string window = "win-" + Guid.NewGuid().ToString("N"), pentagon = "win-" + Guid.NewGuid().ToString("N");
                    SunHouseHelper.WindowsDic[4] = new System.Collections.Generic.List<string> { window };
                    SunHouseHelper.WindowsDic[5] = new System.Collections.Generic.List<string> { pentagon };
                    UIManager<Assets.Scripts.App.Module.Design.ToolView>.GetView()._view._btnSave.onClick.Call();

                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return server.Store.Houses.Count == before + 1 && server.Store.Houses.Last().raw != null; } }, 3000);
                    House saved;
                    lock (server.Store.Sync)
                    {
                        saved = server.Store.Houses.Last();
                    }
                    Assert.Equal(house.Name, saved.name);
                    Assert.Equal(SunHouseHelper.userInfo.distributor.id, saved.owner_id);
                    // Its content names the uploaded house JSON, which holds the design as saved.
                    var content = JsonConvert.DeserializeObject<HouseSave>(saved.content);
                    StoredFile json;
                    lock (server.Store.Sync)
                    {
                        json = server.Store.Files[new Uri(content.JsonUrl).AbsolutePath];
                    }
                    var loaded = SunHouse.Bean.SunHouseBean.CreateFromJson(Encoding.UTF8.GetString(json.Data));
                    Assert.Equal(8, loaded.SunHouseVertexBeans.Count);
                    Assert.Equal("阳光房整体图", content.ReportInfo.Pages[0].Model);
                    // The share link is the folder the exported model went to.
                    Assert.StartsWith("http://example-bucket.oss-cn-qingdao.aliyuncs.com/SunHouse/Export/", saved.web_resource_uri);
                    // The quotation: the statistics of this house.
                    Assert.Equal(quotation, saved.raw);
                    Assert.True((float)JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(saved.raw)["LiMianBoliArea"] > 0);
                    // Both windows went to the template library; the record is kept locally; the home menu opens.
                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return server.Store.Windows.Any(w => w.content == window && w.vertexes_count == 4) && server.Store.Windows.Any(w => w.content == pentagon && w.vertexes_count == 5); } });
                    Assert.Contains(App.Data.RecordData.Records, r => r.Name == house.Name && r.ShareUrl == saved.web_resource_uri);
                    TestHost.RunUntil(() => UIManager<HomeView>.GetView() != null);
                }
                finally
                {
                    SunHouseHelper.WindowsDic.Clear();
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void ASaveWhoseUploadFailsOnceSendsEachResourceOnce()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                Application.LogCallback back = null;
                try
                {
                    lock (server.Store.Sync)
                    {
                        server.Store.Buckets.Add("example-bucket");
                    }
                    TestHost.StartAsDealer(server, "shell-record-retry-");
                    var house = FramedDesign();
                    UIManager<Assets.Scripts.App.Module.Design.ToolView>.GetView()._view._btnSave.onClick.Call();

                    // The exported model is in the cloud; then the bucket is away (the network drops) until the
                    // first file of the save has failed (as its log tells), and the save tries its files again.
                    TestHost.RunUntil(() => house.ExportNames != null);
                    var exports = house.ExportNames.Select(n => "/" + Path.GetFileName(n)).ToList();
                    Func<bool> exported = () => { lock (server.Store.Sync) { return exports.All(n => server.Store.Files.Keys.Any(k => k.StartsWith("/SunHouse/Export/") && k.EndsWith(n))); } };
                    for (int i = 0; i < 2000 && !exported(); i++)
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                    Assert.True(exported());
                    lock (server.Store.Sync)
                    {
                        server.Store.Buckets.Remove("example-bucket");
                    }
                    back = (text, trace, type) =>
                    {
                        if (text.StartsWith("Check object Exist failed."))
                        {
                            lock (server.Store.Sync)
                            {
                                server.Store.Buckets.Add("example-bucket");
                            }
                        }
                    };
                    Application.logMessageReceived += back;

                    // The record names the report picture once, as uploaded.
                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return server.Store.Houses.Any(h => h.name == house.Name); } }, 3000);
                    House saved;
                    lock (server.Store.Sync)
                    {
                        saved = server.Store.Houses.Last();
                    }
                    var content = JsonConvert.DeserializeObject<HouseSave>(saved.content);
                    Assert.Equal(new[] { "http://example-bucket.oss-cn-qingdao.aliyuncs.com/SunHouse/Records/" + Path.GetFileName(content.ReportInfo.Pages[0].ImageUrl) }, content.CCUrls);
                }
                finally
                {
                    Application.logMessageReceived -= back;
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
