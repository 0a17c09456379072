// The sunroom app's scenes (stands in for the Unity scenes the host loads): the boot scene when the program starts,
// DesignScene and SunRoomDesign when the program loads them (SceneManager.sceneLoaded). One method a scene; each makes
// just the objects, components and inspector fields that the scripts look up or that start them, named as the code
// finds them, and every object exists with its fields set before the scene's scripts wake.
using System;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class SunroomScenes
    {
        /// <summary>Builds the boot scene and builds the later scenes as they load; returns FairyGUI's Stage object.</summary>
        public static GameObject Start()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "DesignScene") DesignScene();
                if (scene.name == "SunRoomDesign") SunRoomDesign(scene);
            };
            return Boot();
        }

        /// <summary>
        /// "InitPath" (it sets the local folders that App.Init reads), "FlyingText" (the 3D text plug-in with FontLoader,
        /// which fetches the fonts and keeps itself over later scenes), "ShareSdk" (CCShareSDK, with the ShareSDK plug-in
        /// component it looks up beside it), "AppEnter" (AppEnter, handed the ShareSdk object), FairyGUI's "Stage", the
        /// login canvas and the UGUI "Canvas" that the renewal tips go under.
        /// </summary>
        static GameObject Boot()
        {
            new GameObject("InitPath").AddComponent<InitPath>();
            new GameObject("FlyingText", typeof(FlyingText), typeof(FontLoader));

            GameObject shareSdk = new GameObject("ShareSdk");
            shareSdk.SetActive(false);
            shareSdk.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
            shareSdk.AddComponent<CCShareSDK>();

            GameObject appEnter = new GameObject("AppEnter");
            appEnter.SetActive(false);
            appEnter.AddComponent<AppEnter>().ShareSdk = shareSdk;

            GameObject stage = new GameObject("Stage");
            UnityEngine.Object.DontDestroyOnLoad(stage);
            FairyGUI.Stage.inst.ToString();

            LoginCanvas();
            new GameObject("Canvas");

            shareSdk.SetActive(true);
            appEnter.SetActive(true);
            return stage;
        }

        /// <summary>
        /// "LoginCanvas-PC" (the desktop player's): its first child, hidden until LoginView shows it, holds the banner's
        /// scroll content, the user name and password inputs, the remember toggle, the reset, register and login
        /// buttons, the logo (its long press opens the server switch) and the help button.
        /// </summary>
        static void LoginCanvas()
        {
            GameObject login = Child(new GameObject("LoginCanvas-PC"), "Login");
            login.SetActive(false);
            Child(Child(Child(Child(login, "BannerPanel"), "Scroll View"), "Viewport"), "Content");
            GameObject input = Child(login, "InputPanel");
            Child(Child(input, "UsernameInput"), "Input", typeof(InputField));
            Child(Child(input, "PasswordInput"), "Input", typeof(InputField));
            Child(input, "RememberToggle", typeof(Toggle));
            Child(input, "ResetPwdBtn", typeof(Button));
            Child(input, "RegisterBtn", typeof(Button));
            Child(input, "LoginBtn", typeof(Button));
            Child(login, "LogoThinker", typeof(Button), typeof(UniRx.ObservableLongPointerDownTrigger));
            Child(login, "HelpBtn", typeof(Button));
        }

        /// <summary>
        /// The house designer's scene: "DesignScene" with its cameras (the plan's, "3DCamera" tagged MainCamera, the
        /// report's, off until a report is shot), the plan's move area, "HouseCenter" and the quick-fill manager with
        /// the exporter beside it; beside them SunHouseDXFManager, which sets the DXF folder and fetches the profiles.
        /// Waking, it shows the tool and attribute panels.
        /// </summary>
        static void DesignScene()
        {
            GameObject root = new GameObject("DesignScene");
            root.SetActive(false);
            var scene = root.AddComponent<Assets.Scripts.App.Scene.DesignScene>();
            scene.CanvasCamera = new GameObject("CanvasCamera").AddComponent<Camera>();
            scene.Camera3D = new GameObject("3DCamera").AddComponent<Camera>();
            scene.Camera3D.tag = "MainCamera";
            scene.ReportCamera = new GameObject("ReportCamera").AddComponent<Camera>();
            scene.ReportCamera.gameObject.SetActive(false);
            scene.MoveArea = new GameObject("MoveArea");
            scene.HouseCenter = new GameObject("HouseCenter");
            GameObject quick = new GameObject("QuickCreateMgr");
            quick.AddComponent<ComExport>();
            scene.QuickCreateMgr = quick.AddComponent<QuickCreateMgr>();
            new GameObject("SunHouseDXFManager").AddComponent<SunHouseDXFManager>();
            root.SetActive(true);
        }

        /// <summary>
        /// The window designer's scene, loaded beside the DesignScene: "SunRoomDesign" with SunHouseBootstrap (its context
        /// view) and under it the objects its inspector fields name: the drawing root "3D" (CCSHCenterView, SHDesignCanvas,
        /// ComExport), the 2D camera (the main camera here, orthographic), the 3D camera, the capture camera, the EventSystem, the
        /// canvas with its raycaster, and on the canvas the backdrop, the reset and save confirmations, the window-data
        /// progress, the 2D/3D switch, the top bar (Reload, Save, Back), the Undo, Redo and Delete tools, the modify
        /// button and the frame-size panel; beside them the part loader (CCOpeEleSunHouseView) and the click caster.
        /// </summary>
        static void SunRoomDesign(Scene scene)
        {
            GameObject root = new GameObject("SunRoomDesign");
            root.SetActive(false);
            SceneManager.MoveGameObjectToScene(root, scene);
            var bootstrap = root.AddComponent<SunHouseBootstrap>();

            bootstrap.RootGroup = Child(root, "3D", typeof(CCSHCenterView), typeof(SHDesignCanvas), typeof(ComExport));
            bootstrap.CCCenterView = bootstrap.RootGroup.GetComponent<CCSHCenterView>();
            bootstrap.CameraTwo = Child(root, "CameraTwo", typeof(Camera)).GetComponent<Camera>();
            bootstrap.CameraTwo.tag = "MainCamera";
            bootstrap.CameraTwo.orthographic = true;
            bootstrap.CameraThreeObject = Child(root, "CameraThree", typeof(Camera));
            bootstrap.CameraThree = bootstrap.CameraThreeObject.GetComponent<Camera>();
            bootstrap.CCcaptureCameraView = Child(root, "CaptureCamera", typeof(Camera), typeof(CCSHCaptureView)).GetComponent<CCSHCaptureView>();
            bootstrap.UIEventSystem = Child(root, "EventSystem", typeof(UnityEngine.EventSystems.EventSystem)).GetComponent<UnityEngine.EventSystems.EventSystem>();
            bootstrap.CCOpeEleSunHouseView = Child(root, "SunHouseOpe", typeof(CCOpeEleSunHouseView)).GetComponent<CCOpeEleSunHouseView>();
            Child(root, "RayCast", typeof(CCSHRayCastView));
            GameObject canvas = Child(root, "Canvas", typeof(Canvas), typeof(GraphicRaycaster));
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
            root.SetActive(true);
        }

        /// <summary>A child object with these components, added once it is under its parent (so they wake with the scene).</summary>
        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        /// <summary>What the player shows at the end: the views on the Stage and the login screen's parts LoginView found.</summary>
        public static void LogViews(GameObject stage)
        {
            Debug.Log("Stage: " + string.Join(", ", Array.ConvertAll(stage.GetComponents<MonoBehaviour>(), v => v.GetType().Name)));
            LoginView login = stage.GetComponent<LoginView>();
            if (login != null)
            {
                Debug.Log("Login screen: " + string.Join(", ", typeof(LoginView).GetFields().Where(f => f.GetValue(login) is Selectable s && s != null).Select(f => f.Name)));
            }
        }
    }
}
