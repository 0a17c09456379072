using System.Linq;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Newtonsoft.Json;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The sunroom window designer as a wall's 编辑 opens it in the Player's SunRoomDesign scene: parts placed through
    /// its command signal (as the tool views dispatch them), the edit panels' backdrop, its Delete, Undo and Redo buttons
    /// (each through its mediator), the frame's width label, save, Back, and the model on the wall.
    /// </summary>
    public class SunroomWindowDesignerTests
    {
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

        /// <summary>Clicks a button on the designer's canvas: a tool (Undo, Redo, Delete), the top bar's, a confirmation's.</summary>
        private static void Press(string path)
        {
            GameObject.Find("SunRoomDesign").transform.Find("Canvas/" + path).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>Selects a part (what a click on it does) and presses Delete.</summary>
        private static void Delete(GALSARENDrawBase part)
        {
            VirtualSunHouseHelper.CurrentGameObject = part.AttachObject;
            Press("Delete");
        }

        [Fact]
        public void AWallsWindowIsDesignedShownOnTheWallAndReopenedAtItsSavedSize()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    // A dealer's new design: a 4 x 3 m plan from the template, raised 3 m (what the template panel and the height dialog dispatch).
                    TestHost.StartAsDealer(server, "window-designer-");
                    var house = TestHost.NewDesign();
                    App.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateRectangle, 4f, 3f));
                    App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, 3f));
                    TestHost.RunUntil(() => Object.FindObjectsOfType<SunHousePlaneView>().Length == house.SunHousePlaneBeans.Count, 60);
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

                    // A mullion, glass on its left, a leaf on its right.
                    var commands = context.injectionBinder.GetInstance<MS_AnyCommandCtr>();
                    commands.Dispatch(new GALSARENBarParameter { cmdType = SHCommandType.Create_AnyVBar, OwnID = 0, WorldPosVector = new Vector3d(0.5, 0.5, 0), BarPosition = AnyBarType.Vertical });
                    commands.Dispatch(new GALSARENSingleDrawParameter { cmdType = SHCommandType.Create_AnyGlass, OwnID = 0, WorldPosVector = new Vector3d(0.25, 0.5, 0) });
                    commands.Dispatch(new GALSARENDrawBaseParameter { cmdType = SHCommandType.Create_AnyGlassLeaf, OwnID = 0, WorldPosVector = new Vector3d(0.75, 0.5, 0) });

                    // The width label clicked, 3500 typed into its panel and submitted.
                    VirtualSunHouseHelper.CurrentGameObject = frame.AttachObject.GetComponentsInChildren<Transform>().First(t => t.name == "FrameValue").gameObject;
                    Object.FindObjectsOfType<CCSHRayCastView>().Single().AudoModiSignal.Dispatch("FrameValue");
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
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
