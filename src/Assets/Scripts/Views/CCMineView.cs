/*
 * Drives the slide-in "mine" side menu. showDialog shows the background and the dialog and uses
 * DOTween to move the left panel to half its own width. Each menu button slides the panel back to
 * the negative of that offset over 0.5 s. Only when that tween completes does it hide the dialog
 * and open the chosen view or a confirmation. sizeDeltaX is written only by showDialog, so it
 * stays zero until the menu has been shown once.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home.Event;
using Assets.Scripts.Comm;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMineView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject mineDialogGameObject;
        public GameObject leftPanelGameObject;

        public GameObject headIconImageGameObject;
        public GameObject nameTextGameObject;
        public GameObject aboutViewGameObject;
        public GameObject orderListViewGameObject;
        public GameObject myorderListViewGameObject;
        public GameObject settingViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject exitAppButton;
        /// <summary>
        /// Half the panel width, set in showDialog. A 400-wide panel opens at x = 200 and closes to
        /// x = -200.
        /// </summary>
        private float sizeDeltaX;


        internal void Init()
        {
        }

        private void Start()
        {
            // Shows the name stored under the PlayerPrefs key "username", or an empty string when
            // no value is stored.
            nameTextGameObject.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetString("username");
            // On iPhone builds the exit button is hidden.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                exitAppButton.SetActive(false);
        }

        public void showDialog()
        {
            dialogBgGameObject.SetActive(true);
            mineDialogGameObject.SetActive(true);
            sizeDeltaX = leftPanelGameObject.GetComponent<RectTransform>().sizeDelta.x * 0.5f;
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(sizeDeltaX, 0.5f).OnComplete(delegate
            {
            });
        }

        public void onMyOrderButtonClicked()
        {
            // The dialog is hidden in OnComplete, so it stays visible while the panel slides out.
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                orderListViewGameObject.SetActive(true);
            });
        }

        public void onMyMainOrderButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                myorderListViewGameObject.SetActive(true);
            });
        }

        public void onSettingButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                settingViewGameObject.SetActive(true);
            });
        }

        public void onAboutButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                // The about view is opened through its own showDialog rather than by SetActive.
                aboutViewGameObject.GetComponent<CCAboutView>().showDialog();
            });
        }

        public void onCloseButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
            });
        }

        public void onBackButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                confirmView.showDialog("提示", "确定退出门窗设计吗?");
                // Clears OK handlers left from earlier uses of the shared confirm dialog so only
                // this one runs.
                confirmView.removeAllDelegate();
                confirmView.onOkButton += delegate
                {
                    // Confirming sends a TURNHOME event through the App event dispatcher.
                    Assets.Scripts.App.Core.App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
                };
            });

        }
        public void onExitButtonClicked()
        {
            leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-sizeDeltaX, 0.5f).OnComplete(delegate
            {
                dialogBgGameObject.SetActive(false);
                mineDialogGameObject.SetActive(false);
                CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                confirmView.showDialog("提示", "确定退出应用吗?");
                confirmView.removeAllDelegate();
                confirmView.onOkButton += delegate
                {
                    // Application.Quit has no effect when run inside the Unity editor.
                    Application.Quit();
                };
            });
        }

    }
}
