using System.IO;
using System.Linq;
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.Server;
using UndoMethods;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom designer's tools on a raised frame in the design scene, driven through their panels: the top face's
    /// roof button, the floor's stair panel, 3D text in each font; and the Roman-pillar profile read by the DXF demo.
    /// </summary>
    public class SunroomToolTests
    {
        /// <summary>
        /// A 4 x 3 m plan raised into a 3 m frame (生成3d框架) in the design scene, whose objects are those DesignScene and
        /// the tools look up: the scene object with its 3D camera ("3DCamera", which the direction arrows render with),
        /// the report camera and the house centre.
        /// </summary>
        private static SunHouseBean NewDesign()
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = TestHost.ResourcesRoot();
            EngineLoop.DataRoot = Path.Combine(Path.GetTempPath(), "sunroom-tool-" + Path.GetRandomFileName());
            Directory.CreateDirectory(EngineLoop.DataRoot);
            Object.DontDestroyOnLoad(new GameObject("Stage"));
            FairyGUI.Stage.inst.ToString();
            new GameObject("InitPath").AddComponent<InitPath>();
            App.Init(new GameObject("AppEnter").transform);
            UndoRedoManager.Instance().Clear();
            var house = App.Data.SunHouseData.CreateHouse("test");
            var root = new GameObject("DesignScene");
            root.SetActive(false);
            var scene = root.AddComponent<Assets.Scripts.App.Scene.DesignScene>();
            scene.Camera3D = new GameObject("3DCamera").AddComponent<Camera>();
            scene.Camera3D.tag = "MainCamera";
            scene.ReportCamera = new GameObject("ReportCamera").AddComponent<Camera>();
            scene.ReportCamera.gameObject.SetActive(false);
            scene.HouseCenter = new GameObject("HouseCenter");
            root.SetActive(true);
            EngineLoop.RunFrames(3);
            // The plan's outline goes into the canvas bean as the drawing tools join it (its line views need a prefab).
            var corners = new[] { new Vector3(-2f, 0, 1.5f), new Vector3(2f, 0, 1.5f), new Vector3(2f, 0, -1.5f), new Vector3(-2f, 0, -1.5f) };
            for (int i = 0; i < corners.Length; i++)
            {
                house.CanvasBean.CanvasLineBeans.Add(new CanvasLineBean { Start = house.CanvasBean.GetOrCreateVertex(corners[i]), End = house.CanvasBean.GetOrCreateVertex(corners[(i + 1) % corners.Length]) });
            }
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, 3f));
            TestHost.RunUntil(() => Object.FindObjectsOfType<SunHousePlaneView>().Length == 6, 120);
            EngineLoop.RunFrames(1);
            return house;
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

        /// <summary>Picks an item of a drop-down by the text it shows.</summary>
        private static void Pick(FairyGUI.GComboBox box, string item)
        {
            box.selectedIndex = System.Array.IndexOf(box.items, item);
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
                var top = house.SunHousePlaneBeans.First(p => p.IsDingMian() && !p.IsFloor());
                var c = top.GetCornelVertex().Select(v => v.Point).ToList();
                Vector3 centre = top.GetCenterPoint();
                var ding = Select(top)._ding;
                Pick(ding._combRoofType, roofs[type]);
                ding._btnCreateRoof.onClick.Call();
                // The pyramid asks no direction; the others take the arrow of edge 0-1. The panel's defaults: 1 m high
                // (the arched roof 0.6 m, pulled in 0.7 m), the gable's ridge as long as that edge.
                if (type != 1)
                {
                    ClickFirstArrow();
                }
                UIManager<CreateRoofParamView>.GetView().View._btnSub.onClick.Call();

                // Arched: the edge over corners 0-1 raised and pulled toward corner 3; pyramid: the apex over the centre;
                // gable: the ridge's ends over the middle of the sides; shed: the edge over corners 0-1 raised.
                var raised = new[] { c[0] + (c[3] - c[0]).normalized * 0.7f + Vector3.up * 0.6f, centre + Vector3.up, centre + Vector3.up + (c[1] - c[0]) / 2, c[1] + Vector3.up };
                Assert.Contains(house.SunHouseVertexBeans, v => Vector3.Distance(v.Point, raised[type]) < 0.001f);
            }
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
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    var house = NewDesign();
                    // The scene's FlyingText object: the font loader fetches the four fonts from the file host on waking.
                    var flyingText = new GameObject("FlyingText");
                    flyingText.AddComponent<FlyingText>();
                    flyingText.AddComponent<FontLoader>();
                    string[] fonts = { "yahei", "simkai", "simsum", "simfang" };
                    TestHost.RunUntil(() => fonts.All(f => File.Exists(PathManager.VtextPath() + f)));

                    // Each font as the 3D text tool places a text on the top face.
                    var top = house.SunHousePlaneBeans.First(p => p.IsDingMian() && !p.IsFloor());
                    for (int font = 0; font < fonts.Length; font++)
                    {
                        house.AddVText(new VTextBean(new[] { top.GetCenterPoint(), Vector3.up }, top.GetCenterPoint(), font));
                    }

                    Assert.Equal(fonts, FlyingText.instance.m_fontData.Select(f => f.fontName));
                    Assert.Equal(fonts.Length, Object.FindObjectsOfType<SunHouse.View.VTextView>().Count(v => v.MeshObject.GetComponent<MeshFilter>() != null));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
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
