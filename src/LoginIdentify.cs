/*
 * Runs the login screen: it restores remembered credentials, picks the server, and signs in either
 * offline against credentials saved in PlayerPrefs or online through two chained HTTP requests.
 * Online, OnButtonClick sends the login request. OnRequestFinished then stores the agency id, user
 * name and credentials and posts a token request. OnRequestUserFinished stores the access token
 * and passes the remaining days to CheckValidityDate, which decides whether to move on to level 1.
 * The fields _username, _password and dayTime carry values between these callbacks, and _button
 * stays disabled while the first request is pending.
 */
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections;
using System;
using Assets.Scripts.Comm;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BestHTTP;
using Assets.Scripts.Views;

public class LoginIdentify : MonoBehaviour
{
	public GameObject User;
	public GameObject Password;
	public GameObject ShowMessage;
	public GameObject rememberPassword;
	public GameObject confirmViewGameObject;
	public GameObject exitAppButton;
	public GameObject switchServerButton;
	//切换服务器
	public GameObject switchServerDialog;//对话框

	private Button _button;
	private InputField _userField;
	private InputField _passwordField;
	private Toggle _rememberPasswordToggle;

	//校验异常
	private bool bIdentifyResult;
	/// <summary>
	/// Set by OnLoginIdentify and read on the next Update, where bIdentifyResult signals that a
	/// fresh value is waiting.
	/// </summary>
	private string identifyResult;
	private Zentanex.Unity.Communication.Client.HttpClient httpClient;
	private UnityEngine.Object identifyPrefab;
	private string _username;
	private string _password;
	private int dayTime;

	void Start ()
	{
		// This prefab is instantiated for every error, expiry and remaining-days prompt on this
		// screen, so it must load before any login attempt.
		identifyPrefab = Resources.Load ("Prefab/UI/IdentifyTimeConfirm", typeof(GameObject));

		System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string> ();
		dic.Add ("Time", string.Format ("{0:yyyy-MMdd-HHmmss}", System.DateTime.Now));
		MtaService.TrackCustomKVEvent ("HomeScene", dic);

		bIdentifyResult = false;
		_button = this.GetComponent<Button> ();
		if (_button == null) {
			_button = this.gameObject.AddComponent<Button> ();
		}
		_button.onClick.AddListener (() => {
			OnButtonClick ();
		});

		Button switchServer = switchServerButton.GetComponent <Button> ();
		switchServer.onClick.AddListener (() => {
			//切换服务器
			OnSwitchServerButtonClick ();
		});

		//获取表单输入的用户信息

		if (User != null) {
			_userField = User.GetComponent<InputField> ();
		}
		if (Password != null) {
			_passwordField = Password.GetComponent<InputField> ();
		}
		if (rememberPassword != null) {
			_rememberPasswordToggle = rememberPassword.GetComponent<Toggle> ();

			// The default of 1 means a first run starts with the toggle on. Restoring the fields
			// here requires both User and Password to be assigned.
			int _isRemember = PlayerPrefs.GetInt ("rememberPassword", 1);
			if (_isRemember == 1) {
				_rememberPasswordToggle.isOn = true;

				//读出保存时已记住的用户名和密码
				string _httpUsername = PlayerPrefs.GetString ("username");
				string _httpPassword = PlayerPrefs.GetString ("password");

				_userField.text = _httpUsername;
				_passwordField.text = _httpPassword;

			} else {
				_rememberPasswordToggle.isOn = false;		
			}

		}

		//默认为隐藏
		if (ShowMessage) {			
			ShowMessage.SetActive (false);
		}

		httpClient = UnityCommunicationManager.CreateInstance ().GetHttpClient ();
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			exitAppButton.SetActive (false);
		}

		updateServerIP ();
	}

	private void updateServerIP ()
	{
		// Servers other than this one name take ServerIP and ServerName from PlayerPrefs. If
		// either cached value is empty, the switch-server dialog opens so the user must choose.
		if (VirtualCCHelper.ServerName == "Wincc_sampleagency"){
			//这个服务器不需要更改网络IP
		}else{
			string serverIP = PlayerPrefs.GetString ("ServerIP", string.Empty);
			string serverName = PlayerPrefs.GetString ("ServerName", string.Empty);

			//如果已经有缓存，就直接使用,弹出
			if (serverIP.Length > 0 && serverName.Length > 0) {
				VirtualCCHelper.ServerIP = serverIP;
				VirtualCCHelper.ServerName = serverName;
			}else{
				OnSwitchServerButtonClick ();
			}
		}
	}
		

	void Update ()
	{
		
		// Clearing the flag before handling it makes each result trigger loginIdentify only once.
		if (bIdentifyResult) {
			bIdentifyResult = false;
			loginIdentify ();
		}
		// Return submits the form just like a click. In the editor, the right arrow skips straight
		// to scene 1.
		if (Input.GetKeyDown (KeyCode.Return)) {
			OnButtonClick ();
		}
		if (Application.isEditor && Input.GetKeyDown (KeyCode.RightArrow)) {
			SceneManager.LoadScene (1);
			return;
		}
	}

	void OnLoginIdentify (string _result)
	{
		identifyResult = _result;
		bIdentifyResult = true;
	}

	void loginIdentify ()
	{
		Debug.Log ("result:" + identifyResult);
		// The string "0" counts as failure and shows ShowMessage for 2 seconds; any other value
		// loads scene 1.
		if ("0" == identifyResult) {
			//显示提示，2秒后隐藏
			if (ShowMessage) {
				ShowMessage.SetActive (true);
			}
			StartCoroutine (CloseMessage ());
		} else {
			//身份识别成功
			SceneManager.LoadScene (1);
		}
	}

	//切换服务器
	void OnSwitchServerButtonClick ()
	{
		switchServerDialog.GetComponent <SwitchServerView> ().showDialog ("切换空间");
	}

	//登录
	void OnButtonClick ()
	{
		VirtualCCHelper.IsOffLineUser = false;
		// A fixed pair of credential strings marks the session as offline and loads scene 1
		// without checking the network.
		if (_userField.text == "OFFLINE_USER_PLACEHOLDER" && _passwordField.text == "OFFLINE_PASSWORD_PLACEHOLDER") {
			VirtualCCHelper.IsOffLineUser = true;
			SceneManager.LoadScene (1);
		}

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			//读出保存时已记住的用户名和密码
			string _localUserName = PlayerPrefs.GetString ("username", string.Empty);
			string _localPassword = PlayerPrefs.GetString ("password", string.Empty);
			// If no login time has been saved, the current time is used, so the age computed below
			// is zero days.
			string _lastLoginTime = PlayerPrefs.GetString ("lastLoginTime", string.Format ("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now));

			//验证上次登陆时间仅限 3天
			System.DateTime _predata = System.Convert.ToDateTime (_lastLoginTime);
			System.DateTime _nowdata = System.DateTime.Now;
			System.TimeSpan _subdata = _nowdata.Subtract (_predata);

			Debug.Log ("Day:" + _subdata.Days);
			// Days is whole days, made absolute so dates in either direction count. Saved 3 days
			// 23 hours ago gives 3 and passes; 4 days 1 hour gives 4 and shows the expiry prompt.
			if (Math.Abs (_subdata.Days) >= 4) {//仅限离线登陆3天
				var statDateConfirm = Instantiate (identifyPrefab) as GameObject;
				statDateConfirm.SetActive (true);
				IdentifyConfirmManager identifyConfirmContent = statDateConfirm.GetComponent<IdentifyConfirmManager> ();  
				if (identifyConfirmContent != null) {
					identifyConfirmContent.UpdateLabel ("当前离线登录已过期,请在线登录");
				}
				return;
			}

			// Offline login needs a stored non-empty password and both fields equal to the saved
			// values. Otherwise nothing happens and no message appears.
			if (!string.IsNullOrEmpty (_localPassword) && _userField.text == _localUserName && _passwordField.text == _localPassword) {
				//当前登录方式为离线登录，需要缓存一些基本信息
				VirtualCCHelper.IsOffLineUser = true;
				//3天内离线可用
				string compName = PlayerPrefs.GetString ("CompanyName", "示例公司");
				System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string> ();
				dic.Add ("SpaceInfo", compName);
				dic.Add ("CCUserInfo", _localUserName);
				MtaService.TrackCustomKVEvent ("LoginInfo", dic);
				SceneManager.LoadScene (1);
			}
		} else {
			_username = _userField.text;
			_password = _passwordField.text;
			// The button stays disabled until OnRequestFinished runs or building the request
			// throws.
			_button.interactable = false;

			try {
				//ERP
				string newUrl = string.Format (VirtualCCHelper.LoginToCC, Uri.EscapeDataString (_userField.text), Uri.EscapeDataString (_passwordField.text), "mobilecc");
				UnityEngine.Debug.Log ("new url:" + string.Format (VirtualCCHelper.LoginToCC, _userField.text, "***", "mobilecc"));

				HTTPRequest requestUser = new HTTPRequest (new Uri (newUrl), OnRequestFinished);
				requestUser.Timeout= TimeSpan.FromSeconds (3);
				requestUser.Send ();
			} catch (Exception ex) {
				UnityEngine.Debug.Log ("111:" + ex.ToString ());
				_button.interactable = true;
			}
		}
	}

	//登录请求回应
	private void OnRequestFinished (HTTPRequest request, HTTPResponse response)
	{
		// Re-enabled first, so every outcome below, including exceptions, leaves the button
		// usable.
		_button.interactable = true;

		try {
			if (response.IsSuccess) {
				MtaSendLoginInfo ();

				AuthenticateUser _user = JsonUtility.FromJson<AuthenticateUser> (System.Text.Encoding.UTF8.GetString (response.Data));
				// Agency id source: a null customer_id falls back to the user's id, an empty one
				// gives 0, and "42" parses to 42.
				if (_user.User.customer_id == null) {
					VirtualCCHelper.AgencyId = _user.id;
				} else {
					VirtualCCHelper.AgencyId = int.Parse (_user.User.customer_id == string.Empty ? "0" : _user.User.customer_id);
				}
				VirtualCCHelper.Handler = _user.name;
				//缓存名称
				PlayerPrefs.SetString ("username", _username);//当前登录用户名

				VirtualCCHelper.UserName = _username;

				// With remember on, the password and login time are saved for the offline path.
				// With it off, both are cleared and the flag is set to 0, so the next Start leaves
				// the fields unfilled.
				if (_rememberPasswordToggle.isOn) {
					//保存用户名、密码
					PlayerPrefs.SetInt ("rememberPassword", 1);	
					PlayerPrefs.SetString ("password", _password);

					PlayerPrefs.SetString ("lastLoginTime", string.Format ("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now));//上次密码登录时间
				} else {
					//清空用户名、密码
					PlayerPrefs.SetInt ("rememberPassword", 0);	
					PlayerPrefs.SetString ("password", null);
					PlayerPrefs.SetString ("lastLoginTime", null);
				}
				// Kept in a field because CheckValidityDate only runs later, from the token
				// callback.
				dayTime = _user.soft_days;
				//cc access_token
				HTTPRequest requestUser = new HTTPRequest (new Uri (VirtualCCHelper.GetAccessToken), HTTPMethods.Post, OnRequestUserFinished);
				requestUser.SetHeader ("Content-Type", "application/json; charset=UTF-8"); 
				requestUser.AddField ("client_id", VirtualCCHelper.AccessToken_ID);
				requestUser.AddField ("client_secret", VirtualCCHelper.AccessToken_Secret);
				requestUser.AddField ("grant_type", "password");
				requestUser.AddField ("username", _username);
				requestUser.AddField ("password", _password);
				requestUser.Timeout= TimeSpan.FromSeconds (5);
				requestUser.Send ();
			} else {
				try {
					ResponseValue _response = JsonUtility.FromJson<ResponseValue> (System.Text.Encoding.UTF8.GetString (response.Data));
					if (_response != null) {
						// A 404 status or a body that parses to null both show the outdated-server
						// message; other statuses show the server's Message.
						if (_response.StatusCode == 404) {
							LoginFailInfo ("提醒: 当前服务端版本过旧，请更新后登陆 ");
						} else {
							LoginFailInfo ("提醒: " + _response.Message);
						}
					} else {
						LoginFailInfo ("提醒: 当前服务端版本过旧，请更新后登陆 ");
					}
				} catch (Exception ex) {
					_button.interactable = true;
				}
			}
		} catch (Exception ex) {
			_button.interactable = true;
		}
	}



	private void LoginFailInfo (string _value)
	{
		var statDateConfirm = Instantiate (identifyPrefab) as GameObject;
		statDateConfirm.SetActive (true);
		IdentifyConfirmManager identifyConfirmContent = statDateConfirm.GetComponent<IdentifyConfirmManager> ();  
		if (identifyConfirmContent != null) {
			identifyConfirmContent.UpdateLabel (_value);
		}
	}

	private void OnRequestUserFinished (HTTPRequest originalRequest, HTTPResponse response)
	{
		// The token is stored only when the body parses and its code is 0. CheckValidityDate runs
		// whatever the outcome.
		if (response.IsSuccess) {
			UcenterUser ucenterUser = Newtonsoft.Json.JsonConvert.DeserializeObject<UcenterUser> (Encoding.UTF8.GetString (response.Data));

			if (ucenterUser != null) {
				if (ucenterUser.code == 0) {
					VirtualCCHelper.Access_token = ucenterUser.data.access_token;
				} else {
					Debug.Log ("ERP return Error:" + response.DataAsText);
				}
			}
		}
		CheckValidityDate (dayTime);
	}

	//统计登录信息
	private void MtaSendLoginInfo ()
	{
		string compName = PlayerPrefs.GetString ("CompanyName", "示例公司");

		System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string> ();
		dic.Add ("SpaceInfo", compName);
		dic.Add ("UserInfo", _username);

		MtaService.TrackCustomKVEvent ("LoginInfo", dic);
		// Records the login with the company name from PlayerPrefs, falling back to a built-in
		// default, and ends the login page timing.
		MtaService.TrackEndPage ("Exit_Login_ZenraVan");
	}



	private void CheckValidityDate (int dayTime)
	{
		// LevelSelect must sit on this same GameObject, because every path that continues calls
		// JumpLevel on it.
		LevelSelect _levelSelect = GetComponent<LevelSelect> ();
		var statDateConfirm = Instantiate (identifyPrefab) as GameObject;
		statDateConfirm.SetActive (true);
		IdentifyConfirmManager identifyConfirmContent = statDateConfirm.GetComponent<IdentifyConfirmManager> ();  
		if (identifyConfirmContent != null) {
			// Days above 15 jump to level 1 at once. For example, 10 shows a remaining-days
			// warning and jumps only when the user confirms with true. Zero or fewer shows the
			// expired message and stays on this screen.
			if (dayTime > 15) {
				_levelSelect.JumpLevel (1);
			} else if (dayTime > 0) {
				identifyConfirmContent.UpdateLabel (string.Format ("提醒: 当前剩余有效期{0}天,请及时续费", dayTime));
				identifyConfirmContent.OnIdentifyConfirm += (value) => {
					if (value) {
						_levelSelect.JumpLevel (1);
					}
				};
			} else {
				identifyConfirmContent.UpdateLabel (string.Format ("提醒: 当前账户已过期,请及时续费"));
			}
		}
	}



	private IEnumerator CloseMessage ()
	{
		yield return new WaitForSeconds (2);
		ShowMessage.SetActive (false);
	}

	/// <summary>
	/// Coroutine variant of the login: it calls the URL with the values inserted as given, then
	/// either shows ShowMessage for 2 seconds or stores the agency id and credentials and leaves
	/// the scene. The button is re-enabled after either branch.
	/// </summary>
	private IEnumerator LogInToCCGet (string _url, string _username, string _password)
	{
		_button.interactable = false;
		string url = string.Format (_url, _username, _password, "mobilecc");

		WWW getData = new WWW (url);
		yield return getData;

		if (getData.error != null) {
			Debug.Log ("LogInToCC error:" + getData.error);
			AuthenticateUserError authError = JsonUtility.FromJson<AuthenticateUserError> (getData.text);

			//显示提示，2秒后隐藏
			if (ShowMessage) {
				ShowMessage.SetActive (true);
			}
			StartCoroutine (CloseMessage ());
		} else {
			AuthenticateUser _user = JsonUtility.FromJson<AuthenticateUser> (System.Text.Encoding.UTF8.GetString (getData.bytes));
			VirtualCCHelper.AgencyId = int.Parse (_user.User.customer_id == string.Empty ? "0" : _user.User.customer_id);
			//读到JSON文本数据后，改变场景
			LevelSelect _levelSelect = this.GetComponent<LevelSelect> ();
			// Uses LevelSelect when it is present; otherwise it loads scene 1 directly.
			if (_levelSelect != null) {

				//判断用户名密码是否缓存
				PlayerPrefs.SetString ("username", _username);
				if (_rememberPasswordToggle.isOn) {
					//保存用户名、密码
					PlayerPrefs.SetInt ("rememberPassword", 1);	
					PlayerPrefs.SetString ("password", _password);

					PlayerPrefs.SetString ("lastLoginTime", string.Format ("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now));
				} else {
					//清空用户名、密码
					PlayerPrefs.SetInt ("rememberPassword", 0);	
					PlayerPrefs.SetString ("password", null);
					PlayerPrefs.SetString ("lastLoginTime", null);
				}

				_levelSelect.JumpLevel (1);
			} else {
				SceneManager.LoadScene (1);
			}
		}


		_button.interactable = true;
	}

	//退出应用程序 android/iPad
	public void DoExit ()
	{
		var control = confirmViewGameObject.GetComponent<CCMainConfirmView> ();
		// Quit runs only from the dialog's OK handler, after the user confirms.
		control.showDialog ("提示", "确定退出应用吗?");
		control.removeAllDelegate ();
		control.onOkButton += () => {
			Application.Quit ();	
		};
	}

	/// <summary>
	/// Shape of the error body read by OnRequestFinished when the login response is not a success.
	/// </summary>
	public class ResponseValue
	{
		public string Message;
		public int StatusCode;
	}

}
