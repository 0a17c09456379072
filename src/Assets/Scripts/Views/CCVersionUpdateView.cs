/*
 * Shows the update dialog, passes on its confirm and cancel clicks, and on platforms that download
 * a package drives that download and its install. showDialog stores the VersionObject and opens
 * the dialog. onOkButtonClicked raises onOkButton, then picks a path by platform. Windows and
 * Android swap to the download panel and ask the sibling CCVersionUpdater for "update.apk" in
 * RootFolderPath. iOS opens download_url, while macOS and WebGL only close. The progress callback
 * that Start registers fills the download panel and, on FINISHED, closes the dialog and calls
 * InstallApk. Start and showDialog must both run before the OK button is used.
 */
using UnityEngine;
using System;
using strange.extensions.mediation.impl;
using Assets.House.Scripts.Net.Message;

namespace Assets.Scripts.Views
{
    public class CCVersionUpdateView : View
    {
        /// <summary>
        /// Raised first by onOkButtonClicked, before any platform branch, so subscribers see the
        /// click even where the dialog only closes.
        /// </summary>
        public delegate void okButtonEventHandler();
        public event okButtonEventHandler onOkButton;

        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;

        public GameObject dialogBgGameObject;
        public GameObject updateDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject contentTextGameObject;
        public GameObject confirmPanelGameObject;
        public GameObject downLoadPanelGameObject;
        public GameObject sliderGameObject;
        public GameObject rateGameObject;
        public GameObject infoGameObject;
        public GameObject perCentGameObject;

        /// <summary>
        /// Taken from the same GameObject in Start and null until then; its progressCallback drives
        /// the download panel.
        /// </summary>
        private CCVersionUpdater _versionUpdater;
        /// <summary>
        /// Set with apkName in onOkButtonClicked and read by InstallApk, so both stay empty unless
        /// a download was started.
        /// </summary>
        private string installPath = string.Empty;
        private string apkName = string.Empty;

        /// <summary>
        /// Stored by showDialog; onOkButtonClicked reads its download_url.
        /// </summary>
        private VersionObject _versionObject;

        internal void Init() { }

        private void Start()
        {
            _versionUpdater = GetComponent<CCVersionUpdater>();
            _versionUpdater.progressCallback += (long curr, long length, float rate, DownloadState state) =>
            {

                // Multiplying by 1f makes the long division a float ratio, e.g. 5,242,880 of
                // 10,485,760 bytes gives a slider value of 0.5.
                sliderGameObject.GetComponent<UnityEngine.UI.Slider>().value = 1f * curr / length;
                Debug.Log("value:" + 1f * curr / length);
                // rate is divided by 1024 for display, so 2048 shows as "2k/s".
                rateGameObject.GetComponent<UnityEngine.UI.Text>().text = "下载速度：" + rate / 1024 + "k/s ";
                // Integer division of longs truncates to whole megabytes, e.g. 5,767,168 bytes
                // shows as 5M.
                infoGameObject.GetComponent<UnityEngine.UI.Text>().text = string.Format("已下载：{0}M 总：{1}M", curr / 1024 / 1024, length / 1024 / 1024);
                // N0 rounds the percentage to a whole number, e.g. 49.6 shows as "50%".
                perCentGameObject.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:N0}%", 100f * curr / length);
                // Finishing the download closes the dialog and starts the install with the path
                // and name chosen in onOkButtonClicked.
                if (state == DownloadState.FINISHED)
                {
                    dialogBgGameObject.SetActive(false);
                    updateDialogGameObject.SetActive(false);
                    InstallApk();

                }
            };
        }

        /// <summary>
        /// Walks a copy of each invocation list and unsubscribes every handler, leaving both events
        /// null.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                Delegate[] tmpInvokeArray = onOkButton.GetInvocationList();

                for (int i = 0; i < tmpInvokeArray.Length; i++)
                {
                    onOkButton -= tmpInvokeArray[i] as okButtonEventHandler;
                }
            }

            if (onCancelButton != null)
            {
                Delegate[] tmpInvokeArray = onCancelButton.GetInvocationList();

                for (int i = 0; i < tmpInvokeArray.Length; i++)
                {
                    onCancelButton -= tmpInvokeArray[i] as cancelButtonEventHandler;
                }
            }
        }

        /// <summary>
        /// Must run before the OK button is pressed, because the OK handler reads the stored
        /// version's download_url.
        /// </summary>
        public void showDialog(string title, string content, VersionObject versionObject)
        {
            _versionObject = versionObject;

            dialogBgGameObject.SetActive(true);
            updateDialogGameObject.SetActive(true);

            titleTextGameObject.GetComponent<UnityEngine.UI.Text>().text = title;
            contentTextGameObject.GetComponent<UnityEngine.UI.Text>().text = content;
        }

        public void onOkButtonClicked()
        {
            if (onOkButton != null)
                onOkButton();

            // Windows takes the same download path as Android.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                confirmPanelGameObject.SetActive(false);
                downLoadPanelGameObject.SetActive(true);

                installPath = Comm.VirtualSunHouseHelper.RootFolderPath;
                apkName = "update.apk";
                // Runs asynchronously; progress and completion arrive through the callback
                // registered in Start.
                _versionUpdater.DownloadApkAsync(_versionObject.download_url, string.Empty, installPath, apkName);
            }
            else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            {
                // On macOS the dialog just closes with no download.
                dialogBgGameObject.SetActive(false);
                updateDialogGameObject.SetActive(false);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                confirmPanelGameObject.SetActive(false);
                downLoadPanelGameObject.SetActive(true);

                installPath = Comm.VirtualSunHouseHelper.RootFolderPath;

                apkName = "update.apk";

                _versionUpdater.DownloadApkAsync(_versionObject.download_url, string.Empty, installPath, apkName);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                dialogBgGameObject.SetActive(false);
                updateDialogGameObject.SetActive(false);

                // On iOS the system handles the download link and the dialog closes.
                Application.OpenURL(_versionObject.download_url);
            }
            else if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // WebGL only closes the dialog.
                dialogBgGameObject.SetActive(false);
                updateDialogGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the dialog before raising onCancelButton, so handlers run with it already closed.
        /// </summary>
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            updateDialogGameObject.SetActive(false);

            if (onCancelButton != null)
                onCancelButton();
        }

        /// <summary>
        /// Creates the Java helper object, fetches the current activity from UnityPlayer and passes
        /// it, installPath and apkName to the helper's static InstallApk. Each failed lookup logs
        /// an error and returns, and the using blocks release the Java references.
        /// </summary>
        public void InstallApk()
        {
            Debug.Log("Init APK   Path:" + installPath + apkName);
            Debug.Log("begin install");
            using (AndroidJavaObject androidHelper = new AndroidJavaObject("com.thinker.androidhelper.AndroidHelper"))
            {
                if (androidHelper == null)
                {
                    Debug.LogError("VersionUpdater: Failed to get com.thinker.androidhelper.AndroidHelper");
                    return;
                }

                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    if (unityPlayer == null)
                    {
                        Debug.LogError("VersionUpdater: Failed to get com.unity3d.player.UnityPlayer");
                        return;
                    }

                    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    if (activity == null)
                    {
                        Debug.LogError("VersionUpdater: Failed to get currentActivity");
                        return;
                    }
                    androidHelper.CallStatic("InstallApk", activity, installPath, apkName);
                }
            }
        }
    }
}
