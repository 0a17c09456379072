/*
 * Smaller edit panel for a FrameBEW that shows one dimension field at a time, chosen by the name
 * of VirtualCCHelper.CurrentGameObject. The flow is Init, SetFrame, Refresh, then submit. Submit
 * builds a fresh UIFrameBEWParameter and copies the join types, wall height, P1 and bar info modes
 * unchanged from the frame into both PreData and CurrentData. It takes the width and both heights
 * from the inputs, dispatches the parameter on ClickSignal and slides the panel off screen; cancel
 * only slides it away.
 */
namespace Assets.Scripts.Views
{
    using Assets.Scripts.Comm;
    using DG.Tweening;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class CCUIFrameBEWAncillaryView : strange.extensions.mediation.impl.View
    {
        public GameObject WidthInputObject;
        public GameObject LeftHeightInputObject;
        public GameObject RightHeightInputObject;


        public GameObject SubmitObject;
        public GameObject CancelObject;

        private InputField _widthInput;
        private InputField _leftHeightInput;
        private InputField _rightHeightInput;
        private InputField _wallHeightInput;

        private Button _submitButton;
        private Button _cancelButtom;
        private FrameBEW _frameBevelEdgeWindow;

        public GameObject BackGround;

        private CommandType type = CommandType.Update_FrameBEW;
        /// <summary>
        /// Guards against a second submit, e.g. a button click followed by the return signal, until
        /// OnEnable clears it when the panel is shown again.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIFrameBEWParameter> ClickSignal = new Signal<UIFrameBEWParameter>();

        /// <summary>
        /// Must run before Refresh and submit, which use the cached InputFields.
        /// </summary>
        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _leftHeightInput = LeftHeightInputObject.GetComponentInChildren<InputField>();
            _rightHeightInput = RightHeightInputObject.GetComponentInChildren<InputField>();

            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(this.OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(this.OnCancelButtonClick);
            }
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// Needs SetFrame to have been called, because the frame is read directly. Hidden inputs
        /// are still parsed; they hold the values Refresh wrote from the frame, so only the shown
        /// field is effectively edited.
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!this.gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            float wallHeight = _frameBevelEdgeWindow.WallHeightMM;
            float leftHeight = _frameBevelEdgeWindow.LeftHeightMM;
            float rightHeight = _frameBevelEdgeWindow.RightHeightMM;



            UIFrameBEWParameter uiFrameParameter = new UIFrameBEWParameter();
            uiFrameParameter.type = type;
            uiFrameParameter.FrameBEW = _frameBevelEdgeWindow;

            uiFrameParameter.PreData.BarJonType = _frameBevelEdgeWindow.FrameBarJoinType;
            uiFrameParameter.PreData.QuaDrangleBarJoinType = _frameBevelEdgeWindow.QuaDrangleBarJoinType;
            uiFrameParameter.PreData.WallHeightMM = _frameBevelEdgeWindow.WallHeightMM;
            uiFrameParameter.PreData.P1MM = _frameBevelEdgeWindow.P1MM;
            uiFrameParameter.PreData.BEWWidthMM = _frameBevelEdgeWindow.BEWWidthMM;
            uiFrameParameter.PreData.LeftHeightMM = _frameBevelEdgeWindow.LeftHeightMM;
            uiFrameParameter.PreData.RightHeightMM = _frameBevelEdgeWindow.RightHeightMM;
            uiFrameParameter.PreData.hBarInfoModeEnum = _frameBevelEdgeWindow.HBarInfoMode;
            uiFrameParameter.PreData.vBarInfoModeEnum = _frameBevelEdgeWindow.VBarInfoMode;

            uiFrameParameter.CurrentData.BarJonType = _frameBevelEdgeWindow.FrameBarJoinType;
            uiFrameParameter.CurrentData.QuaDrangleBarJoinType = _frameBevelEdgeWindow.QuaDrangleBarJoinType;
            uiFrameParameter.CurrentData.WallHeightMM = wallHeight;
            uiFrameParameter.CurrentData.P1MM = _frameBevelEdgeWindow.P1MM;
            // float.Parse throws on non-numeric text before _closing is set, so the panel stays
            // open.
            uiFrameParameter.CurrentData.BEWWidthMM = float.Parse(_widthInput.text);
            uiFrameParameter.CurrentData.LeftHeightMM = float.Parse(_leftHeightInput.text);
            uiFrameParameter.CurrentData.RightHeightMM = float.Parse(_rightHeightInput.text);
            uiFrameParameter.CurrentData.hBarInfoModeEnum = _frameBevelEdgeWindow.HBarInfoMode;
            uiFrameParameter.CurrentData.vBarInfoModeEnum = _frameBevelEdgeWindow.VBarInfoMode;

            // -1 means the frame was not found by reference in ReleationMap; a later matching key
            // overwrites an earlier one.
            uiFrameParameter.TargetID = -1;

            foreach (System.Collections.Generic.KeyValuePair<int, Interface.CCBase> pair in VirtualCCHelper.ReleationMap)
            {
                Frame t = pair.Value as Frame;
                if (t != null && t == _frameBevelEdgeWindow)
                {
                    uiFrameParameter.TargetID = pair.Key;
                }
            }

            _closing = true;
            ClickSignal.Dispatch(uiFrameParameter);

            // Target x is screen width plus half the panel width plus 10, e.g. 1280 + 150 + 10 =
            // 1440 for a 300-wide panel. The background and panel are hidden only when the 0.5 s
            // tween completes.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Dispatches nothing; it only marks the panel as closing and slides it off the same way as
        /// submit.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;

            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        public void SetFrame(FrameBEW frameBevelEdgeWindow)
        {
            this._frameBevelEdgeWindow = frameBevelEdgeWindow;
        }

        public void Refresh()
        {
            if (_frameBevelEdgeWindow == null)
            {
                return;
            }

            // Unlike the full panel, values here are written with plain ToString and no MMAccuracy
            // format.
            _widthInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.BEWWidthMM).ToString();
            _leftHeightInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.LeftHeightMM).ToString();
            _rightHeightInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.RightHeightMM).ToString();


            // The clicked label's name picks one field to show and focus; any other name leaves
            // the fields' visibility as it was.
            if (VirtualCCHelper.CurrentGameObject.name == "FrameHDownValue"
                || VirtualCCHelper.CurrentGameObject.name == "FrameHUpValue")
            {
                LeftHeightInputObject.SetActive(false);
                RightHeightInputObject.SetActive(false);
                WidthInputObject.SetActive(true);
                _widthInput.ActivateInputField();

            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameVLeftValue")
            {
                LeftHeightInputObject.SetActive(true);
                RightHeightInputObject.SetActive(false);
                WidthInputObject.SetActive(false);
                _leftHeightInput.ActivateInputField();

            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameVRightValue")
            {
                LeftHeightInputObject.SetActive(false);
                RightHeightInputObject.SetActive(true);
                WidthInputObject.SetActive(false);
                _rightHeightInput.ActivateInputField();
            }
        }
    }
}
