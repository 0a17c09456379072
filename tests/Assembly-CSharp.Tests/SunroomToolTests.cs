using System.IO;
using System.Linq;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom designer's tools on a raised frame in the design scene, driven through their panels and clicks through
    /// the 3D camera: the top face's roof button and insert, the material card's glass, the floor's stair panel, 3D text in each font,
    /// textures on a wall, the gutter and downpipe, the sun light, photo mode and report picture; and the Roman-pillar profile read by the DXF demo.
    /// </summary>
    public class SunroomToolTests : System.IDisposable
    {
        private readonly ServerApp server = ServerApp.Start(0);

        public SunroomToolTests()
        {
            TestHost.UseProxy("http://127.0.0.1:" + server.Port);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            TestHost.UseProxy(null);
            server.Dispose();
        }

        /// <summary>
        /// After a dealer's login, 新建设计 and a 4 x 3 m plan from the template, raised into a frame of the height
        /// panel's 3 m (生成3d框架): the 3D camera on, looking at the house's front (-z) from above.
        /// </summary>
        private SunHouseBean NewDesign()
        {
            TestHost.StartAsDealer(server, "sunroom-tool-");
            var house = TestHost.NewDesign();
            App.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateRectangle, 4f, 3f));
            UIManager<ToolView>.GetView()._view._tool2d._scrollbar._btnCreate.onClick.Call();
            ((Design.UIHeightView)UIManager<HeightView>.GetView().GetInnerView())._btnConfirm.onClick.Call();
            // The house loads over frames behind the waiting view, which goes when it is done.
            TestHost.RunUntil(() => UIManager<Assets.Scripts.App.Module.Tips.WattingView>.GetView() == null, 120);
            return house;
        }

        /// <summary>Clicks a point where the main camera shows it.</summary>
        private static void Click(Vector3 world)
        {
            TestHost.Click(Camera.main.WorldToScreenPoint(world));
        }

        /// <summary>The 3D toolbar (tool3d) of the design scene's tool view.</summary>
        private static Design.UITool3d Tool3d()
        {
            return UIManager<ToolView>.GetView()._view._tool3d;
        }

        /// <summary>Selects a face as a click on it does; gives the attribute panel's face page.</summary>
        private static Design.UIPlaneAttributeView Select(SunHousePlaneBean plane)
        {
            App.Dispatch(new SelectEvent(SelectEvent.Type.SelectPlane, plane));
            return UIManager<AttributeView>.GetView().View()._plane;
        }

        /// <summary>Clicks the first direction arrow the face shows: the edge from its corner 0 to corner 1.</summary>
        private static void ClickFirstArrow()
        {
            Object.FindObjectsOfType<FairyGUI.UIPanel>().First(p => p.name == "ArrowButton").ui.onClick.Call();
        }

        /// <summary>Picks an item of a drop-down by the text it shows, as its popup does: selects it and tells onChanged.</summary>
        private static void Pick(FairyGUI.GComboBox box, string item)
        {
            box.selectedIndex = System.Array.IndexOf(box.items, item);
            box.onChanged.Call();
        }

        /// <summary>Centre of the mesh under an object, in world space.</summary>
        private static Vector3 Centre(GameObject go)
        {
            var f = go.GetComponentInChildren<MeshFilter>();
            return f.sharedMesh.vertices.Aggregate(Vector3.zero, (s, v) => s + f.transform.TransformPoint(v)) / f.sharedMesh.vertices.Length;
        }

        [Fact]
        public void EachRoofTypeIsBuiltFromTheRoofButtonsChoice()
        {
            string[] roofs = { "弧形屋顶", "锥形屋顶", "人字屋顶", "单坡屋顶" };
            for (int type = 0; type < roofs.Length; type++)
            {
                var house = NewDesign();
                int planes = house.SunHousePlaneBeans.Count;
                var top = house.SunHousePlaneBeans.First(p => p.IsDingMian() && !p.IsFloor());
                var corners = top.GetCornelVertex();
                var c = corners.Select(v => v.Point).ToList();
                Vector3 centre = top.GetCenterPoint(), edge = c[1] - c[0];
                var ding = Select(top)._ding;
                Pick(ding._combRoofType, roofs[type]);
                ding._btnCreateRoof.onClick.Call();
                // The pyramid asks no direction; the others take the arrow of edge 0-1. The panel's defaults: 1 m high
                // (the arched roof 0.6 m, pulled in 0.7 m, its arcs 0.2 m), the gable's ridge as long as that edge.
                if (type != 1)
                {
                    ClickFirstArrow();
                }
                UIManager<CreateRoofParamView>.GetView().View._btnSub.onClick.Call();
                EngineLoop.Tick();

                // Arched: the edge over corners 0-1 raised and pulled toward corner 3; pyramid: the apex over the centre;
                // gable: the ridge's ends over the middle of the sides; shed: the edge over corners 0-1 raised.
                Vector3 chord = (c[3] - c[0]).normalized * 0.7f + Vector3.up * 0.6f;
                var raised = new[] { new[] { c[0] + chord, c[1] + chord }, new[] { centre + Vector3.up },
                    new[] { centre + Vector3.up - edge / 2, centre + Vector3.up + edge / 2 }, new[] { c[0] + Vector3.up, c[1] + Vector3.up } }[type];
                Assert.All(raised, r => Assert.Contains(house.SunHouseVertexBeans, v => Vector3.Distance(v.Point, r) < 0.001f));
                if (type != 0)
                {
                    continue;
                }
                // The arched roof copies the face up (4 sides and a top); a frame later that side's sloping edges bulge out as arcs.
                Assert.Equal(planes + 5, house.SunHousePlaneBeans.Count);
                Vector3 outward = Vector3.Cross(edge, chord).normalized;
                float radius = (0.2f * 0.2f + chord.sqrMagnitude / 4) / (2 * 0.2f);
                foreach (var foot in corners.Take(2))
                {
                    // Each arc ends on the top face's corner and on the raised corner above it.
                    var arc = house.SunHouseLiangBeans.Single(l => l.IsHuLiang() && (l.Start == foot || l.End == foot));
                    Assert.True(Vector3.Distance(arc.FindOtherVertex(foot).Point, foot.Point + chord) < 0.001f);
                    Vector3 mid = foot.Point + chord / 2, arcTop = mid + outward * 0.2f;
                    Assert.True(Vector3.Distance(arc.HuTop, arcTop) < 0.001f);
                    // Its points lie on the circle through both ends and the top, on the top's side of the chord.
                    Assert.All(arc.GetLiangPath(), p => Assert.True(Mathf.Abs(Vector3.Distance(p, arcTop - outward * radius) - radius) < 0.001f
                        && Vector3.Dot(p - mid, outward) > -0.001f, p.ToString()));
                }
            }
        }

        /// <summary>
        /// 插入 on the top face: by 缩放 a scale of 5 is refused, 0.5 puts a face half its size in its place; by 距离(mm)
        /// 250 that face gives way to one 250 mm inside it.
        /// </summary>
        [Fact]
        public void TheTopFaceIsInsertedByScaleAndByDistance()
        {
            var house = NewDesign();
            var top = house.SunHousePlaneBeans.First(p => p.IsDingMian() && !p.IsFloor());
            Vector3 centre = top.GetCenterPoint();
            var corners = top.GetCornelVertex().Select(v => v.Point).ToList();
            var ding = Select(top)._ding;
            Pick(ding._insertCombox, "缩放");
            ding._txtInsert._input.text = "5";
            ding._btnInsert.onClick.Call();
            Assert.Contains(top, house.SunHousePlaneBeans);
            Assert.Equal("请输入0到3之间的数字（包括0和3）", ((Tips.UIMsgView)UIManager<Assets.Scripts.App.Module.Tips.MsgView>.GetView().GetInnerView())._txtContent.text);

            ding._txtInsert._input.text = "0.5";
            ding._btnInsert.onClick.Call();
            Assert.DoesNotContain(top, house.SunHousePlaneBeans);
            var inner = house.SunHousePlaneBeans.Single(p => p.GetCornelVertex().All(v => corners.Any(c => Vector3.Distance(v.Point, centre + (c - centre) * 0.5f) < 0.001f)));

            ding = Select(inner)._ding;
            Pick(ding._insertCombox, "距离(mm)");
            Assert.Equal(1, ding._txtInsert._houzhuiCtr.selectedIndex);
            ding._txtInsert._input.text = "250";
            ding._btnInsert.onClick.Call();
            Assert.DoesNotContain(inner, house.SunHousePlaneBeans);
            // The 2 x 1.5 m face's corners each move 0.25 m in along both sides.
            Assert.Contains(house.SunHousePlaneBeans, p => p.GetCornelVertex().Count == 4 && p.GetCornelVertex().All(v => Mathf.Abs(Mathf.Abs(v.Point.x - centre.x) - 0.75f) < 0.001f
                && Mathf.Abs(Mathf.Abs(v.Point.z - centre.z) - 0.5f) < 0.001f && Mathf.Abs(v.Point.y - centre.y) < 0.001f));
        }

        /// <summary>
        /// 色卡: the tab combo's 玻璃 lists the glass library (the dealer's own glass, which a new house takes, then the
        /// official one), and the official glass clicked becomes the house's glass.
        /// </summary>
        [Fact]
        public void AGlassFromTheMaterialCardBecomesTheHousesGlass()
        {
            var house = NewDesign();
            Tool3d()._scrollbar._xiaoGuoList._btnSeka.onClick.Call();
            var card = (Design.UIChangeMatView)UIManager<SekaView>.GetView().GetInnerView();
            Pick(card._box, "玻璃");
            var swatches = Enumerable.Range(0, card._list.numItems).Select(i => (Design.UIMatItem)card._list.GetChildAt(i)).ToList();
            Assert.Equal(new[] { "经销商茶色玻璃", "透明玻璃" }, swatches.Select(s => s._title.text));
            string official = "http://media.example/SunHouse/Colors/official_2.png";
            Assert.NotEqual(official, house.BoLiTextureUrl);
            swatches[1].onClick.Call();
            Assert.Equal(official, house.BoLiTextureUrl);
        }

        [Fact]
        public void ASpiralStairGoesTheWayChosen()
        {
            var house = NewDesign();
            Select(house.SunHousePlaneBeans.First(p => p.IsFloor()))._pingmian._createStairs.onClick.Call();
            ClickFirstArrow();
            var panel = UIManager<CreateStairsParView>.GetView().View;
            panel._btnScrewStair.onClick.Call();
            Pick(panel._UDDirection, "向下");
            Pick(panel._LRDirection, "向右");
            panel._btnConfirm.onClick.Call();

            var treads = Object.FindObjectsOfType<StairsView>().Single().GetComponentsInChildren<Transform>()
                .Where(t => t.name == "螺旋楼梯板").Select(t => Centre(t.gameObject)).ToList();
            // Down: the last tread lies the panel's 3 m below the floor; right: seen from above they go round clockwise.
            Assert.Equal(-3f, treads.Last().y, 3);
            Assert.True(Vector3.Cross(treads[1] - treads[0], treads[2] - treads[1]).y > 0);
        }

        [Fact]
        public void ATextIsMadeInEachOfTheFourFonts()
        {
            var house = NewDesign();
            // The boot scene's font loader has fetched the four fonts from the file host.
            string[] fonts = { "yahei", "simkai", "simsum", "simfang" };
            TestHost.RunUntil(() => fonts.All(f => File.Exists(PathManager.VtextPath() + f)));

            // Each font as the 3D text tool places a text on the top face.
            var top = house.SunHousePlaneBeans.First(p => p.IsDingMian() && !p.IsFloor());
            for (int font = 0; font < fonts.Length; font++)
            {
                house.AddVText(new VTextBean(new[] { top.GetCenterPoint(), Vector3.up }, top.GetCenterPoint(), font));
            }

            Assert.Empty(FlyingText.instance.m_fontData);
            Assert.Equal(fonts.Length, Object.FindObjectsOfType<SunHouse.View.VTextView>().Count(v => v.MeshObject.GetComponent<MeshFilter>() != null));

            // A text label on the top face, selected: its panel's update-position button leaves the label's text locked, its edit button unlocks it.
            var label = new TextDimensionBean(top, top.GetCenterPoint() + Vector3.up);
            house.AddTextDimension(label);
            EngineLoop.RunFrames(3);
            App.Dispatch(new SelectEvent(SelectEvent.Type.SelectTextDimension, label));
            var panel = UIManager<AttributeView>.GetView().View()._textDimension;
            var input = Object.FindObjectsOfType<SunHouse.View.TextDimensionView>().Single().TextInput;
            panel._OpCtr.selectedIndex = 1;
            panel._btnUpdatePos.onClick.Call();
            Assert.False(input.IsEditable);
            panel._btnEditText.onClick.Call();
            Assert.True(input.IsEditable);
        }

        /// <summary>
        /// 自定义贴图: a click on the front wall before a texture is chosen is refused; with the library's first texture
        /// chosen, a click there places it on the wall, and a drag from it slides it along the wall.
        /// </summary>
        [Fact]
        public void ATextureClickedOntoAWallIsPlacedAndSlidesAlongIt()
        {
            var house = NewDesign();
            var front = house.SunHousePlaneBeans.Single(p => p.IsLiMian() && p.GetCenterPoint().z < -1f);
            Vector3 spot = front.GetCenterPoint();
            Tool3d()._scrollbar._xiaoGuoList._btnCustomTexture.onClick.Call();
            Click(spot);
            Assert.NotNull(UIManager<Assets.Scripts.App.Module.Tips.DialogView>.GetView());
            Assert.Empty(house.CustomTextureBeans);

            var list = (Design.UICustomTextureListView)UIManager<CustomTextureListView>.GetView().GetInnerView();
            TestHost.RunUntil(() => list._customTextureList.numItems > 0);
            list._customTextureList.GetChildAt(0).onClick.Call();
            Click(spot);
            var texture = Assert.Single(house.CustomTextureBeans);
            Assert.True(Vector3.Distance(spot, texture.Position) < 0.01f);
            Assert.Equal(Vector3.forward, texture.Normal);

            // Once its picture has loaded it stands on the wall, selected, with its move axis.
            var axis = Object.FindObjectsOfType<MoveAxisView>().Single();
            TestHost.RunUntil(() => axis.MoveAxisBean.EnableMove);

            // Pressed on and dragged to the right on screen, it slides along the wall.
            Vector3 at = Camera.main.WorldToScreenPoint(spot);
            TestHost.Drag(at, at + new Vector3(90f, 0f, 0f));
            Assert.True(texture.Position.x > 0.2f);
            Assert.Equal(spot.z, texture.Position.z, 3);
        }

        /// <summary>Opens the 创建 list's custom-path picker (its fourth entry) and gives its view.</summary>
        private static Design.UICustomPathModelView CustomPath()
        {
            Tool3d()._scrollbar._createList._CreateCtr.selectedIndex = 0;
            Tool3d()._scrollbar._createList._CreateCtr.selectedIndex = 3;
            return (Design.UICustomPathModelView)UIManager<CustomPathModelView>.GetView().GetInnerView();
        }

        /// <summary>
        /// 水槽 from the custom-path picker, two clicks on the front's top corners: a gutter along that edge, swept with its
        /// end caps. Selected with a click, its panel's profile combo picks the second profile, whose end caps are cut
        /// from it. 落水管, a click on a top corner and one on the corner under it: a downpipe down to the floor.
        /// </summary>
        [Fact]
        public void AGutterAndADownpipeFollowTheClickedCorners()
        {
            var house = NewDesign();
            var top = house.SunHouseVertexBeans.Where(v => v.Point.y > 2.9f && v.Point.z < 0f).OrderBy(v => v.Point.x).ToList();
            CustomPath()._btnShuicao.onClick.Call();
            top.ForEach(v => Click(v.Point));
            Tool3d()._scrollbar._btnTools.onClick.Call();
            var flume = Assert.Single(house.flumeBeans);
            Assert.Equal(4f, flume.GetLength(), 3);

            var view = Object.FindObjectsOfType<SunHouse.View.FlumeView>().Single();
            Tool3d()._scrollbar._morenList._morenCtr.selectedIndex = 1;
            Click(Centre(view.bodyModel));
            var body = view.bodyModel;
            var combo = UIManager<AttributeView>.GetView().View()._flume._comXC;
            combo.selectedIndex = 1;
            combo.onChanged.Call();
            Assert.Equal(1, flume.XC);
            Assert.NotSame(body, view.bodyModel);
            // Swept along the path with the second profile's end caps: triangles lie across the gutter at both ends.
            var mesh = view.bodyModel.GetComponent<MeshFilter>().sharedMesh;
            foreach (float x in top.Select(v => v.Point.x))
            {
                Assert.Contains(Enumerable.Range(0, mesh.triangles.Length / 3), t => Enumerable.Range(0, 3).All(k => Mathf.Abs(mesh.vertices[mesh.triangles[3 * t + k]].x - x) < 0.002f));
            }

            var foot = house.SunHouseVertexBeans.Single(v => v.Point.y < 0.1f && Vector3.Distance(v.Point, top[0].Point - 3f * Vector3.up) < 0.001f);
            CustomPath()._btnLuoShuiGuan.onClick.Call();
            Click(top[0].Point);
            Click(foot.Point);
            Assert.Equal(new[] { top[0], foot }, Assert.Single(house.downpipeBeans).Path);
            Assert.Equal(0.012f, house.downpipeBeans[0].Offset);
        }

        /// <summary>
        /// The 效果 buttons that reach the scene's own objects: 日照 turns the sun light on in place of the ordinary light
        /// (its close button back), 实景 opens the photo mode on the photo canvas's picture, and the settings' 报表图片
        /// renders the main camera (with its child's) into the house's report picture.
        /// </summary>
        [Fact]
        public void TheSunLightThePhotoModeAndTheReportPictureOpen()
        {
            var house = NewDesign();
            GameObject sun = DesignScene.instance.SunLight, light = GameObject.Find("Directional light 60");
            Tool3d()._scrollbar._xiaoGuoList._btnSunLight.onClick.Call();
            Assert.True(sun.activeSelf && !light.activeSelf);
            GameObject.Find("SunLightView").GetComponent<SunLightView>().closeBtn.onClick.Invoke();
            Assert.True(!sun.activeSelf && light.activeSelf);

            Tool3d()._scrollbar._morenList._btnRealPhoto.onClick.Call();
            Assert.NotNull(UIManager<LivePhotographView>.GetView().rawImage);

            UIManager<ToolView>.GetView()._view._btnSetting.onClick.Call();
            var settings = (Design.UISettingView)UIManager<Assets.Scripts.App.Module.Home.SettingView>.GetView().GetInnerView();
            settings._btnReportPic.onClick.Call();
            Assert.True(File.Exists(house.ReportPicPath));
            // The light toggle shows the stored setting.
            Assert.Equal(App.Data.SettingData.EnableLight, settings._btnLight.selected);
        }

        [Fact]
        public void TheRomanPillarProfileGivesItsPoints()
        {
            EngineLoop.Reset();
            // The DXF demo's reader, switched on as its button does, on the Roman-pillar profile the file host serves.
            var reader = new GameObject("MINE").AddComponent<MINEDxF>();
            reader.enabled = false;
            reader.FilePath = Path.Combine(System.AppContext.BaseDirectory, "files", "CAD", "SunHouse", "SYBT", "x1luomazhu.dxf");
            reader.enabled = true;

            // One closed polyline of 8 corners (mm), drawn flat on the ground with its first corner repeated at the end.
            var line = Assert.Single(reader.EntityObjects).GetComponent<LWPOLYLINE>();
            Assert.Equal(9, line.vertexArray.Length);
            Assert.Equal(new Vector3(200f, 0f, 0f), line.vertexArray[1]);
            Assert.Equal(new Vector3(20f, 0f, 150f), line.vertexArray[5]);
            Assert.Equal(line.vertexArray[0], line.vertexArray[8]);
        }
    }
}
