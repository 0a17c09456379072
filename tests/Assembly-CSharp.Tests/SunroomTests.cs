using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.App.Scene;
using Newtonsoft.Json;
using SunHouse.Bean;
using SunHouse.Server;
using UndoMethods;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom designer's jobs, driven the way the tool panels drive them: the plan drawn and edited
    /// with clicks through the plan's camera, events dispatched through App into the mapped commands,
    /// and the house model (SunHouseBean.Cur()).
    /// </summary>
    public class SunroomTests : System.IDisposable
    {
        private readonly ServerApp server = ServerApp.Start(0);
        private bool designing;

        public SunroomTests()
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
        /// The house of a new design: the first, after a dealer's login, from 新建设计 on the home menu (the DesignScene
        /// with its toolbar); the next ones made in that scene as its 新建 makes them.
        /// </summary>
        private SunHouseBean NewHouse()
        {
            UndoRedoManager.Instance().Clear();
            if (designing)
            {
                return App.Data.SunHouseData.CreateHouse("test");
            }
            designing = true;
            TestHost.StartAsDealer(server, "sunroom-");
            return TestHost.NewDesign();
        }

        /// <summary>Clicks a point of the plan (y = 0) where the plan's camera shows it.</summary>
        private static void ClickPlan(float x, float z)
        {
            TestHost.Click(DesignScene.instance.CanvasCamera.WorldToScreenPoint(new Vector3(x, 0f, z)));
        }

        /// <summary>A 4 x 3 m rectangle plan round the origin, drawn with the line tool (画线): five clicks, the last on the first corner.</summary>
        internal static void DrawRectangle()
        {
            UIManager<ToolView>.GetView()._view._tool2d._scrollbar._CanvasCtr.selectedIndex = 1;
            foreach (var corner in new[] { new Vector2(-2f, -1.5f), new Vector2(2f, -1.5f), new Vector2(2f, 1.5f), new Vector2(-2f, 1.5f), new Vector2(-2f, -1.5f) })
            {
                ClickPlan(corner.x, corner.y);
            }
        }

        /// <summary>A new house with the 4 x 3 m rectangle drawn.</summary>
        private SunHouseBean NewPlan()
        {
            var house = NewHouse();
            DrawRectangle();
            return house;
        }

        /// <summary>
        /// The plan raised into a 3 m frame by the bean (what InitSunHouseCommand does before CreateSunHouseCommand
        /// draws it in the DesignScene).
        /// </summary>
        private SunHouseBean NewFrame()
        {
            var house = NewPlan();
            house.InitDataFromCanvasBean(3f);
            return house;
        }

        /// <summary>Lengths of the plan's lines, in mm.</summary>
        private static int[] LineLengths(CanvasBean canvas)
        {
            return canvas.CanvasLineBeans.Select(l => (int)System.Math.Round(l.Len() * 1000)).ToArray();
        }

        /// <summary>
        /// Opens the template panel on a page as DrawTmpListView does, lets a frame pass (the view meets its
        /// mediator on Start), types the sizes (mm) and clicks Create.
        /// </summary>
        private static void CreateFromTemplate(System.Action<DrawTmpView> showPage, System.Action<Design.UIDrawTmpParamView> type)
        {
            showPage(UIManager<DrawTmpView>.ShowView());
            EngineLoop.Tick();
            var ui = (Design.UIDrawTmpParamView)UIManager<DrawTmpView>.GetView().GetInnerView();
            type(ui);
            ui._btnCreate.onClick.Call();
        }

        [Fact]
        public void TemplatesDrawAClosedPlanOfTheirSizes()
        {
            var canvas = NewHouse().CanvasBean;
            // The boot scene's Stage object, which the views are added to.
            Assert.NotNull(FairyGUI.Stage.inst.gameObject);

            CreateFromTemplate(v => v.ShowRectanglePar(), ui => { ui._rectx1Length._input.text = "6000"; ui._recty1Length._input.text = "4000"; });
            Assert.True(canvas.IsClose());
            Assert.Equal(new[] { 6000, 4000, 6000, 4000 }, LineLengths(canvas));
            Assert.Equal(4, Object.FindObjectsOfType<CanvasLineView>().Length);

            // An L 6 m wide and 4 m deep: a 2 m wide arm over the full depth, a 1.5 m deep strip over the full width.
            CreateFromTemplate(v => v.ShowLxingPar(), ui =>
            {
                ui._lx1Length._input.text = "6000";
                ui._lx2Length._input.text = "2000";
                ui._ly1Length._input.text = "4000";
                ui._ly2Length._input.text = "1500";
            });
            Assert.True(canvas.IsClose());
            Assert.Equal(new[] { 2000, 2500, 4000, 1500, 6000, 4000 }, LineLengths(canvas));

            // A regular hexagon given by its side (the panel's default kind).
            CreateFromTemplate(v => v.ShowDuobianxingPar(), ui => { ui._txtBianshu._input.text = "6"; ui._txtLen._input.text = "5000"; });
            Assert.True(canvas.IsClose());
            Assert.Equal(6, canvas.GetAllVertex().Count);
            Assert.Equal(Enumerable.Repeat(5000, 6), LineLengths(canvas));
            // The earlier plans' line views go at the end of the frame.
            EngineLoop.Tick();
            Assert.Equal(6, Object.FindObjectsOfType<CanvasLineView>().Length);
        }

        [Fact]
        public void EditingALineLengthMovesItsEndAndKeepsThePlanClosed()
        {
            var canvas = NewPlan().CanvasBean;
            Assert.True(canvas.IsClose());
            Assert.Equal(new[] { 4000, 3000, 4000, 3000 }, LineLengths(canvas));

            // With the edit tool (编辑), a click on the first line's middle selects it; its panel shows the length (mm).
            UIManager<ToolView>.GetView()._view._tool2d._scrollbar._CanvasCtr.selectedIndex = 2;
            ClickPlan(0f, -1.5f);
            Assert.True(canvas.CanvasLineBeans[0].Select);
            var panel = UIManager<AttributeView>.GetView().View()._line;
            Assert.Equal("4000", panel._txtHeight._input.text);
            panel._txtHeight._input.text = "5000";
            panel._btnLenEnd.onClick.Call();

            // The 3 m side at the moved end shifts with it, so the plan becomes 5 x 3 and stays closed.
            Assert.True(canvas.IsClose());
            Assert.Equal(new[] { 5f, 3f, 5f, 3f }, canvas.CanvasLineBeans.Select(l => (float)System.Math.Round(l.Len(), 3)).ToArray());
        }

        [Fact]
        public void PlanIsRaisedIntoAFrame()
        {
            var house = NewFrame();

            Assert.Equal(8, house.SunHouseVertexBeans.Count);
            Assert.Equal(12, house.SunHouseLiangBeans.Count);
            Assert.Equal(6, house.SunHousePlaneBeans.Count);
            Assert.Equal(3f, house.SunHouseVertexBeans.Max(v => v.Point.y), 3);
            // The top and the floor are the two level faces; the four walls stand between them.
            Assert.Equal(2, house.SunHousePlaneBeans.Count(p => p.IsDingMian()));
            Assert.Single(house.SunHousePlaneBeans, p => p.IsFloor());
            Assert.Equal(4, house.SunHousePlaneBeans.Count(p => p.IsLiMian()));
        }

        [Fact]
        public void SavedHouseLoadsBackWithItsFrame()
        {
            var house = NewFrame();

            var loaded = SunHouseBean.CreateFromJson(house.Save());

            Assert.Equal(8, loaded.SunHouseVertexBeans.Count);
            Assert.Equal(12, loaded.SunHouseLiangBeans.Count);
            Assert.Equal(6, loaded.SunHousePlaneBeans.Count);
            Assert.Equal(3f, loaded.SunHouseVertexBeans.Max(v => v.Point.y), 3);
            // Loading relinks the shared corners by ID: the beams end on the house's own vertices, the plan's lines share theirs.
            Assert.All(loaded.SunHouseLiangBeans, l => Assert.Contains(l.End, loaded.SunHouseVertexBeans));
            Assert.Equal(4, loaded.CanvasBean.GetAllVertex().Count);
        }

        [Fact]
        public void ABeamIsAddedAcrossAFaceAndThenSplit()
        {
            var house = NewFrame();
            int beams = house.SunHouseLiangBeans.Count;
            int planes = house.SunHousePlaneBeans.Count;
            // A diagonal across the floor, between two of its corners.
            var feet = house.SunHouseVertexBeans.Where(v => v.Point.y < 0.1f).OrderBy(v => v.Point.x + v.Point.z).ToList();
            App.Dispatch(new SunHouse.Event.SplitePlaneEvnt(SunHouse.Event.SplitePlaneEvnt.Type.SplitePlane, feet[0].Point, feet[3].Point));
            Assert.Equal(beams + 1, house.SunHouseLiangBeans.Count);
            Assert.Equal(planes + 1, house.SunHousePlaneBeans.Count);

            var post = house.SunHouseLiangBeans.First(l => l.Verticality());
            int vertices = house.SunHouseVertexBeans.Count;
            App.Dispatch(new SunHouse.Event.DaduanEvent(SunHouse.Event.DaduanEvent.Type.Daduan, post, 2));
            Assert.Equal(vertices + 1, house.SunHouseVertexBeans.Count);
            Assert.Equal(beams + 2, house.SunHouseLiangBeans.Count);
        }

        /// <summary>Highest world point of the meshes under an object.</summary>
        private static float TopOf(GameObject go)
        {
            return go.GetComponentsInChildren<MeshFilter>().Where(f => f.sharedMesh != null && f.sharedMesh.vertices.Length > 0)
                .SelectMany(f => f.sharedMesh.vertices.Select(v => f.transform.TransformPoint(v).y)).Max();
        }

        [Fact]
        public void StraightAndSpiralStairsAreAdded()
        {
            var house = NewFrame();
            var floor = house.SunHousePlaneBeans.First(p => p.IsFloor());
            // StairType 1 is a straight flight raised by ExtentLength, 2 a spiral StairHeight high.
            var straight = new StairsBean { PlaneBean = floor, StairType = 1, StairDir = 0, StairCount = 5, ExtentLength = 1.2f };
            house.AddStairs(straight);
            var spiral = new StairsBean { PlaneBean = floor, StairType = 2, StairCount = 12, StairHeight = 3f, Center = 0.3f, RollNum = 1f, UpOrDown = 1 };
            house.AddStairs(spiral);

            Assert.Equal(2, house.stairsBeans.Count);
            var views = Object.FindObjectsOfType<StairsView>();
            Assert.Equal(1.2f, TopOf(views.Single(v => v.stairsBean == straight).gameObject), 2);
            var treads = views.Single(v => v.stairsBean == spiral).GetComponentsInChildren<Transform>().Where(t => t.name == "螺旋楼梯板").ToList();
            // The last tread sits at StairHeight; treads are 0.04 thick, centred on the rail line.
            Assert.Equal(3f + 0.02f, treads.Max(t => TopOf(t.gameObject)), 3);
        }

        [Fact]
        public void ALengthDimensionMeasuresBetweenTwoVertices()
        {
            var house = NewFrame();
            var a = house.SunHouseVertexBeans[0];
            var b = house.SunHouseVertexBeans.First(v => v != a && Mathf.Abs(v.Point.y - a.Point.y) < 0.001f);
            var bean = new LengthDimensionBean(a, b, new List<Vector3> { Vector3.up });
            house.AddDimension(bean);

            Assert.Single(house.dimensionBeans);
            Assert.Equal(((int)(Vector3.Distance(a.Point, b.Point) * 1000)).ToString(), bean.LengthText);
            // The dimension line runs parallel to a-b, 1 m (the default offset) along the chosen direction.
            var view = GameObject.Find("Dimension").GetComponent<SunHouse.View.LengthDimensionView>();
            Assert.True(Vector3.Distance(a.Point, view.LeftAlign.points3[0]) < 1e-4f);
            Assert.True(Vector3.Distance(a.Point + Vector3.up, view.StartBodyLine.points3[1]) < 1e-4f);
            Assert.True(Vector3.Distance(b.Point + Vector3.up, view.EndBodyLine.points3[1]) < 1e-4f);

            // A frame later (the view meets its mediator), selected, its panel's colour combo set to 红色 (as the combo's
            // popup does) colours its label red.
            EngineLoop.Tick();
            App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.SelectLengthDimension, bean));
            var colour = UIManager<AttributeView>.GetView().View()._dimension._fontColorComb;
            colour.selectedIndex = System.Array.IndexOf(colour.items, "红色");
            colour.onChanged.Call();
            Assert.Equal(Color.red, view.GetComponentInChildren<TextMesh>().color);

            // Hidden (as the settings' toggle hides them), length dimensions show again when entry 1 of the 标注 list starts that tool.
            App.Dispatch(new SunHouse.Event.LengthDimensionEvent(SunHouse.Event.LengthDimensionEvent.Type.SetVisable, false));
            UIManager<ToolView>.GetView()._view._tool3d._scrollbar._biaozhuList._BiaozhuCtr.selectedIndex = 1;
            Assert.True(view.gameObject.activeSelf);
        }

        [Fact]
        public void QuotationCountsBeamLengthsAndGlassAreas()
        {
            var house = NewFrame();

            var quotation = JsonConvert.DeserializeObject<QuotationServerJson>(house.Statistics4Baojia());

            Assert.Equal(2 * (4 + 3) * 2 + 4 * 3, quotation.FangGuans.Sum(f => f.Length), 2);
            // The floor is a level face too, so it is counted with the top.
            Assert.Equal(2 * 12f, quotation.DingMianBoliArea, 2);
            Assert.Equal(2 * (4 + 3) * 3f, quotation.LiMianBoliArea, 2);
        }
    }
}
