/*
 * Drives the login screen. Awake builds the FairyGUI view, picks the PC or phone uGUI canvas by
 * platform, wires the panel's buttons, restores saved credentials and starts loading the ad
 * banner. Login posts the trimmed credentials, and OnRequestLoginFinished reads the response code:
 * it either opens one of three renewal panels or stores the access token and requests user info.
 * OnRequestUserInfo then caches address, template, material and texture data and sets the agency
 * and casement window standard from the account. When an expiry field is present, it fetches
 * server time through OnRequestCurrentTime before warning about expiry or dispatching the go-home
 * event.
 */
using BestHTTP;
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.House.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Home.Event;
using UniRx;
using Assets.Scripts.App.Module.Tips;
using Login;

/// <summary>
/// 登录界面视图
/// </summary>
public class LoginView : BaseView
{
    /// <summary>
    /// FairyGUI component for this screen. Awake creates it, so GetUIInstance normally returns this
    /// existing instance.
    /// </summary>
    UILoginView view;
    /// <summary>
    /// Root of the uGUI login panel, taken as the first child of the PC or phone canvas. ShowView,
    /// CloseView and HideView look it up again when it is null.
    /// </summary>
    Transform uguiLogin;
    Transform canvas;
    public InputField usernameInput;
    public InputField passwordInput;
    public Toggle rememberToggle;//代表是否记住密码
    public Button loginBtn;
    public Button resetPwdBtn;
    public Button registerBtn;
    public Button helpBtn;
    public Button logoButton;
    /// <summary>
    /// Holds the trimmed username and password of the latest attempt. After a code 0 login,
    /// OnRequestLoginFinished copies them into UserData.
    /// </summary>
    LoginInput loginInput;
    /// <summary>
    /// Ad banner panel. RequestAdPictures fills it with one page per ad, or hides it when the ad
    /// list is empty.
    /// </summary>
    private GameObject banner;

    /// <summary>
    /// Adds the package, binds and creates the view only when none exists yet. Awake already does
    /// all three, so after Awake this just returns the stored view.
    /// </summary>
    protected override GComponent GetUIInstance()
    {
        if (view == null)
        {
            UIPackage.AddPackage("UI/Login");
            LoginBinder.BindAll();
            view = UILoginView.CreateInstance();
        }
        return view;
    }

    void Awake()
    {
        UIPackage.AddPackage("UI/Login");
        LoginBinder.BindAll();
        view = UILoginView.CreateInstance();

        // Windows player and editor use the PC canvas; every other platform uses the phone canvas.
        // In both cases the panel is the canvas's first child, so the scene must keep it at index
        // 0.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            canvas = GameObject.Find("LoginCanvas-PC").transform;
            uguiLogin = canvas.GetChild(0);
        }
        else
        {
            canvas = GameObject.Find("LoginCanvas-Phone").transform;
            uguiLogin = canvas.GetChild(0);
        }
        // The panel may be inactive in the scene, so it is switched on before its children are
        // looked up by path.
        uguiLogin.gameObject.SetActive(true);
        

        // One instance for the view's whole life; each Login call overwrites its fields.
        loginInput = new LoginInput();
        banner = uguiLogin.Find("BannerPanel").gameObject;
        this.usernameInput = uguiLogin.Find("InputPanel/UsernameInput/Input").GetComponent<InputField>();
        this.passwordInput = uguiLogin.Find("InputPanel/PasswordInput/Input").GetComponent<InputField>();
        rememberToggle =  uguiLogin.Find("InputPanel/RememberToggle").GetComponent<Toggle>();
        this.resetPwdBtn = uguiLogin.Find("InputPanel/ResetPwdBtn").GetComponent<Button>();
        this.registerBtn = uguiLogin.Find("InputPanel/RegisterBtn").GetComponent<Button>();
        this.loginBtn = uguiLogin.Find("InputPanel/LoginBtn").GetComponent<Button>();
        this.logoButton = uguiLogin.Find("LogoThinker").GetComponent<Button>();
        this.helpBtn = uguiLogin.Find("HelpBtn").GetComponent<Button>();
        this.resetPwdBtn.onClick.AddListener(() =>
        {
            this.ResetPwd();
        });
        this.registerBtn.onClick.AddListener(() =>
        {
            this.Register();
        });
        this.loginBtn.onClick.AddListener(() =>
        {
            // Login starts only when FairyGUI reports no touch target. A press that lands on a
            // FairyGUI object drawn over this uGUI panel therefore does not send a request.
            if(Stage.inst.touchTarget == null)
            {
                this.Login();
            }
        });
        this.helpBtn.onClick.AddListener(() =>
        {
            UIManager<HelpView>.ShowView();
        });
        // Prefills both fields from UserData, which OnRequestLoginFinished updates after a code 0
        // login.
        usernameInput.text = App.Data.UserData.UserName;
        passwordInput.text = App.Data.UserData.Password;

        //位置不能放coroutine里
        if (App.Data.UserData.GetIsRemember() == 0)
        {
            // Any non-zero stored flag turns the toggle on: 1 or 2 give on, and only 0 gives off.
            rememberToggle.isOn = false;
        }
        else
        {
            rememberToggle.isOn = true;
        }
        //黑方块 隐藏的
        logoButton.GetComponent<ObservableLongPointerDownTrigger>()
                .OnLongPointerDownAsObservable()
                .Subscribe(_ =>
                {

                    //This Longclick action
                    UIManager<ChangeServerView>.ShowView();
                });
        
        // Runs last because the response callback reads banner, which is assigned earlier in
        // Awake.
        RequestAdPictures();
    }

    /// <summary>
    /// Re-resolves the uGUI panel with the same platform rule as Awake when the reference is lost.
    /// It then shows that panel together with the base view.
    /// </summary>
    public override void ShowView()
    {
        if (uguiLogin == null)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                canvas = GameObject.Find("LoginCanvas-PC").transform;
                uguiLogin = canvas.GetChild(0);
            }
            else
            {
                canvas = GameObject.Find("LoginCanvas-Phone").transform;
                uguiLogin = canvas.GetChild(0);
            }
        }
        uguiLogin.gameObject.SetActive(true);
       base.ShowView();
    }
    /// <summary>
    /// Deactivates the uGUI panel before the base close, so the uGUI and FairyGUI parts disappear
    /// together.
    /// </summary>
    public override void CloseView()
    {
        if (uguiLogin == null)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                canvas = GameObject.Find("LoginCanvas-PC").transform;
                uguiLogin = canvas.GetChild(0);
            }
            else
            {
                canvas = GameObject.Find("LoginCanvas-Phone").transform;
                uguiLogin = canvas.GetChild(0);
            }
        }
        uguiLogin.gameObject.SetActive(false);
        base.CloseView();
    }
    /// <summary>
    /// Does the same to the uGUI panel as CloseView; the two differ only in which base method runs
    /// afterwards.
    /// </summary>
    public override void HideView()
    {
        if (uguiLogin == null)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                canvas = GameObject.Find("LoginCanvas-PC").transform;
                uguiLogin = canvas.GetChild(0);
            }
            else
            {
                canvas = GameObject.Find("LoginCanvas-Phone").transform;
                uguiLogin = canvas.GetChild(0);
            }

        }
        uguiLogin.gameObject.SetActive(false);
        base.HideView();
    }
    
   public void DownLoadAdImgs()
    {
        string url = "";
        SunHouseHelper.SendHttpRequest(url, (req, res) =>
         {
             // A null response means no reply reached the client; the error is logged and the
             // callback ends.
             if (res == null)
             {
                 Debug.LogError("客户端无响应！");
                 return;
             }
             if (res.IsSuccess)
             {
                 // On success the body is read as a ServerDataRoot wrapping a list of strings.
                 ServerDataRoot<List<string>> resTmp = SunHouseHelper.DeserializeBytes<ServerDataRoot<List<string>>>(res.Data);
                 resTmp.data.ForEach((i) =>
                 {
                 });
             }
             else
             {
                 // Non-success responses log a server error message followed by the status code.
                 Debug.LogError("服务器错误！");
                 Debug.LogError(res.StatusCode);
             }
         }, HTTPMethods.Get);
    }

    /// <summary>
    /// 响应注册
    /// </summary>
    private void Register()
    {
        // When ServerApiWeb equals the fixed address compared here, the registered_website cloud
        // config entry is opened. Any other server opens test_registered_website.
        if (SunHouseHelper.ServerApiWeb == "http://sunroom.example")
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("registered_website"));
        }
        else
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("test_registered_website"));
        }
    }

    /// <summary>
    /// 响应重置密码
    /// </summary>
    private void ResetPwd()
    {
        // Uses the same server comparison as Register to choose between the url.resetpwd and
        // url.resetpwd_test config entries.
        if (SunHouseHelper.ServerApiWeb == "http://sunroom.example")
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("url.resetpwd"));
        }
        else
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("url.resetpwd_test"));
        }
    }

    /// <summary>
    /// 响应登录
    /// </summary>
    private void Login()
    {
        
        // Trimming first means input made only of spaces counts as empty in the check below.
        loginInput.username = usernameInput.text.Trim();
        loginInput.pwd = passwordInput.text.Trim();
        // Empty input returns before the waiting mask is shown, so there is nothing to hide.
        if (loginInput.username.Length <= 0 || loginInput.pwd.Length <= 0)
        {
            App.ShowTips("帐号或密码为空");
            return;
        }
        // OnRequestLoginFinished hides this mask as its first step, so every result path removes
        // it.
        App.ShowWating("正在登录");
        HTTPRequest request = new HTTPRequest(new Uri(SunHouseHelper.ApiOfLogin), HTTPMethods.Post, OnRequestLoginFinished);
        request.SetHeader("Content-Type", "application/json; charset=UTF-8");
        request.SetHeader("X-Requested-With", "XMLHttpRequest");
        request.AddField("username",loginInput.username);
        request.AddField("password", loginInput.pwd);
        // The five second timeout bounds the wait. When no response arrives, the callback's null
        // check shows the network tip.
        request.Timeout = TimeSpan.FromSeconds(5);
        request.Send();
    }

    /// <summary>
    /// Opens the payment page. The sunhouse trial pay button and the formal renewal button both use
    /// it.
    /// </summary>
    void PayMoney()
    {
        Application.OpenURL(SunHouseHelper.PayMoneyWeb);
    }

    /// <summary>
    /// Callback function of the request.
    /// </summary>
    private void OnRequestLoginFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        //关闭遮罩
        App.HideWating();
        // A null response ends the handler with a network tip; the later null checks never see
        // null.
        if (response == null)
        {
            App.ShowTips("服务器无响应，请检查网络！");
            return;
        }

        if ( response!=null)
        {
            ServerDataRoot<string> serverData = new ServerDataRoot<string>();

            // Status 400 is handled like success because its body can still carry a trial account
            // code. Any other failure status shows the wrong-credentials tip.
            if (response.IsSuccess || response.StatusCode == 400)
            {
                // Only non-400 bodies are read into serverData; a 400 body goes to the trial
                // objects below instead.
                if (response.StatusCode != 400)
                { 
                    CCJsonHelper.FromJson(Encoding.UTF8.GetString(response.Data), out serverData);
                }


                ServerDataRoot<string> sunhouseTrialServerData = new ServerDataRoot<string>();
                ServerDataRoot<ExpireData> designTrialServerData = new ServerDataRoot<ExpireData>();
                if (response.StatusCode == 400)
                {
                    try
                    {
                        // A 400 body is first read with a string data field. If that throws, the
                        // same body is read again with ExpireData as the data type.
                        CCJsonHelper.FromJson(Encoding.UTF8.GetString(response.Data), out sunhouseTrialServerData);
                    }
                    catch (Exception)
                    {
                        CCJsonHelper.FromJson(Encoding.UTF8.GetString(response.Data), out designTrialServerData);                        
                    }
                }

                if (serverData != null|| sunhouseTrialServerData!=null || designTrialServerData!=null)
                {
                    // Logs the code and message from the main parse, whatever branch follows.
                    Debug.Log("code:" + serverData.code + "  message:" + serverData.message);

                    Action cancel = ()=>
                    {
                        
                    };

                    Action renew = () =>
                    {
                        Application.OpenURL(SunHouseHelper.PayMoneyWeb);
                    };

                    // The three objects are tested per code in order 1, 2, 0. For example,
                    // serverData.code 0 with sunhouseTrialServerData.code 1 takes this branch, not
                    // the login branch.
                    if (serverData.code == 1 || sunhouseTrialServerData.code == 1 || designTrialServerData.code == 1)
                    {
                        ServerDataRoot<LoginInput> loginInput = new ServerDataRoot<LoginInput>();
                        // The body is parsed a third time with LoginInput as data, only to read
                        // ucenter_id.
                        CCJsonHelper.FromJson(Encoding.UTF8.GetString(response.Data), out loginInput);

                        // A null ucenter_id selects the sunhouse trial panel; any value selects
                        // the design trial panel.
                        if(loginInput.data.ucenter_id==null)
                        {
                            SunhouseTrialAccountRenewTip();
                        }
                        else
                        {
                            DesignTrialAccountRenewTip();
                        }

                    }
                    else if (serverData.code == 2 || sunhouseTrialServerData.code == 2 || designTrialServerData.code == 2)
                    {
                        // Code 2 shows the formal renewal panel.
                        FormalAccountRenewTip();
                    }
                    else if (serverData.code == 0 || sunhouseTrialServerData.code == 0 || designTrialServerData.code == 0)
                    {
                        // The token is stored before the user info request because that request's
                        // Authorization header is built from it.
                        SunHouseHelper.Access_token = serverData.data;
                        HTTPRequest request = new HTTPRequest(new Uri(SunHouseHelper.ApiOfUserInfo), HTTPMethods.Get, OnRequestUserInfo);
                        request.SetHeader("Content-Type", "application/json; charset=UTF-8");
                        request.SetHeader("Authorization", "Bearer " + SunHouseHelper.Access_token);
                        request.Timeout = TimeSpan.FromSeconds(5);
                        request.Send();

                        // Credentials are copied into UserData only on this code 0 path. The
                        // toggle then chooses between saving locally and clearing the remember
                        // flag and password.
                        App.Data.UserData.UserName = loginInput.username;
                        App.Data.UserData.Password = loginInput.pwd;
                        //是否记住密码
                        if (rememberToggle.isOn)
                        {
                            App.Data.UserData.SaveLocal();
                        }
                        else
                        {
                            App.Data.UserData.ClearIsRememberAndPassWord();
                        }
                    }
                    else
                    {
                        // Codes other than 0, 1 and 2 only log the raw body; no tip is shown.
                        Debug.Log("ERP return Error:" + response.DataAsText);
                    }
                }
                else
                {
                    App.ShowTips("帐号或密码错误");
                }
            }
            else
            {
                App.ShowTips("帐号或密码错误");
            }
        }else
        {
            App.ShowTips("帐号或密码错误");
        }
    }

    void SunhouseTrialAccountRenewTip()
    {
        // If a panel with this name already exists, the method returns, so repeated code 1 replies
        // do not stack panels. The name is set after instantiation for this check.
        GameObject obj = GameObject.Find("SunHouseTrialRenew");
        if (obj != null)
        {
            return;
        }

        // The waiting view acts as a mask behind the panel; the close button closes it and
        // destroys the panel.
        WattingView view = UIManager<WattingView>.ShowView();
        GameObject canvas = GameObject.Find("Canvas");
        string phone = SunHouseHelper.GetCloudConfig("test_phone");
        GameObject renewPrefab = Resources.Load<GameObject>("Prefab/SunHouseTrialRenew");
        GameObject renewObj = GameObject.Instantiate(renewPrefab);
        // The panel is parented to the scene's Canvas, then centered with its position zeroed and
        // its scale reset to one.
        renewObj.transform.SetParent(canvas.transform);
        renewObj.transform.localPosition = new Vector3(0,0,0);
        renewObj.transform.localScale = Vector3.one;
        renewObj.name = "SunHouseTrialRenew";

        // These buttons and the text are found by name across the scene, and GameObject.Find
        // returns only active objects. The names must be unique among active objects for the
        // correct ones to be wired.
        Button offical = GameObject.Find("OfficalButton").GetComponent<Button>();
        Button close = GameObject.Find("CloseButton").GetComponent<Button>();
        Button persional_1 = GameObject.Find("PersonalButton_1").GetComponent<Button>();
        Button persional_2 = GameObject.Find("PersonalButton_2").GetComponent<Button>();
        Text tips = GameObject.Find("TipText").GetComponent<Text>();
        Button pay = GameObject.Find("PayButton").GetComponent<Button>();

        offical.onClick.AddListener(() =>
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("offical_Website"));
        });

        close.onClick.AddListener(() => {
            view.CloseView();
            GameObject.Destroy(renewObj);
        });

        persional_1.onClick.AddListener(() => {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("personal_Website"));
        });

        persional_2.onClick.AddListener(() => {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("personal_Website"));
        });

        // Shows the test_phone config value in red at size 25 using uGUI rich text.
        tips.text ="<size=25><color=red>"+phone+"</color></size>";

        // Only the sunhouse trial panel has a pay button; it opens the payment page without
        // closing the mask.
        pay.onClick.AddListener(PayMoney);
    }

    /// <summary>
    /// Builds the design trial panel the same way as the sunhouse variant but from the
    /// DesginTrialRenew prefab, with no pay button.
    /// </summary>
    void DesignTrialAccountRenewTip()
    {
        GameObject obj = GameObject.Find("DesginTrialRenew");
        if (obj != null)
        {
            return;
        }

        WattingView view = UIManager<WattingView>.ShowView();
        GameObject canvas = GameObject.Find("Canvas");
        string phone = SunHouseHelper.GetCloudConfig("test_phone");
        GameObject renewPrefab = Resources.Load<GameObject>("Prefab/DesginTrialRenew");
        GameObject renewObj = GameObject.Instantiate(renewPrefab);
        renewObj.transform.SetParent(canvas.transform);
        renewObj.transform.localPosition = new Vector3(0, 0, 0);
        renewObj.transform.localScale = Vector3.one;
        renewObj.name = "DesginTrialRenew";

        Button offical = GameObject.Find("OfficalButton").GetComponent<Button>();
        Button close = GameObject.Find("CloseButton").GetComponent<Button>();
        Button persional_1 = GameObject.Find("PersonalButton_1").GetComponent<Button>();
        Button persional_2 = GameObject.Find("PersonalButton_2").GetComponent<Button>();
        Text tips = GameObject.Find("TipText").GetComponent<Text>();

        offical.onClick.AddListener(() =>
        {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("offical_Website"));
        });

        close.onClick.AddListener(() => {
            view.CloseView();
            GameObject.Destroy(renewObj);
        });

        persional_1.onClick.AddListener(() => {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("personal_Website"));
        });

        persional_2.onClick.AddListener(() => {
            Application.OpenURL(SunHouseHelper.GetCloudConfig("personal_Website"));
        });

        tips.text = "<size=25><color=red>" + phone + "</color></size>";
    }

    void FormalAccountRenewTip()
    {
        // Uses the same name guard as the trial panels so only one formal renewal panel can exist.
        GameObject obj = GameObject.Find("FormalRenew");
        if (obj != null)
        {
            return;
        }

        WattingView view = UIManager<WattingView>.ShowView();
        GameObject canvas = GameObject.Find("Canvas");

        GameObject renewPrefab = Resources.Load<GameObject>("Prefab/FormalRenew");
        GameObject renewObj = GameObject.Instantiate(renewPrefab);
        renewObj.transform.SetParent(canvas.transform);

        // Zero offsets place the rect's edges on its anchors, so a stretched prefab fills the
        // canvas.
        RectTransform rect = renewObj.GetComponent<RectTransform>();
        rect.offsetMax = Vector2.zero;
        rect.offsetMin = Vector2.zero;
        renewObj.transform.localScale = Vector3.one;
        renewObj.name = "FormalRenew";

        // Unlike the trial panels, these controls are searched only inside the new panel, not
        // across the scene.
        Button renew = renewObj.transform.Find("bg/RenewButton").GetComponentInChildren<Button>();
        Button background = renewObj.GetComponent<Button>();
        // Takes the first Text under the panel; the full expiry notice with phone and QQ config
        // values is written into it.
        Text tips = renewObj.GetComponentInChildren<Text>();

        string phone = SunHouseHelper.GetCloudConfig("phone");
        string qq = SunHouseHelper.GetCloudConfig("qq");

        tips.text =  "<size=40>您的软件<color=red>已到期</color>，系统被迫关闭</size>\r\n\r\n<size=30>到期日开始，新格尔软件为您免费保存数据一个月，<color=red>超期之后数据将永久清除无法恢复</color>，请尽快续费！</size>\r\n\r\n<size=30><color=red>咨询电话：" + phone+ "</color></size>\r\n<size=30><color=red>咨询QQ：" + qq+"</color></size>";
        // The renewal button closes the mask and then opens the payment page.
        renew.onClick.AddListener(() => {
            view.CloseView();
            PayMoney();
        });

        // Clicking the background destroys the panel.
        background.onClick.AddListener(() => { GameObject.DestroyObject(renewObj);});       
    }



    /// <summary>
    /// Fetches the province list and caches it both as a file and as AppModule's AddressData.
    /// </summary>
    void CacheAddress()
    {

        HTTPRequest request = SunHouseHelper.Request(SunHouseHelper.GetProvinces(), (req, res) =>
         {
             if (res == null)
             {
                 App.ShowMsg("获取省份失败！");
                 return;
             }

             if (res.IsSuccess)
             {
                 string json = Encoding.UTF8.GetString(res.Data);
                 string unescapedJson = Regex.Unescape(json);
                 System.IO.File.WriteAllText(PathManager.AddressFilePath(), unescapedJson);
                 // The file written just above is read back. If AddressData.Create gives null, an
                 // empty AddressData is stored instead so the module's value is never null.
                 AddressData addressData = AddressData.Create(PathManager.AddressFilePath());
                 if (addressData == null)
                 {
                     addressData = new AddressData();
                 }
                 AppModule.GetIns().AddressData = addressData;
             }
             else
             {
                 Debug.LogError(res.StatusCode);
             }
         }, HTTPMethods.Get);
        request.Send();
    }


    private void OnRequestCurrentTime(System.Action recall, int currentIndex = 0)
    {
        //请求固定3次,防止消耗较多
        if (currentIndex >= 3)
        {
            UnityEngine.Debug.LogError("请求超时");
            return;
        }

        // Attempts run with indexes 0, 1 and 2, and each failure calls again with the index
        // increased. The third failure passes 3, which logs and returns, so recall runs only after
        // a successful attempt.
        SunHouseHelper.Request(SunHouseHelper.ApiOfServerTime, (req, res) => 
        {
            if (res.IsSuccess)
            {
                ServerDataRoot<DateTime> serverData = new ServerDataRoot<DateTime>();

                string modebag = Encoding.UTF8.GetString(res.Data);
                // The current culture is cloned and installed on the thread so its date format can
                // be changed. The short date and long time patterns are set before the server time
                // is parsed on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
                System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern = "yyyy-MM-dd";
                System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern = "HH:mm:ss";
                CCJsonHelper.FromJson(modebag, out serverData);
                // Server time is stored so that expiry checks compare against it rather than the
                // device clock.
                VirtualCCHelper.currentTime = serverData.data;
                recall();
            }
            else
            {
                OnRequestCurrentTime(recall, ++currentIndex);
            }
        }, HTTPMethods.Get).Send();

    }


    void RequestAdPictures()
    {
        SunHouseHelper.Request(SunHouseHelper.ApiOfAppAdPicUrls, (req, res) => {
            // Reads the ad list. When the list is empty, the banner panel is hidden and no pages
            // are built.
            if (res.IsSuccess)
            {
               ServerDataRoot<List<Ad>> data = SunHouseHelper.DeserializeBytes<ServerDataRoot<List<Ad>>>(res.Data);
                
                if (data.data.Count < 1)
                {
                    banner.SetActive(false);
                    return;
                }
                Transform parent = banner.transform.Find("Scroll View/Viewport/Content");

                for(int i = 0; i < data.data.Count; i++)
                {                    
                    // Each ad gets its own BannerPage instance under the scroll view's content.
                    GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("BannerPage"));
                    obj.transform.SetParent(parent);
                    RawImage img = obj.GetComponent<RawImage>();
                    Button btn = obj.GetComponent<Button>();
                    if(data.data[i]!= null&& data.data[i].link!=null)
                    {
                        // The link is copied into a loop-local variable so each button opens its
                        // own ad's link. A button gets a handler only when the ad and its link are
                        // non-null.
                        string tmp = data.data[i].link;
                        btn.onClick.AddListener(()=> {
                        Application.OpenURL(tmp);
                        });
                    }

                    // Loads the ad's content URL into the page's RawImage through the cache path
                    // built here. The callback also resets the image scale to one.
                    ResouceUtil.Instance().LoadTextureByUrl(data.data[i].content, VirtualCCHelper.HouseAdPicPath + base.name + ".jpg", (texture) =>
                    {
                        img.texture = texture;
                        img.transform.localScale = Vector3.one;
                    });
                }
            }
            else
            {
                Debug.LogError("请求广告链接错误：" + res.StatusCode);
            }
        },HTTPMethods.Get).Send();
    }
    /// <summary>
    /// 请求更新信息的回调。
    /// </summary>
    private void OnRequestUserInfo(HTTPRequest originalRequest, HTTPResponse response)
    {
        // The address cache request is sent whenever user info arrives, even if that request
        // failed.
        CacheAddress();
        if (response.IsSuccess)
        {
            ServerDataRoot<UserInfo> userInfo = new ServerDataRoot<UserInfo>();
            string modebag = Encoding.UTF8.GetString(response.Data);
            CCJsonHelper.FromJson(modebag, out userInfo);
            if (userInfo != null)
            {
                if (userInfo.code == 0)
                {
                    SunHouseHelper.userInfo = userInfo.data;
                    // For distributor accounts, sending is enabled and the agency id is parsed
                    // from the distributor record when present. The casement standard then follows
                    // the organization id.
                    if (userInfo.data.account_type == "distributor")
                    {
                        VirtualCCHelper.SendEnable = true;
                        if (userInfo.data.distributor.cc_distributor_id != null)
                            VirtualCCHelper.AgencyId = int.Parse(userInfo.data.distributor.cc_distributor_id);
                        Debug.Log("AgencyID:" + VirtualCCHelper.AgencyId);
                        if (SunHouseHelper.userInfo.distributor != null)
                        {
                            // An organization id of 2 selects the TORRIVO standard; every other id
                            // selects the national standard.
                            if(SunHouseHelper.userInfo.distributor.organization_id == 2)//该组织的平开窗使用专用标准
                            {
                                SunHouseParaConfig.casementWindowsStandard = CasementWindowsStandard.TORRIVOStandard;
                            }
                            else
                            {
                                SunHouseParaConfig.casementWindowsStandard = CasementWindowsStandard.NationalStandard;
                            }
                        }
                    }
                    else if (userInfo.data.account_type == "organization")
                    {
                        VirtualCCHelper.SendEnable = true;
                        // Organization accounts follow the same rules, using the organization
                        // record and its own id.
                        if (userInfo.data.organization.cc_distributor_id != null)
                            VirtualCCHelper.AgencyId = int.Parse(userInfo.data.organization.cc_distributor_id);
                        if (SunHouseHelper.userInfo.organization != null)
                        {
                            if(SunHouseHelper.userInfo.organization.id == 2)
                            {
                                SunHouseParaConfig.casementWindowsStandard = CasementWindowsStandard.TORRIVOStandard;
                            }
                            else
                            {
                                SunHouseParaConfig.casementWindowsStandard = CasementWindowsStandard.NationalStandard;
                            }
                        }
                    }
                    else
                    {

                    }

                    // Templates, materials and custom textures are cached after the account
                    // settings above are in place.
                    CacheWindowsTmp();

                    //缓存材质数据
                    App.Data.MatData.GetInfoFromServer();
                    //缓存用户自定义材质数据
                    App.Data.CustomTextureData.CacheFromServer();

                    //超期时间
                    //模板界面升级压条之后字段的含义发生了变化，expired_at => 用户账号过期,recharged_at => 用户账号充值
                    Action turnHome = () => { App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME)); };

                    // Both dialog actions dispatch the go-home event. The pay action also opens
                    // the payment page.
                    Action payMoney = () => { App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME)); Application.OpenURL(SunHouseHelper.PayMoneyWeb); };
                   
                    // With no expiry fields the login stops at a tip with the phone config value.
                    // expired_at is checked before recharged_at, so expired_at wins when both are
                    // set.
                    if (userInfo.data.expired_at == null && userInfo.data.recharged_at == null)
                    {
                        App.ShowTips("登录失败，请联系客服电话："+SunHouseHelper.GetCloudConfig("phone"));
                    }
                    else if (userInfo.data.expired_at != null)
                    {

                        OnRequestCurrentTime(new System.Action(() =>
                        {

                            // Only the date part before the first space is used, split on hyphens
                            // into year, month and day. The time of day is dropped, so the
                            // difference counts from midnight.
                            string[] split = userInfo.data.expired_at.Split(' ');
                            string[] split1 = split[0].Split('-');
                            DateTime dateUserInput = new DateTime(int.Parse(split1[0]), int.Parse(split1[1]), int.Parse(split1[2]));

                            TimeSpan ts = dateUserInput - VirtualCCHelper.currentTime;
                            // The warning dialog appears at three days or fewer, including
                            // negative values for an account that is already past its date. For
                            // example, 2.3 days shows as 3 through Math.Ceiling, and more than 3
                            // days goes straight home.
                            if (ts.TotalDays <= 3)
                            {
                                string mes = string.Format("您的账号将于{0}日后过期({1})", Math.Ceiling(ts.TotalDays),userInfo.data.expired_at);
                                mes = mes + "\n请联系电话" + SunHouseHelper.GetCloudConfig("test_phone");
                                App.ShowDilog2(mes, payMoney, turnHome, "到期提示");
                            }
                            else
                            {
                                turnHome();
                            }

                        }));

                    }
                    else if (userInfo.data.recharged_at != null)
                    {
                        OnRequestCurrentTime(new System.Action(() =>
                        {
                            string[] split = userInfo.data.recharged_at.Split(' ');
                            string[] split1 = split[0].Split('-');
                            DateTime dateUserInput = new DateTime(int.Parse(split1[0]), int.Parse(split1[1]), int.Parse(split1[2]));

                            TimeSpan ts = dateUserInput - VirtualCCHelper.currentTime;

                            // The warning threshold and message template come from cloud config.
                            // The template gets the rounded-up day count as {0} and the raw
                            // recharged_at text as {1}.
                            int dayExpireTip = int.Parse(SunHouseHelper.GetCloudConfig("dayExpireTip"));
                            string expireContent = SunHouseHelper.GetCloudConfig("expireContent");
                            if (ts.TotalDays <= dayExpireTip)
                            {
                                string mes = string.Format(expireContent, Math.Ceiling(ts.TotalDays).ToString(), userInfo.data.recharged_at.ToString());
                                DialogView view = (DialogView)App.ShowDilog2(mes, payMoney, turnHome, "到期提示");
                                
                            }
                            else
                            {
                                turnHome();
                            }

                        }));
                    }

                }
                else
                {
                    UnityEngine.Debug.Log("GetUserInfo Error");
                }
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Starts caching window template data from the server through App.Data.
    /// </summary>
    private void CacheWindowsTmp()
    {
        App.Data.WindowsTmpData.CacheFromServer();
    }

}
