/*
 * Pairs a FrameTR edit panel with its mediator. The mediator runs Init, forwards the panel's
 * ClickSignal to MS_CommandCtr, and turns MS_BackgroundClicked and MS_Return into cancel and
 * submit. The panel is loaded with SetFrame and then Refresh, which copies the frame's sizes into
 * the inputs and its horizontal and vertical bar-info modes into toggles. Submit reads the
 * join-type toggle group, the four inputs and the bar-info toggles into a new UIFrameTRParameter
 * holding both old and new values, dispatches it, and slides the panel off to the right before
 * hiding it and its background.
 */
using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameTRMediator : Mediator
    {
        [CCInject]
        public CCUIFrameTRView ccUIFrameTRView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// Return submits and a background click cancels, so both go through the same guards as the
        /// panel's own buttons.
        /// </summary>
        public override void OnRegister()
        {
            ccUIFrameTRView.Init();
            ccUIFrameTRView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameTRView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameTRView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameTRParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }



    public class CCUIFrameTRView : View
    {
        public GameObject JoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;

        public InputField _widthInput;
        public InputField _heightInput;
        public InputField _trHeightInput;

        public InputField _wallHeightInput;

        private Button _submitButton;
        private Button _cancelButtom;
        private FrameTR _frameTR;

        private CommandType type = CommandType.Update_FrameTR;
        /// <summary>
        /// Cleared when the panel is enabled and set when submit or cancel starts the slide-out;
        /// while it is set, submit does nothing.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIFrameTRParameter> ClickSignal = new Signal<UIFrameTRParameter>();
        public GameObject BackGround;

        //天沟信息水平垂直模式
        public Toggle HNull;//横向天沟信息不显示
        public Toggle HLeft;//横向天沟信息左侧
        public Toggle HRight;//横向天沟信息右侧
        public Toggle VNull;//纵向天沟信息不显示
        public Toggle VUp;//纵向天沟信息上侧
        public Toggle VDown;//纵向天沟信息下侧



        internal void Init()
        {
            // Buttons are looked up on the assigned objects; an object without a Button component
            // gets no listener.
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

            //获得天沟类型
            var type = BarJoinType.Straight45;
            // The first toggle that is on sets the join type by its object name. Any other name,
            // or no active toggle, keeps Straight45.
            IEnumerable<Toggle> listToggle = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle t in listToggle)
            {
                if (t.isOn)
                {
                    switch (t.name)
                    {
                        case "Straight45":
                            type = BarJoinType.Straight45;
                            break;
                        case "StraightH":
                            type = BarJoinType.StraightH;
                            break;
                        case "StraightV":
                            type = BarJoinType.StraightV;
                            break;
                        default:
                            type = BarJoinType.Straight45;
                            break;
                    }
                    break;
                }
            }



            // A fresh parameter object is built on every submit, so an object dispatched earlier
            // is not altered by this one.
            UIFrameTRParameter uIFrameTRData = new UIFrameTRParameter();
            uIFrameTRData.type =this.type;
            uIFrameTRData.FrameTR = _frameTR;

            uIFrameTRData.PreData.BarJonType =_frameTR.FrameBarJoinType;
            uIFrameTRData.PreData.WallHeightMM = _frameTR.WallHeightMM;
            uIFrameTRData.PreData.P1MM = _frameTR.P1MM;
            uIFrameTRData.PreData.P2MM = _frameTR.P2MM;
            uIFrameTRData.PreData.TRHeightMM = _frameTR.TriagnelHeightMM;
            uIFrameTRData.PreData.hBarInfoModeEnum = _frameTR.HBarInfoMode;
            uIFrameTRData.PreData.vBarInfoModeEnum = _frameTR.VBarInfoMode;


            //更新信息
            uIFrameTRData.CurrentData.BarJonType = type;
            // Any input that float.Parse rejects throws here, before _closing is set, so nothing
            // is dispatched and the panel stays open.
            uIFrameTRData.CurrentData.WallHeightMM = float.Parse(_wallHeightInput.text);
            // A change of wall height moves P1 vertically by the difference: P1 (100, 2800) with
            // WallHeightMM 2800 and an input of 3000 becomes (100, 3000). P2 is then the shifted
            // P1 plus the typed width and height.
            uIFrameTRData.CurrentData.P1MM = _frameTR.P1MM + new Vector2(0, float.Parse(_wallHeightInput.text) - _frameTR.WallHeightMM);
            uIFrameTRData.CurrentData.P2MM = uIFrameTRData.CurrentData.P1MM +
                                                 new Vector2(
                                                     (float.Parse(_widthInput.text)),
                                                     (float.Parse(_heightInput.text)));

            uIFrameTRData.CurrentData.TRHeightMM = float.Parse(_trHeightInput.text);
            uIFrameTRData.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            uIFrameTRData.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();



            //发送消息
            uIFrameTRData.TargetID = -1;
            // Only entries whose TypeName is "FrameTR" are checked. TargetID stays -1 without a
            // match, and the last matching key wins if there are several.
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "FrameTR")
                {
                    var ttarget = item.Value as FrameTR;
                    if (ttarget != null && ttarget ==_frameTR)
                    {
                        uIFrameTRData.TargetID = item.Key;
                    }
                }
            }
            _closing = true;
            ClickSignal.Dispatch(uIFrameTRData);

            // Same slide-out as cancel: the panel goes to Screen.width plus half its width plus 10
            // over 0.5 seconds, and then the callback hides the background and the panel.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(
                delegate
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }


        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            // Cancel sends no signal; it only marks the panel as closing and slides it out.
            _closing = true;
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(
                delegate
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });

        }

        /// <summary>
        /// Only stores the frame; the inputs keep their old text until Refresh is called.
        /// </summary>
        public void SetFrame(FrameTR frame)
        {
            _frameTR = frame;
        }

        public void Refresh()
        {
            if (_frameTR == null)
            {
                return;
            }


            _widthInput.text = (VirtualCCHelper.RoundMM(_frameTR.WidthMM)).ToString(VirtualCCHelper.MMAccuracy);

            _heightInput.text = (VirtualCCHelper.RoundMM(_frameTR.HeightMM)).ToString(VirtualCCHelper.MMAccuracy);

            _trHeightInput.text = (VirtualCCHelper.RoundMM(_frameTR.TriagnelHeightMM)).ToString(VirtualCCHelper.MMAccuracy);
            _wallHeightInput.text = (VirtualCCHelper.RoundMM(_frameTR.WallHeightMM)).ToString(VirtualCCHelper.MMAccuracy);

            UpdateHVBarInfoPos();
        }



        /// <summary>
        /// Switches on the toggle that matches each mode and never switches any off. A mode outside
        /// the three listed values leaves that set of toggles unchanged.
        /// </summary>
        private void UpdateHVBarInfoPos()
        {
            if (_frameTR == null)
            {
                return;
            }

            //横向天沟信息
            if (_frameTR.HBarInfoMode == HBarInfoModeEnum.Null)
            {
                HNull.isOn = true;
            }
            else if (_frameTR.HBarInfoMode == HBarInfoModeEnum.Left)
            {
                HLeft.isOn = true;
            }
            else if (_frameTR.HBarInfoMode == HBarInfoModeEnum.Right)
            {
                HRight.isOn = true;
            }

            //纵向天沟信息
            if (_frameTR.VBarInfoMode == VBarInfoModeEnum.Null)
            {
                VNull.isOn = true;
            }
            else if (_frameTR.VBarInfoMode == VBarInfoModeEnum.Up)
            {
                VUp.isOn = true;
            }
            else if (_frameTR.VBarInfoMode == VBarInfoModeEnum.Down)
            {
                VDown.isOn = true;
            }
        }


        /// <summary>
        /// Checks Null, Left and Right in that order, so the first toggle that is on wins; with
        /// none on it falls back to Null. GetVBarInfoPos does the same with Null, Up and Down.
        /// </summary>
        private HBarInfoModeEnum GetHBarInfoPos()
        {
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

        private VBarInfoModeEnum GetVBarInfoPos()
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
