/*
 * Shows a registration dialog that takes a company name and registration code and checks them with
 * a registration server over HTTP. On success it stores the returned server address and path in
 * VirtualCCHelper and PlayerPrefs, then reloads the active scene. Start fills the fields from
 * saved prefs, and Init copies any saved server settings back into VirtualCCHelper. showMessage
 * gives short feedback that hides after two seconds. The OK and Cancel handlers raise public
 * events, which removeAllDelegate can clear.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zentanex.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    public class SwitchServerView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject titleTextGameObject;
        public GameObject dialogGameObject;
        public GameObject inputFieldGameObject;
        public GameObject inputFieldPasswordGameObject;
        public GameObject ShowMessage;

        public delegate void okButtonEventHandler();
        public delegate void cancelButtonEventHandler();

        public event okButtonEventHandler onOkButton;
        public event cancelButtonEventHandler onCancelButton;

        /// <summary>
        /// Set in Start, so onOkButtonClicked depends on Start having run.
        /// </summary>
        private HttpClient httpClient;

        internal void Init()
        {
            Debug.Log("Init");
            // Leaves VirtualCCHelper untouched when no server settings are saved.
            updateServerIP();
        }

        // Use this for initialization
        void Start()
        {
            Debug.Log("Start");
            ShowMessage.SetActive(false);
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
            // Pre-fills the name and code fields from PlayerPrefs, falling back to built-in
            // defaults when nothing is saved.
            string companyName= PlayerPrefs.GetString("CompanyName", "家装门窗门店专用系统");
            inputFieldGameObject.GetComponent<InputField>().text = companyName;
            string companySN = PlayerPrefs.GetString("CompanySN", "YOUR_COMPANY_SN");
            inputFieldPasswordGameObject.GetComponent<InputField>().text = companySN;
        }
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                // Unsubscribes each handler in the invocation list, leaving the event null
                // afterwards.
                Delegate[] invokeArray = onOkButton.GetInvocationList();
                for (int i = 0; i < invokeArray.Length; i++)
                {
                    onOkButton -= invokeArray[i] as okButtonEventHandler;
                }
            }
            if (onCancelButton != null)
            {
                Delegate[] invokeArray = onCancelButton.GetInvocationList();
                for (int i = 0; i < invokeArray.Length; i++)
                {
                    onCancelButton -= invokeArray[i] as cancelButtonEventHandler;
                }
            }
        }

        void showMessage(string message) {
            ShowMessage.GetComponent<Text>().text = message;
            if (ShowMessage)
            {
                ShowMessage.SetActive(true);
            }
            // Each call starts its own two-second hide, so an earlier coroutine can hide a message
            // shown soon after it.
            StartCoroutine(CloseMessage());
        }

        IEnumerator CloseMessage()
        {
            yield return new WaitForSeconds(2);
            ShowMessage.SetActive(false);
        }


        public void showDialog(string title)
        {
            dialogBgGameObject.SetActive(true);
            dialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
        }

        void updateServerIP()
        {
            String localServerIP = PlayerPrefs.GetString("ServerIP", String.Empty);
            String localServerName = PlayerPrefs.GetString("ServerName", String.Empty);
            // Both values must be non-empty; otherwise VirtualCCHelper keeps what it already had.
            if (localServerIP.Length > 0 && localServerName.Length > 0)
            {
                VirtualCCHelper.ServerIP = localServerIP;
                VirtualCCHelper.ServerName = localServerName;
            }
        }

        public void onOkButtonClicked()
        {
            string company = inputFieldGameObject.GetComponent<InputField>().text;
            string pwd = inputFieldPasswordGameObject.GetComponent<InputField>().text;
            // An empty name or code shows a message and sends no request.
            if (string.IsNullOrEmpty(company) || string.IsNullOrEmpty(pwd))
            {
                showMessage("名称和注册码不能为空！");
                return;
            }
            try
            {
                string registerServer = "http://registry.example/appindex/?r=register/confirm&company={0}&sn={1}";
                // Both inputs are URL-escaped before they go into the query string.
                string urlPath = string.Format(registerServer, Uri.EscapeDataString(company), Uri.EscapeDataString(pwd));
                // The reply text is handled in this callback.
                httpClient.BeginGetHttpContent(urlPath, (result) => {
                    // Turns an empty value such as "id":, into "id":"", so the text is valid JSON
                    // for JsonUtility.
                    result = result.Replace(":,", ":\"\",");
                    print(result);
                    RegisterData registerData = JsonUtility.FromJson<RegisterData>(result);
                    // A missing result or an id of 0 counts as a rejected code.
                    if (registerData == null || (int.Parse(registerData.id)) == 0)
                    {
                        showMessage("注册码不正确，请联系示例科技工程师！");
                        return;
                    }
                    // An address of exactly localhost skips the emptiness check; any other address
                    // needs both url and path set.
                    if (registerData.wincc_url.CompareTo("localhost") != 0)
                    {
                        if (string.IsNullOrEmpty(registerData.wincc_url) || string.IsNullOrEmpty(registerData.wincc_path))
                        {
                            showMessage("后台服务未开启，请联系示例科技工程师！");
                            return;
                        }
                    }
                    VirtualCCHelper.ServerIP = registerData.wincc_url;
                    VirtualCCHelper.ServerName = registerData.wincc_path;
                    PlayerPrefs.SetString("ServerIP", VirtualCCHelper.ServerIP);
                    PlayerPrefs.SetString("ServerName", VirtualCCHelper.ServerName);
                    PlayerPrefs.SetString("CompanyName", company);
                    PlayerPrefs.SetString("CompanySN", pwd);
                    // Reapplies the just-saved values through the same path Init uses.
                    updateServerIP();
                    dialogBgGameObject.SetActive(false);
                    dialogGameObject.SetActive(false);
                    if (onOkButton != null) onOkButton();

                    //重启软件
                    PlayerPrefs.DeleteAll();
                    // DeleteAll above wipes every saved preference, so only the server and company
                    // values are written back before the scene reloads.
                    PlayerPrefs.SetString("ServerIP", VirtualCCHelper.ServerIP);
                    PlayerPrefs.SetString("ServerName", VirtualCCHelper.ServerName);
                    PlayerPrefs.SetString("CompanyName", company);
                    PlayerPrefs.SetString("CompanySN", pwd);
                    // Reloading the active scene by build index starts it again with the new
                    // server settings.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    return;
                });
            }
            catch (Exception) { 
            
            }
        }

        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            dialogGameObject.SetActive(false);

            if (onCancelButton != null) onCancelButton();
        }
    }
}
