/*
 * Checks for a newer app version each time the component is enabled. It fetches JSON from
 * VirtualSunHouseHelper.GetVersionServerURL and picks the entry for the running mobile platform.
 * When that version is higher than Application.version, it opens the update dialog on the
 * CCVersionUpdateView found on updateViewGameObject. The request is asynchronous, so the check
 * finishes in OnRequestFinished after the response arrives.
 */
using Assets.Scripts.Comm;
using BestHTTP;
using System;
using UnityEngine;


namespace Assets.Scripts.Views
{
    /// <summary>
    /// CC的关于我们的动态检测。
    /// </summary>
    public class CCVersionChecker : MonoBehaviour
    {
        /// <summary>
        /// 提示更新的窗口的Mediator
        /// </summary>
        public GameObject updateViewGameObject;

        public GameObject background;

        public GameObject downLoadPanel;

        /// <summary>
        /// Hides all three objects once; they stay hidden unless a newer version makes the update
        /// view show its dialog.
        /// </summary>
        void Start()
        {
            downLoadPanel.SetActive(false);
            background.SetActive(false);
            updateViewGameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Every re-enable sends a new check with a 3-second timeout.
        /// </summary>
        void OnEnable()
        {
            HTTPRequest checkVersion = new HTTPRequest(
                new Uri(VirtualSunHouseHelper.GetVersionServerURL),
                new OnHttpResponseDelegate(OnRequestFinished));
            checkVersion.Timeout = TimeSpan.FromSeconds(3);
            checkVersion.Send();
        }

        private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
        {
            // A timeout, a network failure or a non-success status is ignored without any message.
            if (response != null && response.IsSuccess)
            {
                try
                {
                    // JsonUtility maps JSON keys to field names exactly, so the server must use
                    // the keys Android and iOS.
                    VersionDict version = JsonUtility.FromJson<VersionDict>(System.Text.Encoding.UTF8.GetString(response.Data));
                    VersionObject versionObject = null;
                    // The editor and desktop platforms leave versionObject null, so no dialog
                    // appears there.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        versionObject = version.Android;
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        versionObject = version.iOS;
                    }
                    if (versionObject != null)
                    {
                        Debug.Log("versionObject " + versionObject.download_url);
                        string newVersion = versionObject.version;
                        string oldVersion = Application.version;
                        // System.Version compares each part as a number, so "1.2.10" is higher
                        // than "1.2.9". A string it can't parse throws FormatException, which the
                        // catch below logs.
                        Version newVn = new Version(newVersion);
                        Version curVn = new Version(oldVersion);
                        if (newVn > curVn)
                        {
                            CCVersionUpdateView view = updateViewGameObject.GetComponent<CCVersionUpdateView>();
                            //弹出更新界面
                            view.showDialog("新版本", versionObject.note.Length > 0 ? versionObject.note : "是否更新新版本", versionObject);
                            view.removeAllDelegate();
                            view.onOkButton += delegate ()
                            {
                            };
                        }
                    }
                }catch(Exception e)
                {
                    // Any parse or UI exception is only logged, and the user sees nothing.
                    Debug.Log(e);
                }
            }
        }
    }

    /// <summary>
    /// Serializable is required for JsonUtility to fill these classes.
    /// </summary>
    [Serializable]
    public class VersionObject
    {
        public string version;
        public string note;//更新内容
        public string download_url;
    }

    [Serializable]
    public class VersionDict
    {
        public VersionObject Android;
        public VersionObject iOS;
    }

}
