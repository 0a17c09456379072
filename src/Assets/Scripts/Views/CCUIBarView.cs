/*
 * A Unity panel for editing one bar's alignment and its distance to a neighbouring bar inside the
 * frame that owns it. The flow is Init once, then SetBar, then Refresh, then any toggle changes,
 * then submit or cancel. SetBar finds the owning frame and builds neighbour lists sorted by
 * coordinate. Refresh sets which toggles can be used and the default reference side, then
 * DoValueChange writes the current distance in millimetres into the input field and keeps it in
 * barValuePre. Submit sends the old and new alignment, offset and reference side through
 * ClickSignal and slides the panel off screen; _closing blocks a second submit.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Views {
    public class CCUIBarView : strange.extensions.mediation.impl.View {

        #region prop

        /// <summary>
        /// Copied into UIBarParameter.type on every submit; nothing in this class changes it.
        /// </summary>
        private CommandType type = CommandType.Update_Bar;
        /// <summary>
        /// Set by submit and cancel once the slide-out starts, and cleared by OnEnable on each
        /// activation, so a panel that is reactivated accepts a submit again.
        /// </summary>
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }

        /// <summary>
        /// Its child toggles are matched by the names Top, Bottom, Left, Right and Center. It must
        /// also carry a ToggleGroup, because submit and DoValueChangeNormal call
        /// GetComponent&lt;ToggleGroup&gt;() and use the result without a null check.
        /// </summary>
        public GameObject JoinTypeGroupObject;
        /// <summary>
        /// Its child toggles named BarUp, BarDown, BarLeft and BarRight choose which neighbouring
        /// bar the distance is measured from.
        /// </summary>
        public GameObject PosGroupObject;

        public GameObject SubmitObject;
        public GameObject CancelObject;

        /// <summary>
        /// Must carry an InputField whose text holds the distance in millimetres; submit parses it
        /// with float.Parse, which throws on text that is not a number.
        /// </summary>
        public GameObject BarValueObject;

        private Button _submitButton;
        private Button _cancelButtom;

        Bar _bar;
        InputField _barValueInput;

        /// <summary>
        /// The value last written to the input by DoValueChangeNormal or DoValueChangeInArc, so a
        /// later edit is measured as a difference from it. Example: 120 shown and the user types
        /// 150, so the delta is 30.
        /// </summary>
        private float barValuePre;

        /// <summary>
        /// 0 when the bar is in no section list, 1 for the left section, 2 for the centre section
        /// and 3 for the right section of a FrameCAS; GetCASPostion sets it.
        /// </summary>
        private int frameCASPosition;


        /// <summary>
        /// SetBar fills these lists. The H lists hold horizontal bars sorted by P1M.y and the V
        /// lists hold vertical bars sorted by P1M.x. A bar's neighbours at i-1 and i+1 are the
        /// candidates for the distance reference.
        /// </summary>
        private List<Bar> HLeftList = new List<Bar>();
        private List<Bar> VUpList = new List<Bar>();
        private List<Bar> HRightList = new List<Bar>();
        private List<Bar> VDownList = new List<Bar>();

        public GameObject BackGround;

        /// <summary>
        /// The reference side as Refresh set it by default, sent as PreData.RefBar. refBarPos
        /// tracks the side currently chosen in PosGroupObject and is sent as CurrentData.RefBar.
        /// </summary>
        private RefBarPos oriRefBarPos;
        private RefBarPos refBarPos;

        /// <summary>
        /// The frame found by SetBar. DoValueChangeNormal reads its P1M, P2M and FrameWidthM to
        /// decide which list the bar sits in. SetBar does not clear it.
        /// </summary>
        private Frame _frm;

        /// <summary>
        /// Chooses between the normal and the arc paths in Refresh and DoValueChange. Only the
        /// FrameSA branch of SetBar sets it to anything other than InNothing, and every value
        /// except InArcBar takes the normal path.
        /// </summary>
        private BarInType barInType;
        /// <summary>
        /// Used only for a bar in a FrameSA's ArcVBarList: the frame's left bar, the arc bars and
        /// its right bar, sorted by P1M.x.
        /// </summary>
        private List<Bar> VArcList = new List<Bar>();


        #endregion

        #region 信号量

        /// <summary>
        /// Dispatched once for each accepted submit, carrying the edit described by UIBarParameter.
        /// </summary>
        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();

        #endregion


        #region 内部函数

        /// <summary>
        /// Must run once before the panel is used; each call adds another listener to the buttons
        /// and toggles, so a second call makes every handler fire twice.
        /// </summary>
        internal void Init() {
            _barValueInput = BarValueObject.GetComponent<InputField>();

            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }

            // Covers the toggles of both groups. When a toggle group switches, the old toggle
            // reports false and the new one reports true; DoValueChange ignores false, so the
            // distance is recalculated once, for the new choice.
            foreach (Toggle t in GetComponentsInChildren<Toggle>()) {
                t.onValueChanged.AddListener(DoValueChange);
            }


        }


        public void OnSubmitButtonClick() {
            // Ignores clicks while the panel is inactive or already sliding out, so ClickSignal
            // cannot be sent twice for one edit.
            if (!gameObject.activeInHierarchy || _closing) {
                return;
            }
            BarAlign ba = BarAlign.Center;

            // ActiveToggles yields only toggles that are on, and the first one decides the
            // alignment; if none is on, the alignment stays Center.
            IEnumerable<Toggle> ton = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle to in ton) {
                if (to.isOn) {
                    switch (to.name) {
                        case "Top":
                            ba = BarAlign.Top;
                            break;
                        case "Bottom":
                            ba = BarAlign.Bottom;
                            break;
                        case "Left":
                            ba = BarAlign.Left;
                            break;
                        case "Right":
                            ba = BarAlign.Right;
                            break;
                        default:
                            ba = BarAlign.Center;
                            break;
                    }
                    break;
                }
            }

            UIBarParameter p = new UIBarParameter();
            p.type = type;
            p.Bar = _bar;
            // PreData describes the bar as it stands, with zero offset. CurrentData holds the
            // chosen alignment and the typed value minus barValuePre in millimetres. Example:
            // barValuePre 120 and text "150" give an Offset of 30.
            p.PreData.Align = _bar._barAlign;
            p.PreData.Offset = 0;
            p.PreData.RefBar = oriRefBarPos;
            p.CurrentData.Align = ba;
            p.CurrentData.Offset = float.Parse(_barValueInput.text) - barValuePre;
            p.CurrentData.RefBar = refBarPos;

            // Stays -1 if the bar is not found in ReleationMap. The loop does not stop at a match,
            // so if the same bar appears under several keys, the last key in enumeration order
            // wins.
            p.TargetID = -1;

            foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap) {
                //从图元->ID
                Bar b = kvp.Value as Bar;
                if (b != null) {
                    if (b == _bar) {
                        p.TargetID = kvp.Key;
                    }
                }
            }
            // Set before the dispatch, so any click that arrives while listeners run or during the
            // tween is rejected by the guard above.
            _closing = true;
            ClickSignal.Dispatch(p);

            // 动画 本UI界面滑出屏幕右侧 显示耗时0.5秒
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });

        }

        /// <summary>
        /// 变化上下左右的列表 
        /// </summary>
        private void UpdateHVList() {
            // Works in model units: the typed value minus barValuePre is scaled by 0.001 and
            // rounded by formatting it with MAccuracy and parsing it back. Example: 150 typed over
            // 120 gives 0.03.
            float offSet = float.Parse(_barValueInput.text);
            float offVlaue = offSet - barValuePre;
            offVlaue = float.Parse((offVlaue * 0.001f).ToString(VirtualCCHelper.MAccuracy));
            // The distance is measured from the chosen neighbour, so a larger distance from an Up
            // or Right neighbour means a smaller coordinate. With the Up reference, the 0.03 above
            // becomes -0.03.
            if (refBarPos == RefBarPos.Up || refBarPos == RefBarPos.Right) {
                offVlaue = -offVlaue;
            }
            // A horizontal bar shifts in y and a vertical bar shifts in x. Both endpoints move by
            // the same amount, so the bar keeps its length. A bar that is neither horizontal nor
            // vertical is left unchanged.
            if (_bar.IsHorizontal()) {
                _bar.UpdateBar(_bar.P1M + new Vector2(0, offVlaue), _bar.P2M + new Vector2(0, offVlaue));

            } else if (_bar.IsVertical()) {
                _bar.UpdateBar(_bar.P1M + new Vector2(offVlaue, 0), _bar.P2M + new Vector2(offVlaue, 0));

            }
        }

        public void OnCancelButtonClick() {
            if (!gameObject.activeInHierarchy) {
                return;
            }
            // Cancel sends no signal, so the typed value is discarded; it only starts the same
            // slide-out as submit.
            _closing = true;
            // 动画 本UI界面滑出屏幕右侧 显示耗时0.5秒
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });

        }


        /// <summary>
        /// 根据条码选择更新参考条码
        /// </summary>
        /// <param name="bar">Bar.</param>
        public void SetBar(Bar bar) {
            // Rebuilds all neighbour state for the new bar. The owning frame is the entry in
            // ObjectScript whose GameObject is the parent of the bar's AttachObject. Each branch
            // breaks the loop, so only the first matching entry is used. With no match, the lists
            // stay empty and barInType stays InNothing.
            _bar = bar;

            HLeftList.Clear();
            HRightList.Clear();
            VUpList.Clear();
            VDownList.Clear();
            VArcList.Clear();
            // Reset here so an arc state from a previous bar does not carry over; only the FrameSA
            // branch changes it again.
            barInType = BarInType.InNothing;
            foreach (KeyValuePair<GameObject, CCBase> kvp in VirtualCCHelper.ObjectScript) {
                if (kvp.Key == _bar.AttachObject.transform.parent.gameObject) {
                    // Five frame type names share one list-building path through a cast to Frame.
                    // If the cast gives null, the lists stay empty but the loop still breaks.
                    if (kvp.Value.TypeName == "Frame" || kvp.Value.TypeName == "FrameBEW" || kvp.Value.TypeName == "FrameTR" || kvp.Value.TypeName == "FrameCA" || kvp.Value.TypeName == "FrameUC") {
                        Frame frm = kvp.Value as Frame;
                        if (frm != null) {
                            _frm = frm;

                            // The frame's left bar is added first and its right bar last, so after
                            // sorting they normally bound the list. DoValueChangeNormal skips
                            // index 0 and the last index, so these boundary bars are never
                            // measured themselves.
                            VUpList.Add(frm.leftBar);
                            VDownList.Add(frm.leftBar);
                            foreach (Bar b in frm.VBarList) {
                                // A vertical bar whose P2M.y equals the frame's P2M.y minus
                                // FrameWidthM, and whose P1M.y does not equal the frame's P1M.y
                                // plus FrameWidthM, goes to VUpList. Every other vertical bar goes
                                // to VDownList. Example: frame P2M.y 2.0 and width 0.06 give 1.94.
                                if (Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                                    if (Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                                        VUpList.Add(b);
                                    } else {
                                        VDownList.Add(b);
                                    }

                                } else {
                                    VDownList.Add(b);
                                }
                            }
                            VUpList.Add(frm.rightBar);
                            VDownList.Add(frm.rightBar);

                            // OrderBy builds new lists that replace the fields, putting left
                            // neighbours before right ones so that index i-1 is to the left of a
                            // bar and i+1 is to its right.
                            VUpList = VUpList.OrderBy(x => x.P1M.x).ToList<Bar>();
                            VDownList = VDownList.OrderBy(x => x.P1M.x).ToList<Bar>();

                            HLeftList.Add(frm.bottomBar);
                            HRightList.Add(frm.bottomBar);
                            // Mirrors the vertical test on x. A bar whose P1M.x equals the frame's
                            // P1M.x plus FrameWidthM and whose P2M.x does not equal the frame's
                            // P2M.x minus FrameWidthM goes to HLeftList; every other bar goes to
                            // HRightList.
                            foreach (Bar b in frm.HBarList) {
                                if (Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                                    if (Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                                        HLeftList.Add(b);
                                    } else {
                                        HRightList.Add(b);
                                    }

                                } else {
                                    HRightList.Add(b);
                                }
                            }
                            HLeftList.Add(frm.topBar);
                            HRightList.Add(frm.topBar);
                            // Sorting by y makes index i-1 the neighbour below a bar and i+1 the
                            // neighbour above it, which DoValueChangeNormal uses for the Down and
                            // Up references.
                            HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList<Bar>();
                            HRightList = HRightList.OrderBy(x => x.P1M.y).ToList<Bar>();
                        }
                        break;
                    } else if (kvp.Value.TypeName == "FrameSA") {
                        // Builds the same lists as the branch above. It then checks whether the
                        // bar is an arc bar, which switches the panel to the arc path.
                        FrameSA frm = kvp.Value as FrameSA;
                        if (frm != null) {
                            _frm = frm;

                            VUpList.Add(frm.leftBar);
                            VDownList.Add(frm.leftBar);
                            foreach (Bar b in frm.VBarList) {
                                if (Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                                    if (Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                                        VUpList.Add(b);
                                    } else {
                                        VDownList.Add(b);
                                    }

                                } else {
                                    VDownList.Add(b);
                                }
                            }
                            VUpList.Add(frm.rightBar);
                            VDownList.Add(frm.rightBar);

                            VUpList = VUpList.OrderBy(x => x.P1M.x).ToList<Bar>();
                            VDownList = VDownList.OrderBy(x => x.P1M.x).ToList<Bar>();

                            HLeftList.Add(frm.bottomBar);
                            HRightList.Add(frm.bottomBar);
                            foreach (Bar b in frm.HBarList) {
                                if (Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                                    if (Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                                        HLeftList.Add(b);
                                    } else {
                                        HRightList.Add(b);
                                    }

                                } else {
                                    HRightList.Add(b);
                                }
                            }
                            HLeftList.Add(frm.topBar);
                            HRightList.Add(frm.topBar);
                            HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList<Bar>();
                            HRightList = HRightList.OrderBy(x => x.P1M.y).ToList<Bar>();

                            if (frm.ArcVBarList.Contains(_bar)) {
                                Debug.Log("Is ArcVBar");
                                barInType = BarInType.InArcBar;

                                // The normal lists are cleared so that only VArcList is in play.
                                // The InArc methods measure only vertical bars against it.
                                VUpList.Clear();
                                VDownList.Clear();
                                HLeftList.Clear();
                                HRightList.Clear();

                                VArcList.Add(frm.leftBar);
                                frm.ArcVBarList.ForEach(x => {
                                    VArcList.Add(x);
                                });
                                VArcList.Add(frm.rightBar);

                                VArcList = VArcList.OrderBy(x => x.P1M.x).ToList<Bar>();

                            } else {
                                barInType = BarInType.InNormal;
                                Debug.Log("Is Not ArcVBar");
                            }


                        }


                        break;

                    } else if (kvp.Value.TypeName == "FrameCAS") {
                        // GetCASPostion must run first, because the choice of section list depends
                        // on frameCASPosition. Position 0 builds no lists. barInType stays
                        // InNothing, so these bars use the normal path.
                        FrameCAS frm = kvp.Value as FrameCAS;
                        if (frm != null) {
                            GetCASPostion(frm);
                            _frm = frm;
                            if (frameCASPosition == 1) {
                                SetFrameCASLeftList(frm);
                            } else if (frameCASPosition == 2) {
                                SetFrameCASCenterList(frm);
                            } else if (frameCASPosition == 3) {
                                SetFrameCASRightList(frm);
                            }
                        }

                        break;
                    }
                }
            }

        }

        /// <summary>
        /// 设定FrameCAS左边部分的VUpList HLeftlist
        /// </summary>
        /// <param name="frm"></param>
        private void SetFrameCASLeftList(FrameCAS frm) {
            // Left section of a FrameCAS: vertical neighbours run from leftBar to InLeftBar and
            // horizontal ones from bottomBar to InLeftTopBar. The up/down and left/right tests
            // still compare against the whole frame's P1M, P2M and FrameWidthM.
            VUpList.Add(frm.leftBar);
            VDownList.Add(frm.leftBar);
            foreach (Bar b in frm.VBarListCASLeft) {
                if (Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        VUpList.Add(b);
                    } else {
                        VDownList.Add(b);
                    }
                } else {
                    VDownList.Add(b);
                }
            }
            VUpList.Add(frm.InLeftBar);
            VDownList.Add(frm.InLeftBar);

            VUpList = VUpList.OrderBy(x => x.P1M.x).ToList<Bar>();
            VDownList = VDownList.OrderBy(x => x.P1M.x).ToList<Bar>();

            HLeftList.Add(frm.bottomBar);
            HRightList.Add(frm.bottomBar);
            foreach (Bar b in frm.HBarListCASLeft) {
                if (Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        HLeftList.Add(b);
                    } else {
                        HRightList.Add(b);
                    }

                } else {
                    HRightList.Add(b);
                }
            }
            HLeftList.Add(frm.InLeftTopBar);
            HRightList.Add(frm.InLeftTopBar);
            HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList<Bar>();
            HRightList = HRightList.OrderBy(x => x.P1M.y).ToList<Bar>();
        }

        /// <summary>
        /// 设定FrameCAS中间部分的VUpList HLeftlist
        /// </summary>
        /// <param name="frm"></param>
        private void SetFrameCASCenterList(FrameCAS frm) {
            // Centre section: vertical neighbours run from InLeftBar to InRightBar over VBarList,
            // and horizontal ones from bottomBar to ArcInBar over HBarList, using the same tests
            // as the other sections.
            VUpList.Add(frm.InLeftBar);
            VDownList.Add(frm.InLeftBar);
            foreach (Bar b in frm.VBarList) {
                if (Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        VUpList.Add(b);
                    } else {
                        VDownList.Add(b);
                    }

                } else {
                    VDownList.Add(b);
                }
            }
            VUpList.Add(frm.InRightBar);
            VDownList.Add(frm.InRightBar);
            VUpList = VUpList.OrderBy(x => x.P1M.x).ToList<Bar>();
            VDownList = VDownList.OrderBy(x => x.P1M.x).ToList<Bar>();

            HLeftList.Add(frm.bottomBar);
            HRightList.Add(frm.bottomBar);
            foreach (Bar b in frm.HBarList) {
                if (Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        HLeftList.Add(b);
                    } else {
                        HRightList.Add(b);
                    }
                } else {
                    HRightList.Add(b);
                }
            }

            // ArcInBar closes the centre section's horizontal lists at the top, in the place where
            // the other sections use a top bar.
            HLeftList.Add(frm.ArcInBar);
            HRightList.Add(frm.ArcInBar);
            HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList<Bar>();
            HRightList = HRightList.OrderBy(x => x.P1M.y).ToList<Bar>();
        }

        /// <summary>
        /// 设定FrameCAS右边部分的VUpList HLeftlist
        /// </summary>
        /// <param name="frm"></param>
        private void SetFrameCASRightList(FrameCAS frm) {
            // Right section: vertical neighbours run from InRightBar to rightBar and horizontal
            // ones from bottomBar to InRightTopBar.
            VUpList.Add(frm.InRightBar);
            VDownList.Add(frm.InRightBar);
            foreach (Bar b in frm.VBarListCASRight) {
                if (Math.Abs(frm.P2M.y - b.P2M.y - frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P1M.y - b.P1M.y + frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        VUpList.Add(b);
                    } else {
                        VDownList.Add(b);
                    }
                } else {
                    VDownList.Add(b);
                }
            }
            VUpList.Add(frm.rightBar);
            VDownList.Add(frm.rightBar);
            VUpList = VUpList.OrderBy(x => x.P1M.x).ToList<Bar>();
            VDownList = VDownList.OrderBy(x => x.P1M.x).ToList<Bar>();

            HLeftList.Add(frm.bottomBar);
            HRightList.Add(frm.bottomBar);
            foreach (Bar b in frm.HBarListCASRight) {
                if (Math.Abs(frm.P1M.x - b.P1M.x + frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(frm.P2M.x - b.P2M.x - frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        HLeftList.Add(b);
                    } else {
                        HRightList.Add(b);
                    }

                } else {
                    HRightList.Add(b);
                }
            }
            HLeftList.Add(frm.InRightTopBar);
            HRightList.Add(frm.InRightTopBar);
            HLeftList = HLeftList.OrderBy(x => x.P1M.y).ToList<Bar>();
            HRightList = HRightList.OrderBy(x => x.P1M.y).ToList<Bar>();
        }

        /// <summary>
        /// 确定CAS框体中的位置
        /// </summary>
        /// <param name="frm"></param>
        private void GetCASPostion(FrameCAS frm) {
            // Starts at 0, and each check compares AttachObject with the selected bar's. ForEach
            // never stops early and later checks overwrite earlier ones, so a bar listed in
            // several sections is reported as right over left, and left over centre.
            frameCASPosition = 0;
            frm.HBarList.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 2;
                }
            });
            frm.VBarList.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 2;
                }
            });

            frm.HBarListCASLeft.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 1;
                }
            });
            frm.VBarListCASLeft.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 1;
                }
            });

            frm.HBarListCASRight.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 3;
                }
            });
            frm.VBarListCASRight.ForEach(x => {
                if (x.AttachObject == _bar.AttachObject) {
                    frameCASPosition = 3;
                }
            });
        }

        #endregion


        public void Refresh() {
            // Does nothing until SetBar has run; every barInType except InArcBar is handled by
            // RefreshNormal.
            if (_bar == null) {
                return;
            }

            if (barInType == BarInType.InNothing) {
                RefreshNormal();
            } else if (barInType == BarInType.InNormal) {
                RefreshNormal();
            } else if (barInType == BarInType.InArcBar) {
                RefreshInArc();
            } else {
                RefreshNormal();
            }
        }

        /// <summary>
        /// 刷新UI界面 含类型一致性
        /// </summary>
        public void RefreshNormal() {

            // A vertical bar disables Top and Bottom, and a horizontal bar disables Left and
            // Right; a bar that is neither leaves all of them usable. The toggle that matches the
            // stored alignment is switched on. When this changes its state, it fires DoValueChange
            // through the listener from Init.
            foreach (Transform t in JoinTypeGroupObject.transform) {
                Toggle to = t.GetComponent<Toggle>();
                if (to == null) {
                    continue;
                }
                switch (t.name) {
                    case "Top":
                        if (_bar.IsVertical()) {
                            to.interactable = false;
                        } else {
                            to.interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Top) {
                            to.isOn = true;
                        }
                        break;
                    case "Bottom":
                        if (_bar.IsVertical()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Bottom) {
                            to.isOn = true;
                        }
                        break;
                    case "Left":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Left) {
                            to.isOn = true;
                        }
                        break;
                    case "Right":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Right) {
                            to.isOn = true;
                        }
                        break;
                    case "Center":
                        t.GetComponent<Toggle>().interactable = true;
                        if (_bar._barAlign == BarAlign.Center) {
                            to.isOn = true;
                        }
                        break;
                    default:
                        t.GetComponent<Toggle>().interactable = true;
                        break;
                }

            }

            // The default reference is BarDown for a horizontal bar and BarLeft for a vertical
            // one. BarUp and BarRight are never switched on here. For a bar that is neither
            // horizontal nor vertical, refBarPos keeps its previous value.
            foreach (Transform t in PosGroupObject.transform) {
                Toggle to = t.GetComponent<Toggle>();
                if (to == null) {
                    continue;
                }
                switch (t.name) {
                    case "BarUp":
                        if (_bar.IsVertical()) {
                            to.interactable = false;
                        } else {
                            to.interactable = true;
                        }
                        break;
                    case "BarDown":
                        if (_bar.IsVertical()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar.IsHorizontal()) {
                            refBarPos = RefBarPos.Down;
                            to.isOn = true;
                        }
                        break;
                    case "BarLeft":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar.IsVertical()) {
                            refBarPos = RefBarPos.Left;
                            to.isOn = true;
                        }
                        break;
                    case "BarRight":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        break;
                    default:
                        t.GetComponent<Toggle>().interactable = true;
                        break;
                }

            }

            // Captured here, before any user change, so that submit can report the side the
            // original distance was measured from.
            oriRefBarPos = refBarPos;

            // Forces a recalculation even when no toggle changed state, so the input always shows
            // the distance for the newly set bar.
            DoValueChange(true);

        }

        /// <summary>
        /// 刷新UI界面  内圈 含类型不一致性
        /// </summary>
        public void RefreshInArc() {

            // The toggle setup is the same as in RefreshNormal. The two methods differ only in
            // that barInType routes the final DoValueChange call to the arc calculation.
            foreach (Transform t in JoinTypeGroupObject.transform) {
                Toggle to = t.GetComponent<Toggle>();
                if (to == null) {
                    continue;
                }
                switch (t.name) {
                    case "Top":
                        if (_bar.IsVertical()) {
                            to.interactable = false;
                        } else {
                            to.interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Top) {
                            to.isOn = true;
                        }
                        break;
                    case "Bottom":
                        if (_bar.IsVertical()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Bottom) {
                            to.isOn = true;
                        }
                        break;
                    case "Left":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Left) {
                            to.isOn = true;
                        }
                        break;
                    case "Right":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar._barAlign == BarAlign.Right) {
                            to.isOn = true;
                        }
                        break;
                    case "Center":
                        t.GetComponent<Toggle>().interactable = true;
                        if (_bar._barAlign == BarAlign.Center) {
                            to.isOn = true;
                        }
                        break;
                    default:
                        t.GetComponent<Toggle>().interactable = true;
                        break;
                }

            }

            foreach (Transform t in PosGroupObject.transform) {
                Toggle to = t.GetComponent<Toggle>();
                if (to == null) {
                    continue;
                }
                switch (t.name) {
                    case "BarUp":
                        if (_bar.IsVertical()) {
                            to.interactable = false;
                        } else {
                            to.interactable = true;
                        }
                        break;
                    case "BarDown":
                        if (_bar.IsVertical()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar.IsHorizontal()) {
                            refBarPos = RefBarPos.Down;
                            to.isOn = true;
                        }
                        break;
                    case "BarLeft":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        if (_bar.IsVertical()) {
                            refBarPos = RefBarPos.Left;
                            to.isOn = true;
                        }
                        break;
                    case "BarRight":
                        if (_bar.IsHorizontal()) {
                            t.GetComponent<Toggle>().interactable = false;
                        } else {
                            t.GetComponent<Toggle>().interactable = true;
                        }
                        break;
                    default:
                        t.GetComponent<Toggle>().interactable = true;
                        break;
                }

            }

            oriRefBarPos = refBarPos;

            DoValueChange(true);

        }

        /// <summary>
        /// Called by every toggle change and by both Refresh methods. A false argument comes from a
        /// toggle turning off and is ignored; only InArcBar is routed to the arc calculation.
        /// </summary>
        public void DoValueChange(bool check) {
            if (!check) {
                return;
            }

            if (barInType == BarInType.InNothing) {
                DoValueChangeNormal(check);
            } else if (barInType == BarInType.InNormal) {
                DoValueChangeNormal(check);
            } else if (barInType == BarInType.InArcBar) {
                DoValueChangeInArc(check);
            } else {
                DoValueChangeNormal(check);
            }

        }

        public void DoValueChangeNormal(bool check) {
            if (!check) {
                return;
            }

            // Stays 0 when no matching bar is found in its list, so the input then shows 0.
            float offSet = 0;
            BarAlign ba = BarAlign.Center;
            IEnumerable<Toggle> ton = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle to in ton) {
                if (to.isOn) {
                    switch (to.name) {
                        case "Top":
                            ba = BarAlign.Top;
                            break;
                        case "Bottom":
                            ba = BarAlign.Bottom;
                            break;
                        case "Left":
                            ba = BarAlign.Left;
                            break;
                        case "Right":
                            ba = BarAlign.Right;
                            break;
                        default:
                            ba = BarAlign.Center;
                            break;
                    }
                    break;
                }
            }
            // This loop has no break, so if several position toggles are on, the last child wins.
            // A toggle that is on but has another name sets Null, which matches no reference
            // below.
            foreach (Transform x in PosGroupObject.transform) {
                Toggle t = x.GetComponent<Toggle>();
                if (t != null && t.isOn) {
                    switch (x.name) {
                        case "BarUp":
                            refBarPos = RefBarPos.Up;
                            break;
                        case "BarDown":
                            refBarPos = RefBarPos.Down;
                            break;
                        case "BarLeft":
                            refBarPos = RefBarPos.Left;
                            break;
                        case "BarRight":
                            refBarPos = RefBarPos.Right;
                            break;
                        default:
                            refBarPos = RefBarPos.Null;
                            break;
                    }
                }
            }
            // Picks the list with the same tests SetBar used, so the bar is looked up in the list
            // it was placed in.
            if (_bar.IsVertical()) {
                if (Math.Abs(_frm.P2M.y - _bar.P2M.y - _frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(_frm.P1M.y - _bar.P1M.y + _frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        for (int i = 0; i < VUpList.Count; i++) {
                            // The bar is found by comparing P1M values, not by identity. Matches
                            // at the first or last index are skipped, because the frame's outer
                            // bars have no neighbour on one side.
                            if (VUpList[i].P1M == _bar.P1M) {
                                if (i <= 0) {
                                    continue;
                                }
                                if (i >= VUpList.Count - 1) {
                                    continue;
                                }
                                // Only Left and Right choose a neighbour for a vertical bar. With
                                // any other reference, refValue stays 0 and the result is the
                                // absolute source coordinate.
                                float refValue = 0;
                                if (refBarPos == RefBarPos.Left) {
                                    refValue = VUpList[i - 1].AlignPM.x;
                                } else if (refBarPos == RefBarPos.Right) {
                                    refValue = VUpList[i + 1].AlignPM.x;
                                }
                                // The source point follows the alignment: Left uses P1M.x, Right
                                // uses P2M.x, and Center uses the midpoint. Example: P1M.x 0.50
                                // and P2M.x 0.56 with Center give 0.53, and a neighbour AlignPM.x
                                // of 0.03 gives an offset of 0.50. The neighbour is always
                                // measured at its AlignPM.
                                float srcValue = _bar.AlignPM.x;
                                if (ba == BarAlign.Left) {
                                    srcValue = _bar.P1M.x;
                                } else if (ba == BarAlign.Right) {
                                    srcValue = _bar.P2M.x;
                                } else if (ba == BarAlign.Center) {
                                    srcValue = 0.5f * (_bar.P1M.x + _bar.P2M.x);
                                }
                                offSet = Math.Abs(srcValue - refValue);
                            }
                        }
                    } else {
                        for (int i = 0; i < VDownList.Count; i++) {
                            if (VDownList[i].P1M == _bar.P1M) {
                                if (i <= 0) {
                                    continue;
                                }
                                if (i >= VDownList.Count - 1) {
                                    continue;
                                }
                                float refValue = 0;
                                if (refBarPos == RefBarPos.Left) {
                                    refValue = VDownList[i - 1].AlignPM.x;
                                } else if (refBarPos == RefBarPos.Right) {
                                    refValue = VDownList[i + 1].AlignPM.x;
                                }
                                float srcValue = _bar.AlignPM.x;
                                if (ba == BarAlign.Left) {
                                    srcValue = _bar.P1M.x;
                                } else if (ba == BarAlign.Right) {
                                    srcValue = _bar.P2M.x;
                                } else if (ba == BarAlign.Center) {
                                    srcValue = 0.5f * (_bar.P1M.x + _bar.P2M.x);
                                }
                                offSet = Math.Abs(srcValue - refValue);
                            }
                        }
                    }
                } else {
                    for (int i = 0; i < VDownList.Count; i++) {
                        if (VDownList[i].P1M == _bar.P1M) {
                            if (i <= 0) {
                                continue;
                            }
                            if (i >= VDownList.Count - 1) {
                                continue;
                            }
                            float refValue = 0;
                            if (refBarPos == RefBarPos.Left) {
                                refValue = VDownList[i - 1].AlignPM.x;
                            } else if (refBarPos == RefBarPos.Right) {
                                refValue = VDownList[i + 1].AlignPM.x;
                            }
                            float srcValue = _bar.AlignPM.x;
                            if (ba == BarAlign.Left) {
                                srcValue = _bar.P1M.x;
                            } else if (ba == BarAlign.Right) {
                                srcValue = _bar.P2M.x;
                            } else if (ba == BarAlign.Center) {
                                srcValue = 0.5f * (_bar.P1M.x + _bar.P2M.x);
                            }
                            offSet = Math.Abs(srcValue - refValue);
                        }
                    }
                }
            } else if (_bar.IsHorizontal()) {
                // Mirrors the vertical case on y. Down takes the neighbour below at i-1, Up takes
                // the one above at i+1, Bottom uses P1M.y, Top uses P2M.y and Center uses the
                // midpoint.
                if (Math.Abs(_frm.P1M.x - _bar.P1M.x + _frm.FrameWidthM) <= VirtualCCHelper.FloatEpsilon) {
                    if (Math.Abs(_frm.P2M.x - _bar.P2M.x - _frm.FrameWidthM) > VirtualCCHelper.FloatEpsilon) {
                        for (int i = 0; i < HLeftList.Count; i++) {
                            if (HLeftList[i].P1M == _bar.P1M) {
                                if (i <= 0) {
                                    continue;
                                }
                                if (i >= HLeftList.Count - 1) {
                                    continue;
                                }
                                float refValue = 0;
                                if (refBarPos == RefBarPos.Down) {
                                    refValue = HLeftList[i - 1].AlignPM.y;
                                } else if (refBarPos == RefBarPos.Up) {
                                    refValue = HLeftList[i + 1].AlignPM.y;
                                }
                                float srcValue = _bar.AlignPM.y;
                                if (ba == BarAlign.Bottom) {
                                    srcValue = _bar.P1M.y;
                                } else if (ba == BarAlign.Top) {
                                    srcValue = _bar.P2M.y;
                                } else if (ba == BarAlign.Center) {
                                    srcValue = 0.5f * (_bar.P1M.y + _bar.P2M.y);
                                }
                                offSet = Math.Abs(srcValue - refValue);
                            }
                        }
                    } else {
                        for (int i = 0; i < HRightList.Count; i++) {
                            if (HRightList[i].P1M == _bar.P1M) {
                                if (i <= 0) {
                                    continue;
                                }
                                if (i >= HRightList.Count - 1) {
                                    continue;
                                }
                                float refValue = 0;
                                if (refBarPos == RefBarPos.Down) {
                                    refValue = HRightList[i - 1].AlignPM.y;
                                } else if (refBarPos == RefBarPos.Up) {
                                    refValue = HRightList[i + 1].AlignPM.y;
                                }
                                float srcValue = _bar.AlignPM.y;
                                if (ba == BarAlign.Bottom) {
                                    srcValue = _bar.P1M.y;
                                } else if (ba == BarAlign.Top) {
                                    srcValue = _bar.P2M.y;
                                } else if (ba == BarAlign.Center) {
                                    srcValue = 0.5f * (_bar.P1M.y + _bar.P2M.y);
                                }
                                offSet = Math.Abs(srcValue - refValue);
                            }
                        }
                    }
                } else {
                    for (int i = 0; i < HRightList.Count; i++) {
                        if (HRightList[i].P1M == _bar.P1M) {
                            if (i <= 0) {
                                continue;
                            }
                            if (i >= HRightList.Count - 1) {
                                continue;
                            }
                            float refValue = 0;
                            if (refBarPos == RefBarPos.Down) {
                                refValue = HRightList[i - 1].AlignPM.y;
                            } else if (refBarPos == RefBarPos.Up) {
                                refValue = HRightList[i + 1].AlignPM.y;
                            }
                            float srcValue = _bar.AlignPM.y;
                            if (ba == BarAlign.Bottom) {
                                srcValue = _bar.P1M.y;
                            } else if (ba == BarAlign.Top) {
                                srcValue = _bar.P2M.y;
                            } else if (ba == BarAlign.Center) {
                                srcValue = 0.5f * (_bar.P1M.y + _bar.P2M.y);
                            }
                            offSet = Math.Abs(srcValue - refValue);
                        }
                    }
                }
            } else {

            }

            // Model units are converted to millimetres, so an offset of 0.5 shows as 500.
            // barValuePre is parsed back from the displayed text, so a later delta is measured
            // against exactly what the user saw.
            _barValueInput.text = VirtualCCHelper.RoundMM(offSet * 1000).ToString(VirtualCCHelper.MMAccuracy);
            barValuePre = float.Parse(_barValueInput.text);
        }


        /// <summary>
        /// Same toggle reading as DoValueChangeNormal, but only vertical bars are measured, against
        /// VArcList. A horizontal bar in arc mode shows 0.
        /// </summary>
        public void DoValueChangeInArc(bool check) {
            if (!check) {
                return;
            }

            float offSet = 0;
            BarAlign ba = BarAlign.Center;
            IEnumerable<Toggle> ton = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle to in ton) {
                if (to.isOn) {
                    switch (to.name) {
                        case "Top":
                            ba = BarAlign.Top;
                            break;
                        case "Bottom":
                            ba = BarAlign.Bottom;
                            break;
                        case "Left":
                            ba = BarAlign.Left;
                            break;
                        case "Right":
                            ba = BarAlign.Right;
                            break;
                        default:
                            ba = BarAlign.Center;
                            break;
                    }
                    break;
                }
            }
            foreach (Transform x in PosGroupObject.transform) {
                Toggle t = x.GetComponent<Toggle>();
                if (t != null && t.isOn) {
                    switch (x.name) {
                        case "BarUp":
                            refBarPos = RefBarPos.Up;
                            break;
                        case "BarDown":
                            refBarPos = RefBarPos.Down;
                            break;
                        case "BarLeft":
                            refBarPos = RefBarPos.Left;
                            break;
                        case "BarRight":
                            refBarPos = RefBarPos.Right;
                            break;
                        default:
                            refBarPos = RefBarPos.Null;
                            break;
                    }
                }
            }
            if (_bar.IsVertical()) {
                // VArcList starts with the frame's left bar and ends with its right bar, so an arc
                // bar always has both neighbours unless it shares a P1M with one of them.
                for (int i = 0; i < VArcList.Count; i++) {
                    if (VArcList[i].P1M == _bar.P1M) {
                        if (i <= 0) {
                            continue;
                        }
                        if (i >= VArcList.Count - 1) {
                            continue;
                        }
                        float refValue = 0;
                        if (refBarPos == RefBarPos.Left) {
                            refValue = VArcList[i - 1].AlignPM.x;
                        } else if (refBarPos == RefBarPos.Right) {
                            refValue = VArcList[i + 1].AlignPM.x;
                        }
                        float srcValue = _bar.AlignPM.x;
                        if (ba == BarAlign.Left) {
                            srcValue = _bar.P1M.x;
                        } else if (ba == BarAlign.Right) {
                            srcValue = _bar.P2M.x;
                        } else if (ba == BarAlign.Center) {
                            srcValue = 0.5f * (_bar.P1M.x + _bar.P2M.x);
                        }
                        offSet = Math.Abs(srcValue - refValue);
                    }
                }
            }
            // Same conversion to millimetres and the same barValuePre baseline as the normal path,
            // so submit treats both paths alike.
            _barValueInput.text = VirtualCCHelper.RoundMM(offSet * 1000).ToString(VirtualCCHelper.MMAccuracy);
            barValuePre = float.Parse(_barValueInput.text);
        }


    }
}
