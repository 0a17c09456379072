/*
 * Drives a slide-out panel that edits the spacing between the two bars of a BarAncillaryGroup in a
 * frame. Init wires the buttons and every child Toggle once. SetBarGroup sorts the frame's bars,
 * selects a reference toggle and picks the bar to move (_bar). Refresh writes the current spacing,
 * times 1000, into the input field and remembers it. Submit turns the edited value into an offset,
 * dispatches it on ClickSignal and slides the panel off to the right, while Cancel only slides it
 * away. _closing, reset in OnEnable, stops either from acting twice during one slide.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace Assets.Scripts.Views
{
    public class CCUIBarAncillaryView : View
    {
        public GameObject PosGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BarValueObject;
        private Button _submitButton;
        private Button _cancelButtom;
        private BarAncillaryGroup _barGroup;
        private Bar _bar;
        private InputField _barValueInput;
        /// <summary>
        /// Holds the spacing shown by the last Refresh, parsed back from the field text; submit
        /// subtracts it from the typed value.
        /// </summary>
        private float barValuePre;
        public GameObject BackGround;
        /// <summary>
        /// Holds the reference side chosen by SetBarGroup and is sent as PreData.RefBar, so the
        /// starting setup travels with the change.
        /// </summary>
        private RefBarPos oriRefBarPos;
        /// <summary>
        /// Holds the reference side currently selected by the toggles; it also decides which group
        /// bar becomes _bar.
        /// </summary>
        private RefBarPos refBarPos;
        private CommandType type = CommandType.Update_Bar;
        private Frame _frm;
        /// <summary>
        /// Set when submit or cancel starts the slide-out and cleared in OnEnable when the panel is
        /// shown again; submit refuses to run while it is set.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }
        /// <summary>
        /// These lists hold the frame's bars split for spacing: vertical bars into up and down
        /// lists ordered by x, horizontal bars into left and right lists ordered by y. SetBarGroup
        /// clears and rebuilds them on each call.
        /// </summary>
        List<Bar> HLeftList = new List<Bar>();
        List<Bar> VUpList = new List<Bar>();
        List<Bar> HRightList = new List<Bar>();
        List<Bar> VDownList = new List<Bar>();
        /// <summary>
        /// Expects BarValueObject to hold an InputField. It adds listeners rather than replacing
        /// them, so calling it again would wire every handler a second time.
        /// </summary>
        internal void Init()
        {
            //  For: InputField
            _barValueInput = BarValueObject.GetComponent<InputField>();
            //  For: SubmitButton
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }
            //  For: CancelButton
            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }
            var btns = GetComponentsInChildren<Toggle>();
            foreach (var t in btns)
            {
                t.onValueChanged.AddListener(DoValueChange);
            }
        }
        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();
        public void OnSubmitButtonClick()
        {
            // Returns early while hidden or already closing, so a repeated Return signal during
            // the 0.5 s slide cannot send a second command.
            if (!gameObject.activeInHierarchy || _closing)
                return;
            UIBarParameter parameter = new UIBarParameter();
            parameter.type = type;
            parameter.Bar = _bar;
            parameter.PreData.Align = _bar._barAlign;
            parameter.PreData.Offset = 0f;
            parameter.PreData.RefBar = oriRefBarPos;
            parameter.CurrentData.Align = _bar._barAlign;
            // float.Parse throws on text that is not a number. Example: Refresh showed 600 and the
            // user typed 650, giving an offset of 50.
            parameter.CurrentData.Offset = float.Parse(_barValueInput.text) - barValuePre;
            // The command carries the side opposite to the selected toggle, so Left becomes Right
            // and Up becomes Down; Null falls back to Left.
            RefBarPos refBar = RefBarPos.Left;
            if (refBarPos == RefBarPos.Left)
                refBar = RefBarPos.Right;
            else if (refBarPos == RefBarPos.Right)
                refBar = RefBarPos.Left;
            else if (refBarPos == RefBarPos.Up)
                refBar = RefBarPos.Down;
            else if (refBarPos == RefBarPos.Down)
                refBar = RefBarPos.Up;
            parameter.CurrentData.RefBar = refBar;

            // Stays -1 when _bar is absent from ReleationMap; when several entries hold the same
            // bar, the last one enumerated wins.
            parameter.TargetID = -1;
            foreach (var p in VirtualCCHelper.ReleationMap)
            {
                Bar bar = p.Value as Bar;
                if (bar != null)
                    if (bar == _bar)
                    {
                        parameter.TargetID = p.Key;
                    }
            }
            // Set before dispatching, so a Return press during the slide cannot resubmit.
            _closing = true;
            ClickSignal.Dispatch(parameter);
            // Tweens the panel's x over 0.5 s to Screen.width plus half its sizeDelta width plus
            // 10, past the right edge. The backdrop and the panel are deactivated only once the
            // tween completes.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, 0.5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }
        public void OnCancelButtonClick()
        {
            // Unlike submit, cancel does not test _closing, but it sets it, so a submit after a
            // cancel is refused until the panel is enabled again.
            if (!gameObject.activeInHierarchy)
                return;
            _closing = true;

            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, 0.5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }
        /// <summary>
        /// Must run before Refresh and submit. It stores the group, rebuilds the sorted bar lists
        /// when baseFrame is a Frame of a listed type, and sets the toggle states, refBarPos and
        /// _bar.
        /// </summary>
        public void SetBarGroup(BarAncillaryGroup barGroup, CCBase baseFrame)
        {
            _barGroup = barGroup;
            HLeftList.Clear();
            HRightList.Clear();
            VUpList.Clear();
            VDownList.Clear();
            #region 中线分类
            if (baseFrame.TypeName == "Frame" || 
                baseFrame.TypeName == "FrameBEW" ||
                baseFrame.TypeName == "FrameSA" ||
                baseFrame.TypeName == "FrameCA" ||
                baseFrame.TypeName == "FrameCAS" ||
                baseFrame.TypeName == "FrameTR" ||
                baseFrame.TypeName == "FrameCAS"||
                baseFrame.TypeName == "FrameUC")
            {
                Frame frm = baseFrame as Frame;
                if (frm != null)
                {
                    _frm = frm;
                    VUpList.Add(frm.leftBar);
                    VDownList.Add(frm.leftBar);
                    foreach (Bar b in frm.VBarList)
                    {
                        // A vertical bar goes to VUpList when its top end sits one frame width
                        // below the frame top and its bottom end does not sit one frame width
                        // above the frame bottom. All other bars, including full-height ones, go
                        // to VDownList. Example: with a frame spanning y 0 to 2 and width 0.05, a
                        // bar from 0.5 to 1.95 lands in VUpList.
                        if (System.Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon)
                        {
                            if (System.Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon)
                            {
                                VUpList.Add(b);
                                continue;
                            }
                        }
                        VDownList.Add(b);
                    }
                    VUpList.Add(frm.rightBar);
                    VDownList.Add(frm.rightBar);
                    // Both lists include the frame's left and right bars and are ordered by P1M.x.
                    VUpList = VUpList.OrderBy(x => x.P1M.x).ToList();
                    VDownList = VDownList.OrderBy(x => x.P1M.x).ToList();

                    HLeftList.Add(frm.bottomBar);
                    HRightList.Add(frm.bottomBar);
                    foreach (Bar b in frm.HBarList)
                    {
                        // Horizontal bars are split the same way. HLeftList takes bars that start
                        // one frame width right of the frame's left edge but do not end one frame
                        // width short of its right edge, and the rest go to HRightList. Both lists
                        // include the bottom and top bars and are ordered by P1M.y.
                        if (System.Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon)
                        {
                            if (System.Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon)
                            {
                                HLeftList.Add(b);
                                continue;
                            }
                        }
                        HRightList.Add(b);
                    }
                    HLeftList.Add(frm.topBar);
                    HRightList.Add(frm.topBar);
                    HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList();
                    HRightList = HRightList.OrderBy(x => x.P1M.y).ToList();
                }
            }
            #endregion

            // The toggle setup reads _frm, which is assigned above only when baseFrame is a Frame
            // of a listed type.
            foreach (Transform t in PosGroupObject.transform)
            {
                var child = t.GetComponent<Toggle>();
                if (child == null)
                    continue;

                switch (t.name)
                {
                    case "BarUp":
                        {
                            // For a vertical group the reference is Up when the group's lower bar
                            // is the frame's bottom bar, and otherwise Down, so _bar is the bar
                            // that is not the frame's outer bar. BarUp is locked when the upper
                            // bar is the frame top, and BarDown is locked when the lower bar is
                            // the frame bottom.
                            if (_barGroup.IsVertical())
                            {
                                if (_barGroup.DownBar == _frm.bottomBar)
                                {
                                    refBarPos = RefBarPos.Up;
                                    // Setting isOn raises onValueChanged when the value changes,
                                    // which runs DoValueChange against the toggles' current state.
                                    child.isOn = true;
                                }
                                child.interactable = true;
                                if (_barGroup.UpBar == _frm.topBar)
                                    child.interactable = false;
                            }
                            else
                                child.interactable = false;
                            break;
                        }
                    case "BarDown":
                        {
                            if (_barGroup.IsVertical())
                            {
                                if (_barGroup.DownBar != _frm.bottomBar)
                                {
                                    refBarPos = RefBarPos.Down;
                                    child.isOn = true;
                                }
                                child.interactable = true;
                                if (_barGroup.DownBar == _frm.bottomBar)
                                    child.interactable = false;
                            }
                            else
                                child.interactable = false;
                            break;
                        }
                    case "BarLeft":
                        {
                            // Horizontal groups mirror this: the reference is Left unless the
                            // group's left bar is the frame's left bar, in which case it is Right.
                            // Each toggle is locked when its bar is the frame's outer bar.
                            if (_barGroup.IsHorizontal())
                            {
                                child.interactable = true;
                                if (_barGroup.LeftBar != _frm.leftBar)
                                {
                                    refBarPos = RefBarPos.Left;
                                    child.isOn = true;
                                }
                                if (_barGroup.LeftBar == _frm.leftBar)
                                    child.interactable = false;
                            }
                            else
                                child.interactable = false;
                            break;
                        }
                    case "BarRight":
                        {
                            if (_barGroup.IsHorizontal())
                            {
                                if (_barGroup.LeftBar == _frm.leftBar)
                                {
                                    refBarPos = RefBarPos.Right;
                                    child.isOn = true;
                                }
                                child.interactable = true;
                                if (_barGroup.RightBar == _frm.rightBar)
                                    child.interactable = false;
                            }
                            else
                                child.interactable = false;
                            break;
                        }
                    // Any other toggle under PosGroupObject is simply enabled.
                    default:
                        child.interactable = true;
                        break;
                }
            }
            // For a group that is neither vertical nor horizontal no case assigns refBarPos, so it
            // keeps its value from the previous call.
            oriRefBarPos = refBarPos;
            if (refBarPos == RefBarPos.Left)
                _bar = _barGroup.LeftBar;
            else if (refBarPos == RefBarPos.Right)
                _bar = _barGroup.RightBar;
            else if (refBarPos == RefBarPos.Up)
                _bar = _barGroup.UpBar;
            else if (refBarPos == RefBarPos.Down)
                _bar = _barGroup.DownBar;

        }
        /// <summary>
        /// Shows the distance between the group's two bars along the spacing axis, taken from
        /// AlignPM, multiplied by 1000 and formatted with MMAccuracy. It does nothing before
        /// SetBarGroup and shows 0 for a group that is neither horizontal nor vertical.
        /// </summary>
        public void Refresh()
        {
            if (_barGroup == null)
                return;

            float barValue = 0f;
            if (_barGroup.IsHorizontal())
            {
                float left = _barGroup.LeftBar.AlignPM.x;
                float right = _barGroup.RightBar.AlignPM.x;
                barValue = System.Math.Abs(right - left);
            }
            else if (_barGroup.IsVertical())
            {
                float up = _barGroup.UpBar.AlignPM.y;
                float down = _barGroup.DownBar.AlignPM.y;
                barValue = System.Math.Abs(up - down);
            }
            else { }

            _barValueInput.text = (barValue * 1000).ToString(VirtualCCHelper.MMAccuracy);
            // Parsing the formatted text back, rather than keeping barValue, makes an unedited
            // field give an offset of exactly 0 on submit.
            barValuePre = float.Parse(_barValueInput.text);
            // Focuses the field so the user can type straight away.
            _barValueInput.ActivateInputField();
        }
        public void DoValueChange(bool check)
        {
            // Toggles also report being switched off; only a toggle turning on starts the rescan.
            if (!check)
                return;

            // Every toggle that is on is visited, so the last one in child order decides; an on
            // toggle with any other name sets Null.
            foreach (Transform t in PosGroupObject.transform)
            {
                Toggle child = t.GetComponent<Toggle>();
                if (child != null && child.isOn)
                {
                    switch (t.name)
                    {
                        case "BarUp":
                            {
                                refBarPos = RefBarPos.Up;
                                break;
                            }
                        case "BarDown":
                            {
                                refBarPos = RefBarPos.Down;
                                break;
                            }
                        case "BarLeft":
                            {
                                refBarPos = RefBarPos.Left;
                                break;
                            }
                        case "BarRight":
                            {
                                refBarPos = RefBarPos.Right;
                                break;
                            }
                        default:
                            refBarPos = RefBarPos.Null;
                            break;
                    }
                }

            }
            // When refBarPos is Null no branch matches, and _bar keeps its previous bar.
            if (refBarPos == RefBarPos.Left)
                _bar = _barGroup.LeftBar;
            else if (refBarPos == RefBarPos.Right)
                _bar = _barGroup.RightBar;
            else if (refBarPos == RefBarPos.Up)
                _bar = _barGroup.UpBar;
            else if (refBarPos == RefBarPos.Down)
                _bar = _barGroup.DownBar;

        }
    }
}
