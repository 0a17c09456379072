/*
 * Edits a frame's width or height through input fields, showing the one that matches the handle
 * that was clicked. Refresh fills both fields from the frame and shows only one of them. Submit
 * turns the typed values into new corner points and sends them with the unchanged values through
 * ClickSignal, and cancel just slides the panel away. SetFrame must be called before Refresh or
 * submit.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameAncillaryView : View
    {
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;

        private InputField _widthInput;
        private InputField _heightInput;
        private InputField _wallHeightInput;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Frame being edited, assigned only by SetFrame. Refresh returns early while it is null.
        /// </summary>
        private Frame _frame;

        public GameObject BackGround;
        private CommandType type = CommandType.Update_Frame;
        /// <summary>
        /// Set when submit or cancel begins closing. Submit returns early while it is set, and
        /// OnEnable clears it.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }
        public Signal<UIFrameParameter> ClickSignal = new Signal<UIFrameParameter>();

        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }
        }

        private void Update()
        {
        }

        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }
            // The join type sent is the one the frame already has.
            var setBarJoinType = _frame.FrameBarJoinType;
            // Read from the same property that CurrentData.P1MM uses below, so the vertical shift
            // applied to P1MM is the difference between these two reads.
            var wallHeightTemp = _frame.WallHeightMM;

            var parameter = new UIFrameParameter();
            parameter.type = type; //此处为CommandType
            parameter.Frame = _frame;
            //原始数据
            parameter.PreData.BarJonType = _frame.FrameBarJoinType;
            parameter.PreData.WallHeightMM = _frame.WallHeightMM;
            parameter.PreData.P1MM = _frame.P1MM;
            parameter.PreData.P2MM = _frame.P2MM;
            parameter.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            parameter.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;
            //当前数据
            parameter.CurrentData.BarJonType = setBarJoinType;
            parameter.CurrentData.WallHeightMM = _frame.WallHeightMM;
            parameter.CurrentData.P1MM = _frame.P1MM + new Vector2(0, _frame.WallHeightMM - wallHeightTemp);
            // The width field shows WidthMM plus both side offsets, so those offsets are
            // subtracted back here. For example, WidthMM 1000 with offsets 50 and 30 shows 1080,
            // and typing 1200 gives an x span of 1120. float.Parse throws on empty or non-numeric
            // text, and that happens before _closing is set.
            parameter.CurrentData.P2MM = parameter.CurrentData.P1MM + new Vector2(
                                             float.Parse(_widthInput.text) -
                                             (_frame.LeftXOffsetMM + _frame.RightXOffsetMM),
                                             float.Parse(_heightInput.text));
            parameter.CurrentData.hBarInfoModeEnum = _frame.HBarInfoMode;
            parameter.CurrentData.vBarInfoModeEnum = _frame.VBarInfoMode;
            // TargetID becomes the last key whose value is this same frame instance, compared by
            // reference.
            parameter.TargetID = -1; //默认为-1
            foreach (var map in VirtualCCHelper.ReleationMap)
            {
                var frameTemp = map.Value as Frame;
                if (frameTemp != null && frameTemp == _frame)
                {
                    parameter.TargetID = map.Key;
                }
            }
            _closing = true;
            ClickSignal.Dispatch(parameter);
            GetComponent<RectTransform>()
                .DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, .5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }

        /// <summary>
        /// Changes nothing in the frame. Unlike submit, it does not check _closing before starting
        /// the slide-out.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;
            GetComponent<RectTransform>()
                .DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, .5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }

        public void SetFrame(Frame frame)
        {
            _frame = frame;
        }

        public void Refresh()
        {
            if (_frame == null)
            {
                return;
            }
            // Shows the width including both side offsets, rounded by RoundMM. Submit subtracts
            // the offsets again.
            _widthInput.text =
                VirtualCCHelper.RoundMM((_frame.WidthMM + _frame.LeftXOffsetMM + _frame.RightXOffsetMM))
                    .ToString();
            _heightInput.text = VirtualCCHelper.RoundMM((_frame.HeightMM)).ToString();

            // Shows and focuses only the field for the handle that was clicked. For any other name
            // both fields keep their current visibility, and a hidden field still holds the value
            // written above.
            if (VirtualCCHelper.CurrentGameObject.name == "FrameHDownValue")
            {
                HeightInputObject.SetActive(false);
                WidthInputObject.SetActive(true);
                _widthInput.ActivateInputField();
            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameVRightValue")
            {
                HeightInputObject.SetActive(true);
                WidthInputObject.SetActive(false);
                _heightInput.ActivateInputField();
            }
        }
    }
}
