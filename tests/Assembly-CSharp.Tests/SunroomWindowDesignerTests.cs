using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Newtonsoft.Json;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom window designer as a wall's 编辑 opens it in the Player's SunRoomDesign scene: parts placed with the
    /// left menu's tools by clicks on the drawing (CameraTwo), the tools' pop-ups, the edit panels a double click opens,
    /// the product series, the edit panels' backdrop, its Delete, Undo and Redo buttons, the frame's width label, save,
    /// Back, and the model on the wall.
    /// </summary>
    public class SunroomWindowDesignerTests : System.IDisposable
    {
        private readonly ServerApp server = ServerApp.Start(0);

        public void Dispose()
        {
            EngineLoop.Reset();
            TestHost.UseProxy(null);
            server.Dispose();
        }

        /// <summary>A dealer's new design: a 4 x 3 m plan from the template, raised 3 m (what the template panel and the height dialog dispatch).</summary>
        private SunHouseBean NewHouse()
        {
            TestHost.UseProxy("http://127.0.0.1:" + server.Port);
            TestHost.StartAsDealer(server, "window-designer-");
            var house = TestHost.NewDesign();
            App.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateRectangle, 4f, 3f));
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, 3f));
            TestHost.RunUntil(() => Object.FindObjectsOfType<SunHousePlaneView>().Length == house.SunHousePlaneBeans.Count, 60);
            return house;
        }

        /// <summary>A new house's first wall opened in the designer; gives the wall's frame (4 x 3 m, covering x 0..4, y 0..3).</summary>
        private AnyFrame WallFrame()
        {
            EditWindow(NewHouse().SunHousePlaneBeans.First(p => p.IsLiMian()));
            return VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
        }

        /// <summary>
        /// Selects the wall and presses 编辑 on its plane panel; returns the designer's context once SunRoomDesign has
        /// loaded and the wall's frame stands.
        /// </summary>
        private static CCSHContext EditWindow(SunHousePlaneBean wall)
        {
            App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.SelectPlane, wall));
            UIManager<AttributeView>.GetView().PlaneAttribute.View()._pingmian._btnEditCC.onClick.Call();
            TestHost.RunUntil(() => VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Any(f => f.AttachObject != null), 100);
            return (CCSHContext)Object.FindObjectsOfType<SunHouseBootstrap>().Single().context;
        }

        /// <summary>Clicks a button on the designer's canvas by its path: a tool (Undo, Redo, Delete), the top bar's, a confirmation's, a pop-up's.</summary>
        private static void Press(string path)
        {
            GameObject.Find("SunRoomDesign").transform.Find("Canvas/" + path).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>Selects a part with a click on it and presses Delete.</summary>
        private static void Delete(GALSARENDrawBase part)
        {
            ClickAt(part.AttachObject.transform.position.x, part.AttachObject.transform.position.y);
            Press("Delete");
        }

        /// <summary>Picks a tool of the left menu (or a button of a pop-up) by its name, as a click on it does.</summary>
        private static void Tool(string name)
        {
            GameObject.Find("SunRoomDesign").GetComponentsInChildren<Button>().First(b => b.name == name).onClick.Invoke();
        }

        /// <summary>Clicks the drawing at a point of the plane z = 0 (metres), where CameraTwo shows it.</summary>
        private static void ClickAt(double x, double y)
        {
            TestHost.Click(Camera.main.WorldToScreenPoint(new Vector3((float)x, (float)y, 0f)));
        }

        /// <summary>Picks a tool and clicks the drawing with it at these points.</summary>
        private static void Place(string tool, params double[] xy)
        {
            Tool(tool);
            for (int i = 0; i < xy.Length; i += 2) ClickAt(xy[i], xy[i + 1]);
        }

        /// <summary>The parts in the frame's openings, in the order placed, that the designer drew in full (it registers each drawn part's object).</summary>
        private static List<GALSARENDrawBase> Drawn(AnyFrame frame)
        {
            return frame.GALSARENDrawList.Where(d => d.AttachObject != null && VirtualSunHouseHelper.GALSARENObjectScript.ContainsKey(d.AttachObject)).ToList();
        }

        [Fact]
        public void TheFramePopUpsShapeIsPlacedAndTheMullionToolsSplitTheWall()
        {
            var wall = WallFrame();
            Place("VBar", 2, 1.5);
            Place("HBar", 1, 2);
            Assert.Single(wall.VBarList);
            Assert.Single(wall.HBarList);
            Assert.Equal(3, wall.HoleInfoGroup.Count);

            // The frame tool's pop-up: its list of shapes, the isosceles triangle picked, 2000 x 1000 mm typed, OK.
            Tool("AnyFrame");
            Press("GUIAnyFrame/More");
            Transform shapes = GameObject.Find("SunRoomDesign").transform.Find("Canvas/GUIAnyFrame/AllFramePanel/Frames");
            shapes.Cast<Transform>().First(t => t.GetComponentInChildren<Text>().text == "等腰三角形").GetComponent<Button>().onClick.Invoke();
            Transform sizes = shapes.parent.parent.Find("Paras");
            sizes.Find("L").GetComponentInChildren<InputField>().text = "2000";
            sizes.Find("H").GetComponentInChildren<InputField>().text = "1000";
            Press("GUIAnyFrame/Ok");
            var triangle = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single(f => f != wall);
            Assert.Equal(AnyFrameType.IsoScelesTriangle, triangle.AnyFrameParameter.FrameType);
            Assert.Equal(2.0, triangle.AnyFrameParameter.WidthM, 3);
            Assert.Equal(1.0, triangle.AnyFrameParameter.HeightM, 3);
        }

        [Fact]
        public void EachFillToolFillsTheOpeningClicked()
        {
            var wall = WallFrame();
            // Clicks on the frame's left bar (inside its outer edge, in no opening) with a mullion and a fill tool place nothing and throw nothing.
            var thrown = new List<string>();
            Application.LogCallback log = (message, stack, type) => { if (type == LogType.Exception) thrown.Add(message); };
            Application.logMessageReceived += log;
            Place("HBar", 0.02, 1.5);
            Place("Glass", 0.02, 1.5);
            Application.logMessageReceived -= log;
            Assert.Empty(thrown);
            Assert.Empty(wall.HBarList);
            Place("VBar", 0.8, 1.5, 1.6, 1.5, 2.4, 1.5, 3.2, 1.5);
            Place("Glass", 0.4, 1.5);
            Place("FlyScreen", 1.2, 1.5);
            Place("XGS", 2, 1.5);
            Place("GRB", 2.8, 1.5);
            Place("Wall", 3.6, 1.5);
            Assert.Equal(new[] { "AnyGlass", "AnyFlyScreen", "AnyXGS", "AnyGRB", "AnyWall" }, Drawn(wall).Select(d => d.AttachObject.name.TrimEnd('-', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9')));
        }

        [Fact]
        public void EachLeafToolPutsItsLeafInTheOpeningClicked()
        {
            var wall = WallFrame();
            double w = 4.0 / 7;
            Place("VBar", w, 1.5, 2 * w, 1.5, 3 * w, 1.5, 4 * w, 1.5, 5 * w, 1.5, 6 * w, 1.5);
            string[] tools = { "GlassLeaf", "ScreenLeaf", "DoubleGlassLeaf", "DoubleScreenLeaf", "LeafDoor", "DoubleLeafDoor", "HQB" };
            for (int i = 0; i < tools.Length; i++) Place(tools[i], (i + 0.5) * w, 1.5);
            Assert.Equal(new[] { "AnyGlassLeaf", "AnyScreenLeaf", "AnyDoubleGlassLeaf", "AnyDoubleScreenLeaf", "AnyGlassLeaf", "AnyDoubleGlassLeaf", "AnyHQB" },
                Drawn(wall).Select(d => d.GetType().Name));
            Assert.Equal(QuationType.LeafDoor, wall.GALSARENDrawList[4].DrawQuationType);
            Assert.Equal(QuationType.DoubleLeafDoor, wall.GALSARENDrawList[5].DrawQuationType);

            // The double leaf's panel (a double click on its top bar): a count up that is no number is refused and
            // changes nothing; then a glazing bar across, then one up, undone.
            var doubleLeaf = (AnyDoubleLeaf)wall.GALSARENDrawList[2];
            var panel = PanelOf("ModiDoubleLeaf").GetComponent<CCSHUIAnyDoubleLeafView>();
            foreach (string vgt in new[] { "none", "0", "1" })
            {
                Vector3d bar = doubleLeaf.LeftLeaf.LeafBarList.Select(b => b.DrawCenterPt3).OrderBy(p => -p.y).First();
                DoubleClickAt(bar.x, bar.y);
                (panel.HGT.text, panel.VGT.text) = ("1", vgt);
                if (vgt != "none") panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
                else Assert.Throws<System.FormatException>(() => panel.SubmitObject.GetComponent<Button>().onClick.Invoke());
                Assert.Equal(vgt == "none" ? 0 : 1, doubleLeaf.HGT);
            }
            Press("Undo");
            Assert.Equal((1, 0), (doubleLeaf.HGT, doubleLeaf.VGT));
        }

        [Fact]
        public void TheSashToolsPlaceTheSashTypeChosenInTheirPopUp()
        {
            var wall = WallFrame();
            Place("VBar", 2, 1.5);
            foreach (string tool in new[] { "GlassSashs", "SashDoor" })
            {
                var open = Object.FindObjectsOfType<SashTypeManager>();
                Tool(tool);
                Transform popup = Object.FindObjectsOfType<SashTypeManager>().Except(open).Single().transform;
                if (tool == "SashDoor") popup.Find("Four").GetComponent<Button>().onClick.Invoke();
                popup.Find(tool == "SashDoor" ? "Group/00-11-21-30" : "Group/01-10").GetComponent<Button>().onClick.Invoke();
                popup.Find("Ok").GetComponent<Button>().onClick.Invoke();
                ClickAt(tool == "SashDoor" ? 3 : 1, 1.5);
            }
            Assert.Equal(new[] { "01-10", "00-11-21-30" }, Drawn(wall).Select(d => ((AnyGlassSashs)d).SashInfo));
            Assert.Equal(QuationType.SashDoor, wall.GALSARENDrawList[1].DrawQuationType);
            Assert.Equal(4, ((AnyGlassSashs)wall.GALSARENDrawList[1]).SashLeafList.Count);
            var locks = wall.GALSARENDrawList.SelectMany(d => ((AnyGlassSashs)d).SashLeafList).Where(l => l.AnyLeafLock != null).ToList();
            Assert.NotEmpty(locks);
            Assert.All(locks, l => Assert.NotNull(l.AnyLeafLock.AttachObject));

            // The first sash's panel (a double click on its first leaf's top bar): two glazing bars across, submitted, then undone.
            var sash = (AnyGlassSashs)wall.GALSARENDrawList[0];
            Vector3d leafBar = sash.SashLeafList[0].LeafBarList.Select(b => b.DrawCenterPt3).OrderBy(p => -p.y).First();
            DoubleClickAt(leafBar.x, leafBar.y);
            var panel = PanelOf("ModiSashsGlass").GetComponent<CCSHUIAnyGlassSashsView>();
            Assert.True(panel.gameObject.activeSelf);
            panel.HGT.text = "2";
            panel.SubmitButton.onClick.Invoke();
            Assert.Equal(2, sash.HGT);
            Press("Undo");
            Assert.Equal(0, sash.HGT);
        }

        [Fact]
        public void TheFoldingToolsPlaceTheLeavesCountedInTheirOptions()
        {
            var wall = WallFrame();
            Place("VBar", 2, 1.5);
            var options = Object.FindObjectsOfType<SunHouseBootstrap>().Single().FoldableOptionsObject.GetComponent<CCSHUIFoldableOptionsView>();
            foreach (string tool in new[] { "FoldLeaf", "FoldLeafDoor" })
            {
                Tool(tool);
                EngineLoop.Tick();
                options.LeftLeafsCountInputObject.GetComponent<InputField>().text = "2";
                options.RightLeafsCountInputObject.GetComponent<InputField>().text = "1";
                options.SubmitObject.GetComponent<Button>().onClick.Invoke();
                Assert.False(options.gameObject.activeSelf);
                ClickAt(tool == "FoldLeaf" ? 1 : 3, 1.5);
            }
            Assert.Equal(new[] { 3, 3 }, Drawn(wall).Select(d => ((AnyFoldableLeafGroup)d).LeafsCount));

            // The first group's panel (a double click on a leaf's bar): opened outward and submitted, then undone, it opens
            // inward again.
            var group = (AnyFoldableLeafGroup)Drawn(wall)[0];
            Assert.Equal(LeafOpenMethod.In, group.OpenMethod);
            Vector3d leafBar = group.Leafs[1].LeafBarList.Select(b => b.DrawCenterPt3).OrderBy(p => System.Math.Abs(p.y - 1.5)).First();
            DoubleClickAt(leafBar.x, leafBar.y);
            var panel = PanelOf("ModiFoldableLeaf").GetComponent<CCSHUIAnyFoldableLeafView>();
            Assert.True(panel.gameObject.activeSelf);
            panel.OutBtnImage.GetComponent<Button>().onClick.Invoke();
            panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(LeafOpenMethod.Out, group.OpenMethod);
            Press("Undo");
            Assert.Equal(LeafOpenMethod.In, group.OpenMethod);
        }

        [Fact]
        public void TheDivisionToolsSplitAndFillTheOpenings()
        {
            var wall = WallFrame();
            // Even division: four panes side by side, chosen in its pop-up.
            Tool("Uniform");
            Press("GUIUniformGlass/H");
            GameObject.Find("SunRoomDesign").transform.Find("Canvas/GUIUniformGlass/Count").GetComponent<Dropdown>().value = 2;
            Press("GUIUniformGlass/Ok");
            ClickAt(2, 1.5);
            TestHost.RunUntil(() => wall.VBarList.Count == 3, 20);
            Assert.Equal(4, wall.HoleInfoGroup.Count);

            // A triangle roof in the first pane, glass in the other three (completion glass).
            Place("TriRoof", 0.5, 1.5);
            Tool("CompletionGlass");
            TestHost.RunUntil(() => wall.GALSARENDrawList.Count == 4, 20);
            Assert.Equal(new[] { "AnyTriRoof", "AnyGlass", "AnyGlass", "AnyGlass" }, Drawn(wall).Select(d => d.GetType().Name));

            // An arched frame (the pop-up's shortcut), divided in three under its arc.
            Tool("AnyFrame");
            Press("GUIAnyFrame/RectTopArc");
            Transform sizes = GameObject.Find("SunRoomDesign").transform.Find("Canvas/GUIAnyFrame/Paras");
            sizes.Find("L").GetComponentInChildren<InputField>().text = "2000";
            sizes.Find("H").GetComponentInChildren<InputField>().text = "2000";
            sizes.Find("h1").GetComponentInChildren<InputField>().text = "500";
            Press("GUIAnyFrame/Ok");
            var arched = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single(f => f != wall);
            Tool("ArcUniform");
            Press("GUIArcUniform/Types/Type0");
            Press("GUIArcUniform/Ok");
            ClickAt(1, 1);
            Assert.Equal(3, ((AnyArc)Assert.Single(Drawn(arched))).PartCount);
        }

        /// <summary>Two clicks in a row on the drawing at that point (metres), as a double click.</summary>
        private static void DoubleClickAt(double x, double y)
        {
            ClickAt(x, y);
            ClickAt(x, y);
        }

        /// <summary>The edit panel of that name on the designer's canvas.</summary>
        private static GameObject PanelOf(string name)
        {
            return GameObject.Find("SunRoomDesign").transform.Find("Canvas/" + name).gameObject;
        }

        [Fact]
        public void ADoubleClickedPartsPanelChangesItAndRefusesAValueItCannotRead()
        {
            var wall = WallFrame();
            Place("VBar", 2, 1.5);
            Place("Glass", 1, 1.5);
            Place("GlassLeaf", 3, 1.5);
            Tool("AnyFrame");
            Press("GUIAnyFrame/Cancel");

            // The mullion: its position from the frame's left, in mm; an empty value is refused.
            DoubleClickAt(2, 1.5);
            var bar = PanelOf("ModiBar").GetComponent<CCSHUIBarView>();
            Assert.True(bar.gameObject.activeSelf);
            bar.BarValueObject.GetComponent<InputField>().text = "";
            Assert.Throws<System.FormatException>(() => bar.SubmitObject.GetComponent<Button>().onClick.Invoke());
            Assert.Equal(2.0, wall.VBarList.Single().CenterPt3.x, 3);
            bar.BarValueObject.GetComponent<InputField>().text = "1500";
            bar.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.False(bar.gameObject.activeSelf);
            Assert.Equal(1.5, wall.VBarList.Single().CenterPt3.x, 3);

            // The glass: its glazing bars across and up; a value that is no number is refused.
            DoubleClickAt(0.75, 1.5);
            var glass = PanelOf("ModiGlass").GetComponent<CCSHUIAnyGlassView>();
            Assert.True(glass.gameObject.activeSelf);
            glass.HGT.text = "two";
            Assert.Throws<System.FormatException>(() => glass.SubmitButton.onClick.Invoke());
            glass.HGT.text = "2";
            glass.VGT.text = "1";
            glass.SubmitButton.onClick.Invoke();
            var pane = wall.GALSARENDrawList.OfType<AnyGlass>().Single();
            Assert.Equal(2, pane.HGT);
            Assert.Equal(1, pane.VGT);
            EngineLoop.Tick();
            var bars = pane.AttachObject.transform.Cast<Transform>().Single(t => t.name.StartsWith("LaceBarGroup-")).Cast<Transform>().ToList();
            Assert.Equal(3, bars.Count);
            Assert.All(bars, b => Assert.Equal(4, b.GetComponent<MeshFilter>().mesh.vertices.Length));
            // Changed again, each undo brings back the counts before its edit; redone, the first edit's.
            DoubleClickAt(0.4, 1.2);
            glass.HGT.text = "3";
            glass.SubmitButton.onClick.Invoke();
            Press("Undo");
            Assert.Equal((2, 1), (pane.HGT, pane.VGT));
            Press("Undo");
            Assert.Equal((0, 0), (pane.HGT, pane.VGT));
            Press("Redo");
            Assert.Equal((2, 1), (pane.HGT, pane.VGT));

            // The leaf (a double click on its bar): opened outward to the right, with one glazing bar across;
            // a count up that is no number is refused, and the leaf keeps its counts.
            var leaf = wall.GALSARENDrawList.OfType<AnyGlassLeaf>().Single();
            DoubleClickAt(leaf.LeafBarList[0].DrawCenterPt3.x, leaf.LeafBarList[0].DrawCenterPt3.y);
            var leafPanel = PanelOf("ModiLeaf").GetComponent<CCSHUIAnyLeafView>();
            Assert.True(leafPanel.gameObject.activeSelf);
            leafPanel.OutBtnImage.GetComponent<Button>().onClick.Invoke();
            leafPanel.OutRightImage.GetComponent<Button>().onClick.Invoke();
            leafPanel.HGTInput.text = "1";
            leafPanel.VGTInput.text = "none";
            Assert.Throws<System.FormatException>(() => leafPanel.SubmitObject.GetComponent<Button>().onClick.Invoke());
            Assert.Equal((0, 0), (leaf.HGT, leaf.VGT));
            leafPanel.VGTInput.text = "0";
            leafPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(LeafOpenWay.OutwardRight, leaf.LeafOpenWay);
            Assert.Equal(1, leaf.HGT);
            // Changed again and undone, it keeps its glazing bar.
            DoubleClickAt(leaf.LeafBarList[0].DrawCenterPt3.x, leaf.LeafBarList[0].DrawCenterPt3.y);
            leafPanel.VGTInput.text = "1";
            leafPanel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Press("Undo");
            Assert.Equal((1, 0), (leaf.HGT, leaf.VGT));

            // The frame's first corner: its join made straight across.
            Vector3d corner = wall.PtOutGroup[0];
            DoubleClickAt(corner.x, corner.y);
            var points = PanelOf("ModiPosPoint").GetComponent<CCUIAnyPosPointView>();
            Assert.True(points.gameObject.activeSelf);
            EngineLoop.Tick();
            points.ItemGroup.transform.Find("Item-0/Joins/StraightH").GetComponent<Toggle>().isOn = true;
            points.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(AnyBarJoinType.StraightH, wall.PosPointList[0].AnyBarJoinType);
        }

        [Fact]
        public void TheProductSeriesButtonListsTheSeries()
        {
            WallFrame();
            TestHost.RunUntil(() => Assets.Comm.Scripts.SunHouseHelper.ProductSerious != null, 100);
            Press("ProductSerious");
            Transform list = GameObject.Find("SunRoomDesign").transform.Find("Canvas/ProductSeriousList");
            Assert.True(list.gameObject.activeSelf);
            Assert.Equal(Assets.Comm.Scripts.SunHouseHelper.ProductSerious.ProductSeriousList.Select(p => p.Name), list.Find("Panel/Group").GetComponentsInChildren<Text>().Select(t => t.text));
        }

        [Fact]
        public void AWallsWindowIsDesignedShownOnTheWallAndReopenedAtItsSavedSize()
        {
            var house = NewHouse();
            var wall = house.SunHousePlaneBeans.First(p => p.IsLiMian());
            var view = Object.FindObjectsOfType<SunHousePlaneView>().Single(v => v.SunHousePlaneBean == wall);

            // The wall's outline comes over as the frame: 4 m wide, 3 m high.
            var context = EditWindow(wall);
            var frame = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
            Assert.Equal(4.0, frame.AnyFrameParameter.WidthM, 3);
            Assert.Equal(3.0, frame.AnyFrameParameter.HeightM, 3);

            // The backdrop behind the edit panels is hidden by its mediator until a panel opens; a click on it
            // reaches the panels' mediators.
            GameObject backdrop = Object.FindObjectsOfType<SunHouseBootstrap>().Single().BackgroundPanel;
            Assert.False(backdrop.activeSelf);
            bool clicked = false;
            context.injectionBinder.GetInstance<MS_AnyBackgroundClicked>().AddListener(() => clicked = true);
            backdrop.SetActive(true);
            backdrop.GetComponent<Button>().onClick.Invoke();
            Assert.True(clicked);

            // A mullion, glass on its left, a leaf on its right: each tool picked in the left menu and the wall clicked.
            Place("VBar", 2, 1.5);
            Place("Glass", 1, 1.5);
            Place("GlassLeaf", 3, 1.5);

            // No tool armed (the frame tool's pop-up cancelled); the width label clicked, 3500 typed into its panel and submitted.
            Tool("AnyFrame");
            Press("GUIAnyFrame/Cancel");
            Vector3 label = frame.AttachObject.GetComponentsInChildren<Transform>().First(t => t.name == "FrameValue").position;
            ClickAt(label.x, label.y);
            var panel = Object.FindObjectsOfType<CCSHUIFrameValueView>().Single();
            panel.ValueObject.GetComponent<InputField>().text = "3500";
            panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(3.5, frame.AnyFrameParameter.WidthM, 3);

            // The glass goes and its opening is free, the leaf beside it stays; undone and redone.
            Delete(frame.GALSARENDrawList.OfType<AnyGlass>().Single());
            Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));
            Assert.Single(frame.HoleInfoGroup, h => h.IsUse);
            Press("Undo");
            Assert.Equal(2, frame.GALSARENDrawList.Count);
            Assert.All(frame.HoleInfoGroup, h => Assert.True(h.IsUse));
            Press("Redo");
            Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));

            // The mullion goes with the leaf beside it, its two openings becoming one; undone, both are back.
            Delete(frame.VBarList.Single());
            Assert.Empty(frame.VBarList);
            Assert.Single(frame.HoleInfoGroup);
            Assert.Empty(frame.GALSARENDrawList);
            Press("Undo");
            Assert.Single(frame.VBarList);
            Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));

            // Saved, the designer hands the window back: its exported model stands on the wall.
            Press("TopManager/Save");
            Press("SaveConfirm/Ok");
            TestHost.RunUntil(() => view.CCModel != null, 200);
            var parts = view.CCModel.GetComponentsInChildren<MeshFilter>().Select(f => f.name).ToList();
            Assert.Contains(parts, n => n.StartsWith("MullionBar"));
            Assert.Contains(parts, n => n.StartsWith("AnyGlass"));
            string quotation = house.Statistics4Baojia();
            Assert.NotEmpty(JsonConvert.DeserializeObject<QuotationServerJson>(quotation).QuotationSystemBaseDatas.Single().Datas);

            // Reopened, the saved commands replay at the saved size; Back without saving keeps the window and its prices.
            EditWindow(wall);
            frame = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single();
            Assert.Equal(3.5, frame.AnyFrameParameter.WidthM, 3);
            Assert.IsType<AnyGlassLeaf>(Assert.Single(frame.GALSARENDrawList));
            var shown = view.CCModel;
            Press("TopManager/Back");
            TestHost.RunUntil(() => view.CCModel != null && view.CCModel != shown, 200);
            Assert.Equal(quotation, house.Statistics4Baojia());
        }

        [Fact]
        public void CompletionGlassFillsTheOpeningsOfEachFrame()
        {
            // The wall and a second frame (the pop-up's arched shape), each with its one opening empty.
            var wall = WallFrame();
            Tool("AnyFrame");
            Press("GUIAnyFrame/RectTopArc");
            Transform sizes = GameObject.Find("SunRoomDesign").transform.Find("Canvas/GUIAnyFrame/Paras");
            foreach (var (name, mm) in new[] { ("L", "2000"), ("H", "2000"), ("h1", "500") })
                sizes.Find(name).GetComponentInChildren<InputField>().text = mm;
            Press("GUIAnyFrame/Ok");
            var arched = VirtualSunHouseHelper.GALSARENReleationMap.Values.OfType<AnyFrame>().Single(f => f != wall);
            Tool("CompletionGlass");
            TestHost.RunUntil(() => Drawn(wall).Count + Drawn(arched).Count >= 2, 20);
            EngineLoop.RunFrames(10);
            Assert.Equal(new[] { "AnyGlass" }, Drawn(wall).Select(d => d.GetType().Name));
            Assert.Equal(new[] { "AnyGlass" }, Drawn(arched).Select(d => d.GetType().Name));
        }
    }
}
