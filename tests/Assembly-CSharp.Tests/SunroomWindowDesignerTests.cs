using System.Linq;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Newtonsoft.Json;
using SunHouse.Bean;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom window designer as a wall's 编辑 opens it: the SunRoomDesign scene's strange context, its commands
    /// (MS_AnyCommandCtr, as the tool views and edit panels dispatch them), save, Back, and the model on the wall.
    /// </summary>
    public class SunroomWindowDesignerTests
    {
        private static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// A dealer's 4 x 3 m plan raised 3 m in the DesignScene (what that scene holds: its cameras and house centre),
        /// the app's start object kept and carrying the loading page, as AppEnter.Awake leaves it.
        /// </summary>
        private static SunHouseBean HouseInDesignScene(ServerApp server)
        {
            TestHost.StartAsDealer(server, "window-designer-");
            var enter = GameObject.Find("AppEnter");
            Object.DontDestroyOnLoad(enter);
            enter.AddComponent<LoadingPage>();
            var house = App.Data.SunHouseData.CreateHouse("test");
            var canvas = house.CanvasBean;
            var corners = new[] { new Vector3(-2f, 0, 1.5f), new Vector3(2f, 0, 1.5f), new Vector3(2f, 0, -1.5f), new Vector3(-2f, 0, -1.5f) };
            for (int i = 0; i < corners.Length; i++)
            {
                canvas.CanvasLineBeans.Add(new CanvasLineBean { Start = canvas.GetOrCreateVertex(corners[i]), End = canvas.GetOrCreateVertex(corners[(i + 1) % corners.Length]) });
            }
            SceneManager.LoadScene("DesignScene");
            TestHost.RunUntil(() => SceneManager.GetActiveScene().name == "DesignScene", 10);
            var scene = new GameObject("DesignScene");
            scene.SetActive(false);
            var design = scene.AddComponent<Assets.Scripts.App.Scene.DesignScene>();
            design.Camera3D = new GameObject("Main Camera").AddComponent<Camera>();
            design.Camera3D.tag = "MainCamera";
            design.ReportCamera = new GameObject("ReportCamera").AddComponent<Camera>();
            design.ReportCamera.gameObject.SetActive(false);
            design.HouseCenter = new GameObject("HouseCenter");
            scene.SetActive(true);
            EngineLoop.RunFrames(3);
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, 3f));
            TestHost.RunUntil(() => Object.FindObjectsOfType<SunHousePlaneView>().Length == house.SunHousePlaneBeans.Count, 60);
            return house;
        }

        /// <summary>
        /// Selects the wall, presses 编辑 on its plane panel and, once SunRoomDesign has loaded, builds what that scene
        /// holds: the bootstrap over the canvas (3D: centre view, canvas, exporter), the frame loader with its progress
        /// bar, the top bar, the display-mode switch, the 2D (main), 3D and capture cameras. Returns its context once the frame stands.
        /// </summary>
        private static CCSHContext EditWindow(SunHousePlaneBean wall)
        {
            App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.SelectPlane, wall));
            UIManager<AttributeView>.GetView().PlaneAttribute.View()._pingmian._btnEditCC.onClick.Call();
            TestHost.RunUntil(() => SceneManager.GetSceneByName("SunRoomDesign").name != null, 10);

            var designScene = SceneManager.GetActiveScene();
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("SunRoomDesign"));
            var root = new GameObject("SunRoomDesign");
            root.SetActive(false);
            var boot = root.AddComponent<SunHouseBootstrap>();
            boot.RootGroup = Child(root, "3D");
            boot.CCCenterView = boot.RootGroup.AddComponent<CCSHCenterView>();
            boot.RootGroup.AddComponent<SHDesignCanvas>();
            boot.RootGroup.AddComponent<ComExport>();
            boot.CCOpeEleSunHouseView = Child(root, "SunHouse").AddComponent<CCOpeEleSunHouseView>();
            boot.CCOpeEleSunHouseView.WindowDataMgrObject = Child(root, "WindowDataMgr");
            var progress = boot.CCOpeEleSunHouseView.windowDataMgr = boot.CCOpeEleSunHouseView.WindowDataMgrObject.AddComponent<WindowDataMgr>();
            progress.processBar = Child(root, "Process", typeof(Image)).GetComponent<Image>();
            progress.infoObject = Child(root, "Info", typeof(Text));
            var top = Child(root, "TopManager").AddComponent<CCSHTopManagerView>();
            top.reloadBtn = Child(root, "Reload", typeof(Button)).GetComponent<Button>();
            top.saveBtn = Child(root, "Save", typeof(Button)).GetComponent<Button>();
            top.backBtn = Child(root, "Back", typeof(Button)).GetComponent<Button>();
            boot.ResetConfirmObject = Child(root, "ResetConfirm");
            boot.SaveConfirmObject = Child(root, "SaveConfirm");
            boot.CCShowModeView = Child(root, "ShowMode").AddComponent<CCSHShowModeView>();
            boot.CCShowModeView.MaskObject = Child(root, "Mask");
            boot.CCShowModeView.TwoObject = Child(root, "Two", typeof(Button), typeof(Image));
            boot.CCShowModeView.ThreeObject = Child(root, "Three", typeof(Button), typeof(Image));
            boot.CameraTwo = Child(root, "CameraTwo", typeof(Camera)).GetComponent<Camera>();
            boot.CameraTwo.tag = "MainCamera";
            boot.CameraTwo.orthographic = true;
            boot.CameraThreeObject = Child(root, "CameraThree");
            boot.CameraThree = boot.CameraThreeObject.AddComponent<Camera>();
            boot.CCcaptureCameraView = Child(root, "CaptureCamera", typeof(Camera)).AddComponent<CCSHCaptureView>();
            root.SetActive(true);
            SceneManager.SetActiveScene(designScene);

            TestHost.RunUntil(() => VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Any(), 100);
            return (CCSHContext)boot.context;
        }

        /// <summary>Runs a test on a house in the DesignScene, against the backend stand-in.</summary>
        private static void WithHouseInDesignScene(System.Action<SunHouseBean> test)
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    test(HouseInDesignScene(server));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        /// <summary>Selects a part (what a click on it does) and presses Delete.</summary>
        private static void Delete(MS_AnyCommandCtr commands, GALSARENDrawBase part)
        {
            VirtualSunHouseHelper.CurrentGameObject = part.AttachObject;
            commands.Dispatch(new AnyBaseParameter { cmdType = SHCommandType.Delete });
        }

        [Fact]
        public void AWallsWindowIsDesignedShownOnTheWallAndReopenedAtItsSavedSize()
        {
            WithHouseInDesignScene(house =>
            {
                var wall = house.SunHousePlaneBeans.First(p => p.IsLiMian());
                var view = Object.FindObjectsOfType<SunHousePlaneView>().Single(v => v.SunHousePlaneBean == wall);

                // The wall's outline comes over as the frame: 4 m wide, 3 m high.
                var context = EditWindow(wall);
                var frame = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
                Assert.Equal(4.0, frame.AnyFrameParameter.WidthM, 3);
                Assert.Equal(3.0, frame.AnyFrameParameter.HeightM, 3);

                // A mullion, glass on its left, a leaf on its right; the width label set to 3500; the glass deleted.
                var commands = context.injectionBinder.GetInstance<MS_AnyCommandCtr>();
                commands.Dispatch(new GALSARENBarParameter { cmdType = SHCommandType.Create_AnyVBar, OwnID = 0, WorldPosVector = new Vector3d(0.5, 0.5, 0), BarPosition = AnyBarType.Vertical });
                commands.Dispatch(new GALSARENSingleDrawParameter { cmdType = SHCommandType.Create_AnyGlass, OwnID = 0, WorldPosVector = new Vector3d(0.25, 0.5, 0) });
                commands.Dispatch(new GALSARENDrawBaseParameter { cmdType = SHCommandType.Create_AnyGlassLeaf, OwnID = 0, WorldPosVector = new Vector3d(0.75, 0.5, 0) });
                var size = (AnyFrameParameter_Custom)frame.AnyFrameParameter;
                commands.Dispatch(new UIAnyFrameParameter { cmdType = SHCommandType.Update_AnyFrameValue, TargetID = 0, Frame = frame, PreData = new AnyFrameParameter_Custom(size), CurrentData = new AnyFrameParameter_Custom(size) { WidthM = 3.5 } });
                Delete(commands, frame.GALSARENDrawList.OfType<AnyGlass>().Single());
                Assert.Equal(3.5, frame.AnyFrameParameter.WidthM, 3);
                Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));

                // Saved, the designer hands the window back: its exported model stands on the wall.
                context.injectionBinder.GetInstance<MS_AnySave>().Dispatch();
                TestHost.RunUntil(() => view.CCModel != null, 200);
                var parts = view.CCModel.GetComponentsInChildren<MeshFilter>().Select(f => f.name).ToList();
                Assert.Contains(parts, n => n.StartsWith("MullionBar"));
                Assert.Contains(parts, n => n.StartsWith("AnyGlass"));
                string quotation = house.Statistics4Baojia();
                Assert.NotEmpty(JsonConvert.DeserializeObject<QuotationServerJson>(quotation).QuotationSystemBaseDatas.Single().Datas);

                // Reopened, the saved commands replay at the saved size; Back without saving keeps the window and its prices.
                context = EditWindow(wall);
                frame = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
                Assert.Equal(3.5, frame.AnyFrameParameter.WidthM, 3);
                Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));
                var shown = view.CCModel;
                Object.FindObjectsOfType<CCSHTopManagerView>().Single().backBtn.onClick.Invoke();
                TestHost.RunUntil(() => view.CCModel != null && view.CCModel != shown, 200);
                Assert.Equal(quotation, house.Statistics4Baojia());
            });
        }

        [Fact]
        public void DeletingAPartDropsJustThatPartAndUndoAndRedoFollow()
        {
            WithHouseInDesignScene(house =>
            {
                var context = EditWindow(house.SunHousePlaneBeans.First(p => p.IsLiMian()));
                var frame = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
                var commands = context.injectionBinder.GetInstance<MS_AnyCommandCtr>();
                // Two mullions: glass, a leaf and glass in the three openings.
                foreach (double x in new[] { 1.0 / 3, 2.0 / 3 })
                {
                    commands.Dispatch(new GALSARENBarParameter { cmdType = SHCommandType.Create_AnyVBar, OwnID = 0, WorldPosVector = new Vector3d(x, 0.5, 0), BarPosition = AnyBarType.Vertical });
                }
                commands.Dispatch(new GALSARENSingleDrawParameter { cmdType = SHCommandType.Create_AnyGlass, OwnID = 0, WorldPosVector = new Vector3d(1.0 / 6, 0.5, 0) });
                commands.Dispatch(new GALSARENDrawBaseParameter { cmdType = SHCommandType.Create_AnyGlassLeaf, OwnID = 0, WorldPosVector = new Vector3d(0.5, 0.5, 0) });
                commands.Dispatch(new GALSARENSingleDrawParameter { cmdType = SHCommandType.Create_AnyGlass, OwnID = 0, WorldPosVector = new Vector3d(5.0 / 6, 0.5, 0) });
                var parts = frame.GALSARENDrawList.ToList();

                // The first glass goes and its opening is free; its neighbours stay.
                Delete(commands, parts[0]);
                Assert.Equal(parts.Skip(1), frame.GALSARENDrawList);
                Assert.Equal(2, frame.HoleInfoGroup.Count(h => h.IsUse));
                commands.Dispatch(new AnyBaseParameter { cmdType = SHCommandType.Undo });
                Assert.Equal(3, frame.GALSARENDrawList.Count);
                Assert.All(frame.HoleInfoGroup, h => Assert.True(h.IsUse));
                commands.Dispatch(new AnyBaseParameter { cmdType = SHCommandType.Redo });
                Assert.Equal(parts.Skip(1), frame.GALSARENDrawList);

                // A mullion goes with the parts beside it: its two openings become one.
                Delete(commands, frame.VBarList.Single(b => b.P1M.x > 2));
                Assert.Single(frame.VBarList);
                Assert.Equal(2, frame.HoleInfoGroup.Count);
                Assert.Empty(frame.GALSARENDrawList);
            });
        }
    }
}
