/*
 * Runs the main FrameCAS edit panel, which edits the same values as the ancillary panel plus wall
 * height, bar join type and the horizontal and vertical label placement. Refresh copies the frame
 * set by SetFrame into the inputs and sets the placement toggles through UpdateHVBarInfoPos.
 * Submit reads the join-type toggle group and calls GetHBarInfoPos and GetVBarInfoPos. It then
 * builds a UIFrameCASParameter with the old and edited values, dispatches it on ClickSignal and
 * slides the panel off screen. The _closing flag, cleared on enable, blocks a repeat submit during
 * the slide; cancel only slides and hides.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Utils;
using DG.Tweening;
using Newtonsoft.Json;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameCASView : View
    {
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject WallHeightInputObject;
        /// <summary>
        /// Holds the ToggleGroup whose active toggle's name chooses the join type on submit.
        /// </summary>
        public GameObject JoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        /// <summary>
        /// events.
        /// </summary>
        public Signal<UIFrameCASParameter> ClickSignal = new Signal<UIFrameCASParameter>();

        private InputField _widthInput;
        private InputField _heightInput;
        private InputField _wallHeightInput;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Command kind stamped on every parameter this panel sends.
        /// </summary>
        protected CommandType type = CommandType.Update_FrameCAS;
        /// <summary>
        /// Set when the slide-out starts and cleared in OnEnable; submit is refused while it is
        /// set.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Frame under edit; submit reads it directly, so SetFrame must come first.
        /// </summary>
        private FrameCAS _frame;

        public GameObject BackGround;
        /// <summary>
        /// Assigned directly rather than looked up in Init like the other inputs, so it must be set
        /// before Refresh or submit.
        /// </summary>
        public InputField _arcHeightInput;

        //CAS的个数
        public GameObject CASCountInputObject;
        //CAS的中间框到拱顶外侧的距离
        public GameObject CASInOutDisInputObject;
        //拱顶外侧的距离
        public GameObject CASFrameDisInputObject;
        private InputField _casCountInput;
        private InputField _casInOutDisInput;
        private InputField _casFrameDisInput;

        /// <summary>
        /// Label placement toggles. Refresh turns on the one that matches the frame, and the
        /// getters read them in Null, Left/Up, Right/Down order.
        /// </summary>
        public Toggle HNull;
        public Toggle HLeft;
        public Toggle HRight;

        public Toggle VNull;
        public Toggle VUp;
        public Toggle VDown;

        /// <summary>
        /// Looks up every input except the arc height, and adds button listeners only where a
        /// Button component exists; it runs once, from the mediator's OnRegister.
        /// </summary>
        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _wallHeightInput = WallHeightInputObject.GetComponentInChildren<InputField>();
            _casCountInput = CASCountInputObject.GetComponentInChildren<InputField>();
            _casInOutDisInput = CASInOutDisInputObject.GetComponentInChildren<InputField>();
            _casFrameDisInput = CASFrameDisInputObject.GetComponentInChildren<InputField>();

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

        //提交参数，更新当前的框子
        public void OnSubmitButtonClick()
        {
            // Skipped when hidden or already closing, which also covers the mediator's return
            // signal.
            if (!gameObject.activeInHierarchy || _closing) return;

            //获取label的值
            BarJoinType _barJoinType = BarJoinType.Straight45;
            // ActiveToggles yields only toggles that are on, so the first one decides and the
            // break after the switch stops there.
            var toggles = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle toggle in toggles)
            {
                if (toggle.isOn)
                {
                    switch (toggle.name)
                    {
                        case "Straight45":
                            _barJoinType = BarJoinType.Straight45;
                            break;
                        case "StraightH":
                            _barJoinType = BarJoinType.StraightH;
                            break;
                        case "StraightV":
                            _barJoinType = BarJoinType.StraightV;
                            break;
                        default:
                            _barJoinType = BarJoinType.Straight45;
                            break;
                    }

                    break;
                }
            }

            // The frame's wall height is kept from before the edit so that P1 can be shifted by
            // the change below.
            float wallheight = _frame.WallHeightMM;
            float archeigth = _frame.ArcHeightMM;
            int archcount = _frame.UniformCount;
            float archoutindis = _frame.ArcInSDisMM;
            float arch_frame = _frame.ArcInSFrameDisMM;

            var settings = new UIFrameCASParameter();
            settings.type = type;

            settings.FrameCAS = _frame;

            // PreData snapshots the frame before the edit; CurrentData holds the edited values.
            settings.PreData.BarJonType = _frame.FrameBarJoinType;
            settings.PreData.WallHeightMM = _frame.WallHeightMM;
            settings.PreData.ArcHeightMM = _frame.ArcHeightMM;

            settings.PreData.P1MM = _frame.P1MM;
            settings.PreData.P2MM = _frame.P2MM;

            settings.PreData.ArcCount = _frame.UniformCount;
            settings.PreData.ArcInOutDisMM = _frame.ArcInSDisMM;
            settings.PreData.ArcFrameMM = _frame.ArcInSFrameDisMM;
            settings.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            settings.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;

            //设置变化的值
            settings.CurrentData.BarJonType = _barJoinType;
            // This and the parses below throw on text that is not a number, which ends the submit
            // before _closing is set or anything is dispatched, so the panel stays open.
            settings.CurrentData.WallHeightMM = float.Parse(_wallHeightInput.text);
            // Arc height is capped at 45% of the entered width: width 1000 with arc 600 gives 450,
            // while arc 300 stays 300.
            settings.CurrentData.ArcHeightMM = float.Parse(_arcHeightInput.text) > float.Parse(_widthInput.text) * 0.45f ?
                float.Parse(_widthInput.text) * 0.45f : float.Parse(_arcHeightInput.text);

            settings.CurrentData.ArcCount = int.Parse(_casCountInput.text);
            settings.CurrentData.ArcInOutDisMM = float.Parse(_casInOutDisInput.text);
            settings.CurrentData.ArcFrameMM = float.Parse(_casFrameDisInput.text);
            // Placement comes from the toggles here, not copied from the frame as in the ancillary
            // panel.
            settings.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            settings.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();
            // P1 moves vertically by the change in wall height: with an old height of 1000 and a
            // new one of 1200, P1 (0, 1000) becomes (0, 1200).
            settings.CurrentData.P1MM = _frame.P1MM + new Vector2(0, float.Parse(_wallHeightInput.text) - wallheight);//P1需要调整
            // P2 is the shifted P1 plus the entered width and height: P1 (0, 1200) with width 1500
            // and height 900 gives (1500, 2100).
            settings.CurrentData.P2MM = settings.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));
            //内部Key
            settings.TargetID = -1;
            foreach (var pair in VirtualCCHelper.ReleationMap)
            {
                var framecas = pair.Value as FrameCAS;
                if (framecas != null)
                {
                    if (framecas == _frame)
                        settings.TargetID = pair.Key;
                }
            }
            // The flag is set before dispatch so the slide cannot be followed by a second submit.
            _closing = true;
            ClickSignal.Dispatch(settings);
            // Slides the panel's centre half its width plus 10 past the right screen edge over 0.5
            // s, then hides the background and the panel.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 关闭当前面板
        /// </summary>
        public void OnCancelButtonClick()
        {
            // Only the active check guards cancel; it dispatches nothing.
            if (!gameObject.activeInHierarchy) return;
            _closing = true;
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 将类传递给面板
        /// </summary>
        /// <param name="frame"></param>
        public void SetFrame(FrameCAS frame)
        {
            _frame = frame;
        }

        // 将当前数据显示在面板上
        public void Refresh()
        {
            if (_frame == null) return;

            _widthInput.text = _frame.WidthMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = _frame.HeightMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            // Wall height, arc height and the CAS values use default ToString, while width and
            // height go through RoundMM and the helper's accuracy format.
            _wallHeightInput.text = _frame.WallHeightMM.ToString();
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
            _casCountInput.text = _frame.UniformCount.ToString();
            _casInOutDisInput.text = _frame.ArcInSDisMM.ToString();
            _casFrameDisInput.text = _frame.ArcInSFrameDisMM.ToString();
            UpdateHVBarInfoPos();
        }

        /// <summary>
        /// Turns on the toggle that matches each of the frame's placement modes. A mode outside the
        /// three listed leaves that axis's toggles as they were, and a null frame leaves everything
        /// unchanged.
        /// </summary>
        private void UpdateHVBarInfoPos() {
            if (this._frame == null) return;
            if (this._frame.HBarInfoMode == HBarInfoModeEnum.Null)
            {
                this.HNull.isOn = true;
            }
            else if (this._frame.HBarInfoMode == HBarInfoModeEnum.Left)
            {
                this.HLeft.isOn = true;
            }
            else if (this._frame.HBarInfoMode == HBarInfoModeEnum.Right)
            {
                this.HRight.isOn = true;
            }

            if (this._frame.VBarInfoMode == VBarInfoModeEnum.Null)
            {
                this.VNull.isOn = true;
            }
            else if (this._frame.VBarInfoMode == VBarInfoModeEnum.Up)
            {
                this.VUp.isOn = true;
            }
            else if (this._frame.VBarInfoMode == VBarInfoModeEnum.Down)
            {
                this.VDown.isOn = true;
            }
        }

        //获取横向标注方式
        private HBarInfoModeEnum GetHBarInfoPos()
        {
            // Checked in Null, Left, Right order, so Null wins if several are on, and the result
            // is Null when none is on.
            if (this.HNull.isOn)
            {
                return HBarInfoModeEnum.Null;
            }
            else if (this.HLeft.isOn)
            {
                return HBarInfoModeEnum.Left;
            }
            else if (this.HRight.isOn)
            {
                return HBarInfoModeEnum.Right;
            }
            else {
                return HBarInfoModeEnum.Null;
            }
        }

        //获取纵向标注方式
        private VBarInfoModeEnum GetVBarInfoPos()
        {
            // Same order as the horizontal getter: Null first, then Up, then Down, with Null
            // returned when none is on.
            if (this.VNull.isOn)
            {
                return VBarInfoModeEnum.Null;
            }
            else if (this.VUp.isOn)
            {
                return VBarInfoModeEnum.Up;
            }
            else if (this.VDown.isOn)
            {
                return VBarInfoModeEnum.Down;
            }
            return VBarInfoModeEnum.Null;
        }
    }
}
