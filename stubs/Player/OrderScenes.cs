// The order app's scenes (stands in for what the Unity player loads for the mobile order app): LoginIdentify's scene 0 at
// the start, and scenes 1, 2 (OrderDesignerScene.cs) and 4 (and 0 again) when the program loads them by index. One method a scene, each making just
// the objects, components and inspector fields that the scene's scripts look up or that start them.
//
//   dotnet run --project stubs/Player -- order [frames] [dataFolder]
using System;
using System.Linq;
using System.Reflection;
using Assets.House.Scripts.Net.Message;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class OrderScenes
    {
        /// <summary>
        /// Starts the order app: its build list (the code loads this app's scenes by index only, so indices 1 to 4 keep
        /// the stand-in's names, ahead of any scene that another start loaded by name), the hook that builds a scene as
        /// it loads, and scene 0.
        /// </summary>
        public static void Start()
        {
            SceneManager.BuildScenes.RemoveRange(1, SceneManager.BuildScenes.Count - 1);
            for (int i = 1; i <= 4; i++) SceneManager.BuildScenes.Add("Scene" + i);
            SceneManager.sceneLoaded -= Loaded;
            SceneManager.sceneLoaded += Loaded;
            Scene0();
        }

        /// <summary>What the player shows at the end: the texts on screen (the active scene's shown Texts).</summary>
        public static string Shown()
        {
            return "Scene " + SceneManager.GetActiveScene().buildIndex + " shows: "
                + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)).Select(t => t.text));
        }

        static void Loaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.buildIndex == 0) Scene0();
            else if (scene.buildIndex == 1) Scene1();
            else if (scene.buildIndex == 2) Scene2();
            else if (scene.buildIndex == 4) Scene4();
        }

        /// <summary>
        /// Scene 0, the login: InitPath; InitParaConfig with its materials and colour texture; InitCC with the EventSystem
        /// and the canvas's GraphicRaycaster; CCRoot (CCBootstrap) holding SwitchServerView and its company-code dialog,
        /// whose OK and Cancel call the view; LoadMain (the loading canvas LevelSelect finds); and on the canvas the form:
        /// LoginButton (Button, LevelSelect, LoginIdentify) with its user and password fields, remember toggle, message,
        /// exit and switch buttons.
        /// </summary>
        static void Scene0()
        {
            GameObject initPath = Make("InitPath", null, typeof(InitPath));
            InitParaConfig para = Make<InitParaConfig>("InitParaConfig", null);
            para.profileMat = new Material(Shader.Find("Standard"));
            para.twoDMat = new Material(Shader.Find("Standard"));
            para.threeDMat = new Material(Shader.Find("Standard"));
            para.colorTex = new Texture2D(1, 1);
            GameObject eventSystem = Make("EventSystem", null, typeof(EventSystem));
            GameObject canvas = Make("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster));
            InitCC initCC = Make<InitCC>("InitCC", null);
            initCC.EventSystemObject = eventSystem;
            initCC.UGUIObject = canvas;

            GameObject root = Make("CCRoot", null, typeof(CCBootstrap));
            SwitchServerView switchServer = Make<SwitchServerView>("SwitchServerView", root);
            switchServer.dialogBgGameObject = Hidden(Make("DialogBackground", switchServer.gameObject));
            GameObject dialog = switchServer.dialogGameObject = Hidden(Make("Dialog", switchServer.gameObject));
            switchServer.titleTextGameObject = Make("Title", dialog, typeof(Text));
            switchServer.inputFieldGameObject = Make("CompanyName", dialog, typeof(InputField));
            switchServer.inputFieldPasswordGameObject = Make("CompanySN", dialog, typeof(InputField));
            switchServer.ShowMessage = Make("Message", dialog, typeof(Text));
            Make<Button>("OK", dialog).onClick.AddListener(switchServer.onOkButtonClicked);
            Make<Button>("Cancel", dialog).onClick.AddListener(switchServer.onCancelButtonClicked);

            LoadingScene loading = Make<LoadingScene>("LoadMain", null);
            loading.gameObject.AddComponent<Canvas>();
            loading.processBar = Make<Image>("Bar", loading.gameObject);
            loading.infoObject = Make("Info", loading.gameObject, typeof(Text));

            LoginIdentify login = Make("LoginButton", canvas, typeof(Button), typeof(LevelSelect), typeof(LoginIdentify)).GetComponent<LoginIdentify>();
            login.User = Make("User", canvas, typeof(InputField));
            login.Password = Make("Password", canvas, typeof(InputField));
            login.rememberPassword = Make("RememberPassword", canvas, typeof(Toggle));
            login.ShowMessage = Make("Message", canvas);
            login.exitAppButton = Make("Exit", canvas, typeof(Button));
            login.switchServerButton = Make("SwitchServer", canvas, typeof(Button));
            login.switchServerDialog = switchServer.gameObject;

            Show(initPath, para.gameObject, eventSystem, initCC.gameObject, root, loading.gameObject, canvas);
        }

        /// <summary>
        /// Scene 1, the main scene. Under CCRoot (CCBootstrap, whose context the views register with): LocalData
        /// (CCLocalDataView), ColorSync, and on the canvas the main view (CCMainView, with the LevelSelect its Add goes on
        /// to the designer with) with its send-order button, order dialog (CCUISaveView), price sheet (CCOrderPriceView)
        /// and order list (CCMainOrderListView), and the version check with its update view. Beside it the main camera,
        /// tagged MainCamera, carrying the EventSystem.
        /// </summary>
        static void Scene1()
        {
            GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(EventSystem));
            camera.tag = "MainCamera";
            GameObject root = Make("CCRoot", null, typeof(CCBootstrap));
            GameObject canvas = Make("Canvas", root, typeof(Canvas), typeof(GraphicRaycaster));
            GameObject background = Hidden(Make("BackGround", canvas));

            CCLocalDataView localData = Make<CCLocalDataView>("LocalData", root);
            localData.produceLoadGameObject = Make("ProduceLoad", canvas, typeof(Text));
            Make("ColorSync", root, typeof(ColorSyncMgr));

            MainWithOrders(canvas, background);

            CCVersionChecker checker = Make<CCVersionChecker>("VersionChecker", root);
            checker.updateViewGameObject = Make("UpdateView", canvas, typeof(CCVersionUpdater), typeof(CCVersionUpdateView));
            checker.background = Make("UpdateBackground", canvas);
            checker.downLoadPanel = Make("DownLoad", canvas);

            Show(camera, root);
        }

        /// <summary>
        /// The main view (CCMainView: the show panel's close button, size slider and grid, the project and gallery tabs,
        /// the send-order button joined to it) and the hidden order dialog (CCUISaveView: customer fields, send, cancel,
        /// price and customer buttons, the save-to-local toggle, its rows), price sheet (CCOrderPriceView: cancel, totals,
        /// discount, rows) and order list (CCMainOrderListView) that it opens.
        /// </summary>
        static void MainWithOrders(GameObject canvas, GameObject background)
        {
            CCMainView main = Make("Main", canvas, typeof(LevelSelect), typeof(CCMainView)).GetComponent<CCMainView>();
            main.ShowObject = Make("Show", main.gameObject);
            main.CloseShowBtn = Make<Button>("CloseShow", main.ShowObject);
            main.SliderBtn = Make<Slider>("Size", main.ShowObject);
            main.GridLayoutGroup = Make<GridLayoutGroup>("Grid", main.ShowObject);
            main.projectGameObject = Make("Projects", main.gameObject);
            main.mapGameObject = Make("Maps", main.gameObject);
            main.projectButtonGameObject = Make("ProjectTab", main.gameObject, typeof(Button), typeof(Image));
            main.mapButtonGameObject = Make("MapTab", main.gameObject, typeof(Button), typeof(Image));
            Make<Button>("SendOrder", main.projectGameObject).onClick.AddListener(main.onSendOrderButtonClicked);

            GameObject list = Hidden(Make("OrderList", canvas));
            CCMainOrderListView orders = list.AddComponent<CCMainOrderListView>();
            orders.mainOrderObject = list;
            orders.TargetGroup = Make("Items", list);

            CCOrderPriceView price = Hidden(Make("OrderPriceUI", canvas)).AddComponent<CCOrderPriceView>();
            price.CancelObj = Make("Cancel", price.gameObject, typeof(Button));
            price.Background = background;
            price.TotalPriceGameObject = Make("TotalPrice", price.gameObject, typeof(Text));
            price.PriceInfoGameObject = Make("PriceInfo", price.gameObject, typeof(Text));
            price.TotalPriceInputFieldGameObject = Make("Discount", price.gameObject, typeof(InputField));
            price.TargetGroup = Make("Items", price.gameObject);
            price.orderListViewGameObject = list;

            CCUISaveView save = Hidden(Make("OrderUI", canvas)).AddComponent<CCUISaveView>();
            GameObject s = save.gameObject;
            save.CustomNameObject = Make("CustomName", s, typeof(InputField));
            save.TelephoneObject = Make("Telephone", s, typeof(InputField));
            save.AddressObject = Make("Address", s, typeof(InputField));
            save.OtherObject = Make("Other", s, typeof(InputField));
            save.SendBtnObj = Make("Send", s, typeof(Button));
            save.CancelObj = Make("Cancel", s, typeof(Button));
            save.PriceObj = Make("Price", s, typeof(Button));
            save.OrderPriceUIObj = price.gameObject;
            save.Background = background;
            save.UserObject = Make("User", s, typeof(Button));
            save.UserSelectObject = Make("UserSelect", s);
            save.UserGroup = Make("Users", save.UserSelectObject);
            save.UserBtnOkObject = Make("UserOk", save.UserSelectObject, typeof(Button));
            save.UserBtnCancelObject = Make("UserCancel", save.UserSelectObject, typeof(Button));
            save.SaveToLocalGameObject = Make("SaveToLocal", s, typeof(Toggle));
            save.TargetGroup = Make("Items", s);
            save.orderListViewGameObject = list;
            main.orderUIGameObject = s;
        }

        /// <summary>Scene 4, which CCLocalDataMgr loads (its key C): the local-data manager itself.</summary>
        static void Scene4()
        {
            Show(Make("CCLocalDataMgr", null, typeof(CCLocalDataMgr)));
        }

        /// <summary>
        /// An object of the scene being built: a root starts hidden, so that, as in a scene load, every object exists with
        /// its fields set before any of them wakes (Show wakes them); a child goes under its parent.
        /// </summary>
        static GameObject Make(string name, GameObject parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent == null) go.SetActive(false);
            else go.transform.SetParent(parent.transform, false);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        static T Make<T>(string name, GameObject parent) where T : Component
        {
            return (T)Make(name, parent, typeof(T)).GetComponent(typeof(T));
        }

        /// <summary>An object the scene holds hidden until a script shows it.</summary>
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        static void Show(params GameObject[] roots)
        {
            foreach (GameObject root in roots) root.SetActive(true);
        }
    }
}
