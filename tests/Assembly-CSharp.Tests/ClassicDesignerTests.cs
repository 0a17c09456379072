using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The classic door/window designer of the order app's scene 2, used as the host feeds it: its tools' buttons and
    /// panels, and clicks at the drawn parts' screen points from the scene's camera.
    /// </summary>
    public class ClassicDesignerTests : System.IDisposable
    {
        private SunHouse.Server.ServerApp server;
        private readonly string ucenter = VirtualCCHelper.UCenterApiWeb;

        /// <summary>
        /// The designer (scene 2) as a user opens it: the order app logged in, the main screen's gallery with its first
        /// library picked, the three colour swatches synced, and Add; the scene's root starts CCContext, and the hub, the toolbar and the edit panels register with it.
        /// </summary>
        private void OpenDesigner()
        {
            server = SunHouse.Server.ServerApp.Start(0);
            LegacyLoginTests.StartLegacyApp(server);
            CCMainView main = OrderMainSceneTests.MainScreen();
            OrderMainSceneTests.Press(main, "MapTab");
            TestHost.RunUntil(() => VirtualCCHelper.currentProductCategory != null);
            TestHost.RunUntil(() => VirtualCCHelper.TextureDicDB.Count == 3);
            OrderMainSceneTests.Press(main.topRightGameObject_product, "Add");
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2 && Object.FindObjectsOfType<CCCenterView>().Length == 1);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            VirtualCCHelper.type = 1;
            VirtualCCHelper.UCenterApiWeb = ucenter;
            TestHost.UseProxy(null);
            server?.Dispose();
        }

        private static void Press<T>(System.Func<T, bool> which) where T : Component
        {
            Object.FindObjectsOfType<T>().Single(which).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The frame panel: the tool's button opens it, a type button and a join side picked, OK adds the frame.</summary>
        private static CCBase AddFrame(string type, int side)
        {
            var frameTool = Object.FindObjectsOfType<CCOpeEleFrameView>().Single();
            frameTool.GetComponent<Button>().onClick.Invoke();
            var create = frameTool.GUIFrame.GetComponent<UIFrameCreateManager>();
            create.transform.Find(type).GetComponent<Button>().onClick.Invoke();
            create.ArrorGroup.value = side;
            int last = VirtualCCHelper.ReleationMap.Keys.DefaultIfEmpty(-1).Max();
            create.Button_OkObject.GetComponent<Button>().onClick.Invoke();
            TestHost.RunUntil(() => VirtualCCHelper.ReleationMap.Any(kv => kv.Key > last && kv.Value.TypeName != "JoinBar"));
            EngineLoop.RunFrames(30);
            return VirtualCCHelper.ReleationMap.Last(kv => kv.Value.TypeName != "JoinBar").Value;
        }

        [Fact]
        public void FramesOfEachTypeJoinedOnEachSide()
        {
            OpenDesigner();
            // the sizes start at 1500 x 1500; sides 0 右, 1 左, 2 上, 3 下 (下 under the leftmost frame of the bottom row)
            var first = AddFrame("Normal", 0);
            Assert.Equal(new Vector2(0, 0), first.P1MM);
            Assert.Equal(1500f, first.WidthMM);
            var added = new[] { ("UnfilledCorner", 0, "FrameUC", 1500, 0), ("DoorWindow", 1, "Frame", -1500, 0), ("SeparationArc", 2, "FrameSA", 0, 1500),
                ("TriangleRoof", 3, "FrameTR", -1500, -1500), ("BevelEdgeWindow", 0, "FrameBEW", 3000, 0), ("ConjoinedArc", 1, "FrameCA", -3000, 0),
                ("ConjoinedArcSecond", 0, "FrameCAS", 4500, 0), ("ArcFrame", 2, "FrameA", 0, 1500), ("TriangleFrame", 2, "FrameTF", 0, 1500) };
            foreach (var (type, side, typeName, x, y) in added)
            {
                var frame = AddFrame(type, side);
                Assert.Equal(typeName, frame.TypeName);
                Assert.Equal(x, frame.P1MM.x, 0);
                Assert.Equal(y, frame.P1MM.y, 0);
            }
        }

        /// <summary>The screen point of a point of the drawing (metres), from the scene's camera.</summary>
        private static Vector2 At(float x, float y)
        {
            return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        }

        /// <summary>A tool of the toolbar picked, then a click at that point of the drawing.</summary>
        private static void Place<T>(System.Func<T, bool> tool, float x, float y) where T : Component
        {
            Press(tool);
            TestHost.Click(At(x, y));
            EngineLoop.RunFrames(30);
        }

        /// <summary>The designer on a first start: a 1500 x 1500 frame from the panel, the vertical mullion tool clicked in its middle.</summary>
        private Frame FrameWithMullion()
        {
            VirtualCCHelper.AutoAdsorptive = false;
            OpenDesigner();
            var frame = (Frame)AddFrame("Normal", 0);
            Place<CCOpeEleBarView>(v => v.type == CommandType.Create_VBar, 0.75f, 0.75f);
            return frame;
        }

        [Fact]
        public void MullionClickedInDeletedAndGlassDividedInN()
        {
            // the vertical mullion tool, a click in the frame's middle
            var frame = FrameWithMullion();
            Assert.Single(frame.VBarList);
            Assert.Equal(723f, frame.VBarList[0].P1MM.x, 0);

            // a click on the mullion selects it: the toolbar's delete removes it, undo and redo reach the hub through the context
            TestHost.Click(At(0.75f, 1.2f));
            Assert.Same(frame.VBarList[0].AttachObject, VirtualCCHelper.CurrentGameObject);
            Press<CCOpeEleView>(v => v.type == CommandType.Delete);
            Assert.Empty(frame.VBarList);
            Assert.False(VirtualCCHelper.ReleationMap.ContainsKey(1));
            Press<CCOpeEleView>(v => v.type == CommandType.Undo);
            Assert.Single(frame.VBarList);
            Assert.Single(VirtualCCHelper.redoList);
            Press<CCOpeEleView>(v => v.type == CommandType.Redo);
            Assert.Empty(frame.VBarList);
            Assert.Empty(VirtualCCHelper.redoList);

            // the divide panel: Cancel closes it; 3 panes (option 1), V, OK, then a click in the frame: two mullions across it
            var divide = Object.FindObjectsOfType<CCOpeEleUniformView>().Single().GUIUniformGlass.GetComponent<GUIUniformGlassCreate>();
            Press<CCOpeEleUniformView>(v => true);
            Assert.True(divide.gameObject.activeSelf);
            divide.transform.Find("Cancel").GetComponent<Button>().onClick.Invoke();
            Assert.False(divide.gameObject.activeSelf);
            Press<CCOpeEleUniformView>(v => true);
            divide.uniformCountDropDown.value = 1;
            divide.transform.Find("Vertical").GetComponent<Button>().onClick.Invoke();
            divide.transform.Find("OK").GetComponent<Button>().onClick.Invoke();
            TestHost.Click(At(0.75f, 0.75f));
            EngineLoop.RunFrames(60);
            Assert.Equal(new[] { 477.7f, 968.3f }, frame.HBarList.Select(b => (float)System.Math.Round(b.P1MM.y, 1)).OrderBy(y => y));
        }

        /// <summary>The frame joined right of the rest, then the tool picked and a click in that frame's middle; the parts it holds.</summary>
        private string[] FillNewFrame<T>(int index) where T : Component
        {
            var frame = (Frame)AddFrame("Normal", 0);
            Place<T>(v => true, 1.5f * index + 0.75f, 0.75f);
            Assert.Equal(1500f * index + 41f, frame.CCBaseList.Last().P1MM.x, 0);
            return frame.CCBaseList.Select(c => c.TypeName).ToArray();
        }

        [Fact]
        public void FillsPlacedWithAClick()
        {
            OpenDesigner();
            Assert.Equal(new[] { "Glass" }, FillNewFrame<CCOpeEleGlassView>(0));
            Assert.Equal(new[] { "FlyScreen" }, FillNewFrame<CCOpeEleFlyScreenView>(1));
            Assert.Equal(new[] { "Wall" }, FillNewFrame<CCOpeEleWallView>(2));

            // the security frame's tool opens its panel: 3 bars typed, OK, then the click
            var security = Object.FindObjectsOfType<CCOpeEleSecurityFrameView>().Single();
            security.GetComponent<Button>().onClick.Invoke();
            var panel = security.GUISecurityFrameCreate.GetComponent<GUISecurityFrameCreate>();
            panel.securityFrameCount.text = "3";
            panel.transform.Find("OK").GetComponent<Button>().onClick.Invoke();
            Assert.False(panel.gameObject.activeSelf);
            Assert.Equal(new[] { "SecurityFrame" }, FillNewFrame<CCOpeEleSecurityFrameView>(3));
            var bars = VirtualCCHelper.ReleationMap.Values.OfType<SecurityFrame>().Single();
            Assert.Equal(3, bars.SecurityFrameCount);
            Assert.Equal(3, bars.SecurityBarList.Count);

            // a double click on one of its bars opens its panel: 5 bars submitted, the toolbar's undo brings back the 3
            var f = bars.SecurityBarList[1].AttachObject.GetComponentInChildren<MeshFilter>();
            var centre = f.sharedMesh.vertices.Aggregate(Vector3.zero, (s, v) => s + f.transform.TransformPoint(v)) / f.sharedMesh.vertices.Length;
            DoubleClick(centre.x, centre.y);
            var securityPanel = Object.FindObjectsOfType<CCUISecurityFrameView>().Single();
            securityPanel.SecurityFrameCountField.text = "5";
            securityPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(5, bars.SecurityFrameCount);
            Press<CCOpeEleView>(v => v.type == CommandType.Undo);
            Assert.Equal(3, bars.SecurityFrameCount);
            Assert.Equal(3, bars.SecurityBarList.Count);
        }

        [Fact]
        public void LeavesAndSashesPlacedWithAClick()
        {
            OpenDesigner();
            // a glass leaf, and a screen leaf beside it in the same frame
            Assert.Equal(new[] { "GlassLeaf" }, FillNewFrame<CCOpeEleGlassLeafView>(0));
            Place<CCOpeEleScreenLeafView>(v => true, 0.75f, 0.75f);
            Assert.Equal(new[] { "GlassLeaf", "ScreenLeaf" }, ((Frame)VirtualCCHelper.ReleationMap[0]).CCBaseList.Select(c => c.TypeName));
            Assert.Equal(new[] { "DoubleGlassLeaf" }, FillNewFrame<CCOpeEleDoubleGlassLeafView>(1));
            Assert.Equal(new[] { "DoubleScreenLeaf" }, FillNewFrame<CCOpeEleDoubleScreenLeafView>(2));
            Assert.Equal(new[] { "GlassSash" }, FillNewFrame<CCOpeEleGlassSashView>(3));
            Assert.Equal(new[] { "ScreenSash" }, FillNewFrame<CCOpeEleScreenSashView>(4));
            Assert.Equal(new[] { "LeafInLeaf" }, FillNewFrame<CCOpeEleLeafInLeafView>(5));
            Assert.Equal(new[] { "FoldLeaf" }, FillNewFrame<CCOpeEleGlassFoldLeafView>(6));
        }

        /// <summary>A double click at that point of the drawing: two clicks in a row.</summary>
        private static void DoubleClick(float x, float y)
        {
            TestHost.Click(At(x, y));
            TestHost.Click(At(x, y));
        }

        [Fact]
        public void EditPanelsOpenOnDoubleClickAndChangeTheirPart()
        {
            // frame 0 with a mullion and glass left of it, frame 1 with a glass leaf, frame 2 with a glass sash
            var frame = FrameWithMullion();
            Place<CCOpeEleGlassView>(v => true, 0.3f, 0.75f);
            AddFrame("Normal", 0);
            Place<CCOpeEleGlassLeafView>(v => true, 2.25f, 0.75f);
            AddFrame("Normal", 0);
            Place<CCOpeEleGlassSashView>(v => true, 3.75f, 0.75f);
            // the mullion's panel: its place from the frame's left typed 200 mm further
            DoubleClick(0.75f, 1.2f);
            var barPanel = Object.FindObjectsOfType<CCUIBarView>().Single();
            var barValue = barPanel.BarValueObject.GetComponent<InputField>();
            barValue.text = (float.Parse(barValue.text) + 200).ToString();
            barPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            EngineLoop.RunFrames(60);
            Assert.Equal(923f, frame.VBarList[0].P1MM.x, 0);

            // the glass's panel: a hole of width "abc" is refused (the hole panel stays open, no row); 200 x 300 at (100, 100) is listed, and submitted the glass has it; undo takes it off
            DoubleClick(0.3f, 0.75f);
            var glassPanel = Object.FindObjectsOfType<CCUIGlassView>().Single();
            glassPanel.AddHoleBtn.onClick.Invoke();
            glassPanel.OffsetX.text = glassPanel.OffsetY.text = "100";
            glassPanel.Width.text = "abc";
            glassPanel.Height.text = "300";
            glassPanel.AddHoleSubmitButton.onClick.Invoke();
            Assert.True(glassPanel.AddHolePanel.activeSelf);
            Assert.Equal(0, glassPanel.ItemGroup.transform.childCount);
            glassPanel.Width.text = "200";
            glassPanel.AddHoleSubmitButton.onClick.Invoke();
            Assert.False(glassPanel.AddHolePanel.activeSelf);
            Assert.Equal("宽度:200", glassPanel.ItemGroup.transform.GetChild(0).Find("Width").GetComponent<Text>().text);
            glassPanel.SubmitButton.onClick.Invoke();
            var glass = VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Single();
            Assert.Equal(200f, glass.RectHoleList.Single().WidthMM, 0);
            Press<CCOpeEleView>(v => v.type == CommandType.Undo);
            Assert.Empty(glass.RectHoleList);

            // the leaf's panel: its opening angle slid to 45 degrees; the sash's: 3 sashes
            DoubleClick(2.25f, 0.75f);
            var leafPanel = Object.FindObjectsOfType<CCUILeafView>().Single();
            leafPanel.AngleValueObject.GetComponent<Slider>().value = 45;
            leafPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(45f, VirtualCCHelper.ReleationMap.Values.OfType<GlassLeaf>().Single().Angle, 0);
            DoubleClick(3.75f, 0.75f);
            var sashPanel = Object.FindObjectsOfType<CCUIBaseSashView>().Single();
            sashPanel.SashCountValueObject.GetComponent<Slider>().value = 3;
            sashPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(3, VirtualCCHelper.ReleationMap.Values.OfType<GlassSash>().Single().Count);
            EngineLoop.RunFrames(60);

            // a double click on the frame opens its panel showing 1500; 2000 x 2000 submitted, the mullion keeps its relative place
            DoubleClick(0.02f, 0.75f);
            var panel = Object.FindObjectsOfType<CCUIFrameView>().Single();
            Assert.Equal("1500", panel.WidthInputObject.GetComponent<InputField>().text);
            panel.WidthInputObject.GetComponent<InputField>().text = "2000";
            panel.HeightInputObject.GetComponent<InputField>().text = "2000";
            panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(2000f, frame.WidthMM, 1);
            Assert.Equal(1240f, frame.VBarList[0].P1MM.x, 0);

            // an arc frame added on top: a double click on its arc glass opens the arc frame's panel
            var arc = (FrameA)AddFrame("ArcFrame", 2);
            var g = arc.ArcGlass.AttachObject.GetComponent<MeshFilter>();
            var mid = g.sharedMesh.vertices.Aggregate(Vector3.zero, (s, v) => s + g.transform.TransformPoint(v)) / g.sharedMesh.vertices.Length;
            DoubleClick(mid.x, mid.y);
            Assert.Single(Object.FindObjectsOfType<CCUIFrameAView>());
        }

        [Fact]
        public void DrawingSavedLoadedFromTheDrawingsPanelAndExportedIn3D()
        {
            string stray = Path.Combine(System.Environment.CurrentDirectory, "666666");
            if (Directory.Exists(stray)) Directory.Delete(stray, true);
            var frame = FrameWithMullion();
            // the profiles the designer fetched as it opened lie under the app's data folder, none in the working folder
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Application.dataPath), "LocalDB", "DXF", "666666", "frame.dxf")));
            Assert.False(Directory.Exists(stray));

            // the top bar's save, confirmed, keeps the drawing under a new name; the message centre tells 保存成功
            var top = Object.FindObjectsOfType<TopCenterMgr>().Single();
            top.transform.Find("Save").GetComponent<Button>().onClick.Invoke();
            Object.FindObjectsOfType<IdentifyConfirmManager>().Single().button_Ok.onClick.Invoke();
            string name = VirtualCCHelper.JsonFileName;
            Assert.True(File.Exists(Path.Combine(VirtualCCHelper.JsonFolderPath, name)));
            Assert.Contains(".保存成功", Object.FindObjectsOfType<CCMessageCenterView>().Single().TitleGameObject.GetComponentInChildren<Text>().text);

            // the mullion selected and deleted, then the drawings panel opened: its row of the drawing and Load bring the mullion back
            TestHost.Click(At(0.75f, 1.2f));
            Press<CCOpeEleView>(v => v.type == CommandType.Delete);
            Assert.Empty(frame.VBarList);
            top.transform.Find("Open").GetComponent<Button>().onClick.Invoke();
            var drawings = Object.FindObjectsOfType<CCUILocalDBView>().Single();
            EngineLoop.Tick();
            drawings.TargetGroup.GetComponentsInChildren<Text>().Single(t => t.text == name).GetComponentInParent<Button>().onClick.Invoke();
            drawings.LoadBtnObj.GetComponent<Button>().onClick.Invoke();
            EngineLoop.RunFrames(30);
            Assert.Single(((Frame)VirtualCCHelper.ReleationMap[0]).VBarList);

            // 3D: the show mode's export asks first; confirmed, the design root writes the model
            string model = Path.Combine(System.Environment.CurrentDirectory, "test.fbx");
            File.Delete(model);
            var showMode = Object.FindObjectsOfType<CCShowModeView>().Single();
            showMode.transform.Find("Export3D").GetComponent<Button>().onClick.Invoke();
            Assert.True(showMode.SaveConfirmObject.activeSelf);
            Assert.False(File.Exists(model));
            showMode.SaveConfirmObject.GetComponent<ResetConfirmManager>().button_Ok.onClick.Invoke();
            TestHost.RunUntil(() => File.Exists(model));
            Assert.Equal(Assets.Scripts.ShowMode.ThreeDMode, VirtualCCHelper.GALSARENShowMode);
        }

        [Fact]
        public void AnEmptyDrawingIsSaved()
        {
            // the top bar's save, confirmed, before anything is drawn: the drawing's file is kept and the message centre tells 保存成功
            OpenDesigner();
            Object.FindObjectsOfType<TopCenterMgr>().Single().transform.Find("Save").GetComponent<Button>().onClick.Invoke();
            Object.FindObjectsOfType<IdentifyConfirmManager>().Single().button_Ok.onClick.Invoke();
            Assert.True(File.Exists(Path.Combine(VirtualCCHelper.JsonFolderPath, VirtualCCHelper.JsonFileName)));
            Assert.Contains(".保存成功", Object.FindObjectsOfType<CCMessageCenterView>().Single().TitleGameObject.GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void ColourCardListsTheSyncedColoursAndAPickSetsTheProfileTexture()
        {
            OpenDesigner();
            // the profile colour button slides the card in: a row for each of the domain's colours, with its swatch
            Object.FindObjectsOfType<ProfileColorMgr>().Single().transform.Find("Color").GetComponent<Button>().onClick.Invoke();
            Transform card = Object.FindObjectsOfType<ColorSetMgr>().Single().transform;
            var rows = new[] { "0", "1", "2" }.Select(n => card.Find(n)).ToArray();
            Assert.Equal(new[] { "白色", "深灰", "香槟" }, rows.Select(r => r.GetComponentInChildren<Text>().text));
            // 深灰 picked: its swatch (the served 8 x 8 dark grey) becomes the three materials' texture
            rows[1].GetComponent<Button>().onClick.Invoke();
            var swatch = (Texture2D)rows[1].GetComponentInChildren<RawImage>().texture;
            Assert.Equal(new Color32(0x46, 0x46, 0x46, 255), (Color32)swatch.GetPixelBilinear(0.5f, 0.5f));
            Assert.All(new[] { VirtualCCHelper.ProfileMat, VirtualCCHelper.TwoDMat, VirtualCCHelper.ThreeDMat }, m => Assert.Same(swatch, m.mainTexture));
        }
    }
}
