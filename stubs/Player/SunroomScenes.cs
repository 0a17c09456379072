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
