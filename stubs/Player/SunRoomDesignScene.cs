// The sunroom app's window designer scene (stands in for the Unity scene the host loads), SunRoomDesign: see SunroomScenes.cs.
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class SunroomScenes
    {
        /// <summary>
        /// The window designer's scene, loaded beside the DesignScene: "SunRoomDesign" with SunHouseBootstrap (its context
        /// view) and under it the objects its inspector fields name: the drawing root "3D" (CCSHCenterView, SHDesignCanvas,
        /// ComExport), the 2D camera (the main camera here, orthographic), the 3D camera, the capture camera, the EventSystem, the
        /// canvas with its raycaster, and on the canvas the backdrop, the reset and save confirmations, the window-data
        /// progress, the 2D/3D switch, the top bar (Reload, Save, Back), the Undo, Redo and Delete tools, the modify
        /// button and the frame-size panel, the left menu with the tools and their pop-ups, the edit panels a double click
        /// opens, and the product series; beside them the part loader (CCOpeEleSunHouseView) and the click caster.
        /// </summary>
        static void SunRoomDesign(Scene scene)
        {
            GameObject root = new GameObject("SunRoomDesign");
            root.SetActive(false);
            SceneManager.MoveGameObjectToScene(root, scene);
            var bootstrap = root.AddComponent<SunHouseBootstrap>();

            bootstrap.RootGroup = Child(root, "3D", typeof(CCSHCenterView), typeof(SHDesignCanvas), typeof(ComExport));
            bootstrap.CCCenterView = bootstrap.RootGroup.GetComponent<CCSHCenterView>();
            bootstrap.CameraTwo = Child(root, "CameraTwo", typeof(Camera), typeof(CameraTwoMgr)).GetComponent<Camera>();
            bootstrap.CameraTwo.tag = "MainCamera";
            bootstrap.CameraTwo.orthographic = true;
            // On the -z side of the drawing (z = 0), looking along +z, showing x -3.2..9.2 and y -2..5 (m).
            bootstrap.CameraTwo.transform.position = new Vector3(3f, 1.5f, -10f);
            bootstrap.CameraTwo.orthographicSize = 3.5f;
            bootstrap.CameraThreeObject = Child(root, "CameraThree", typeof(Camera), typeof(CameraThreeMgr));
            bootstrap.CameraThreeObject.transform.position = new Vector3(3f, 1.5f, -10f);
            bootstrap.CameraThree = bootstrap.CameraThreeObject.GetComponent<Camera>();
            bootstrap.CCcaptureCameraView = Child(root, "CaptureCamera", typeof(Camera), typeof(CCSHCaptureView)).GetComponent<CCSHCaptureView>();
            bootstrap.UIEventSystem = Child(root, "EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(EventSystemMgr)).GetComponent<UnityEngine.EventSystems.EventSystem>();
            bootstrap.CCOpeEleSunHouseView = Child(root, "SunHouseOpe", typeof(CCOpeEleSunHouseView)).GetComponent<CCOpeEleSunHouseView>();
            Child(root, "RayCast", typeof(CCSHRayCastView));
            GameObject canvas = Child(root, "Canvas", typeof(Canvas), typeof(GraphicRaycaster), typeof(GraphicRaycasterMgr));
            bootstrap.UIGraphicRaycaster = canvas.GetComponent<GraphicRaycaster>();

            bootstrap.BackgroundPanel = Child(canvas, "BackgroundPanel", typeof(Button), typeof(CCSHUIBackgroundView));
            bootstrap.ResetConfirmObject = Child(canvas, "ResetConfirm", typeof(ResetConfirmManager));
            var reset = bootstrap.ResetConfirmObject.GetComponent<ResetConfirmManager>();
            reset.button_Ok = Child(bootstrap.ResetConfirmObject, "Ok", typeof(Button)).GetComponent<Button>();
            reset.button_Cancel = Child(bootstrap.ResetConfirmObject, "Cancel", typeof(Button)).GetComponent<Button>();
            bootstrap.SaveConfirmObject = Child(canvas, "SaveConfirm", typeof(SaveConfirmManager));
            var save = bootstrap.SaveConfirmObject.GetComponent<SaveConfirmManager>();
            save.button_Ok = Child(bootstrap.SaveConfirmObject, "Ok", typeof(Button)).GetComponent<Button>();
            save.button_Cancel = Child(bootstrap.SaveConfirmObject, "Cancel", typeof(Button)).GetComponent<Button>();
            save.addToggle = Child(bootstrap.SaveConfirmObject, "Add", typeof(Toggle)).GetComponent<Toggle>();

            bootstrap.CCOpeEleSunHouseView.WindowDataMgrObject = Child(canvas, "WindowDataMgr", typeof(WindowDataMgr));
            WindowDataMgr data = bootstrap.CCOpeEleSunHouseView.windowDataMgr = bootstrap.CCOpeEleSunHouseView.WindowDataMgrObject.GetComponent<WindowDataMgr>();
            data.processBar = Child(data.gameObject, "ProcessBar", typeof(Image)).GetComponent<Image>();
            data.infoObject = Child(data.gameObject, "Info", typeof(Text));

            bootstrap.CCShowModeView = Child(canvas, "ShowMode", typeof(CCSHShowModeView)).GetComponent<CCSHShowModeView>();
            bootstrap.CCShowModeView.MaskObject = Child(bootstrap.CCShowModeView.gameObject, "Mask");
            bootstrap.CCShowModeView.TwoObject = Child(bootstrap.CCShowModeView.gameObject, "Two", typeof(Button), typeof(Image));
            bootstrap.CCShowModeView.ThreeObject = Child(bootstrap.CCShowModeView.gameObject, "Three", typeof(Button), typeof(Image));

            var top = Child(canvas, "TopManager", typeof(CCSHTopManagerView)).GetComponent<CCSHTopManagerView>();
            top.reloadBtn = Child(top.gameObject, "Reload", typeof(Button)).GetComponent<Button>();
            top.saveBtn = Child(top.gameObject, "Save", typeof(Button)).GetComponent<Button>();
            top.backBtn = Child(top.gameObject, "Back", typeof(Button)).GetComponent<Button>();
            foreach (SHCommandType type in new[] { SHCommandType.Undo, SHCommandType.Redo, SHCommandType.Delete })
            {
                Child(canvas, type.ToString(), typeof(Button), typeof(CCSHOpeEleView)).GetComponent<CCSHOpeEleView>().type = type;
            }

            Child(canvas, "Modification", typeof(Button), typeof(CCSHModificationMgrView));
            bootstrap.ModiFrameValueObject = Child(canvas, "ModiFrameValue", typeof(RectTransform), typeof(CCSHUIFrameValueView));
            var frameValue = bootstrap.ModiFrameValueObject.GetComponent<CCSHUIFrameValueView>();
            frameValue.ValueObject = Child(frameValue.gameObject, "Value", typeof(InputField));
            frameValue.SubmitObject = Child(frameValue.gameObject, "Submit", typeof(Button));
            frameValue.CancelObject = Child(frameValue.gameObject, "Cancel", typeof(Button));
            frameValue.InfoText = Child(frameValue.gameObject, "Info", typeof(Text)).GetComponent<Text>();
            LeftMenu(canvas, bootstrap);
            EditPanels(canvas, bootstrap);
            ProductSeries(canvas);
            root.SetActive(true);
        }

        /// <summary>
        /// The left menu (CCSHLeftMenuMgrView) with its two toggles and two groups of tool buttons, each a Button with its
        /// view, its type and the Image its highlight recolours; beside it the tools' pop-ups, hidden until a tool opens them:
        /// the frame shapes (UISHAnyFrameMgr), the even division (SHGUIUniformGlassCreate), the arc division
        /// (SHGUIArcUniformMgr) and the folding leaves' counts (CCSHUIFoldableOptionsView).
        /// </summary>
        static void LeftMenu(GameObject canvas, SunHouseBootstrap bootstrap)
        {
            var menu = Child(canvas, "LeftMenu", typeof(RectTransform), typeof(CCSHLeftMenuMgrView)).GetComponent<CCSHLeftMenuMgrView>();
            menu.DrawToolToggle = Child(menu.gameObject, "DrawTool", typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            menu.FastToolToggle = Child(menu.gameObject, "FastTool", typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            GameObject draw = menu.DrawToolGroup = Child(menu.gameObject, "DrawToolGroup");
            GameObject fast = menu.FastToolGroup = Child(menu.gameObject, "FastToolGroup");

            GameObject frames = Hidden(Child(canvas, "GUIAnyFrame", typeof(RectTransform), typeof(CanvasGroup), typeof(UISHAnyFrameMgr)));
            var frameMgr = frames.GetComponent<UISHAnyFrameMgr>();
            frameMgr.button_Ok = Child(frames, "Ok", typeof(Button)).GetComponent<Button>();
            frameMgr.button_Cancel = Child(frames, "Cancel", typeof(Button)).GetComponent<Button>();
            frameMgr.EnterAllFrameBtn = Child(frames, "More", typeof(Button)).GetComponent<Button>();
            frameMgr.FrameIcon = Child(frames, "FrameIcon", typeof(RawImage)).GetComponent<RawImage>();
            frameMgr.FrameParaContainers = Child(frames, "Paras");
            frameMgr.FrameRectBtn = Child(frames, "Rect", typeof(Button)).GetComponent<Button>();
            frameMgr.FrameTrapOnRightUpBtn = Child(frames, "TrapOnTopRight", typeof(Button)).GetComponent<Button>();
            frameMgr.FramePentagonCCBtn = Child(frames, "PentagonCC", typeof(Button)).GetComponent<Button>();
            frameMgr.FrameRectTopArcBtn = Child(frames, "RectTopArc", typeof(Button)).GetComponent<Button>();
            GameObject all = frameMgr.AllFramePanel = Child(frames, "AllFramePanel");
            frameMgr.FrameContainers = Child(all, "Frames");
            frameMgr.EnterMainBtn = Child(all, "Back", typeof(Button)).GetComponent<Button>();
            Button[] groups = new Button[6];
            string[] groupNames = { "FrameThree", "FrameFour", "FrameFive", "FrameSix", "FrameArc", "FrameOther" };
            for (int i = 0; i < groups.Length; i++)
            {
                groups[i] = Child(all, groupNames[i], typeof(Button)).GetComponent<Button>();
                Child(Child(groups[i].gameObject, "Text", typeof(Text)), "Line", typeof(Image));
            }
            frameMgr.LoadThreeBtn = groups[0];
            frameMgr.LoadFourBtn = groups[1];
            frameMgr.LoadFiveBtn = groups[2];
            frameMgr.LoadSixBtn = groups[3];
            frameMgr.LoadArcBtn = groups[4];
            frameMgr.LoadOtherBtn = groups[5];
            Tool<CCOpeEleAnyFrameView>(draw, "AnyFrame").GUIAnyFrame = frames;

            Tool<CCOpeEleAnyBarView>(draw, "HBar").type = SHCommandType.Create_AnyHBar;
            Tool<CCOpeEleAnyBarView>(draw, "VBar").type = SHCommandType.Create_AnyVBar;
            foreach (SHCommandType type in new[] { SHCommandType.Create_AnyGlass, SHCommandType.Create_AnyFlyScreen, SHCommandType.Create_AnyXGS, SHCommandType.Create_AnyGRB, SHCommandType.Create_AnyWall })
            {
                Tool<CCOpeEleAnySingleDrawView>(draw, type.ToString().Substring(10)).type = type;
            }
            foreach (SHCommandType type in new[] { SHCommandType.Create_AnyGlassLeaf, SHCommandType.Create_AnyScreenLeaf, SHCommandType.Create_AnyDoubleGlassLeaf,
                SHCommandType.Create_AnyDoubleScreenLeaf, SHCommandType.Create_AnyLeafDoor, SHCommandType.Create_AnyDoubleLeafDoor, SHCommandType.Create_AnyHQB })
            {
                Tool<CCOpeEleAnyGalsarenDrawBaseView>(draw, type.ToString().Substring(10)).type = type;
            }
            Tool<CCOpeEleAnySashView>(draw, "GlassSashs").type = SHCommandType.Create_AnyGlassSashs;
            Tool<CCOpeEleAnySashView>(draw, "SashDoor").type = SHCommandType.Create_AnySashDoor;

            var options = Hidden(Child(canvas, "FoldableOptions", typeof(RectTransform), typeof(CCSHUIFoldableOptionsView))).GetComponent<CCSHUIFoldableOptionsView>();
            bootstrap.FoldableOptionsObject = options.gameObject;
            options.LeftLeafsCountInputObject = Child(options.gameObject, "LeftCount", typeof(InputField));
            options.RightLeafsCountInputObject = Child(options.gameObject, "RightCount", typeof(InputField));
            options.SubmitObject = Child(options.gameObject, "Submit", typeof(Button));
            options.CancelObject = Child(options.gameObject, "Cancel", typeof(Button));
            Tool<CCOpeEleAnyFoldableLeafView>(draw, "FoldLeaf").type = SHCommandType.Create_FoldLeaf;
            Tool<CCOpeEleAnyFoldableLeafView>(draw, "FoldLeafDoor").type = SHCommandType.Create_FoldLeafDoor;

            GameObject uniform = Hidden(Child(canvas, "GUIUniformGlass", typeof(RectTransform), typeof(CanvasGroup), typeof(SHGUIUniformGlassCreate)));
            var uniformMgr = uniform.GetComponent<SHGUIUniformGlassCreate>();
            uniformMgr.HImage = Child(uniform, "H", typeof(Image), typeof(Button)).GetComponent<Image>();
            uniformMgr.HImage.GetComponent<Button>().onClick.AddListener(() => uniformMgr.DoArrow(0));
            uniformMgr.VImage = Child(uniform, "V", typeof(Image), typeof(Button)).GetComponent<Image>();
            uniformMgr.VImage.GetComponent<Button>().onClick.AddListener(() => uniformMgr.DoArrow(1));
            uniformMgr.uniformCountDropDown = Child(uniform, "Count", typeof(Dropdown)).GetComponent<Dropdown>();
            for (int count = 2; count <= 10; count++) uniformMgr.uniformCountDropDown.options.Add(new Dropdown.OptionData(count.ToString()));
            OkCancel(uniform, uniformMgr.OnButtonOk, uniformMgr.OnButtonCancel);
            Tool<CCOpeEleAnyUniformView>(fast, "Uniform").GUIUniformGlass = uniform;

            GameObject arc = bootstrap.GUIArcUniform = Hidden(Child(canvas, "GUIArcUniform", typeof(RectTransform), typeof(CanvasGroup), typeof(SHGUIArcUniformMgr)));
            var arcMgr = arc.GetComponent<SHGUIArcUniformMgr>();
            arcMgr.targetTypeGroup = Child(arc, "Types");
            for (int i = 0; i < 6; i++)
            {
                int type = i;
                GameObject button = Child(arcMgr.targetTypeGroup, "Type" + i, typeof(Button));
                Child(button, "Image", typeof(Image));
                button.GetComponent<Button>().onClick.AddListener(() => arcMgr.DoSetType(type));
            }
            OkCancel(arc, arcMgr.OnButtonOk, arcMgr.OnButtonCancel);
            Tool<CCOpeEleArcUniformView>(fast, "ArcUniform");
            Tool<CCOpeEleCompletionGlassView>(fast, "CompletionGlass");
            Tool<CCOpeEleUniformBevelEdgeBarView>(fast, "TriRoof");
        }

        /// <summary>
        /// The edit panels a double click on a part (or a click on its label) opens, each parked off-screen by its own Init:
        /// mullion, frame bar (arc height), mullion distance, leaf (opening way, angle, glazing bars), double leaf, folding
        /// leaf, glass, sash glass and the position points' joins; with the inspector listeners of their opening buttons.
        /// </summary>
        static void EditPanels(GameObject canvas, SunHouseBootstrap bootstrap)
        {
            var bar = Panel<CCSHUIBarView>(canvas, "ModiBar");
            bootstrap.ModiBarObject = bar.gameObject;
            bar.BarValueObject = Child(bar.gameObject, "Value", typeof(InputField));
            bar.SubmitObject = Child(bar.gameObject, "Submit", typeof(Button));
            bar.CancelObject = Child(bar.gameObject, "Cancel", typeof(Button));

            var frameBar = Panel<CCSHUIFrameBarView>(canvas, "ModiFrameBar");
            bootstrap.ModiFrameBarObject = frameBar.gameObject;
            frameBar.BarValueObject = Child(frameBar.gameObject, "Value", typeof(InputField));
            frameBar.SubmitObject = Child(frameBar.gameObject, "Submit", typeof(Button));
            frameBar.CancelObject = Child(frameBar.gameObject, "Cancel", typeof(Button));

            var ancillary = Panel<CCSHUIBarAncillaryView>(canvas, "ModiBarAncillary");
            bootstrap.ModiBarAncillaryObject = ancillary.gameObject;
            ancillary.BarValueObject = Child(ancillary.gameObject, "Value", typeof(InputField));
            ancillary.SubmitObject = Child(ancillary.gameObject, "Submit", typeof(Button));
            ancillary.CancelObject = Child(ancillary.gameObject, "Cancel", typeof(Button));
            ancillary.PosGroupObject = Radio(ancillary.gameObject, "PosGroup", "BarUp", "BarDown", "BarLeft", "BarRight");

            var leaf = Panel<CCSHUIAnyLeafView>(canvas, "ModiLeaf");
            bootstrap.ModiLeafObject = leaf.gameObject;
            leaf.AngleTextObject = Child(leaf.gameObject, "AngleText", typeof(Text));
            leaf.AngleValueObject = Child(leaf.gameObject, "Angle", typeof(Slider));
            leaf.SubmitObject = Child(leaf.gameObject, "Submit", typeof(Button));
            leaf.CancelObject = Child(leaf.gameObject, "Cancel", typeof(Button));
            leaf.InBtnImage = Choice(leaf.gameObject, "In", () => leaf.DoOpenMethodChange("In"));
            leaf.OutBtnImage = Choice(leaf.gameObject, "Out", () => leaf.DoOpenMethodChange("Out"));
            leaf.InGroup = Child(leaf.gameObject, "InGroup");
            leaf.InLeftImage = Choice(leaf.InGroup, "InwardLeft", () => leaf.DoInOpenChange("InwardLeft"));
            leaf.InRightImage = Choice(leaf.InGroup, "InwardRight", () => leaf.DoInOpenChange("InwardRight"));
            leaf.InLeftDownImage = Choice(leaf.InGroup, "InwardLeftDown", () => leaf.DoInOpenChange("InwardLeftDown"));
            leaf.InRightDownImage = Choice(leaf.InGroup, "InwardRightDown", () => leaf.DoInOpenChange("InwardRightDown"));
            leaf.InDownImage = Choice(leaf.InGroup, "InwardDown", () => leaf.DoInOpenChange("InwardDown"));
            leaf.InUpImage = Choice(leaf.InGroup, "InwardUp", () => leaf.DoInOpenChange("InwardUp"));
            leaf.OutGroup = Child(leaf.gameObject, "OutGroup");
            leaf.OutLeftImage = Choice(leaf.OutGroup, "OutwardLeft", () => leaf.DoOutOpenChange("OutwardLeft"));
            leaf.OutRightImage = Choice(leaf.OutGroup, "OutwardRight", () => leaf.DoOutOpenChange("OutwardRight"));
            leaf.OutLeftUpImage = Choice(leaf.OutGroup, "OutwardLeftUp", () => leaf.DoOutOpenChange("OutwardLeftUp"));
            leaf.OutRightUpImage = Choice(leaf.OutGroup, "OutwardRightUp", () => leaf.DoOutOpenChange("OutwardRightUp"));
            leaf.OutUpImage = Choice(leaf.OutGroup, "OutwardUp", () => leaf.DoOutOpenChange("OutwardUp"));
            leaf.OutDownImage = Choice(leaf.OutGroup, "OutwardDown", () => leaf.DoOutOpenChange("OutwardDown"));
            leaf.HGTInput = Child(leaf.gameObject, "HGT", typeof(InputField)).GetComponent<InputField>();
            leaf.VGTInput = Child(leaf.gameObject, "VGT", typeof(InputField)).GetComponent<InputField>();
            leaf.ClearGTBtn = Child(leaf.gameObject, "ClearGT", typeof(Button)).GetComponent<Button>();

            var doubleLeaf = Panel<CCSHUIAnyDoubleLeafView>(canvas, "ModiDoubleLeaf");
            bootstrap.ModiDoubleLeafObject = doubleLeaf.gameObject;
            doubleLeaf.AngleTextObject = Child(doubleLeaf.gameObject, "AngleText", typeof(Text));
            doubleLeaf.AngleValueObject = Child(doubleLeaf.gameObject, "Angle", typeof(Slider));
            doubleLeaf.FrameJoinTypeGroupObject = Radio(doubleLeaf.gameObject, "JoinType", "Straight45", "StraightH", "StraightV");
            doubleLeaf.SubmitObject = Child(doubleLeaf.gameObject, "Submit", typeof(Button));
            doubleLeaf.CancelObject = Child(doubleLeaf.gameObject, "Cancel", typeof(Button));
            doubleLeaf.InImage = Choice(doubleLeaf.gameObject, "In", () => doubleLeaf.DoOpenMethodChange(0));
            doubleLeaf.OutImage = Choice(doubleLeaf.gameObject, "Out", () => doubleLeaf.DoOpenMethodChange(1));
            doubleLeaf.HGT = Child(doubleLeaf.gameObject, "HGT", typeof(InputField)).GetComponent<InputField>();
            doubleLeaf.VGT = Child(doubleLeaf.gameObject, "VGT", typeof(InputField)).GetComponent<InputField>();
            doubleLeaf.ClearGTButton = Child(doubleLeaf.gameObject, "ClearGT", typeof(Button)).GetComponent<Button>();

            var foldable = Panel<CCSHUIAnyFoldableLeafView>(canvas, "ModiFoldableLeaf");
            bootstrap.ModiFoldableLeafObject = foldable.gameObject;
            foldable.SubmitObject = Child(foldable.gameObject, "Submit", typeof(Button));
            foldable.CancelObject = Child(foldable.gameObject, "Cancel", typeof(Button));
            foldable.InBtnImage = Choice(foldable.gameObject, "In", () => foldable.DoOpenMethodChange("In"));
            foldable.OutBtnImage = Choice(foldable.gameObject, "Out", () => foldable.DoOpenMethodChange("Out"));

            bootstrap.ModiGlassObject = GlassPanel<CCSHUIAnyGlassView>(canvas, "ModiGlass");
            bootstrap.ModiSashsGlassObject = GlassPanel<CCSHUIAnyGlassSashsView>(canvas, "ModiSashsGlass");

            var posPoint = Panel<CCUIAnyPosPointView>(canvas, "ModiPosPoint");
            bootstrap.ModiPosPointObject = posPoint.gameObject;
            posPoint.ItemGroup = Child(posPoint.gameObject, "Items");
            posPoint.SubmitObject = Child(posPoint.gameObject, "Submit", typeof(Button));
            posPoint.CancelObject = Child(posPoint.gameObject, "Cancel", typeof(Button));
        }

        /// <summary>The product series button (CCSHProductSeriousView) and its list, hidden until the button opens it.</summary>
        static void ProductSeries(GameObject canvas)
        {
            var series = Child(canvas, "ProductSerious", typeof(Button), typeof(CCSHProductSeriousView)).GetComponent<CCSHProductSeriousView>();
            series.productSeriousBtn = series.GetComponent<Button>();
            series.selfGameObject = Hidden(Child(canvas, "ProductSeriousList"));
            Child(Child(series.selfGameObject, "Panel"), "Group");
        }

        /// <summary>A tool button: a Button with its view and the Image in it that the left menu recolours.</summary>
        static T Tool<T>(GameObject group, string name) where T : Component
        {
            GameObject tool = Child(group, name, typeof(RectTransform), typeof(Button), typeof(T));
            Child(tool, "Icon", typeof(Image));
            return tool.GetComponent<T>();
        }

        /// <summary>An edit panel on the canvas, 400 px wide, with its view.</summary>
        static T Panel<T>(GameObject canvas, string name) where T : Component
        {
            GameObject panel = Child(canvas, name, typeof(RectTransform), typeof(T));
            panel.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 800);
            return panel.GetComponent<T>();
        }

        /// <summary>A glass edit panel (a pane's or a sash's): its glazing-bar counts, Submit, Cancel and Clear.</summary>
        static GameObject GlassPanel<T>(GameObject canvas, string name) where T : Component
        {
            dynamic glass = Panel<T>(canvas, name);
            GameObject panel = glass.gameObject;
            glass.HGT = Child(panel, "HGT", typeof(InputField)).GetComponent<InputField>();
            glass.VGT = Child(panel, "VGT", typeof(InputField)).GetComponent<InputField>();
            glass.SubmitButton = Child(panel, "Submit", typeof(Button)).GetComponent<Button>();
            glass.CancelButton = Child(panel, "Cancel", typeof(Button)).GetComponent<Button>();
            glass.ClearButton = Child(panel, "Clear", typeof(Button)).GetComponent<Button>();
            return panel;
        }

        /// <summary>A button showing an Image, with the listener its inspector sets; returns the Image.</summary>
        static Image Choice(GameObject parent, string name, UnityEngine.Events.UnityAction handler)
        {
            GameObject button = Child(parent, name, typeof(Image), typeof(Button));
            // AddListener adds a runtime listener, where the scene's inspector sets a persistent
            // one. RemoveAllListeners therefore drops this handler here, while in Unity it keeps
            // inspector listeners.
            button.GetComponent<Button>().onClick.AddListener(handler);
            return button.GetComponent<Image>();
        }

        /// <summary>A radio group (单选按钮组): a ToggleGroup and its Toggles, named as the code matches them.</summary>
        static GameObject Radio(GameObject parent, string name, params string[] toggles)
        {
            GameObject group = Child(parent, name, typeof(ToggleGroup));
            foreach (string toggle in toggles) Child(group, toggle, typeof(Toggle)).GetComponent<Toggle>().group = group.GetComponent<ToggleGroup>();
            return group;
        }

        /// <summary>A pop-up's OK and Cancel buttons, with the listeners its inspector sets.</summary>
        static void OkCancel(GameObject popup, UnityEngine.Events.UnityAction ok, UnityEngine.Events.UnityAction cancel)
        {
            Child(popup, "Ok", typeof(Button)).GetComponent<Button>().onClick.AddListener(ok);
            Child(popup, "Cancel", typeof(Button)).GetComponent<Button>().onClick.AddListener(cancel);
        }
    }
}
