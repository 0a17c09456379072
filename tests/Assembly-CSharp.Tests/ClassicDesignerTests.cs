using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The classic door/window designer of the order app's scene 2: its toolbar, frame panels and
    /// command hub (CCCenterView.DoCommandCtr, fed the parameters its tools dispatch on MS_CommandCtr).
    /// </summary>
    public class ClassicDesignerTests
    {
        /// <summary>
        /// The designer in scene 2 as the program loads it by index, from a first start of the order app: the scene's root
        /// starts CCContext, and the hub, the toolbar and the edit panels register with it.
        /// </summary>
        private static CCCenterView OpenDesigner()
        {
            SceneManager.LoadScene(2);
            EngineLoop.Tick();
            return Object.FindObjectsOfType<CCCenterView>().Single();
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
            TestHost.StartOrderApp("legacy-cc-");
            OpenDesigner();
            // the sizes start at 1500 x 1500; sides 0 右, 1 左, 2 上, 3 下 (下 has no place of its own in the panel: the origin)
            var first = AddFrame("Normal", 0);
            Assert.Equal(new Vector2(0, 0), first.P1MM);
            Assert.Equal(1500f, first.WidthMM);
            var added = new[] { ("UnfilledCorner", 0, "FrameUC", 1500, 0), ("DoorWindow", 1, "Frame", -1500, 0), ("SeparationArc", 2, "FrameSA", 0, 1500),
                ("TriangleRoof", 3, "FrameTR", 0, 0), ("BevelEdgeWindow", 0, "FrameBEW", 3000, 0), ("ConjoinedArc", 1, "FrameCA", -3000, 0),
                ("ConjoinedArcSecond", 0, "FrameCAS", 4500, 0), ("ArcFrame", 2, "FrameA", 0, 1500), ("TriangleFrame", 2, "FrameTF", 0, 1500) };
            foreach (var (type, side, typeName, x, y) in added)
            {
                var frame = AddFrame(type, side);
                Assert.Equal(typeName, frame.TypeName);
                Assert.Equal(x, frame.P1MM.x, 0);
                Assert.Equal(y, frame.P1MM.y, 0);
            }
        }

        [Fact]
        public void FrameMullionGlassResizeDeleteUndoRedoSaveAndLoad()
        {
            TestHost.StartOrderApp("legacy-cc-");
            VirtualCCHelper.AutoAdsorptive = false;
            var center = OpenDesigner();

            // The toolbar's frame button opens the frame panel: 1500 x 1800 typed and confirmed makes frame 0
            var frameTool = Object.FindObjectsOfType<CCOpeEleFrameView>().Single();
            frameTool.GetComponent<Button>().onClick.Invoke();
            var create = frameTool.GUIFrame.GetComponent<UIFrameCreateManager>();
            create.Panel_Normal.transform.Find("WidthInputField").GetComponent<InputField>().text = "1500";
            create.Panel_Normal.transform.Find("HeightInputField").GetComponent<InputField>().text = "1800";
            create.Button_OkObject.GetComponent<Button>().onClick.Invoke();
            TestHost.RunUntil(() => VirtualCCHelper.ReleationMap.Count == 1);
            var frame = (Frame)VirtualCCHelper.ReleationMap[0];
            Assert.Equal(1500f, frame.WidthMM, 1);

            // a vertical mullion in its middle (id 1), glass left of it (id 2), as the bar and glass tools dispatch them
            center.DoCommandCtr(new BarParameter(CommandType.Create_VBar, 0, frame, Vector3.zero, new Vector3(0.75f, 0.9f, 0), BarPosition.Vertical));
            Assert.Single(frame.VBarList);
            Assert.Equal(723f, frame.VBarList[0].P1MM.x, 0);
            center.DoCommandCtr(new GlassParameter() { type = CommandType.Create_Glass, OwnID = 0, OwnFrame = frame, WorldPos = new Vector3(0.3f, 0.9f, 0) });
            Assert.Equal(3, VirtualCCHelper.ReleationMap.Count);

            // Double-click the frame: its panel opens showing 1500 x 1800; typed 2000 x 2000 and confirmed, the mullion keeps its relative place
            VirtualCCHelper.CurrentGameObject = frame.AttachObject;
            ((CCContext)center.GetComponentInParent<CCBootstrap>().context).injectionBinder.GetInstance<MS_DoubleClicked>().Dispatch();
            var panel = Object.FindObjectsOfType<CCUIFrameView>().Single();
            Assert.Equal("1500", panel.WidthInputObject.GetComponent<InputField>().text);
            panel.WidthInputObject.GetComponent<InputField>().text = "2000";
            panel.HeightInputObject.GetComponent<InputField>().text = "2000";
            panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(2000f, frame.WidthMM, 1);
            Assert.Equal(973f, frame.VBarList[0].P1MM.x, 0);

            // The toolbar's delete removes the selected mullion; its undo and redo reach the hub through the context
            VirtualCCHelper.CurrentGameObject = frame.VBarList[0].AttachObject;
            Press<CCOpeEleView>(v => v.type == CommandType.Delete);
            Assert.Empty(frame.VBarList);
            Assert.False(VirtualCCHelper.ReleationMap.ContainsKey(1));
            Press<CCOpeEleView>(v => v.type == CommandType.Undo);
            Assert.Single(frame.VBarList);
            Assert.True(VirtualCCHelper.ReleationMap.ContainsKey(1));
            Assert.Single(VirtualCCHelper.redoList);
            Press<CCOpeEleView>(v => v.type == CommandType.Redo);
            Assert.Empty(frame.VBarList);
            Assert.Empty(VirtualCCHelper.redoList);
            var idsAfterDelete = new System.Collections.Generic.List<int>(VirtualCCHelper.ReleationMap.Keys);

            // Save, then open the drawing again: scene 1 loaded anew replays it
            VirtualCCHelper.JsonFileName = "window1";
            center.SaveCC();
            string folder = VirtualCCHelper.JsonFolderPath;
            Assert.True(File.Exists(Path.Combine(folder, "window1")));
            Assert.Contains("\"typeName\":\"Normal\"", File.ReadAllText(Path.Combine(folder, "window1CCData")));

            OpenDesigner();
            Assert.Equal(5, VirtualCCHelper.undoList.Count);
            var loaded = (Frame)VirtualCCHelper.ReleationMap[0];
            Assert.Equal(2000f, loaded.WidthMM, 1);
            Assert.Empty(loaded.VBarList);
            Assert.Equal(idsAfterDelete, new System.Collections.Generic.List<int>(VirtualCCHelper.ReleationMap.Keys));
        }
    }
}
