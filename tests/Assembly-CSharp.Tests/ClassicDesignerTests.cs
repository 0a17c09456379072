using System.IO;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The classic door/window designer through its command hub (CCCenterView.DoCommandCtr), fed the
    /// parameters its toolbar views and edit panels dispatch on MS_CommandCtr.
    /// </summary>
    public class ClassicDesignerTests
    {
        private static void ResetDesign(string folder)
        {
            EngineLoop.Reset();
            VirtualCCHelper.undoList.Clear();
            VirtualCCHelper.redoList.Clear();
            VirtualCCHelper.ReleationMap.Clear();
            VirtualCCHelper.ObjectScript.Clear();
            VirtualCCHelper.DrawTree = new BoTree<int>() { Data = -1 };
            VirtualCCHelper.AutoAdsorptive = false;
            VirtualCCHelper.JsonFolderPath = folder;
            VirtualCCHelper.JsonFileName = null;
            VirtualCCHelper.currentProjectCategory = null;

            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }

        /// <summary>
        /// The designer scene: its root starts CCContext, and the hub with its inspector fields comes alive under it
        /// (its mediator runs Init and joins it to MS_CommandCtr).
        /// </summary>
        private static CCCenterView NewDesigner(string folder)
        {
            ResetDesign(folder);
            var sceneRoot = new GameObject("CCRoot");
            sceneRoot.AddComponent<CCBootstrap>();
            var root = Child(sceneRoot, "3D");
            root.SetActive(false);
            root.AddComponent<DesignCanvas>();
            var center = root.AddComponent<CCCenterView>();
            center.CaptureCameraObject = new GameObject("CaptureCamera");
            center.CaptureCameraObject.AddComponent<Camera>();
            center.barMaterial = new Material(Shader.Find("Standard"));
            root.SetActive(true);
            return center;
        }

        private static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// The scene's edit panels under the manager that opens them; the frame panel with its inputs, toggles and buttons.
        /// </summary>
        private static CCUIFrameView AddFramePanel(GameObject sceneRoot)
        {
            var mgrObject = Child(sceneRoot, "Modification");
            mgrObject.SetActive(false);
            var mgr = mgrObject.AddComponent<CCModificationMgrView>();
            foreach (var field in typeof(CCModificationMgrView).GetFields())
                if (field.FieldType == typeof(GameObject)) field.SetValue(mgr, Child(mgrObject, field.Name, typeof(RectTransform)));
            var view = mgr.ModiFrame.AddComponent<CCUIFrameView>();
            view.WidthInputObject = Child(mgr.ModiFrame, "Width", typeof(InputField));
            view.HeightInputObject = Child(mgr.ModiFrame, "Height", typeof(InputField));
            view.WallHeightInputObject = Child(mgr.ModiFrame, "WallHeight", typeof(InputField));
            view.JoinTypeGroupObject = Child(mgr.ModiFrame, "JoinType", typeof(ToggleGroup));
            view.SubmitObject = Child(mgr.ModiFrame, "Submit", typeof(Button));
            view.CancelObject = Child(mgr.ModiFrame, "Cancel", typeof(Button));
            view.BackGround = mgr.BackGround;
            foreach (var field in typeof(CCUIFrameView).GetFields())
                if (field.FieldType == typeof(Toggle)) field.SetValue(view, Child(mgr.ModiFrame, field.Name, typeof(Toggle)).GetComponent<Toggle>());
            mgrObject.SetActive(true);
            EngineLoop.Tick();   // Start: the manager registers with the context and gets its mediator
            return view;
        }

        [Fact]
        public void FrameMullionGlassResizeDeleteUndoRedoSaveAndLoad()
        {
            string folder = Path.Combine(Path.GetTempPath(), "legacy-cc-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var center = NewDesigner(folder);

            // 1500 x 1800 frame (id 0), a vertical mullion in its middle (id 1), glass left of it (id 2)
            center.DoCommandCtr(new FrameParameter(Vector2.zero, 1500, 1800, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null, 666666));
            var frame = (Frame)VirtualCCHelper.ReleationMap[0];
            Assert.Equal(1500f, frame.WidthMM, 1);
            center.DoCommandCtr(new BarParameter(CommandType.Create_VBar, 0, frame, Vector3.zero, new Vector3(0.75f, 0.9f, 0), BarPosition.Vertical));
            Assert.Single(frame.VBarList);
            Assert.Equal(723f, frame.VBarList[0].P1MM.x, 0);
            center.DoCommandCtr(new GlassParameter() { type = CommandType.Create_Glass, OwnID = 0, OwnFrame = frame, WorldPos = new Vector3(0.3f, 0.9f, 0) });
            Assert.Equal(3, VirtualCCHelper.ReleationMap.Count);

            // Double-click the frame: its panel opens showing 1500 x 1800; typed 2000 x 2000 and confirmed, the mullion keeps its relative place
            var panel = AddFramePanel(center.transform.parent.gameObject);
            VirtualCCHelper.CurrentGameObject = frame.AttachObject;
            ((CCContext)center.GetComponentInParent<CCBootstrap>().context).injectionBinder.GetInstance<MS_DoubleClicked>().Dispatch();
            Assert.Equal("1500", panel.WidthInputObject.GetComponent<InputField>().text);
            panel.WidthInputObject.GetComponent<InputField>().text = "2000";
            panel.HeightInputObject.GetComponent<InputField>().text = "2000";
            panel.SubmitObject.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(2000f, frame.WidthMM, 1);
            Assert.Equal(973f, frame.VBarList[0].P1MM.x, 0);

            // Delete the selected mullion, then undo and redo the deletion
            VirtualCCHelper.CurrentGameObject = frame.VBarList[0].AttachObject;
            center.DoCommandCtr(new BaseParameter(CommandType.Delete));
            Assert.Empty(frame.VBarList);
            Assert.False(VirtualCCHelper.ReleationMap.ContainsKey(1));
            center.DoCommandCtr(new BaseParameter(CommandType.Undo));
            Assert.Single(frame.VBarList);
            Assert.True(VirtualCCHelper.ReleationMap.ContainsKey(1));
            center.DoCommandCtr(new BaseParameter(CommandType.Redo));
            Assert.Empty(frame.VBarList);
            var idsAfterDelete = new System.Collections.Generic.List<int>(VirtualCCHelper.ReleationMap.Keys);

            // Save, then load the file back into a fresh designer
            VirtualCCHelper.JsonFileName = "window1";
            center.SaveCC();
            Assert.True(File.Exists(Path.Combine(folder, "window1")));
            Assert.Contains("\"typeName\":\"Normal\"", File.ReadAllText(Path.Combine(folder, "window1CCData")));

            center = NewDesigner(folder);
            VirtualCCHelper.JsonFileName = "window1";
            center.Load();
            Assert.Equal(5, VirtualCCHelper.undoList.Count);
            var loaded = (Frame)VirtualCCHelper.ReleationMap[0];
            Assert.Equal(2000f, loaded.WidthMM, 1);
            Assert.Empty(loaded.VBarList);
            Assert.Equal(idsAfterDelete, new System.Collections.Generic.List<int>(VirtualCCHelper.ReleationMap.Keys));
        }

        /// <summary>
        /// The scene's start: CCBootstrap builds CCContext, the designer and a toolbar button register
        /// with it, and the button's click reaches the hub through its mediator and MS_CommandCtr.
        /// </summary>
        [Fact]
        public void ToolbarUndoAndRedoReachTheHubThroughTheContext()
        {
            ResetDesign(Path.Combine(Path.GetTempPath(), "legacy-toolbar-" + Path.GetRandomFileName()));
            var sceneRoot = new GameObject("CCRoot");
            sceneRoot.AddComponent<CCBootstrap>();
            var root = new GameObject("3D");
            root.transform.SetParent(sceneRoot.transform);
            root.AddComponent<DesignCanvas>();
            var center = root.AddComponent<CCCenterView>();
            Assert.Same(root, VirtualCCHelper.RootGroup);

            var undoButton = new GameObject("Undo");
            undoButton.transform.SetParent(sceneRoot.transform);
            undoButton.AddComponent<Button>();
            undoButton.AddComponent<CCOpeEleView>().type = CommandType.Undo;
            var redoButton = new GameObject("Redo");
            redoButton.transform.SetParent(sceneRoot.transform);
            redoButton.AddComponent<Button>();
            redoButton.AddComponent<CCOpeEleView>().type = CommandType.Redo;

            center.DoCommandCtr(new FrameParameter(Vector2.zero, 1200, 1400, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null, 666666));
            Assert.Single(VirtualCCHelper.ReleationMap);

            undoButton.GetComponent<Button>().onClick.Invoke();
            Assert.Empty(VirtualCCHelper.ReleationMap);
            Assert.Single(VirtualCCHelper.redoList);

            redoButton.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1200f, VirtualCCHelper.ReleationMap[0].WidthMM, 1);
            Assert.Empty(VirtualCCHelper.redoList);
        }
    }
}
