/*
 * Drives an editing panel for one FrameUC. SetFrameUC copies the frame's points, wall height, join
 * type, four unfilled corners and bar info modes into uIFrameUCParameter.CurrentData, and Refresh
 * writes that data into the inputs and labels. Each corner Set button opens CornerSetPanel filled
 * from CurrentData in millimetres, and its submit writes the corner back in metres and refreshes.
 * The main submit reads the inputs and toggles into CurrentData, finds the frame's key in
 * VirtualCCHelper.ReleationMap, dispatches ClickSignal and slides the panel off screen; cancel
 * only slides it away. Init must run before SetFrameUC, because Init replaces uIFrameUCParameter
 * with a fresh instance.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Assets.Scripts.Views
{
    public class CCUIFrameUCView : View
    {
        /// <summary>
        /// Scene objects assigned in the Inspector. Init finds the input fields among their
        /// children and the Button components on SubmitObject and CancelObject themselves.
        /// </summary>
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject WallHeightInputObject;
        /// <summary>
        /// Holds a ToggleGroup. On submit, the name of its active toggle (Straight45, StraightH or
        /// StraightV) picks the bar join type.
        /// </summary>
        public GameObject JoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        /// <summary>
        /// 选区域宽度
        /// </summary>
        private InputField _widthInput;
        /// <summary>
        /// 选区域高度
        /// </summary>
        private InputField _heightInput;
        /// <summary>
        /// 墙体高度输入框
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
        /// The frame being edited, set only by SetFrameUC. Submit reads its current P1MM and
        /// WallHeightMM and matches it by reference in ReleationMap, so submit needs it to be set
        /// first.
        /// </summary>
        private FrameUC _frameUC;
        /// <summary>
        /// Deactivated together with this panel once the slide-out tween completes.
        /// </summary>
        public GameObject BackGround;
        /// <summary>
        /// Shared edit buffer: the corner panel writes into CurrentData, Refresh reads it, and
        /// submit dispatches this same instance through ClickSignal.
        /// </summary>
        private UIFrameUCParameter uIFrameUCParameter;
        /// <summary>
        /// Stamped onto the parameter on every submit; nothing in this class changes it.
        /// </summary>
        private CommandType type = CommandType.Update_FrameUC;
        /// <summary>
        /// Set once a submit or cancel starts the slide-out, and blocks further submits until
        /// OnEnable clears it when the panel is shown again.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Showing the panel again makes submit accept clicks after an earlier close.
        /// </summary>
        private void OnEnable()
        {
            _closing = false;
        }




        /// <summary>
        /// Summary labels for the left-down corner, filled by Refresh; the Set button opens
        /// CornerSetPanel for that corner. The next three groups do the same for the other corners.
        /// </summary>
        public Text LeftDownTypeLabel;
        public Text LeftDownWidthLabel;
        public Text LeftDownHeightLabel;
        public Button LeftDownSetBtn;

        public Text LeftUpTypeLabel;
        public Text LeftUpWidthLabel;
        public Text LeftUpHeightLabel;
        public Button LeftUpSetBtn;

        public Text RightDownTypeLabel;
        public Text RightDownWidthLabel;
        public Text RightDownHeightLabel;
        public Button RightDownSetBtn;

        public Text RightUpTypeLabel;
        public Text RightUpWidthLabel;
        public Text RightUpHeightLabel;
        public Button RightUpSetBtn;

        /// <summary>
        /// Sub-panel for editing one corner. Init hides it, and it is hidden again after its submit
        /// or cancel.
        /// </summary>
        public GameObject CornerSetPanel;

        /// <summary>
        /// Parent of the corner type toggles. Children named Null, Rectangle, BevelEdge or OutArc
        /// are matched by name both when the sub-panel opens and when it is submitted.
        /// </summary>
        public GameObject UCTypeGroupObject;

        public Button UCSubmitButton;
        public Button UCCancelButtom;

        /// <summary>
        /// Corner size inputs in millimetres; DoUCSubmitButtonClick stores them in metres.
        /// </summary>
        public InputField UCWidthInput;
        public InputField UCHeightInput;

        /// <summary>
        /// The corner the sub-panel is editing. It stays Null until a Set button is clicked, and
        /// while it is Null the sub-panel's submit changes no data.
        /// </summary>
        UnfilledCornerAttachPos currentCornerAttachPos = UnfilledCornerAttachPos.Null;


        /// <summary>
        /// Wires all listeners and hides the corner panel. Each Set button passes its own attach
        /// position through a lambda, so all four share DoCornerSetClick. Each call adds the
        /// listeners again, so a second call makes every click fire twice.
        /// </summary>
        internal void Init()
        {
            // Replaces any buffer that SetFrameUC already created, so data loaded before Init is
            // lost.
            uIFrameUCParameter = new UIFrameUCParameter();
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _wallHeightInput = WallHeightInputObject.GetComponentInChildren<InputField>();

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


            LeftDownSetBtn.onClick.AddListener(() => { DoCornerSetClick(UnfilledCornerAttachPos.LeftDown); });
            LeftUpSetBtn.onClick.AddListener(() => { DoCornerSetClick(UnfilledCornerAttachPos.LeftUp); });
            RightDownSetBtn.onClick.AddListener(() => { DoCornerSetClick(UnfilledCornerAttachPos.RightDown); });
            RightUpSetBtn.onClick.AddListener(() => { DoCornerSetClick(UnfilledCornerAttachPos.RightUp); });

            // The corner panel's own buttons: submit writes into CurrentData, and cancel only
            // hides the panel.
            UCSubmitButton.onClick.AddListener(DoUCSubmitButtonClick);
            UCCancelButtom.onClick.AddListener(DoUCCancelButtonClick);

            CornerSetPanel.SetActive(false);

        }

        /// <summary>
        /// Closes the corner panel without touching CurrentData, so values typed there are dropped.
        /// </summary>
        private void DoUCCancelButtonClick()
        {
            CornerSetPanel.SetActive(false);
        }

        /// <summary>
        /// Commits the corner panel. Sizes typed in millimetres are stored in metres for the corner
        /// held in currentCornerAttachPos. The panel then closes and Refresh redraws the summary
        /// labels.
        /// </summary>
        private void DoUCSubmitButtonClick()
        {
            if (currentCornerAttachPos != UnfilledCornerAttachPos.Null)
            {
                // float.Parse throws FormatException on empty or non-numeric text, which stops the
                // method before the panel closes. Example: typing 150 stores 0.15.
                float width = float.Parse(UCWidthInput.text) * 0.001f;
                float height = float.Parse(UCHeightInput.text) * 0.001f;

                UnfilledCornerType unfilledCornerType = UnfilledCornerType.Null;
                // ActiveToggles yields only the toggles that are on, and the first of them decides
                // the type. An unknown name, or no active toggle, leaves the type at Null.
                IEnumerable<Toggle> enumerable = UCTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
                foreach (Toggle toggle in enumerable)
                {
                    if (toggle.isOn)
                    {
                        switch (toggle.name)
                        {
                            case "Null":
                                unfilledCornerType = UnfilledCornerType.Null;
                                break;
                            case "Rectangle":
                                unfilledCornerType = UnfilledCornerType.Rectangle;
                                break;
                            case "BevelEdge":
                                unfilledCornerType = UnfilledCornerType.BevelEdge;
                                break;
                            case "OutArc":
                                unfilledCornerType = UnfilledCornerType.OutArc;
                                break;
                            default:
                                unfilledCornerType = UnfilledCornerType.Null;
                                break;
                        }
                        break;
                    }
                }
                // A Null type is stored with zero size. Example: 150 × 80 typed with Null selected
                // is saved as 0 × 0.
                if (unfilledCornerType == UnfilledCornerType.Null)
                {
                    width = 0;
                    height = 0;
                }


                // Only these three fields are written. AttachPos and arcHeightM keep the values
                // SetFrameUC copied from the frame.
                if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.widthM = width;
                    uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.heightM = height;
                    uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.unfilledCornerType = unfilledCornerType;

                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.widthM = width;
                    uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.heightM = height;
                    uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.unfilledCornerType = unfilledCornerType;

                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.widthM = width;
                    uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.heightM = height;
                    uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.unfilledCornerType = unfilledCornerType;
                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.widthM = width;
                    uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.heightM = height;
                    uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.unfilledCornerType = unfilledCornerType;
                }

            }

            // Also reached when no corner was selected, so the panel still closes and the labels
            // are redrawn.
            CornerSetPanel.SetActive(false);

            Refresh();
        }

        /// <summary>
        /// Opens the corner panel for one corner and loads that corner's type and size from
        /// CurrentData. Metres are converted to millimetres through VirtualCCHelper.RoundMM and
        /// formatted with MMAccuracy. Example: a widthM of 0.15 is shown as 150 at MMAccuracy's
        /// precision.
        /// </summary>
        private void DoCornerSetClick(UnfilledCornerAttachPos _target)
        {
            currentCornerAttachPos = _target;
            if (currentCornerAttachPos != UnfilledCornerAttachPos.Null)
            {
                CornerSetPanel.SetActive(true);

                // Sets the type toggles to the stored corner type before the size fields are
                // filled.
                UpdateCurrentUCType();

                if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    UCWidthInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.widthM * 1000f).ToString(
                        VirtualCCHelper.MMAccuracy);
                    UCHeightInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.heightM * 1000f)
                        .ToString(VirtualCCHelper.MMAccuracy);
                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    UCWidthInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.widthM * 1000f).ToString(
                        VirtualCCHelper.MMAccuracy);
                    UCHeightInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.heightM * 1000f)
                        .ToString(VirtualCCHelper.MMAccuracy);
                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    UCWidthInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.widthM * 1000f).ToString(
                        VirtualCCHelper.MMAccuracy);
                    UCHeightInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.heightM * 1000f)
                        .ToString(VirtualCCHelper.MMAccuracy);
                }
                else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    UCWidthInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.widthM * 1000f).ToString(
                        VirtualCCHelper.MMAccuracy);
                    UCHeightInput.text = VirtualCCHelper
                        .RoundMM(uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.heightM * 1000f).ToString(
                        VirtualCCHelper.MMAccuracy);
                }
            }

        }
        void Update()
        {

        }

        /// <summary>
        /// Raised once for each accepted submit, carrying the shared uIFrameUCParameter. Listeners
        /// receive the same object that this view keeps editing.
        /// </summary>
        public Signal<UIFrameUCParameter> ClickSignal = new Signal<UIFrameUCParameter>();

        /// <summary>
        /// Horizontal bar info toggles. GetHBarInfoPos reads them on submit, and UpdateHVBarInfoPos
        /// sets them from the frame during Refresh.
        /// </summary>
        public Toggle HNull;

        public Toggle HLeft;

        public Toggle HRight;

        /// <summary>
        /// Vertical counterparts of the H toggles, read by GetVBarInfoPos and set by
        /// UpdateHVBarInfoPos.
        /// </summary>
        public Toggle VNull;

        public Toggle VUp;

        public Toggle VDown;


        /// <summary>
        /// Builds the update request from the main inputs, dispatches it, then slides the panel
        /// out. The click is ignored while the panel is inactive or already closing, so a repeated
        /// click during the slide sends nothing.
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            // Straight45 is kept when no toggle is active or when the active one has a name not
            // listed below.
            BarJoinType barJoinType = BarJoinType.Straight45;
            IEnumerable<Toggle> enumerable = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle toggle in enumerable)
            {
                if (toggle.isOn)
                {
                    switch (toggle.name)
                    {
                        case "Straight45":
                            barJoinType = BarJoinType.Straight45;
                            break;
                        case "StraightH":
                            barJoinType = BarJoinType.StraightH;
                            break;
                        case "StraightV":
                            barJoinType = BarJoinType.StraightV;
                            break;
                        default:
                            barJoinType = BarJoinType.Straight45;
                            break;
                    }
                    break;
                }
            }

            // Wall height before this edit, taken from the frame rather than from CurrentData.
            float src_WallHeight = _frameUC.WallHeightMM;

            uIFrameUCParameter.type = type;
            uIFrameUCParameter.Frame = _frameUC;
            uIFrameUCParameter.CurrentData.BarJonType = barJoinType;
            uIFrameUCParameter.CurrentData.WallHeightMM = float.Parse(_wallHeightInput.text);
            // Raises P1MM by the change in wall height, and P2MM is P1MM plus width and height.
            // Example: a frame with P1MM (0, 900) and wall height 900, given input 1000, gets P1MM
            // (0, 1000); width 1200 and height 1500 then give P2MM (1200, 2500). If any input
            // fails float.Parse, the method throws before the signal is dispatched.
            uIFrameUCParameter.CurrentData.P1MM = _frameUC.P1MM + new Vector2(0, float.Parse(_wallHeightInput.text) - src_WallHeight);
            uIFrameUCParameter.CurrentData.P2MM = uIFrameUCParameter.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));

            uIFrameUCParameter.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            uIFrameUCParameter.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();

            // Stays -1 when the frame is not in ReleationMap. Matching is by reference, and if
            // several keys map to the same frame, the last one enumerated wins.
            uIFrameUCParameter.TargetID = -1;

            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap)
            {
                FrameUC frameUC = item.Value as FrameUC;
                if (frameUC != null)
                {
                    if (frameUC == this._frameUC)
                    {
                        uIFrameUCParameter.TargetID = item.Key;
                    }
                }
            }

            // Set before Dispatch, so any submit that arrives during the listeners or during the
            // slide is ignored.
            _closing = true;
            ClickSignal.Dispatch(uIFrameUCParameter);


            // Slides the panel fully past the right screen edge: its centre goes to half its width
            // plus 10 pixels beyond Screen.width, over 0.5 seconds. The background and the panel
            // are only deactivated once the slide completes; _closing turns away a second click
            // during the slide.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Slides the panel out without dispatching. Edits left in uIFrameUCParameter stay there
        /// until the next SetFrameUC overwrites them. Unlike submit, it does not check _closing.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;
            // Uses the same slide-out as submit: off the right edge over 0.5 s, then the
            // background and panel are deactivated.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }


        /// <summary>
        /// 提前设置好需要输出的数据
        /// </summary>
        public void SetFrameUC(FrameUC frameUC)
        {
            // Loads the frame into CurrentData. uCorner0 to uCorner3 fill the left-down, left-up,
            // right-down and right-up slots in that order, including AttachPos and arcHeightM,
            // which the corner panel never edits. It does not call Refresh, so the inputs show the
            // new frame only after Refresh runs.
            _frameUC = frameUC;
            // Creates the buffer only if Init has not already done so; an Init that runs later
            // replaces it.
            if (uIFrameUCParameter == null)
            {
                uIFrameUCParameter = new UIFrameUCParameter();
            }
            uIFrameUCParameter.CurrentData.P1MM = _frameUC.P1MM;
            uIFrameUCParameter.CurrentData.P2MM = _frameUC.P2MM;
            uIFrameUCParameter.CurrentData.BarJonType = _frameUC.FrameBarJoinType;
            uIFrameUCParameter.CurrentData.WallHeightMM = _frameUC.WallHeightMM;

            uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.unfilledCornerType = _frameUC.uCorner0.unfilledCornerType;
            uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.AttachPos = _frameUC.uCorner0.AttachPos;
            uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.widthM = _frameUC.uCorner0.WidthM;
            uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.heightM = _frameUC.uCorner0.HeightM;
            uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.arcHeightM = _frameUC.uCorner0.ArcHeightM;

            uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.unfilledCornerType = _frameUC.uCorner1.unfilledCornerType;
            uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.AttachPos = _frameUC.uCorner1.AttachPos;
            uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.widthM = _frameUC.uCorner1.WidthM;
            uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.heightM = _frameUC.uCorner1.HeightM;
            uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.arcHeightM = _frameUC.uCorner1.ArcHeightM;

            uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.unfilledCornerType = _frameUC.uCorner2.unfilledCornerType;
            uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.AttachPos = _frameUC.uCorner2.AttachPos;
            uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.widthM = _frameUC.uCorner2.WidthM;
            uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.heightM = _frameUC.uCorner2.HeightM;
            uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.arcHeightM = _frameUC.uCorner2.ArcHeightM;

            uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.unfilledCornerType = _frameUC.uCorner3.unfilledCornerType;
            uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.AttachPos = _frameUC.uCorner3.AttachPos;
            uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.widthM = _frameUC.uCorner3.WidthM;
            uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.heightM = _frameUC.uCorner3.HeightM;
            uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.arcHeightM = _frameUC.uCorner3.ArcHeightM;

            uIFrameUCParameter.CurrentData.hBarInfoModeEnum = _frameUC.HBarInfoMode;
            uIFrameUCParameter.CurrentData.vBarInfoModeEnum = _frameUC.VBarInfoMode;



            // Records the freshly loaded values as PreData before any edit is made.
            uIFrameUCParameter.PreData = uIFrameUCParameter.CurrentData;
        }

        /// <summary>
        /// Writes CurrentData into the main inputs and the corner labels, then syncs the bar info
        /// toggles. Init must have run first, and nothing happens until SetFrameUC has supplied a
        /// frame.
        /// </summary>
        public void Refresh()
        {
            if (_frameUC == null)
            {
                return;
            }
            // Width and height are shown as P2MM minus P1MM, rounded by RoundMM. Example: P1MM (0,
            // 1000) and P2MM (1200, 2500) show 1200 and 1500. Wall height is shown with plain
            // ToString, without rounding.
            _widthInput.text = VirtualCCHelper.RoundMM(uIFrameUCParameter.CurrentData.P2MM.x - uIFrameUCParameter.CurrentData.P1MM.x).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(uIFrameUCParameter.CurrentData.P2MM.y - uIFrameUCParameter.CurrentData.P1MM.y).ToString(VirtualCCHelper.MMAccuracy);
            _wallHeightInput.text = uIFrameUCParameter.CurrentData.WallHeightMM.ToString();

            // Each corner label shows the type's description from GetDescriptionByName and a size
            // converted from metres by multiplying by 1000. Unlike the corner panel's inputs,
            // these sizes are not rounded.
            LeftDownTypeLabel.text = "类型:" +
                                     VirtualCCHelper.GetDescriptionByName(
                                         uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.unfilledCornerType);

            LeftDownWidthLabel.text = "宽度:" +
                                      uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.widthM * 1000f;
            LeftDownHeightLabel.text = "高度:" +
                                       uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.heightM * 1000f;


            LeftUpTypeLabel.text = "类型:" +
                                     VirtualCCHelper.GetDescriptionByName(
                                         uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.unfilledCornerType);

            LeftUpWidthLabel.text = "宽度:" +
                                      uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.widthM * 1000f;
            LeftUpHeightLabel.text = "高度:" +
                                       uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.heightM * 1000f;

            RightDownTypeLabel.text = "类型:" +
                                    VirtualCCHelper.GetDescriptionByName(
                                        uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.unfilledCornerType);

            RightDownWidthLabel.text = "宽度:" +
                                     uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.widthM * 1000f;
            RightDownHeightLabel.text = "高度:" +
                                      uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.heightM * 1000f;

            RightUpTypeLabel.text = "类型:" +
                                  VirtualCCHelper.GetDescriptionByName(
                                      uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.unfilledCornerType);

            RightUpWidthLabel.text = "宽度:" +
                                   uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.widthM * 1000f;
            RightUpHeightLabel.text = "高度:" +
                                    uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.heightM * 1000f;

            UpdateHVBarInfoPos();
        }

        /// <summary>
        /// Sets the bar info toggles from the modes stored on the frame, not from CurrentData, so
        /// they show the frame's last applied state. Only the matching toggle is switched on; the
        /// others are not switched off here.
        /// </summary>
        private void UpdateHVBarInfoPos()
        {
            if (_frameUC == null)
            {
                return;
            }
            if (_frameUC.HBarInfoMode == HBarInfoModeEnum.Null)
            {
                HNull.isOn = true;
            }
            else if (_frameUC.HBarInfoMode == HBarInfoModeEnum.Left)
            {
                HLeft.isOn = true;
            }
            else if (_frameUC.HBarInfoMode == HBarInfoModeEnum.Right)
            {
                HRight.isOn = true;
            }

            if (_frameUC.VBarInfoMode == VBarInfoModeEnum.Null)
            {
                VNull.isOn = true;
            }
            else if (_frameUC.VBarInfoMode == VBarInfoModeEnum.Up)
            {
                VUp.isOn = true;
            }
            else if (_frameUC.VBarInfoMode == VBarInfoModeEnum.Down)
            {
                VDown.isOn = true;
            }
        }




        /// <summary>
        /// Returns the mode of the first toggle that is on, checked in the order HNull, HLeft,
        /// HRight. If none is on, it returns Null.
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
        /// Returns the mode of the first toggle that is on, checked in the order VNull, VUp, VDown.
        /// If none is on, it returns Null.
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


        /// <summary>
        /// Turns each child toggle of UCTypeGroupObject on or off according to whether its name
        /// matches the current corner's stored type. Children with other names are left unchanged.
        /// When currentCornerAttachPos is Null, the type stays Null and only the Null toggle is
        /// turned on.
        /// </summary>
        private void UpdateCurrentUCType()
        {
            UnfilledCornerType _VUnfilledCornerType = UnfilledCornerType.Null;
            if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftDown)
            {
                _VUnfilledCornerType = uIFrameUCParameter.CurrentData.LeftDownUnfilledCorner.unfilledCornerType;
            }
            else if (currentCornerAttachPos == UnfilledCornerAttachPos.LeftUp)
            {
                _VUnfilledCornerType = uIFrameUCParameter.CurrentData.LeftUpUnfilledCorner.unfilledCornerType;
            }
            else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightDown)
            {
                _VUnfilledCornerType = uIFrameUCParameter.CurrentData.RightDownUnfilledCorner.unfilledCornerType;
            }
            else if (currentCornerAttachPos == UnfilledCornerAttachPos.RightUp)
            {
                _VUnfilledCornerType = uIFrameUCParameter.CurrentData.RightUpUnfilledCorner.unfilledCornerType;
            }

            for (int i = 0; i < UCTypeGroupObject.transform.childCount; i++)
            {
                string childName = UCTypeGroupObject.transform.GetChild(i).gameObject.name;
                Toggle childTog =
                    UCTypeGroupObject.transform.GetChild(i).gameObject.GetComponent<Toggle>();
                if (childName == "Null")
                {
                    if (_VUnfilledCornerType == UnfilledCornerType.Null)
                    {
                        childTog.isOn = true;
                    }
                    else
                    {
                        childTog.isOn = false;
                    }
                }
                else if (childName == "Rectangle")
                {
                    if (_VUnfilledCornerType == UnfilledCornerType.Rectangle)
                    {
                        childTog.isOn = true;
                    }
                    else
                    {
                        childTog.isOn = false;
                    }
                }
                else if (childName == "BevelEdge")
                {
                    if (_VUnfilledCornerType == UnfilledCornerType.BevelEdge)
                    {
                        childTog.isOn = true;
                    }
                    else
                    {
                        childTog.isOn = false;
                    }
                }
                else if (childName == "OutArc")
                {
                    if (_VUnfilledCornerType == UnfilledCornerType.OutArc)
                    {
                        childTog.isOn = true;
                    }
                    else
                    {
                        childTog.isOn = false;
                    }
                }

            }
        }
    }
}
