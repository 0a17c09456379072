// The order app's scene 2, the classic designer (stands in for the Unity scene the host loads when CCMainView's Add goes on
// with LevelSelect.NextLevel): see OrderScenes.cs.
using System.Linq;
using System.Reflection;
using Assets.House.Scripts.Net.Message;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class OrderScenes
    {
        /// <summary>
        /// Scene 2, the classic designer. Under CCRoot (CCBootstrap, whose context the views register with): the design
        /// root "3D" (DesignCanvas, CCCenterView with its capture camera and profile material), the pick view (CCRayCastView),
        /// and on the canvas the toolbar's tool views with the frame-create and divide panels they open, the top bar's save
        /// (TopCenterMgr), the drawings panel (CCUILocalDBView), the 2D/3D switch (CCShowModeView) and the edit panels'
        /// manager (CCModificationMgrView) with the frame panel (CCUIFrameView). Beside it the main camera, tagged
        /// MainCamera, carrying the EventSystem the pick view reads.
        /// </summary>
        static void Scene2()
        {
            GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(EventSystem));
            camera.tag = "MainCamera";
            GameObject root = Make("CCRoot", null, typeof(CCBootstrap));
            GameObject design = Make("3D", root, typeof(DesignCanvas), typeof(CCCenterView));
            CCCenterView center = design.GetComponent<CCCenterView>();
            center.CaptureCameraObject = Make("CaptureCamera", root, typeof(Camera));
            center.barMaterial = new Material(Shader.Find("Standard"));
            GameObject canvas = Make("Canvas", root, typeof(Canvas), typeof(GraphicRaycaster));
            GameObject background = Hidden(Make("BackGround", canvas));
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
            GUIUniformGlassCreate divide = Make<GUIUniformGlassCreate>("DividePanel", canvas);
            divide.BackGround = background;
            divide.uniformCountDropDown = Make<Dropdown>("Count", divide.gameObject);
            divide.HImage = Make<Image>("Horizontal", divide.gameObject);
            divide.VImage = Make<Image>("Vertical", divide.gameObject);
            Make("Uniform", toolbar, typeof(Button), typeof(CCOpeEleUniformView)).GetComponent<CCOpeEleUniformView>().GUIUniformGlass = divide.gameObject;
            Make("UniformGlass", toolbar, typeof(Button), typeof(CCOpeEleUniformGlassView)).GetComponent<CCOpeEleUniformGlassView>().GUIUniformGlass = divide.gameObject;
            foreach (CommandType type in new[] { CommandType.Undo, CommandType.Redo, CommandType.Delete })
                Make(type.ToString(), toolbar, typeof(Button), typeof(CCOpeEleView)).GetComponent<CCOpeEleView>().type = type;

            TopCenterMgr top = Make<TopCenterMgr>("TopCenter", canvas);
            top.ccCenterView = center;
            Make<Button>("Save", top.gameObject).onClick.AddListener(top.DoSave);

            CCUILocalDBView drawings = Make("LocalDB", canvas, typeof(RectTransform), typeof(CCUILocalDBView)).GetComponent<CCUILocalDBView>();
            drawings.TargetGroup = Make("Items", drawings.gameObject);
            drawings.LoadBtnObj = Make("Load", drawings.gameObject, typeof(Button));
            drawings.CancelObj = Make("Cancel", drawings.gameObject, typeof(Button));
            drawings.Background = background;

            CCShowModeView showMode = Make<CCShowModeView>("ShowMode", canvas);
            showMode.ThreeDCameraObject = Make("3DCamera", root, typeof(Camera));
            showMode.MaskObject = Make("Mask", canvas);
            showMode.TwoObject = Make("TwoD", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.ThreeObject = Make("ThreeD", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.LoadCorner = Make("LoadCorner", showMode.gameObject, typeof(Button), typeof(Image));
            showMode.LoadProfile = Make("LoadProfile", showMode.gameObject);
            showMode.ProfileGroup = Make("ProfileGroup", root);

            // the manager slides every edit panel it holds (the wall panel is optional) out of view as it wakes
            CCModificationMgrView edits = Make<CCModificationMgrView>("Modification", canvas);
            edits.BackGround = background;
            foreach (FieldInfo field in typeof(CCModificationMgrView).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "BackGround" && f.Name != "ModiWall"))
                field.SetValue(edits, Make(field.Name, edits.gameObject, typeof(RectTransform)));
            CCUIFrameView framePanel = edits.ModiFrame.AddComponent<CCUIFrameView>();
            framePanel.WidthInputObject = Make("Width", edits.ModiFrame, typeof(InputField));
            framePanel.HeightInputObject = Make("Height", edits.ModiFrame, typeof(InputField));
            framePanel.WallHeightInputObject = Make("WallHeight", edits.ModiFrame, typeof(InputField));
            framePanel.JoinTypeGroupObject = Make("JoinType", edits.ModiFrame, typeof(ToggleGroup));
            framePanel.SubmitObject = Make("Submit", edits.ModiFrame, typeof(Button));
            framePanel.CancelObject = Make("Cancel", edits.ModiFrame, typeof(Button));
            framePanel.BackGround = background;
            foreach (FieldInfo field in typeof(CCUIFrameView).GetFields().Where(f => f.FieldType == typeof(Toggle)))
                field.SetValue(framePanel, Make<Toggle>(field.Name, framePanel.JoinTypeGroupObject));

            // the way back to the main scene: TopLeftMgr asks "是否返回主场景？" and goes back with its LevelSelect
            TopLeftMgr back = Make("TopLeft", canvas, typeof(LevelSelect), typeof(TopLeftMgr)).GetComponent<TopLeftMgr>();
            back.levelSelect = back.GetComponent<LevelSelect>();
            Make<Button>("Back", back.gameObject).onClick.AddListener(back.DoPre);

            Show(camera, root);
        }

        /// <summary>
        /// The frame-create panel (UIFrameCreateManager): its frame-type and join-type buttons (Image; their names say which
        /// type), the size panels with the inputs it reads by name, the corner angle (90 as the panel starts), the join
        /// side, the three product menus, OK and Cancel.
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
            panel.Button_OkObject = Make("OK", p, typeof(Button));
            panel.Button_CancelObject = Make("Cancel", p, typeof(Button));
            panel.DropDownObjectTop = Menu("Top", p);
            panel.DropDownObjectSecond = Menu("Second", p);
            panel.DropDownObjectThird = Menu("Third", p);
            panel.BackGround = background;
            return p;
        }

        static GameObject SizeInputs(GameObject panel)
        {
            Make("WidthInputField", panel, typeof(InputField));
            Make("HeightInputField", panel, typeof(InputField));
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
