/*
 * Edit panel for a FrameA's width, height, arc division count and optional secondary arc size. The
 * flow is Init once, then SetFrameA and Refresh to load the frame into the inputs and toggles.
 * OnSubmitButtonClick then builds a UIFrameAParameter holding the frame's old values and the
 * edited ones, dispatches it on ClickSignal and slides the panel off screen. Submit does not set
 * CurrentData.ArcCount; the divide toggle handlers write it whenever a toggle turns on. The
 * _closing flag blocks a second submit while the panel slides out.
 */
namespace Assets.Scripts.Views
{
    using Assets.Scripts.Comm;
    using DG.Tweening;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class CCUIFrameAView : strange.extensions.mediation.impl.View
    {
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject ArcSWidthInputObject;
        public GameObject ArcSHeightInputObject;

        public GameObject SubmitObject;
        public GameObject CancelObject;

        public Toggle DivideZero;
        public Toggle DivideTwo;
        public Toggle DivideFour;

        public Toggle ArcSecondFrame;

        private InputField _widthInput;
        private InputField _heightInput;
        private Button _submitButton;
        private Button _cancelButtom;
        private FrameA _frame;

        public GameObject BackGround;

        private InputField _arcSWidthInput;
        private InputField _arcSHeightInput;
        /// <summary>
        /// Created once in Init and reused for every submit, so PreData and CurrentData are
        /// overwritten in place each time rather than built fresh.
        /// </summary>
        private UIFrameAParameter uiFrameParameter;

        /// <summary>
        /// Mirrors ArcSecondFrame through DoArcSecond; submit reads this field, not the toggle, to
        /// decide whether the secondary arc inputs are parsed.
        /// </summary>
        private bool arcSecFrame = false;

        private CommandType type = CommandType.Update_FrameA;
        /// <summary>
        /// Set by submit and cancel, and cleared in OnEnable when the panel is shown again; submit
        /// returns early while it is set.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIFrameAParameter> ClickSignal = new Signal<UIFrameAParameter>();

        /// <summary>
        /// Must run before Refresh or submit, since it fills the InputField references they use.
        /// Calling OnDivideZero(true) at the end starts CurrentData.ArcCount at 0 with only the
        /// zero toggle on.
        /// </summary>
        internal void Init()
        {
            if (uiFrameParameter == null)
            {
                uiFrameParameter = new UIFrameAParameter();
            }

            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _arcSWidthInput = ArcSWidthInputObject.GetComponentInChildren<InputField>();
            _arcSHeightInput = ArcSHeightInputObject.GetComponentInChildren<InputField>();

            ArcSecondFrame.onValueChanged.AddListener(this.DoArcSecond);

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

            ArcSWidthInputObject.SetActive(arcSecFrame);
            ArcSHeightInputObject.SetActive(arcSecFrame);

            DivideZero.onValueChanged.AddListener(this.OnDivideZero);
            DivideTwo.onValueChanged.AddListener(this.OnDivideTwo);
            DivideFour.onValueChanged.AddListener(this.OnDivideFour);

            OnDivideZero(true);
        }

        private void OnDivideFour(bool arg0)
        {
            if (arg0)
            {
                uiFrameParameter.CurrentData.ArcCount = 4;
            }
        }

        private void OnDivideTwo(bool arg0)
        {
            if (arg0)
            {
                uiFrameParameter.CurrentData.ArcCount = 2;
            }
        }

        /// <summary>
        /// Turning the other two toggles off fires their handlers with false, which do nothing, so
        /// ArcCount stays 0.
        /// </summary>
        private void OnDivideZero(bool arg0)
        {
            if (arg0)
            {
                uiFrameParameter.CurrentData.ArcCount = 0;
                DivideZero.isOn = true;
                DivideTwo.isOn = false;
                DivideFour.isOn = false;
            }
        }

        private void DoArcSecond(bool value)
        {
            arcSecFrame = value;
            ArcSWidthInputObject.SetActive(value);
            ArcSHeightInputObject.SetActive(value);
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// Returns without effect when the panel is inactive or already closing. SetFrameA must
        /// have been called first, since _frame is read directly.
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!this.gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            uiFrameParameter.type = type;
            uiFrameParameter.Frame = _frame;

            uiFrameParameter.PreData.P1MM = _frame.P1MM;
            uiFrameParameter.PreData.P2MM = _frame.P2MM;
            uiFrameParameter.PreData.SecondArc = _frame.SecondArc;
            uiFrameParameter.PreData.ArcCount = _frame.ArcCount;
            uiFrameParameter.PreData.SArcWidthMM = _frame.SArcWidthMM;
            uiFrameParameter.PreData.SArcHeightMM = _frame.SArcHeightMM;

            uiFrameParameter.CurrentData.P1MM = _frame.P1MM;
            // P2 is P1 offset by the entered size: P1 (100, 200) with width 800 and height 600
            // gives P2 (900, 800). float.Parse throws on non-numeric text, which leaves _closing
            // unset and the panel open.
            uiFrameParameter.CurrentData.P2MM = uiFrameParameter.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));
            uiFrameParameter.CurrentData.SecondArc = arcSecFrame;
            // Both secondary arc fields are parsed with int.Parse only when SecondArc is on;
            // otherwise the frame's current values are kept.
            uiFrameParameter.CurrentData.SArcWidthMM = arcSecFrame ? int.Parse(_arcSWidthInput.text) : _frame.SArcWidthMM;
            uiFrameParameter.CurrentData.SArcHeightMM = arcSecFrame ? int.Parse(_arcSHeightInput.text) : _frame.SArcHeightMM;


            // Stays -1 when no entry in ReleationMap is this same frame object; if several keys
            // map to it, the last one visited wins.
            uiFrameParameter.TargetID = -1;

            foreach (System.Collections.Generic.KeyValuePair<int, Interface.CCBase> pair in VirtualCCHelper.ReleationMap)
            {
                FrameA t = pair.Value as FrameA;
                if (t != null && t == _frame)
                {
                    uiFrameParameter.TargetID = pair.Key;
                }

            }

            _closing = true;
            ClickSignal.Dispatch(uiFrameParameter);

            // Slides the panel to x = screen width + half its sizeDelta width + 10 over 0.5 s,
            // e.g. 1920 + 200 + 10 = 2130 for a 400-wide panel. Only when the tween completes are
            // the background and the panel hidden.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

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

        public void SetFrameA(FrameA frame)
        {
            this._frame = frame;
        }

        public void Refresh()
        {
            if (_frame == null)
            {
                return;
            }

            _widthInput.text = VirtualCCHelper.RoundMM(_frame.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frame.HeightMM).ToString(VirtualCCHelper.MMAccuracy);

            // Setting isOn fires the divide handlers, which keeps CurrentData.ArcCount in line
            // with the frame. An ArcCount other than 0, 2 or 4 leaves the toggles as they were.
            if (_frame.ArcCount == 0)
            {
                DivideZero.isOn = true;
                DivideTwo.isOn = false;
                DivideFour.isOn = false;
            }
            else if (_frame.ArcCount == 2)
            {
                DivideZero.isOn = false;
                DivideTwo.isOn = true;
                DivideFour.isOn = false;
            }
            else if (_frame.ArcCount == 4)
            {
                DivideZero.isOn = false;
                DivideTwo.isOn = false;
                DivideFour.isOn = true;
            }

            // Assigning isOn fires DoArcSecond when the value changes, which updates arcSecFrame;
            // the two SetActive calls below also cover the case where it does not change.
            ArcSecondFrame.isOn = _frame.SecondArc;
            ArcSWidthInputObject.SetActive(_frame.SecondArc);
            ArcSHeightInputObject.SetActive(_frame.SecondArc);

            // When SecondArc is off the secondary arc text keeps its old content, which submit
            // does not parse.
            if (_frame.SecondArc)
            {
                _arcSWidthInput.text = VirtualCCHelper.RoundMM(_frame.SArcWidthMM).ToString(VirtualCCHelper.MMAccuracy);
                _arcSHeightInput.text = VirtualCCHelper.RoundMM(_frame.SArcHeightMM).ToString(VirtualCCHelper.MMAccuracy);
            }
        }
    }
}
