// The order app's scene 2, the classic designer (stands in for the Unity scene the host loads when CCMainView's Add goes on
// with LevelSelect.NextLevel): see OrderScenes.cs.
using System;
using System.Linq;
using System.Reflection;
using Assets.House.Scripts.Net.Message;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class OrderScenes
    {
        /// <summary>
        /// Scene 2, the classic designer. InitCC (this scene's EventSystem and canvas for the tools' UI check); under CCRoot
        /// (CCBootstrap, whose context the views register with): the design root "3D" (DesignCanvas, CCCenterView with its
        /// capture camera and profile material, ExportObj), the pick view (CCRayCastView), the profile group (MAINDXFREAD)
        /// and the helpers, and on the canvas the toolbar's tool views with the frame-create, divide, security-frame and
        /// polygon panels they open, the fast tools (undo, redo, delete) and the left menu over both, the top bar's save
        /// (TopCenterMgr) and the drawings panel (CCUILocalDBView) it opens, the message centre (CCMessageCenterView), the 2D/3D switch (CCShowModeView) with its
        /// export and confirmation, the edit panels' manager (CCModificationMgrView) with a view on each panel, and the way
        /// back to the main scene (TopLeftMgr). Beside it the main camera, tagged MainCamera, carrying the EventSystem the
        /// pick view reads, SunHouseDXFManager (the DXF folder), and LoadMain, the loading canvas LevelSelect finds.
        /// </summary>
        static void Scene2()
        {
            // as CCCenterView.SetCamera places its camera: looking along +z at the drawing's middle (a 1500 x 1500 frame from
            // the origin) from 10 m before it
            GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(EventSystem));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0.75f, 0.75f, -10f);
            GameObject root = Make("CCRoot", null, typeof(CCBootstrap));
            GameObject design = Make("3D", root, typeof(DesignCanvas), typeof(CCCenterView), typeof(ExportObj));
            CCCenterView center = design.GetComponent<CCCenterView>();
            center.CaptureCameraObject = Make("CaptureCamera", root, typeof(Camera));
            center.barMaterial = new Material(Shader.Find("Standard"));
            GameObject canvas = Make("Canvas", root, typeof(Canvas), typeof(GraphicRaycaster));
            GameObject background = Hidden(Make("BackGround", canvas));
            InitCC initCC = Make<InitCC>("InitCC", null);
            initCC.EventSystemObject = camera;
            initCC.UGUIObject = canvas;
            CCRayCastView pick = Make<CCRayCastView>("RayCast", root);
            pick.rootGameObject = design;
            pick.MainObject = camera;
            pick.UGUIObject = canvas;

            GameObject toolbar = Make("Toolbar", canvas);
            CCOpeEleFrameView frameTool = Make("Frame", toolbar, typeof(Button), typeof(CCOpeEleFrameView)).GetComponent<CCOpeEleFrameView>();
            frameTool.type = CommandType.Create_Frame;
            frameTool.GUIFrame = FrameCreatePanel(canvas, background);
            Make("HBar", toolbar, typeof(Button), typeof(CCOpeEleBarView)).GetComponent<CCOpeEleBarView>().type = CommandType.Create_HBar;
            Make("VBar", toolbar, typeof(Button), typeof(CCOpeEleBarView)).GetComponent<CCOpeEleBarView>().type = CommandType.Create_VBar;
            Make("Glass", toolbar, typeof(Button), typeof(CCOpeEleGlassView)).GetComponent<CCOpeEleGlassView>().type = CommandType.Create_Glass;
            GUIUniformGlassCreate divide = DividePanel(canvas, background);
            Make("Uniform", toolbar, typeof(Button), typeof(CCOpeEleUniformView)).GetComponent<CCOpeEleUniformView>().GUIUniformGlass = divide.gameObject;
            Make("UniformGlass", toolbar, typeof(Button), typeof(CCOpeEleUniformGlassView)).GetComponent<CCOpeEleUniformGlassView>().GUIUniformGlass = divide.gameObject;
            FillTools(toolbar);
            CCOpeEleSecurityFrameView security = Make("SecurityFrame", toolbar, typeof(Button), typeof(CCOpeEleSecurityFrameView)).GetComponent<CCOpeEleSecurityFrameView>();
            security.GUISecurityFrameCreate = SecurityPanel(canvas, background);
            CCOpeEleFramePolygonView polygon = Make("FramePolygon", toolbar, typeof(Button), typeof(CCOpeEleFramePolygonView)).GetComponent<CCOpeEleFramePolygonView>();
            polygon.GUIFramePloygon = PolygonPanel(canvas);
            polygon.FramePloygonBackground = background;
            GameObject fastTools = Make("FastTools", canvas);
            foreach (CommandType type in new[] { CommandType.Undo, CommandType.Redo, CommandType.Delete })
                Make(type.ToString(), fastTools, typeof(Button), typeof(CCOpeEleView)).GetComponent<CCOpeEleView>().type = type;
            CCLeftMenuMgrView leftMenu = Make<CCLeftMenuMgrView>("LeftMenu", canvas);
            leftMenu.DrawToolGroup = toolbar;
            leftMenu.FastToolGroup = fastTools;
            leftMenu.DrawToolToggle = Make("DrawTools", leftMenu.gameObject, typeof(Toggle), typeof(Image)).GetComponent<Toggle>();
            leftMenu.FastToolToggle = Make("FastTools", leftMenu.gameObject, typeof(Toggle), typeof(Image)).GetComponent<Toggle>();
            foreach (Button tool in toolbar.GetComponentsInChildren<Button>().Concat(fastTools.GetComponentsInChildren<Button>()))
                Make("Highlight", tool.gameObject, typeof(Image));

            TopCenterMgr top = Make<TopCenterMgr>("TopCenter", canvas);
            top.ccCenterView = center;
            Make<Button>("Save", top.gameObject).onClick.AddListener(top.DoSave);

            CCUILocalDBView drawings = Make("LocalDB", canvas, typeof(RectTransform), typeof(CCUILocalDBView)).GetComponent<CCUILocalDBView>();
            drawings.TargetGroup = Make("Items", drawings.gameObject);
            drawings.LoadBtnObj = Make("Load", drawings.gameObject, typeof(Button));
            drawings.CancelObj = Make("Cancel", drawings.gameObject, typeof(Button));
            drawings.Background = background;
            Button open = Make<Button>("Open", top.gameObject);
            open.onClick.AddListener(() => drawings.gameObject.SetActive(true));
            open.onClick.AddListener(() => background.SetActive(true));

            // the message centre: the latest message's title, its Open button (more / close) and the full panel listing each
            CCMessageCenterView messages = Make<CCMessageCenterView>("MessageCenter", canvas);
            messages.MiniPanel = Make("MiniPanel", messages.gameObject);
            messages.TitleGameObject = Make("Title", messages.MiniPanel);
            Make<Text>("Text", messages.TitleGameObject);
            messages.OpenButton = Make("Open", messages.MiniPanel, typeof(Button));
            Make<Text>("Text", messages.OpenButton);
            messages.FullPanel = Make("FullPanel", messages.gameObject);
            messages.ItemGroup = Make("Items", messages.FullPanel);

            CCShowModeView showMode = Make<CCShowModeView>("ShowMode", canvas);
            showMode.ThreeDCameraObject = Make("3DCamera", root, typeof(Camera));
            showMode.MaskObject = Make("Mask", canvas);
            showMode.TwoObject = Make("TwoD", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.ThreeObject = Make("ThreeD", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.LoadCorner = Make("LoadCorner", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.ProfileGroup = ProfileGroup(root);
            showMode.LoadProfile = Make("LoadProfile", showMode.gameObject, typeof(Button), typeof(ProfileBtnMgr));
            showMode.LoadProfile.GetComponent<Button>().onClick.AddListener(showMode.ProfileGroup.GetComponent<MAINDXFREAD>().ChangeProfile);
            showMode.root = design;
            showMode.SaveConfirmObject = ConfirmPanel("SaveConfirm", canvas);
            Make<Button>("Export3D", showMode.gameObject).onClick.AddListener(showMode.DoThreeD);
            Make<Button>("Exit", showMode.gameObject).onClick.AddListener(showMode.DoExit);

            Helpers(root, canvas, background, showMode.ThreeDCameraObject);

            // the manager slides every edit panel it holds out of view as it wakes
            CCModificationMgrView edits = Make<CCModificationMgrView>("Modification", canvas);
            edits.BackGround = background;
            foreach (FieldInfo field in typeof(CCModificationMgrView).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "BackGround"))
                field.SetValue(edits, Make(field.Name, edits.gameObject, typeof(RectTransform)));
            foreach (FieldInfo field in typeof(CCModificationMgrView).GetFields().Where(f => f.Name.StartsWith("Modi")))
                EditPanel((GameObject)field.GetValue(edits), field.Name == "ModiSash" ? typeof(CCUIBaseSashView)
                    : typeof(CCUIFrameView).Assembly.GetType("Assets.Scripts.Views.CCUI" + field.Name.Substring(4) + "View"), background);
            // the wall panel's Yes and No toggles stand in their side's group, named as the view reads them
            CCUIWallView wall = edits.ModiWall.GetComponent<CCUIWallView>();
            foreach (string side in new[] { "Up", "Down", "Left", "Right" })
                foreach (string answer in new[] { "Yes", "No" })
                {
                    Toggle toggle = (Toggle)typeof(CCUIWallView).GetField(side + answer + "Toggle").GetValue(wall);
                    GameObject group = (GameObject)typeof(CCUIWallView).GetField(side + "Group").GetValue(wall);
                    toggle.name = answer;
                    toggle.transform.SetParent(group.transform, false);
                    toggle.group = group.GetComponent<ToggleGroup>();
                }
            Make<Button>("Close", background);
            background.AddComponent<CCUIBackgroundView>();

            // the way back to the main scene: TopLeftMgr asks "是否返回主场景？" and goes back with its LevelSelect
            TopLeftMgr back = Make("TopLeft", canvas, typeof(LevelSelect), typeof(TopLeftMgr)).GetComponent<TopLeftMgr>();
            back.levelSelect = back.GetComponent<LevelSelect>();
            Make<Button>("Back", back.gameObject).onClick.AddListener(back.DoPre);

            // SunHouseDXFManager, waking first, sets the DXF folder under the app's data folder that MAINDXFREAD fetches the profiles into
            Show(camera, initCC.gameObject, Make("SunHouseDXFManager", null, typeof(SunHouseDXFManager)), root, LoadMain());
        }

        /// <summary>
        /// The designer's helpers: the reset and exit buttons (CtrBtnMgr, with their own confirmation), the profile colour
        /// button (ProfileColorMgr) and the colour panel it slides in (ColorSetMgr with its three inner textures and their
        /// buttons, and a texture button, TextureMgr), the 3D view's orbit pivot (ThreeModeMgr) and the capture camera (CCCaptureCameraView) with its progress,
        /// texts, close and send buttons and the KShow button (KShowMgr) that sends the capture.
        /// </summary>
        static void Helpers(GameObject root, GameObject canvas, GameObject background, GameObject threeDCamera)
        {
            CtrBtnMgr ctr = Make<CtrBtnMgr>("CtrBtn", canvas);
            ctr.Background = background;
            ctr.ResetConfirmObject = ConfirmPanel("ResetConfirm", canvas);
            Make<Button>("Reset", ctr.gameObject).onClick.AddListener(ctr.DoReload);
            Make<Button>("Exit", ctr.gameObject).onClick.AddListener(ctr.DoExit);

            ProfileColorMgr color = Make<ProfileColorMgr>("ProfileColor", canvas);
            ColorSetMgr colors = Make("ColorPanel", canvas, typeof(RectTransform), typeof(ColorSetMgr)).GetComponent<ColorSetMgr>();
            color.targetObj = colors.gameObject;
            Make<Button>("Color", color.gameObject).onClick.AddListener(color.ClickBtn);
            Make<Button>("Close", colors.gameObject).onClick.AddListener(color.DoClosePanel);
            colors.InTexture0 = new Texture2D(1, 1);
            colors.InTexture1 = new Texture2D(1, 1);
            colors.InTexture2 = new Texture2D(1, 1);
            for (int i = 0; i < 3; i++)
            {
                int index = i;
                Make<Button>("InTexture" + i, colors.gameObject).onClick.AddListener(() => colors.DoClickInTexture(index));
            }

            Make("Texture", colors.gameObject, typeof(Button), typeof(TextureMgr)).GetComponent<TextureMgr>().texture2D = new Texture2D(1, 1);

            Make<ThreeModeMgr>("3DPivot", root).cameraTarget = threeDCamera.GetComponent<Camera>();

            CCCaptureCameraView capture = Make("KShowCamera", root, typeof(Camera), typeof(CCCaptureCameraView)).GetComponent<CCCaptureCameraView>();
            capture.barMaterial = new Material(Shader.Find("Standard"));
            capture.barOriTexture = new Texture2D(1, 1);
            capture.Progress = Make("Progress", canvas);
            capture.process = Make<Image>("Bar", capture.Progress);
            capture.indicator = Make<Text>("Indicator", capture.Progress);
            capture.label = Make<Text>("Label", capture.Progress);
            capture.MessageCenter = Make<Text>("Message", capture.Progress);
            capture.CloseBtn = Make<Button>("Close", capture.Progress);
            capture.SendBtnObject = Make("KShow", canvas, typeof(Button), typeof(KShowMgr));
            capture.SendBtnObject.GetComponent<Button>().onClick.AddListener(capture.SendToKShow);
        }

        /// <summary>
        /// The profile group (MAINDXFREAD, which reads the profiles' DXF files for the 3D view): the label it shows its state
        /// in, and the hidden template of a profile's mesh (DFXFileAnalytic).
        /// </summary>
        static GameObject ProfileGroup(GameObject root)
        {
            MAINDXFREAD dxf = Make<MAINDXFREAD>("ProfileGroup", root);
            dxf.Target = Make("ProfileLabel", dxf.gameObject);
            Make<Text>("Text", dxf.Target);
            dxf.AnalyticGame_G = Hidden(Make("Profile", dxf.gameObject, typeof(MeshFilter), typeof(MeshRenderer), typeof(DFXFileAnalytic)));
            return dxf.gameObject;
        }

        /// <summary>A hidden confirmation panel (ResetConfirmManager) with its OK and Cancel buttons.</summary>
        static GameObject ConfirmPanel(string name, GameObject canvas)
        {
            ResetConfirmManager confirm = Hidden(Make(name, canvas)).AddComponent<ResetConfirmManager>();
            confirm.button_Ok = Make<Button>("OK", confirm.gameObject);
            confirm.button_Cancel = Make<Button>("Cancel", confirm.gameObject);
            return confirm.gameObject;
        }

        /// <summary>
        /// The toolbar's fill tools, each a Button with its view and the type it places on a click in a frame: leaves (glass,
        /// screen, double, leaf-in-leaf, folding), the fly screen, sashes and the wall.
        /// </summary>
        static void FillTools(GameObject toolbar)
        {
            Make("GlassLeaf", toolbar, typeof(Button), typeof(CCOpeEleGlassLeafView)).GetComponent<CCOpeEleGlassLeafView>().type = CommandType.Create_GlassLeaf;
            Make("ScreenLeaf", toolbar, typeof(Button), typeof(CCOpeEleScreenLeafView)).GetComponent<CCOpeEleScreenLeafView>().type = CommandType.Create_ScreenLeaf;
            Make("DoubleGlassLeaf", toolbar, typeof(Button), typeof(CCOpeEleDoubleGlassLeafView)).GetComponent<CCOpeEleDoubleGlassLeafView>().type = CommandType.Create_DoubleGlassLeaf;
            Make("DoubleScreenLeaf", toolbar, typeof(Button), typeof(CCOpeEleDoubleScreenLeafView)).GetComponent<CCOpeEleDoubleScreenLeafView>().type = CommandType.Create_DoubleScreenLeaf;
            Make("FlyScreen", toolbar, typeof(Button), typeof(CCOpeEleFlyScreenView)).GetComponent<CCOpeEleFlyScreenView>().type = CommandType.Create_FlyScreen;
            Make("GlassSash", toolbar, typeof(Button), typeof(CCOpeEleGlassSashView)).GetComponent<CCOpeEleGlassSashView>().type = CommandType.Create_GlassSashs;
            Make("ScreenSash", toolbar, typeof(Button), typeof(CCOpeEleScreenSashView)).GetComponent<CCOpeEleScreenSashView>().type = CommandType.Create_ScreenSashs;
            Make("LeafInLeaf", toolbar, typeof(Button), typeof(CCOpeEleLeafInLeafView));
            Make("FoldLeaf", toolbar, typeof(Button), typeof(CCOpeEleGlassFoldLeafView));
            Make("Wall", toolbar, typeof(Button), typeof(CCOpeEleWallView)).GetComponent<CCOpeEleWallView>().type = CommandType.Create_Wall;
        }

        /// <summary>
        /// The security-frame panel (GUISecurityFrameCreate): the bar count (2 to start), the horizontal and vertical choices
        /// (Images with a Button each), OK and Cancel.
        /// </summary>
        static GameObject SecurityPanel(GameObject canvas, GameObject background)
        {
            GUISecurityFrameCreate panel = Make<GUISecurityFrameCreate>("SecurityPanel", canvas);
            panel.BackGround = background;
            panel.securityFrameCount = Make<InputField>("Count", panel.gameObject);
            panel.securityFrameCount.text = "2";
            panel.HImage = Arrow("Horizontal", panel.gameObject, () => panel.DoArrow(0));
            panel.VImage = Arrow("Vertical", panel.gameObject, () => panel.DoArrow(1));
            OkCancel(panel.gameObject, panel.OnButtonOk, panel.OnButtonCancel);
            return panel.gameObject;
        }

        /// <summary>
        /// The polygon-frame panel (UIFramePolygonCreateManager): the group its points go in, the line through them, and the
        /// insert, clear, align and drag buttons (wired by the panel).
        /// </summary>
        static GameObject PolygonPanel(GameObject canvas)
        {
            UIFramePolygonCreateManager panel = Make<UIFramePolygonCreateManager>("PolygonPanel", canvas);
            panel.PolygonElementGroup = Make("Points", panel.gameObject);
            panel.lineRenderer = Make<LineRenderer>("Line", panel.gameObject);
            panel.InsertPtBtn = Make<Button>("Insert", panel.gameObject);
            panel.ClearPtBtn = Make<Button>("Clear", panel.gameObject);
            panel.AlignPtBtn = Make<Button>("Align", panel.gameObject);
            panel.DragPtBtn = Make<Button>("DragPt", panel.gameObject);
            return panel.gameObject;
        }

        /// <summary>
        /// The divide panel (GUIUniformGlassCreate): the pane count (option i is i + 2 panes), the horizontal and vertical
        /// choices (Images with a Button each), OK and Cancel.
        /// </summary>
        static GUIUniformGlassCreate DividePanel(GameObject canvas, GameObject background)
        {
            GUIUniformGlassCreate divide = Make<GUIUniformGlassCreate>("DividePanel", canvas);
            divide.BackGround = background;
            divide.uniformCountDropDown = Make<Dropdown>("Count", divide.gameObject);
            for (int count = 2; count <= 10; count++)
                divide.uniformCountDropDown.options.Add(new Dropdown.OptionData(count.ToString()));
            divide.HImage = Arrow("Horizontal", divide.gameObject, () => divide.DoArrow(0));
            divide.VImage = Arrow("Vertical", divide.gameObject, () => divide.DoArrow(1));
            OkCancel(divide.gameObject, divide.OnButtonOk, divide.OnButtonCancel);
            return divide;
        }

        /// <summary>A direction choice of a panel: its Image, with the Button that picks it.</summary>
        static Image Arrow(string name, GameObject panel, UnityAction pick)
        {
            Image image = Make(name, panel, typeof(Image), typeof(Button)).GetComponent<Image>();
            image.GetComponent<Button>().onClick.AddListener(pick);
            return image;
        }

        /// <summary>A panel's OK and Cancel buttons.</summary>
        static void OkCancel(GameObject panel, UnityAction ok, UnityAction cancel)
        {
            Make<Button>("OK", panel).onClick.AddListener(ok);
            Make<Button>("Cancel", panel).onClick.AddListener(cancel);
        }

        /// <summary>
        /// The frame-create panel (UIFrameCreateManager): its frame-type and join-type buttons (Image; their names say which
        /// type), the size panels with the inputs it reads by name (1500 mm each to start), the corner angle (90 as the panel starts), the join
        /// side (right, left, top, bottom as the panel reads them), the three product menus, OK and Cancel.
        /// </summary>
        static GameObject FrameCreatePanel(GameObject canvas, GameObject background)
        {
            UIFrameCreateManager panel = Make<UIFrameCreateManager>("FramePanel", canvas);
            GameObject p = panel.gameObject;
            foreach (string type in new[] { "Normal", "UnfilledCorner", "DoorWindow", "SeparationArc", "TriangleRoof", "BevelEdgeWindow", "ConjoinedArc", "ConjoinedArcSecond", "ArcFrame", "TriangleFrame" })
                typeof(UIFrameCreateManager).GetField("Button_" + type).SetValue(panel, Make(type, p, typeof(Button), typeof(Image)));
            foreach (string join in new[] { "SeparationWithJoin", "SeparationWithOutJoin", "MiddleInFrame", "WithOutFrameCorner", "WithFrameCorner" })
                typeof(UIFrameCreateManager).GetField(join + "Object").SetValue(panel, Make(join, p, typeof(Button), typeof(Image)));
            panel.ParameterGroup_Normal = Make("ParameterGroup_Normal", p);
            panel.Panel_Normal = SizeInputs(Make("Panel_Normal", panel.ParameterGroup_Normal));
            panel.Panel_DoorWindow = Make("Panel_DoorWindow", panel.ParameterGroup_Normal);
            panel.ParameterGroup_Other = Make("ParameterGroup_Other", p);
            panel.Panel_Normal_Other = SizeInputs(Make("Panel_Normal_Other", panel.ParameterGroup_Other));
            panel.Panel_CornerGroup = Make("Panel_CornerGroup", p);
            panel.CornerAngleInput = Make<InputField>("CornerAngle", panel.Panel_CornerGroup);
            panel.CornerAngleInput.text = "90";
            panel.ArrorGroup = Make<Dropdown>("JoinSide", p);
            foreach (string side in new[] { "右", "左", "上", "下" })
                panel.ArrorGroup.options.Add(new Dropdown.OptionData(side));
            panel.Button_OkObject = Make("OK", p, typeof(Button));
            panel.Button_CancelObject = Make("Cancel", p, typeof(Button));
            panel.DropDownObjectTop = Menu("Top", p);
            panel.DropDownObjectSecond = Menu("Second", p);
            panel.DropDownObjectThird = Menu("Third", p);
            panel.BackGround = background;
            return p;
        }

        /// <summary>
        /// An edit panel: its view, and for each object field the child it reads, named after the field: the shared
        /// background; a ToggleGroup with the Toggles whose names the view reads (PanelToggles); an InputField for a value
        /// input, a Button for submit, cancel and the sash's open button, a Text for a label, a Slider for the angle and sash
        /// count (with their ranges), an Image for the sash's open way, a Dropdown for the folding leaf's parameters, a Toggle for its bar join;
        /// a plain object for a sub-panel; and a child with the control itself for a field typed as a control.
        /// </summary>
        static void EditPanel(GameObject panel, Type viewType, GameObject background)
        {
            Component view = panel.AddComponent(viewType);
            foreach (FieldInfo field in viewType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string name = field.Name;
                string[] toggles = PanelToggles(viewType, name);
                if (name == "BackGround") field.SetValue(view, background);
                else if (field.FieldType != typeof(GameObject))
                {
                    if (field.FieldType.Namespace == "UnityEngine.UI") field.SetValue(view, Make(name, panel, field.FieldType).GetComponent(field.FieldType));
                }
                else if (toggles != null)
                {
                    ToggleGroup group = Make<ToggleGroup>(name, panel);
                    foreach (string toggle in toggles) Make<Toggle>(toggle, group.gameObject).group = group;
                    field.SetValue(view, group.gameObject);
                }
                else field.SetValue(view, Make(name, panel, name.EndsWith("InputObject") || name == "BarValueObject" ? typeof(InputField)
                    : name == "SubmitObject" || name == "CancelObject" || name == "SashOpenButtonObject" ? typeof(Button)
                    : name.EndsWith("TextObject") ? typeof(Text)
                    : name == "AngleValueObject" || name == "SashCountValueObject" ? typeof(Slider)
                    : name == "SashOpenObject" ? typeof(Image)
                    : name.EndsWith("ParaObject") ? typeof(Dropdown)
                    : name == "ExistBarJoinObject" ? typeof(Toggle) : typeof(RectTransform)));
                // the sliders' ranges: a sash set's 2 to 8 sashes, a leaf's opening 0 to 90 degrees, in whole numbers
                Slider slider = field.GetValue(view) is GameObject part ? part.GetComponent<Slider>() : null;
                if (slider != null)
                {
                    slider.wholeNumbers = true;
                    slider.minValue = name == "SashCountValueObject" ? 2 : 0;
                    slider.maxValue = name == "SashCountValueObject" ? 8 : 90;
                }
            }
        }

        /// <summary>The Toggles an edit panel's group holds, by the names its view reads from it (null: not a group).</summary>
        static string[] PanelToggles(Type view, string field)
        {
            string[] directions = { "LeftOpen", "RightOpen", "UpOpen", "DownOpen", "LeftUpOpen", "LeftDownOpen", "RightUpOpen", "RightDownOpen" };
            switch (field)
            {
                case "JoinTypeGroupObject": return view == typeof(CCUIBarView) ? new[] { "Top", "Bottom", "Left", "Right", "Center" } : new[] { "StraightH", "StraightV", "Straight45" };
                case "FrameJoinTypeGroupObject":
                case "FramBarObject": return new[] { "StraightH", "StraightV", "Straight45" };
                case "BEWJoinTypeGroupObject": return new[] { "StraightInclined", "StraightH", "StraightV", "StraightLowCut" };
                case "PosGroupObject": return new[] { "BarUp", "BarDown", "BarLeft", "BarRight" };
                case "OpenGroupObject": return view == typeof(CCUILeafInLeafView) ? new[] { "LDDoubleOut", "DDDoubleIn", "DDInOut" } : new[] { "Fixed", "In", "Out" };
                case "InOpenGroupObject":
                case "OutOpenGroupObject": return directions;
                case "LDDoubleOutGroup":
                case "DDDoubleInGroup":
                case "DDInOutGroup": return new[] { "LeftOpen", "RightOpen", "LeftDownOpen", "RightDownOpen" };
                case "UCTypeGroupObject": return new[] { "Null", "Rectangle", "BevelEdge", "OutArc" };
                case "UpGroup":
                case "DownGroup":
                case "LeftGroup":
                case "RightGroup": return new string[0];
                default: return null;
            }
        }

        static GameObject SizeInputs(GameObject panel)
        {
            Make<InputField>("WidthInputField", panel).text = "1500";
            Make<InputField>("HeightInputField", panel).text = "1500";
            return panel;
        }

        /// <summary>A menu (Dropdown) with the caption Text that shows its choice.</summary>
        static GameObject Menu(string name, GameObject parent)
        {
            Dropdown menu = Make<Dropdown>(name, parent);
            menu.captionText = Make<Text>("Label", menu.gameObject);
            return menu.gameObject;
        }
    }
}
