/*
 * Provides a slide-out panel that edits a Frame's width, height, wall height, bar join type and
 * horizontal and vertical bar-info modes. SetFrame stores the frame, Init caches the input fields
 * and wires the buttons, and Refresh copies the frame's values into the inputs and toggles; Init
 * and SetFrame must both run before Refresh or a submit. Submit reads the inputs and toggles,
 * packs the frame's current values and the new ones into a UIFrameParameter with the frame's map
 * key, dispatches it on ClickSignal and slides the panel off screen. Cancel slides out without
 * dispatching.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// 宽度输入框
        /// </summary>
        public GameObject WidthInputObject;
        /// <summary>
        /// 高度输入框
        /// </summary>
        public GameObject HeightInputObject;
        /// <summary>
        /// 墙高度输入框
        /// </summary>
        public GameObject WallHeightInputObject;
        /// <summary>
        /// 与墙的连接类型
        /// </summary>
        public GameObject JoinTypeGroupObject;
        /// <summary>
        /// 确认按钮
        /// </summary>
        public GameObject SubmitObject;
        /// <summary>
        /// 取消按钮
        /// </summary>
        public GameObject CancelObject;
        /// <summary>
        /// 宽度输入框
        /// </summary>
        private InputField _widthInput;
        /// <summary>
        /// 高度输入框
        /// </summary>
        private InputField _heightInput;
        /// <summary>
        /// 墙高度输入框
        /// </summary>
        private InputField _wallHeightInput;
        /// <summary>
        /// 确认按钮
        /// </summary>
        private Button _submitButton;
        /// <summary>
        /// 取消按钮
        /// </summary>
        private Button _cancelButtom;
           
        /// <summary>
        /// 边框
        /// </summary>
        private Frame _frame = null;
        /// <summary>
        /// 类型
        /// </summary>
        CommandType type = CommandType.Update_Frame;
        /// <summary>
        /// Set when a submit or cancel starts the slide-out, so a repeated submit during the 0.5 s
        /// tween returns at the guard; OnEnable clears it each time the panel is shown again.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Hidden together with the panel only when the slide-out tween completes.
        /// </summary>
        public GameObject BackGround;

        /// <summary>
        /// Carries the before and after frame data built by OnSubmitButtonClick, dispatched once
        /// for each submit that passes the guard.
        /// </summary>
        public Signal<UIFrameParameter> ClickSignal = new Signal<UIFrameParameter>();

        /// <summary>
        /// Each input is the first InputField found under its holder object, and a click listener
        /// is added only when the holder itself has a Button component.
        /// </summary>
        internal void Init()
        {
            _widthInput = this.WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = this.HeightInputObject.GetComponentInChildren<InputField>();      
            _wallHeightInput = this.WallHeightInputObject.GetComponentInChildren<InputField>();
         

            _submitButton = this.SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = this.CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }
        }

        /// <summary>
        /// 选项图
        /// </summary>
        public Toggle HNull;
        /// <summary>
        /// The H toggles map to HBarInfoModeEnum and the V toggles to VBarInfoModeEnum;
        /// UpdateHVBarInfoPos sets them from the frame and GetHBarInfoPos and GetVBarInfoPos read
        /// them back.
        /// </summary>
        public Toggle HLeft;
        public Toggle HRight;
        public Toggle VNull;
        public Toggle VUp;
        public Toggle VDown;

        /// <summary>
        /// 确认点击事件
        /// </summary>
        public void OnSubmitButtonClick()
        {
            // Ignored while the panel is hidden or already sliding out, so repeated calls during
            // the closing tween dispatch nothing.
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            //连接方式
            BarJoinType joinType = BarJoinType.Straight45;
            // The join type comes from the first toggle in the group that is on, matched by its
            // GameObject name; an unknown name or no active toggle leaves Straight45.
            ToggleGroup toggleGroup = this.JoinTypeGroupObject.GetComponent<ToggleGroup>();      
            var activeToggles = toggleGroup.ActiveToggles();
            foreach (var tog in activeToggles)
            {
                if (tog.isOn)
                {
                    switch (tog.name)
                    {
                        case "Straight45":
                            joinType = BarJoinType.Straight45;
                            break;
                        case "StraightH":
                            joinType = BarJoinType.StraightH;
                            break;
                        case "StraightV":
                            joinType = BarJoinType.StraightV;
                            break;
                        default:
                            joinType = BarJoinType.Straight45;
                            break;
                    }
                    break;
                }
            }
            // Captured before the parameter is built so the new P1 can be shifted by the change in
            // wall height.
            float preWallHeight = _frame.WallHeightMM;

            UIFrameParameter parameter = new UIFrameParameter();
            parameter.type = type;
            parameter.Frame = _frame;
 
            // PreData copies the frame's current values so the receiver gets both states; the
            // frame itself is not modified here.
            parameter.PreData.BarJonType = _frame.FrameBarJoinType;
            parameter.PreData.WallHeightMM = _frame.WallHeightMM;
            parameter.PreData.P1MM = _frame.P1MM;
            parameter.PreData.P2MM = _frame.P2MM;
            parameter.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            parameter.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;

            parameter.CurrentData.BarJonType = joinType;
            // Each input must parse as a float; float.Parse throws otherwise, before _closing is
            // set, so the panel stays open and nothing is dispatched.
            parameter.CurrentData.WallHeightMM = float.Parse(_wallHeightInput.text);
            // P1 moves only vertically, by new wall height minus old. Example: P1 (100, 800), old
            // wall 800, new wall 900 gives P1 (100, 900); width 600 and height 1200 then give P2
            // (700, 2100).
            parameter.CurrentData.P1MM = _frame.P1MM + new Vector2(0, float.Parse(_wallHeightInput.text) - preWallHeight);
            parameter.CurrentData.P2MM = parameter.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));
            parameter.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            parameter.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();

            // Stays -1 when no map entry holds this frame; the loop has no break, so if several
            // keys hold it the last one enumerated wins.
            parameter.TargetID = -1;
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                var target = item.Value as Frame;
                if (target != null && target == _frame)
                {
                    parameter.TargetID = item.Key;
                }
            }

            // Set before dispatch so a listener that calls submit again returns at the guard.
            _closing = true;
            ClickSignal.Dispatch(parameter);

            //运动动画            
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
            {
                // Runs after a 0.5 s slide to x = Screen.width plus half the panel width plus 10,
                // e.g. 1920 + 200 + 10 = 2130 for a 400-wide panel; deactivation happens only
                // here, so OnEnable resets _closing on the next show.
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }


        /// <summary>
        /// 取消点击事件
        /// </summary>
        public void OnCancelButtonClick()
        {
            // Unlike submit, this does not check _closing, so a cancel during a slide-out starts
            // another tween to the same target; nothing is dispatched.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;

            //运动动画            
            this.GetComponent<RectTransform>().DOMoveX(Screen.width+this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
              {
                  BackGround.SetActive(false);
                  this.gameObject.SetActive(false);
              });
        }

        /// <summary>
        /// Must be called before Refresh and before any submit, which reads the frame's properties
        /// directly.
        /// </summary>
        public void SetFrame(Frame frame)
        {
            _frame = frame;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // Without a frame the inputs and toggles keep whatever they showed before.
            if (_frame == null)
            {
                return;
            }

            // Width and height are rounded and formatted with the shared millimetre accuracy,
            // while wall height below uses default float formatting.
            _widthInput.text = VirtualCCHelper.RoundMM(_frame.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frame.HeightMM).ToString(VirtualCCHelper.MMAccuracy);

            _wallHeightInput.text = _frame.WallHeightMM.ToString();

            UpdateHVBarInfoPos();
        }


        /// <summary>
        /// 更新液位中心标记标注位置
        /// </summary>
        void UpdateHVBarInfoPos()
        {
            if (_frame == null)
            {
                return;
            }
            // A mode other than the three listed leaves the H toggles as they were; the V branch
            // below follows the same rule.
            if (_frame.HBarInfoMode == HBarInfoModeEnum.Null)
            {
                HNull.isOn = true;
            }
            else if (_frame.HBarInfoMode == HBarInfoModeEnum.Left)
            {
                HLeft.isOn = true;
            }
            else if (_frame.HBarInfoMode == HBarInfoModeEnum.Right)
            {
                HRight.isOn = true;
            }
            if (_frame.VBarInfoMode == VBarInfoModeEnum.Null)
            {
                VNull.isOn = true;
            }
            else if (_frame.VBarInfoMode == VBarInfoModeEnum.Up)
            {
                VUp.isOn = true;
            }
            else if (_frame.VBarInfoMode == VBarInfoModeEnum.Down)
            {
                VDown.isOn = true;
            }
            return;
        }

        /// <summary>
        /// 获取液位中心线标注展示类型
        /// </summary>
        /// <returns></returns>
        HBarInfoModeEnum GetHBarInfoPos()
        {
            // Checked in the order Null, Left, Right, so the first toggle that is on wins; with
            // none on, Null is returned.
            if (HNull.isOn)
            {
                return HBarInfoModeEnum.Null;
            }
            else if (HLeft.isOn)
            {
                return HBarInfoModeEnum.Left;
            }
            else if (HRight.isOn)
            {
                return HBarInfoModeEnum.Right;
            }
            return HBarInfoModeEnum.Null;
        }
        /// <summary>
        /// Same order rule as GetHBarInfoPos: Null, Up, Down, falling back to Null.
        /// </summary>
        VBarInfoModeEnum GetVBarInfoPos()
        {
            if (VNull.isOn)
            {
                return VBarInfoModeEnum.Null;
            }
            else if (VUp.isOn)
            {
                return VBarInfoModeEnum.Up;
            }
            else if (VDown.isOn)
            {
                return VBarInfoModeEnum.Down;
            }
            return VBarInfoModeEnum.Null;
        }
    }
}
