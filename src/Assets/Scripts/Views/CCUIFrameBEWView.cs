/*
 * Full edit panel for a FrameBEW covering width, left and right height, wall height, the frame bar
 * join type, the quadrangle join type, and the horizontal and vertical bar info positions. After
 * Init, SetFrame and Refresh copy the frame into the inputs and toggles. Submit reads them back,
 * pairs them with the frame's current values in a fresh UIFrameBEWParameter, dispatches it on
 * ClickSignal and slides the panel off screen. Join types come from toggle names in two
 * ToggleGroups, and bar info positions from two sets of three toggles.
 */
namespace Assets.Scripts.Views
{
    using Assets.Scripts.Comm;
    using DG.Tweening;
    using System.Collections.Generic;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class CCUIFrameBEWView : strange.extensions.mediation.impl.View
    {
        public GameObject WidthInputObject;
        public GameObject LeftHeightInputObject;
        public GameObject RightHeightInputObject;
        public GameObject WallHeightInputObject;

        public GameObject JoinTypeGroupObject;
        public GameObject BEWJoinTypeGroupObject;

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

        public Toggle HNull;
        public Toggle HLeft;
        public Toggle HRight;

        public Toggle VNull;
        public Toggle VUp;
        public Toggle VDown;

        /// <summary>
        /// Fixed command type sent with every parameter; the mediator passes the parameter on to
        /// ms_Create unchanged.
        /// </summary>
        private CommandType type = CommandType.Update_FrameBEW;
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIFrameBEWParameter> ClickSignal = new Signal<UIFrameBEWParameter>();

        /// <summary>
        /// Only caches fields and hooks the buttons; the toggles get no listeners, and their state
        /// is read at submit time.
        /// </summary>
        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _leftHeightInput = LeftHeightInputObject.GetComponentInChildren<InputField>();
            _rightHeightInput = RightHeightInputObject.GetComponentInChildren<InputField>();
            _wallHeightInput = WallHeightInputObject.GetComponentInChildren<InputField>();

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
        /// Does nothing while the panel is inactive or closing. SetFrame must have been called
        /// first, since the frame is read directly.
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!this.gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            // Falls back to Straight45 when no toggle in the group is on or when the on toggle's
            // name is not one of the three listed.
            BarJoinType barJionType = BarJoinType.Straight45;

            IEnumerable<Toggle> toggleGroup = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            // ActiveToggles yields only toggles that are on; the first one decides, and the loop
            // then breaks.
            foreach (Toggle toggle in toggleGroup)
            {
                if (toggle.isOn)
                {
                    switch (toggle.name)
                    {
                        case "Straight45":
                            barJionType = BarJoinType.Straight45;
                            break;

                        case "StraightH":
                            barJionType = BarJoinType.StraightH;
                            break;

                        case "StraightV":
                            barJionType = BarJoinType.StraightV;
                            break;

                        default:
                            barJionType = BarJoinType.Straight45;
                            break;
                    }

                    break;
                }
            }

            // Here an unknown toggle name keeps StraightInclined through the empty default case,
            // as does a group with nothing on.
            QuaDrangleBarJoinType quaDrangleBarJionType = QuaDrangleBarJoinType.StraightInclined;

            toggleGroup = BEWJoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();

            foreach (Toggle toggle in toggleGroup)
            {
                if (toggle.isOn)
                {
                    switch (toggle.name)
                    {
                        case "StraightInclined":
                            quaDrangleBarJionType = QuaDrangleBarJoinType.StraightInclined;
                            break;

                        case "StraightH":
                            quaDrangleBarJionType = QuaDrangleBarJoinType.StraightH;
                            break;

                        case "StraightV":
                            quaDrangleBarJionType = QuaDrangleBarJoinType.StraightV;
                            break;

                        case "StraightLowCut":
                            quaDrangleBarJionType = QuaDrangleBarJoinType.StraightLowCut;
                            break;

                        default:
                            break;
                    }

                    break;
                }
            }

            float wallHeight = _frameBevelEdgeWindow.WallHeightMM;
            float leftHeight = _frameBevelEdgeWindow.LeftHeightMM;
            float rightHeight = _frameBevelEdgeWindow.RightHeightMM;
            float bewWidth = _frameBevelEdgeWindow.BEWWidthMM;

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

            uiFrameParameter.CurrentData.BarJonType = barJionType;
            uiFrameParameter.CurrentData.QuaDrangleBarJoinType = quaDrangleBarJionType;
            // float.Parse throws on non-numeric text before _closing is set, so the panel stays
            // open and the user can retry.
            uiFrameParameter.CurrentData.WallHeightMM = float.Parse(_wallHeightInput.text);
            // P1 moves vertically by the change in wall height: a frame wall of 900 and an entered
            // 1000 shift P1's y by +100, while x is kept.
            uiFrameParameter.CurrentData.P1MM = _frameBevelEdgeWindow.P1MM + new Vector2(0.0f, float.Parse(_wallHeightInput.text) - wallHeight);
            uiFrameParameter.CurrentData.BEWWidthMM = float.Parse(_widthInput.text);
            uiFrameParameter.CurrentData.LeftHeightMM = float.Parse(_leftHeightInput.text);
            uiFrameParameter.CurrentData.RightHeightMM = float.Parse(_rightHeightInput.text);
            uiFrameParameter.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            uiFrameParameter.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();

            uiFrameParameter.TargetID = -1;

            // Entries are filtered by TypeName before the cast. -1 remains if none is this same
            // frame object, and a later matching key overwrites an earlier one.
            foreach (System.Collections.Generic.KeyValuePair<int, Interface.CCBase> pair in VirtualCCHelper.ReleationMap)
            {
                if (pair.Value.TypeName == "FrameBEW")
                {
                    FrameBEW t = pair.Value as FrameBEW;
                    if (t != null && t == _frameBevelEdgeWindow)
                    {
                        uiFrameParameter.TargetID = pair.Key;
                    }
                }
            }

            _closing = true;
            ClickSignal.Dispatch(uiFrameParameter);

            // Target x is screen width plus half the panel's sizeDelta width plus 10, e.g. 1920 +
            // 250 + 10 = 2180 for a 500-wide panel. The background and panel are hidden only when
            // the 0.5 s tween finishes.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Sends nothing and ignores _closing; it only starts the same slide-out as submit.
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

        public void SetFrame(FrameBEW frame)
        {
            this._frameBevelEdgeWindow = frame;
        }

        /// <summary>
        /// Needs Init first for the cached inputs. Wall height is written unrounded with plain
        /// ToString, while the other three use RoundMM and MMAccuracy.
        /// </summary>
        public void Refresh()
        {
            if (_frameBevelEdgeWindow == null)
            {
                return;
            }

            _widthInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.BEWWidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _leftHeightInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.LeftHeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _rightHeightInput.text = VirtualCCHelper.RoundMM(_frameBevelEdgeWindow.RightHeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _wallHeightInput.text = _frameBevelEdgeWindow.WallHeightMM.ToString();

            UpdateHVBarInfoPos();
        }

        /// <summary>
        /// Only switches the matching toggle on and does not turn the others off here; a mode
        /// outside the three listed leaves that set unchanged.
        /// </summary>
        private void UpdateHVBarInfoPos()
        {
            if (_frameBevelEdgeWindow == null)
            {
                return;
            }

            if (_frameBevelEdgeWindow.HBarInfoMode == HBarInfoModeEnum.Null)
            {
                HNull.isOn = true;
            }
            else if (_frameBevelEdgeWindow.HBarInfoMode == HBarInfoModeEnum.Left)
            {
                HLeft.isOn = true;
            }
            else if (_frameBevelEdgeWindow.HBarInfoMode == HBarInfoModeEnum.Right)
            {
                HRight.isOn = true;
            }

            if (_frameBevelEdgeWindow.VBarInfoMode == VBarInfoModeEnum.Null)
            {
                VNull.isOn = true;
            }
            else if (_frameBevelEdgeWindow.VBarInfoMode == VBarInfoModeEnum.Up)
            {
                VUp.isOn = true;
            }
            else if (_frameBevelEdgeWindow.VBarInfoMode == VBarInfoModeEnum.Down)
            {
                VDown.isOn = true;
            }
        }

        /// <summary>
        /// Checks Null, then Left, then Right, so if several are on the earliest wins; with none on
        /// it returns Null.
        /// </summary>
        private HBarInfoModeEnum GetHBarInfoPos()
        {
            if (HNull.isOn)
            {
                return HBarInfoModeEnum.Null;
            }
            if (HLeft.isOn)
            {
                return HBarInfoModeEnum.Left;
            }
            if (HRight.isOn)
            {
                return HBarInfoModeEnum.Right;
            }

            return HBarInfoModeEnum.Null;
        }

        /// <summary>
        /// Same order for the vertical set: Null, Up, Down, defaulting to Null when none is on.
        /// </summary>
        private VBarInfoModeEnum GetVBarInfoPos()
        {
            if (VNull.isOn)
            {
                return VBarInfoModeEnum.Null;
            }
            if (VUp.isOn)
            {
                return VBarInfoModeEnum.Up;
            }
            if (VDown.isOn)
            {
                return VBarInfoModeEnum.Down;
            }

            return VBarInfoModeEnum.Null;
        }
    }
}
