/*
 * Splits one four-cornered hole of a frame into equal panes by emitting bar-creation parameters on
 * BarSignal. Init hooks the button, listens to the GUIUniformGlass panel for the chosen bar
 * direction and pane count, then fades the panel out and hides it. The button arms
 * Create_AnyUniform and fades the panel back in. On a left-button release over a frame, LateUpdate
 * finds the hole under the pointer, takes its nearest and farthest corners from the origin, and
 * starts SendUniformGlassSignal. That coroutine sends uniformCount - 1 bars evenly spaced across
 * the hole, one every 0.01 s.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;
using UnityEngine;
using System.Linq;
using System.Collections;

using DG.Tweening;

using System;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnyUniformView : View {
        private Button button;
        SHCommandType type = SHCommandType.Create_AnyUniform;
        public Signal<GALSARENBarParameter> BarSignal = new Signal<GALSARENBarParameter>();
        /// <summary>
        /// Horizental lays the panes side by side along x, which means vertical bars. Vertical
        /// stacks them along y.
        /// </summary>
        LineBarType barType = LineBarType.Horizental;
        /// <summary>
        /// The pane count. The default of 2 yields a single bar in the middle of the hole.
        /// </summary>
        int uniformCount = 2;
        /// <summary>
        /// Must be assigned before Init runs, because Init calls GetComponent on it without a null
        /// check.
        /// </summary>
        public GameObject GUIUniformGlass;
        internal void Init() {
            button = GetComponent<Button>();
            if (button != null) {
                button.onClick.AddListener(OnButtonClick);
            }
            var canvasGroup = GUIUniformGlass.GetComponent<CanvasGroup>();
            var guiuniformMgr = GUIUniformGlass.GetComponent<SHGUIUniformGlassCreate>();
            if (guiuniformMgr != null) {
                // Stores the direction and count chosen in the panel. They are read on the next
                // scene click and during the coroutine.
                guiuniformMgr.OnGlassDetermined += (LineBarType barArrow, int glassCount) => {
                    if (type == SHCommandType.Create_AnyUniform) {
                        barType = barArrow;
                        uniformCount = glassCount;
                    }
                };
            }
            if (canvasGroup != null) {
                // Fades the panel to zero alpha over 0.05 s and deactivates it when the tween
                // completes. Without a CanvasGroup it is deactivated at once.
                canvasGroup.DOFade(0, 0.05f).OnComplete(() => {
                    GUIUniformGlass.SetActive(false);
                });
            } else {
                GUIUniformGlass.SetActive(false);
            }
        }

        void OnButtonClick() {
            VirtualSunHouseHelper.CmdType = type;
            if (type == SHCommandType.Create_AnyUniform) {
                // The panel is activated before the fade so it is visible while its alpha rises to
                // 1 over 0.5 s.
                GUIUniformGlass.SetActive(true);
                var canvasGroup = GUIUniformGlass.GetComponent<CanvasGroup>();
                    if (canvasGroup != null) {
                        canvasGroup.DOFade(1, 0.5f);
                }
            }
        }

        public void LateUpdate() {
            if (type != VirtualSunHouseHelper.CmdType)
                return;
            if (VirtualSunHouseHelper.GALSARENObjectScript.Count == 0)
                return;
            if (VirtualSunHouseHelper.CmdType == SHCommandType.Create_AnyUniform) {
                // This view checks only IsOnUGUI and runs no graphic-raycaster check.
                if (VirtualSunHouseHelper.IsOnUGUI()) {
                    return;
                }
               
                if (Input.GetMouseButtonUp(0)) {
                    Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Unlike the other views, the loop stops at the first frame whose CheckIn
                    // accepts the point, even when that entry is not a FrameBase.
                    foreach (var a in VirtualSunHouseHelper.GALSARENReleationMap) {
                        if (a.Value.CheckIn(Input.mousePosition)) {
                            FrameBase frm = a.Value as FrameBase;
                            if (frm != null) {
                                Vector3 v3 = Input.mousePosition;
                                v3.z = Math.Abs(frm.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                var pos = Camera.main.ScreenToWorldPoint(v3);

                                // A negative index means the pointer is over no hole, and the
                                // whole LateUpdate returns for this frame.
                                int holeIndex = frm.GetHoleIndexByMousePos((Vector2d)(Vector3d)Input.mousePosition);
                                if (holeIndex < 0) {
                                    return;
                                }
                                HoleInfo tHole = frm.HoleInfoGroup[holeIndex];
                                // Only holes with exactly four points are split; other shapes are
                                // ignored.
                                if (tHole.PtList.Count != 4) {
                                    return;
                                }
                                // The corner with the smallest magnitude and the one with the
                                // largest are used as opposite corners. For an axis-aligned
                                // rectangle lying in positive coordinates these are the
                                // bottom-left and top-right corners.
                                var p1m = tHole.PtList.OrderBy(item => item.magnitude).FirstOrDefault();
                                var p2m = tHole.PtList.OrderBy(item => item.magnitude).LastOrDefault();
                                GALSARENBarParameter barParameter = new GALSARENBarParameter();
                                barParameter.OwnID = a.Key;
                                barParameter.MousePos = Input.mousePosition;
                                // The direction in which panes are laid out maps to the
                                // perpendicular bar: Horizental produces vertical bars and
                                // Vertical produces horizontal ones.
                                if (barType == LineBarType.Horizental) {
                                    barParameter.cmdType = SHCommandType.Create_AnyVBar;
                                    barParameter.BarPosition = AnyBarType.Vertical;
                                } else if (barType == LineBarType.Vertical) {
                                    barParameter.cmdType = SHCommandType.Create_AnyHBar;
                                    barParameter.BarPosition = AnyBarType.Horizental;
                                } 
                                GALSARENSingleDrawParameter glassParameter = new GALSARENSingleDrawParameter();
                                glassParameter.cmdType = SHCommandType.Create_AnyGlass;
                                glassParameter.OwnID = a.Key;
                                glassParameter.MousePos = Input.mousePosition;
                                
                                // Bars are spread over frames by a coroutine rather than sent in
                                // one loop. Each bar's position depends on p1m, p2m and the
                                // frame's mullion width.
                                StartCoroutine(SendUniformGlassSignal(frm, barParameter, glassParameter,p1m, p2m, frm.MullionWidthM, v3.z));
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns AutoAdsorptive off while the bars are placed, so they keep their computed
        /// positions, and turns it back on after the last one. A uniformCount of 1 or less sends no
        /// bars.
        /// </summary>
        IEnumerator SendUniformGlassSignal(FrameBase frm, GALSARENBarParameter barParameter, GALSARENSingleDrawParameter glassParameter, Vector2d p1m, Vector2d p2m, double mullionWidthM, double valueZ) {
            VirtualSunHouseHelper.AutoAdsorptive = false;
            for (int i = 0; i < uniformCount - 1; ++i) {
                Vector2d pos = p1m;
                if (barType == LineBarType.Horizental) {
                    // Each pane's width is the hole width minus the mullions, divided by the
                    // count. For x from 0 to 3 with a mullion of 0.06 and 3 panes, each pane is
                    // 0.96 wide, and the bar centres fall at 0.99 and 2.01, at the hole's
                    // mid-height.
                    var spaceH = (p2m.x - p1m.x - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    pos = new Vector2d(spaceH * (i+1) + i*mullionWidthM+0.5*mullionWidthM, 0.5 * (p1m.y + p2m.y)) + new Vector2d(p1m.x,0);
                } else if (barType == LineBarType.Vertical) {
                    // The same spacing rule applied along y, with the bars centred at the hole's
                    // mid-width.
                    var spaceV = (p2m.y - p1m.y - mullionWidthM * (uniformCount - 1))/ uniformCount;
                    pos = new Vector2d(0.5 * (p1m.x + p2m.x), spaceV * (i + 1) + i * mullionWidthM + 0.5 * mullionWidthM) + new Vector2d(0, p1m.y);
                }
                // Each bar is sent as its own copy of the template parameter, carrying its own
                // frame-local position.
                var _barPara = new GALSARENBarParameter(barParameter);
                _barPara.WorldPosVector = frm.TransAbsoluteToVector(pos);
                BarSignal.Dispatch(_barPara);
                // Waits 0.01 s before the next bar, so each creation command is dispatched
                // separately.
                yield return new WaitForSeconds(0.01f);
            }
            VirtualSunHouseHelper.AutoAdsorptive = true;
        }
    }
}
