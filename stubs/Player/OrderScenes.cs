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
using UnityEngine.Events;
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

            GameObject loading = LoadMain();

            LoginIdentify login = Make("LoginButton", canvas, typeof(Button), typeof(LevelSelect), typeof(LoginIdentify)).GetComponent<LoginIdentify>();
            login.User = Make("User", canvas, typeof(InputField));
            login.Password = Make("Password", canvas, typeof(InputField));
            login.rememberPassword = Make("RememberPassword", canvas, typeof(Toggle));
            login.ShowMessage = Make("Message", canvas);
            login.exitAppButton = Make("Exit", canvas, typeof(Button));
            login.switchServerButton = Make("SwitchServer", canvas, typeof(Button));
            login.switchServerDialog = switchServer.gameObject;

            Show(initPath, para.gameObject, eventSystem, initCC.gameObject, root, loading, canvas);
        }

        /// <summary>
        /// Scene 1, the main scene. Under CCRoot (CCBootstrap, whose context the views register with): LocalData
        /// (CCLocalDataView), ColorSync, and on the canvas the main view (CCMainView, with the LevelSelect its Add goes on
        /// to the designer with) with its pages, dialogs, order dialog, price sheet and order lists, the mine panel with
        /// my orders, settings and about, the order files' list, the export port's setting, and the version check with its
        /// update view and, beside it, the update dialog. Beside it the main camera, tagged MainCamera, carrying the
        /// EventSystem, and LoadMain.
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

            CCMainView main = MainScreen(canvas);
            Orders(canvas, background, main);
            Mine(canvas, main);
            OrderFilesAndPort(canvas, background);
            VersionCheck(root, canvas);

            Show(camera, root, LoadMain());
        }

        /// <summary>The loading canvas LevelSelect finds by name (LoadingScene, its bar and info text).</summary>
        static GameObject LoadMain()
        {
            LoadingScene loading = Make<LoadingScene>("LoadMain", null);
            loading.gameObject.AddComponent<Canvas>();
            loading.processBar = Make<Image>("Bar", loading.gameObject);
            loading.infoObject = Make("Info", loading.gameObject, typeof(Text));
            return loading.gameObject;
        }

        /// <summary>
        /// The main view (CCMainView: the show panel's close button, size slider and grid, the project and gallery tabs,
        /// Mine and the show panel's opener) with its dialogs and its two pages: projects (the page's buttons, the
        /// project list TelviMexsMgrView with its filter, create, edit and delete, and the project's drawings
        /// TelviMexDBView) and the gallery (its buttons, the libraries CCMapsMgrView and their drawings CCMapDBView).
        /// </summary>
        static CCMainView MainScreen(GameObject canvas)
        {
            CCMainView main = Make("Main", canvas, typeof(LevelSelect), typeof(CCMainView)).GetComponent<CCMainView>();
            GameObject m = main.gameObject;
            main.ShowObject = Make("Show", m);
            main.CloseShowBtn = Make<Button>("CloseShow", main.ShowObject);
            main.SliderBtn = Make<Slider>("Size", main.ShowObject);
            main.GridLayoutGroup = Make<GridLayoutGroup>("Grid", main.ShowObject);
            main.ShowObjectGroup = main.GridLayoutGroup.gameObject;
            main.projectButtonGameObject = Wired("ProjectTab", m, main, "onType1ButtonClicked", typeof(Image));
            main.mapButtonGameObject = Wired("MapTab", m, main, "onType2ButtonClicked", typeof(Image));
            Wired("Mine", m, main, "onShowMineViewButtonClicked");
            Wired("OpenShow", m, main, "DoOpenShowPanel");
            Dialogs(main);

            GameObject p = main.projectGameObject = Make("Projects", m);
            main.topRightGameObject_project = Make("Bar", p);
            Buttons(main.topRightGameObject_project, main, "Refresh", "Import", "Add");
            Wired("Select", main.topRightGameObject_project, main, "onProjectSelectButtonClicked");
            Wired("SendOrder", main.topRightGameObject_project, main, "onSendOrderButtonClicked");
            Buttons(p, main, "Delete", "Copy", "MoveTo", "Cancel");
            TelviMexsMgrView projects = Make<TelviMexsMgrView>("ProjectList", p);
            projects.projectInfoViewGameObject = m.transform.Find("ProjectInfo").gameObject;
            projects.confirmViewGameObject = main.confirmViewGameObject;
            projects.noticeViewGameObject = main.noticeViewGameObject;
            projects.scrollViewGameobject = Make("Scroll", projects.gameObject, typeof(ScrollRect));
            projects.TargetGroup = Make("Items", projects.scrollViewGameobject);
            projects.filterStrGameObject = Make("FilterText", projects.gameObject, typeof(InputField));
            projects.customInfoGameObject = Make("CustomInfo", projects.gameObject, typeof(Text));
            Wired("Filter", projects.gameObject, projects, "onFilterByStrButtonClicked");
            Buttons(projects.gameObject, projects, "ShowAll", "Edit", "Delete", "Create");
            TelviMexDBView drawings = Make<TelviMexDBView>("Drawings", p);
            drawings.TargetGroup = Make("Items", drawings.gameObject);
            drawings.TotalInfo = Make<Text>("TotalInfo", drawings.gameObject);

            GameObject g = main.mapGameObject = Make("Maps", m);
            main.topRightGameObject_product = Make("Bar", g);
            Buttons(main.topRightGameObject_product, main, "Refresh", "Add");
            Wired("Select", main.topRightGameObject_product, main, "onProductSelectButtonClicked");
            main.topRight1GameObject_product = Hidden(Make("SelectBar", g));
            Buttons(main.topRight1GameObject_product, main, "Delete", "Copy", "MoveTo", "Cancel");
            CCMapsMgrView libraries = Make<CCMapsMgrView>("Libraries", g);
            libraries.getnameViewGameObject = main.getnameViewGameObject;
            libraries.confirmViewGameObject = main.confirmViewGameObject;
            libraries.scrollViewGameobject = Make("Scroll", libraries.gameObject, typeof(ScrollRect));
            libraries.TargetGroup = Make("Items", libraries.scrollViewGameobject);
            libraries.filterStrGameObject = Make("FilterText", libraries.gameObject, typeof(InputField));
            Wired("Filter", libraries.gameObject, libraries, "onFilterByStrButtonClicked");
            Buttons(libraries.gameObject, libraries, "ShowAll", "Create");
            CCMapDBView galleryDrawings = Make<CCMapDBView>("Drawings", g);
            galleryDrawings.TargetGroup = Make("Items", galleryDrawings.gameObject);
            return main;
        }

        /// <summary>
        /// The main view's dialogs, each a view with its hidden backdrop and dialog (title and content texts, inputs, OK and
        /// Cancel calling the view): the confirmation, the notice (no buttons: it hides itself), the name prompt, the
        /// import from the gallery (its view on the dialog, which fills its libraries and drawings as it first shows),
        /// move-to (a list of projects or libraries), rename and the project's customer details.
        /// </summary>
        static void Dialogs(CCMainView main)
        {
            GameObject m = main.gameObject;
            CCMainConfirmView confirm = Make<CCMainConfirmView>("Confirm", m);
            GameObject dialog = Dialog(confirm, "confirmDialogGameObject", "title", "content");
            Buttons(dialog, confirm, "Ok", "Cancel");
            main.confirmViewGameObject = confirm.gameObject;

            CCMainNoticeView notice = Make<CCMainNoticeView>("Notice", m);
            Dialog(notice, "noticeDialogGameObject", "title", "content");
            main.noticeViewGameObject = notice.gameObject;

            CCMainGetnameView getname = Make<CCMainGetnameView>("Getname", m);
            dialog = Dialog(getname, "getnameDialogGameObject", "title");
            getname.nameInputFieldGameObject = Make("Name", dialog, typeof(InputField));
            Buttons(dialog, getname, "Ok", "Cancel");
            main.getnameViewGameObject = getname.gameObject;

            CCMainImportView importView = Hidden(Make("Import", m)).AddComponent<CCMainImportView>();
            main.importGameObject = importView.importDialogGameObject = importView.gameObject;
            importView.dialogBgGameObject = Hidden(Make("ImportBg", m));
            importView.titleTextGameObject = Make("Title", importView.gameObject, typeof(Text));
            importView.leftTargetGroup = Make("Libraries", importView.gameObject);
            importView.rightTargetGroup = Make("Drawings", importView.gameObject);
            Buttons(importView.gameObject, importView, "Ok", "Cancel");

            CCMainMoveToView moveTo = Make<CCMainMoveToView>("MoveTo", m);
            dialog = Dialog(moveTo, "moveToDialogGameObject");
            moveTo.TargetGroup = Make("Items", dialog);
            Buttons(dialog, moveTo, "Ok", "Cancel");
            main.moveToViewGameObject = moveTo.gameObject;

            CCMainRenameView rename = Make<CCMainRenameView>("Rename", m);
            dialog = Dialog(rename, "renameDialogGameObject");
            rename.nameInputFieldGameObject = Make("Name", dialog, typeof(InputField));
            Buttons(dialog, rename, "Ok", "Cancel");
            main.renameViewGameObject = rename.gameObject;

            CCMainProjectInfoView info = Make<CCMainProjectInfoView>("ProjectInfo", m);
            dialog = Dialog(info, "projectInfoDialogGameObject", "title");
            foreach (string field in new[] { "name", "address", "telephone", "phone", "email", "fax", "info" })
                Set(info, field + "InputFieldGameObject", Make(field, dialog, typeof(InputField)));
            info.messageTextGameObject = Hidden(Make("Message", dialog, typeof(Text)));
            Buttons(dialog, info, "Ok", "Cancel");
        }

        /// <summary>
        /// A dialog of the view: the hidden backdrop and dialog its showDialog shows (set in dialogBgGameObject and the named
        /// field), with the Texts the view writes (a field &lt;name&gt;TextGameObject each).
        /// </summary>
        static GameObject Dialog(Component view, string dialogField, params string[] texts)
        {
            Set(view, "dialogBgGameObject", Hidden(Make("DialogBg", view.gameObject)));
            GameObject dialog = Hidden(Make("Dialog", view.gameObject));
            Set(view, dialogField, dialog);
            foreach (string text in texts) Set(view, text + "TextGameObject", Make(text, dialog, typeof(Text)));
            return dialog;
        }

        /// <summary>
        /// The order screens: the hidden order dialog (CCUISaveView: customer fields, send, cancel, price and customer
        /// buttons with the customer list, the save-to-local toggle, its rows, the order list button), price sheet
        /// (CCOrderPriceView: cancel, totals, discount, rows, the order list button) and order list (CCMainOrderListView,
        /// its rows and Back), and the signature pad a confirmation opens (WriteGUIMgr: its camera, lines, Clean, Save).
        /// </summary>
        static void Orders(GameObject canvas, GameObject background, CCMainView main)
        {
            GameObject list = Hidden(Make("OrderList", canvas));
            CCMainOrderListView orders = list.AddComponent<CCMainOrderListView>();
            orders.mainOrderObject = list;
            orders.TargetGroup = Make("Items", list);
            Buttons(list, orders, "Back");

            CCOrderPriceView price = Hidden(Make("OrderPriceUI", canvas)).AddComponent<CCOrderPriceView>();
            price.CancelObj = Make("Cancel", price.gameObject, typeof(Button));
            price.Background = background;
            price.TotalPriceGameObject = Make("TotalPrice", price.gameObject, typeof(Text));
            price.PriceInfoGameObject = Make("PriceInfo", price.gameObject, typeof(Text));
            price.TotalPriceInputFieldGameObject = Make("Discount", price.gameObject, typeof(InputField));
            price.TargetGroup = Make("Items", price.gameObject);
            price.orderListViewGameObject = list;
            Buttons(price.gameObject, price, "OrderList");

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
            Buttons(s, save, "OrderList");
            main.orderUIGameObject = s;

            WriteGUIMgr signature = Make<WriteGUIMgr>("Signature", canvas);
            signature.CaptureCamera = Make<Camera>("SignatureCamera", signature.gameObject);
            signature.TargetGroup = Make("Lines", signature.gameObject, typeof(DrawLine));
            Make<Button>("Clean", signature.gameObject).onClick.AddListener(signature.DoClean);
            Make<Button>("Save", signature.gameObject).onClick.AddListener(signature.DoSave);
        }

        /// <summary>
        /// Mine (CCMineView: its hidden backdrop and dialog with the sliding left panel, head icon, user name and the
        /// buttons My order, My main order, Setting, About, Close, Back and Exit), and what it opens: my orders
        /// (CCOrderListView with its rows and Back), the order list, the settings (CCSettingView) and about (CCAboutView,
        /// its dialog and Close).
        /// </summary>
        static void Mine(GameObject canvas, CCMainView main)
        {
            CCMineView mine = Make<CCMineView>("MineView", canvas);
            GameObject dialog = Dialog(mine, "mineDialogGameObject", "name");
            mine.leftPanelGameObject = Make("LeftPanel", dialog, typeof(RectTransform));
            mine.headIconImageGameObject = Make("HeadIcon", mine.leftPanelGameObject, typeof(Image));
            Buttons(mine.leftPanelGameObject, mine, "MyOrder", "MyMainOrder", "Setting", "About", "Close", "Back", "Exit");
            mine.exitAppButton = mine.leftPanelGameObject.transform.Find("Exit").gameObject;
            mine.confirmViewGameObject = main.confirmViewGameObject;
            mine.myorderListViewGameObject = canvas.transform.Find("OrderList").gameObject;
            main.mineViewGameObject = mine.gameObject;

            CCOrderListView myOrders = Hidden(Make("MyOrders", canvas)).AddComponent<CCOrderListView>();
            myOrders.orderListViewGameObject = myOrders.gameObject;
            myOrders.TargetGroup = Make("Items", myOrders.gameObject);
            Buttons(myOrders.gameObject, myOrders, "Back");
            mine.orderListViewGameObject = myOrders.gameObject;

            CCAboutView about = Make<CCAboutView>("About", canvas);
            Buttons(Dialog(about, "aboutDialogGameObject"), about, "Close");
            mine.aboutViewGameObject = about.gameObject;

            mine.settingViewGameObject = Settings(canvas, main);
        }

        /// <summary>
        /// The hidden settings (CCSettingView): its tab buttons (Image and Text each; BoShan, ShaShan, DataSetting and
        /// ParaSetting) and Back, the sash style panel with its two lists, the data panel with its clear buttons and the
        /// option panel's rows (ParaGenTex, ParaLeafOpen, ParaLoadDXF, ParaLock, ParaSkyBox, ParaWall: their Toggles in a
        /// group each).
        /// </summary>
        static GameObject Settings(GameObject canvas, CCMainView main)
        {
            CCSettingView setting = Hidden(Make("Setting", canvas)).AddComponent<CCSettingView>();
            GameObject s = setting.settingViewGameObject = setting.gameObject;
            setting.noticeViewGameObject = main.noticeViewGameObject;
            setting.confirmViewGameObject = main.confirmViewGameObject;
            foreach (string tab in new[] { "BoShan", "ShaShan", "DataSetting", "ParaSetting" })
                Make("Text", Wired(tab, s, setting, "on" + tab + "ButtonClicked", typeof(Image)), typeof(Text));
            setting.boShanButtonGameObject = s.transform.Find("BoShan").gameObject;
            setting.shaShanButtonGameObject = s.transform.Find("ShaShan").gameObject;
            setting.dataButtonGameObject = s.transform.Find("DataSetting").gameObject;
            setting.paraButtonGameObject = s.transform.Find("ParaSetting").gameObject;
            Buttons(s, setting, "Back");
            setting.RightPanelPanelGameObject = Hidden(Make("SashPanel", s));
            setting.TargetGroup1 = Make("Counts", setting.RightPanelPanelGameObject);
            setting.TargetGroup2 = Make("Styles", setting.RightPanelPanelGameObject);
            setting.DataSettingPanelGameObject = Hidden(Make("DataPanel", s));
            Buttons(setting.DataSettingPanelGameObject, setting, "ClearPrject", "ClearPrduct", "ClearOrder", "ClearAll");
            setting.ParaSettingPanel = Hidden(Make("ParaPanel", s));
            foreach (Type row in new[] { typeof(ParaGenTex), typeof(ParaLeafOpen), typeof(ParaLoadDXF), typeof(ParaLock), typeof(ParaSkyBox), typeof(ParaWall) })
            {
                GameObject go = Make(row.Name, setting.ParaSettingPanel, row, typeof(ToggleGroup));
                foreach (FieldInfo field in row.GetFields().Where(f => f.FieldType == typeof(Toggle)))
                {
                    Toggle toggle = Make<Toggle>(field.Name, go);
                    toggle.group = go.GetComponent<ToggleGroup>();
                    field.SetValue(go.GetComponent(row), toggle);
                }
            }
            return s;
        }

        /// <summary>
        /// The order files' list (CCUITotalOrderView: its close button, backdrop and rows; it hides itself as it starts) and
        /// the export port's setting (CCSunHouseSettingView: its tabs, panels, port field, Save and Back; it hides itself
        /// as it starts) with its opener.
        /// </summary>
        static void OrderFilesAndPort(GameObject canvas, GameObject background)
        {
            CCUITotalOrderView files = Make("OrderFiles", canvas, typeof(RectTransform), typeof(CCUITotalOrderView)).GetComponent<CCUITotalOrderView>();
            files.CloseObj = Make("Close", files.gameObject, typeof(Button));
            files.Background = background;
            files.OrderGroupObj = Make("Items", files.gameObject);

            CCSunHouseSettingView port = Make<CCSunHouseSettingView>("PortSetting", canvas);
            GameObject p = port.gameObject;
            port.dataButtonGameObject = Wired("DataSetting", p, port, "onDataSettingButtonClicked", typeof(Image));
            Make("Text", port.dataButtonGameObject, typeof(Text));
            port.paraButtonGameObject = Wired("ParaSetting", p, port, "onParaSettingButtonClicked", typeof(Image));
            Make("Text", port.paraButtonGameObject, typeof(Text));
            port.DataSettingPanelGameObject = Make("DataPanel", p);
            port.ParaSettingPanel = Hidden(Make("ParaPanel", p));
            port.PortText = Make<InputField>("Port", port.ParaSettingPanel);
            Wired("Save", p, port, "DoSaveBtnClicked");
            Buttons(p, port, "Back");
            Make<Button>("OpenPortSetting", canvas).onClick.AddListener(() => p.SetActive(true));
        }

        /// <summary>
        /// The version check (CCVersionChecker) with the update view (CCVersionUpdater, CCVersionUpdateView), backdrop and
        /// download panel it hides as it starts; outside them, under the canvas, the update dialog the view shows: its
        /// backdrop, title and content, the confirm panel (OK, Cancel) and the download panel (progress, rate, info,
        /// percentage, Install).
        /// </summary>
        static void VersionCheck(GameObject root, GameObject canvas)
        {
            CCVersionChecker checker = Make<CCVersionChecker>("VersionChecker", root);
            checker.updateViewGameObject = Make("UpdateView", canvas, typeof(CCVersionUpdater), typeof(CCVersionUpdateView));
            checker.background = Make("UpdateBackground", canvas);
            checker.downLoadPanel = Make("DownLoad", canvas);
            CCVersionUpdateView update = checker.updateViewGameObject.GetComponent<CCVersionUpdateView>();
            update.dialogBgGameObject = Hidden(Make("UpdateDialogBg", canvas));
            GameObject dialog = update.updateDialogGameObject = Hidden(Make("UpdateDialog", canvas));
            update.titleTextGameObject = Make("Title", dialog, typeof(Text));
            update.contentTextGameObject = Make("Content", dialog, typeof(Text));
            update.confirmPanelGameObject = Make("Confirm", dialog);
            Buttons(update.confirmPanelGameObject, update, "Ok", "Cancel");
            GameObject download = update.downLoadPanelGameObject = Hidden(Make("Download", dialog));
            update.sliderGameObject = Make("Progress", download, typeof(Slider));
            update.rateGameObject = Make("Rate", download, typeof(Text));
            update.infoGameObject = Make("Info", download, typeof(Text));
            update.perCentGameObject = Make("PerCent", download, typeof(Text));
            Wired("Install", download, update, "InstallApk");
        }

        /// <summary>Buttons under the parent, each with the listener the inspector sets: the view's on&lt;Name&gt;ButtonClicked.</summary>
        static void Buttons(GameObject parent, Component view, params string[] names)
        {
            foreach (string name in names) Wired(name, parent, view, "on" + name + "ButtonClicked");
        }

        /// <summary>A button (with the other components named) whose inspector listener calls the view's public method.</summary>
        static GameObject Wired(string name, GameObject parent, Component view, string method, params Type[] components)
        {
            GameObject go = Make(name, parent, components);
            go.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), view, method));
            return go;
        }

        /// <summary>Sets the component's inspector field of that name.</summary>
        static void Set(Component view, string field, object value)
        {
            view.GetType().GetField(field).SetValue(view, value);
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
