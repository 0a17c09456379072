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
    public static partial class SunroomScenes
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
        /// login canvas, the UGUI "Canvas" that the renewal tips go under, and the "EventSystem" with "InputNavigator" (Tab
        /// between the login inputs, Enter for the login button).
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
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            new GameObject("InputNavigator", typeof(InputNavigator));

            shareSdk.SetActive(true);
            appEnter.SetActive(true);
            return stage;
        }

        /// <summary>
        /// "LoginCanvas-PC" (the desktop player's): its first child, hidden until LoginView shows it, holds the banner's
        /// scroll content, the user name and password inputs, the remember toggle, the reset, register and login
        /// buttons, the logo (its long press opens the server switch) and the help button, laid out top to bottom as
        /// the screen shows them (Tab finds the next input below).
        /// </summary>
        static void LoginCanvas()
        {
            GameObject login = Child(new GameObject("LoginCanvas-PC"), "Login");
            login.SetActive(false);
            Child(Child(Child(Child(login, "BannerPanel"), "Scroll View"), "Viewport"), "Content");
            At(Child(login, "LogoThinker", typeof(Button), typeof(UniRx.ObservableLongPointerDownTrigger)), 0f, 300f);
            GameObject input = Child(login, "InputPanel");
            Child(At(Child(input, "UsernameInput"), 0f, 100f), "Input", typeof(InputField));
            Child(At(Child(input, "PasswordInput"), 0f, 40f), "Input", typeof(InputField));
            At(Child(input, "RememberToggle", typeof(Toggle)), -150f, -20f);
            At(Child(input, "ResetPwdBtn", typeof(Button)), 150f, -20f);
            At(Child(input, "RegisterBtn", typeof(Button)), -150f, -80f);
            At(Child(input, "LoginBtn", typeof(Button)), 150f, -80f);
            At(Child(login, "HelpBtn", typeof(Button)), 0f, -300f);
        }

        /// <summary>
        /// The house designer's scene: "DesignScene" with its cameras (the plan's and "3DCamera", both tagged MainCamera, of
        /// which the code keeps one on; the report's, off until a report is shot), the plan's move area, "HouseCenter",
        /// the lights, the sun-light and gyroscope panels, the photo mode's canvas and the quick-fill manager with the
        /// exporter beside it; beside them SunHouseDXFManager, which sets the DXF folder and fetches the profiles.
        /// Waking, it shows the tool and attribute panels.
        /// </summary>
        static void DesignScene()
        {
            GameObject root = new GameObject("DesignScene");
            root.SetActive(false);
            var scene = root.AddComponent<Assets.Scripts.App.Scene.DesignScene>();
            scene.MoveArea = new GameObject("MoveArea");
            scene.MoveArea.layer = 2;
            BoxCollider area = scene.MoveArea.AddComponent<BoxCollider>();
            area.size = new Vector3(50f, 10f, 50f);
            scene.HouseCenter = new GameObject("HouseCenter");
            scene.CanvasCamera = CanvasCamera(area);
            scene.Camera3D = Camera3D(scene.HouseCenter);
            scene.ReportCamera = new GameObject("ReportCamera").AddComponent<Camera>();
            scene.ReportCamera.depth = -1f;
            scene.ReportCamera.gameObject.SetActive(false);
            GameObject light = new GameObject("Directional light 60", typeof(Light));
            light.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
            scene.SunLight = new GameObject("SunLight");
            scene.SunLight.SetActive(false);
            scene.SunLight.AddComponent<Light>();
            scene.SunLight.AddComponent<Hessburg.SunLight>();
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(GraphicRaycaster));
            SunLightView(canvas, scene.SunLight.GetComponent<Hessburg.SunLight>(), light);
            GyroscopeView(canvas, scene.Camera3D);
            GameObject photo = new GameObject("LivePhotographCanvas", typeof(Canvas));
            photo.GetComponent<Canvas>().renderMode = UnityEngine.RenderMode.ScreenSpaceCamera;
            Hidden(Child(photo, "RawImage", typeof(RawImage), typeof(AspectRatioFitter)));
            GameObject quick = new GameObject("QuickCreateMgr");
            quick.AddComponent<ComExport>();
            scene.QuickCreateMgr = quick.AddComponent<QuickCreateMgr>();
            new GameObject("SunHouseDXFManager").AddComponent<SunHouseDXFManager>();
            root.SetActive(true);
        }

        /// <summary>
        /// "CanvasCamera", the plan's: orthographic, 5 units above the plan (which lies at y = 0) looking straight down with
        /// screen-right +x and screen-up +z, with the pan (CanvasCameraDrag, kept in the move area) and the wheel's zoom on
        /// their recognizers, and an empty first child (the report picture's).
        /// </summary>
        static Camera CanvasCamera(BoxCollider moveArea)
        {
            GameObject go = new GameObject("CanvasCamera");
            go.SetActive(false);
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0f, 5f, 0f);
            go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 3f;
            go.AddComponent<DragRecognizer>();
            go.AddComponent<CanvasCameraDrag>().moveArea = moveArea;
            go.AddComponent<PinchRecognizer>();
            go.AddComponent<CanvasCameraZoom>();
            Child(go, "Child");
            go.SetActive(true);
            return camera;
        }

        /// <summary>
        /// "3DCamera", off until a house is built: a perspective camera 10 units from HouseCenter, looking down at 30 degrees
        /// from the front (-z), that orbits it on drags (CameraRotateAround, with the recognizers), with the gyroscope's
        /// control (off) and an empty first child (the report picture's).
        /// </summary>
        static Camera Camera3D(GameObject houseCenter)
        {
            GameObject go = new GameObject("3DCamera");
            go.SetActive(false);
            go.tag = "MainCamera";
            go.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
            go.transform.position = go.transform.rotation * new Vector3(0f, 0f, -10f);
            Camera camera = go.AddComponent<Camera>();
            go.AddComponent<DragRecognizer>();
            go.AddComponent<PinchRecognizer>();
            go.AddComponent<Assets.Scripts.Utils.CameraRotateAround>().target = houseCenter.transform;
            go.AddComponent<GyroscopeControl>().enabled = false;
            Child(go, "Child");
            return camera;
        }

        /// <summary>
        /// "SunLightView" on the canvas: its close button, time slider, time and place texts, the sun's model and its scale
        /// (hidden until the sun button shows them), the sun light and the ordinary light it stands in for.
        /// </summary>
        static void SunLightView(GameObject canvas, Hessburg.SunLight sun, GameObject originLight)
        {
            var view = Child(canvas, "SunLightView", typeof(SunLightView)).GetComponent<SunLightView>();
            view.closeBtn = Hidden(Child(view.gameObject, "CloseBtn", typeof(Button), typeof(Image))).GetComponent<Button>();
            view.slider = Hidden(Child(view.gameObject, "Slider", typeof(Slider))).GetComponent<Slider>();
            view.timeText = Hidden(Child(view.gameObject, "TimeText", typeof(Text))).GetComponent<Text>();
            view.locationText = Hidden(Child(view.gameObject, "LocationText", typeof(Text))).GetComponent<Text>();
            view.example = Hidden(Child(view.gameObject, "Example"));
            view.star = Hidden(Child(view.gameObject, "Star"));
            view.slight = sun;
            view.originLight = originLight;
        }

        /// <summary>
        /// "GyroscopeView" on the canvas (the mobile gyroscope mode): the joystick with its handle, the close and reset
        /// buttons (hidden until the mode opens), the 3D camera and its gyroscope control.
        /// </summary>
        static void GyroscopeView(GameObject canvas, Camera camera3D)
        {
            var view = Child(canvas, "GyroscopeView", typeof(GyroscopeView)).GetComponent<GyroscopeView>();
            view.Joy = Hidden(Child(view.gameObject, "JoyStick", typeof(Image), typeof(JoyStick))).GetComponent<JoyStick>();
            view.Joy.Handle = Child(view.Joy.gameObject, "Handle", typeof(RectTransform)).GetComponent<RectTransform>();
            view.CloseButton = Hidden(Child(view.gameObject, "CloseButton", typeof(Button))).GetComponent<Button>();
            view.Reset = Hidden(Child(view.gameObject, "Reset", typeof(Button))).GetComponent<Button>();
            view.camera = camera3D.transform;
            view.control = camera3D.GetComponent<GyroscopeControl>();
        }

        /// <summary>The object, hidden.</summary>
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary>A child object with these components, added once it is under its parent (so they wake with the scene).</summary>
        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        /// <summary>The object, placed at (x, y) in its parent.</summary>
        static GameObject At(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0f);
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
