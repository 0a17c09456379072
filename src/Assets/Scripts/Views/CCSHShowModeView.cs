/*
 * Awake publishes the view in VirtualSunHouseHelper. Init, called by the mediator, wires the two
 * buttons, caches their images and the 3D camera from VirtualSunHouseHelper, and forces the 2D
 * state. Each mode switch updates the shared show mode and recalculates every AnyFrame. It then
 * sets camera depth, reflection and mask, raises UpdateBarSignal, and posts an EnterMode
 * notification after a short delay.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Comm;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Switches between the 2D and 3D display. It keeps the button sprites, the 3D camera,
    /// reflection intensity and the mask in step with VirtualSunHouseHelper.GALSARENShowMode.
    /// </summary>
    public class CCSHShowModeView : View
    {
        public GameObject MaskObject;

        public GameObject TwoObject;

        public GameObject ThreeObject;

        //UI Button
        public Sprite TwoUnSelect;
        public Sprite TwoSelect;
        public Sprite ThreeUnSelect;
        public Sprite ThreeSelect;

        //按钮对象
        private Button twoBtn;
        private Button threeBtn;

        //按钮-显示图片-替换
        private Image twoImg;
        private Image threeImg;

        //3D相机
        private Camera threeCamera;

        //3D物体
        private GameObject threeDCameraObject;

        //界面更新Signal
        public Signal UpdateBarSignal = new Signal();

        /// <summary>
        /// Publishes this instance through VirtualSunHouseHelper.CCShowModeView as soon as the
        /// component wakes, independently of Init.
        /// </summary>
        void Awake ()
        {
            //初始化节点
            VirtualSunHouseHelper.CCShowModeView = this;
        }
        /// <summary>
        /// VirtualSunHouseHelper.CameraThree and CameraThreeObject must be set beforehand, because
        /// InitTwoMode writes to both right away. Button listeners are added only when a Button
        /// component exists, while the Image lookups have no such check.
        /// </summary>
        internal void Init()
        {
            twoBtn = TwoObject.GetComponent<Button>();
            threeBtn = ThreeObject.GetComponent<Button>();
            if(twoBtn!=null)
            {
                twoBtn.onClick.AddListener(DoTwoMode);
            }
            if(threeBtn!=null)
            {
                threeBtn.onClick.AddListener(DoThreeMode);
            }
            twoImg = TwoObject.GetComponent<Image>();
            threeImg = ThreeObject.GetComponent<Image>();
            threeCamera = VirtualSunHouseHelper.CameraThree;
            threeDCameraObject = VirtualSunHouseHelper.CameraThreeObject;
            InitTwoMode();
        }

        public void DoThreeMode()
        {
            // Returning when already in 3D keeps a repeated click from recalculating frames and
            // posting a second EnterMode notification.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                return;

            twoImg.sprite = TwoUnSelect;
            threeImg.sprite = ThreeSelect;
            VirtualSunHouseHelper.GALSARENShowMode = ShowMode.ThreeDMode;
            // Frames are recalculated after GALSARENShowMode changes, so ReCal sees the new mode.
            Update3D();
            threeDCameraObject.SetActive(true);
            // Depth 2 makes the 3D camera render after cameras of lower depth, so it draws over
            // them. DoTwoMode and InitTwoMode set it back to 0.
            threeCamera.depth = 2;
            RenderSettings.reflectionIntensity = 0.85f;
            MaskObject.SetActive(true);
            UpdateUI();
            StartCoroutine(SendThreeModeMessage());
        }

        private void DoTwoMode()
        {
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                return;
            }
            twoImg.sprite = TwoSelect;
            threeImg.sprite = ThreeUnSelect;
            VirtualSunHouseHelper.GALSARENShowMode = ShowMode.TwoDMode;
            Update3D();

            threeCamera.depth = 0;
            threeDCameraObject.SetActive(false);
            RenderSettings.reflectionIntensity = 0;
            MaskObject.SetActive(false);
            UpdateUI();
            StartCoroutine(SendTwoModeMessage());
        }


        /// <summary>
        /// TypeName is filtered first and the entry is then cast, so an entry named AnyFrame that
        /// is not actually an AnyFrame is skipped.
        /// </summary>
        private void Update3D()
        {
            foreach(var item in VirtualSunHouseHelper.GALSARENObjectScript)
            {
                if(item.Value.TypeName == "AnyFrame")
                {
                    AnyFrame anyFrame = item.Value as AnyFrame;
                    if(anyFrame!=null)
                    {
                        anyFrame.ReCal();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike DoTwoMode, this sets the 2D state unconditionally. There is no early return, no
        /// frame recalculation and no EnterMode notification, only the UpdateBarSignal dispatch.
        /// </summary>
        private void InitTwoMode()
        {
            twoImg.sprite = TwoSelect;
            threeImg.sprite = ThreeUnSelect;
            VirtualSunHouseHelper.GALSARENShowMode = ShowMode.TwoDMode;
            threeCamera.depth = 0;
            threeDCameraObject.SetActive(false);
            RenderSettings.reflectionIntensity = 0;
            MaskObject.SetActive(false);
            UpdateUI();
        }

        private void UpdateUI()
        {
            UpdateBarSignal.Dispatch();
        }

        /// <summary>
        /// After the 0.05 second wait, EnterMode listeners hear of the switch only once the camera,
        /// mask and UpdateBarSignal changes are already made.
        /// </summary>
        private IEnumerator SendThreeModeMessage()
        {
            yield return new WaitForSeconds(0.05f);
            NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "ThreeMode");
        }

        private IEnumerator SendTwoModeMessage()
        {
            yield return new WaitForSeconds(0.05f);
            NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "TwoMode");
        }
    }
}
