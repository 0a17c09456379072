/*
 * Splits one glass pane into equal parts. The button activates Create_UniformGlass and shows the
 * GUIUniformGlass panel, and the panel sets a direction and a part count. A left mouse release on
 * a Normal glass inside a frame starts a coroutine. The coroutine first dispatches count − 1 bar
 * parameters on BarSignal, placed at the dividing lines. It then dispatches count glass parameters
 * on GlassSignal, placed at the centres of the resulting parts. Automatic snapping
 * (AutoAdsorptive) is switched off while these signals go out.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System.Collections.Generic;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCOpeEleUniformGlassView : View
    {
        private Button button = null;
        /// <summary>
        /// Fixed command for this view. It gates LateUpdate against the shared CmdType.
        /// </summary>
        private CommandType type = CommandType.Create_UniformGlass;
        public GameObject GUIUniformGlass = null;
        public Signal<BarParameter> BarSignal = new Signal<BarParameter>();
        public Signal<GlassParameter> GlassSignal = new Signal<GlassParameter>();

        /// <summary>
        /// Horizental divides the pane along x using vertical bars, and Vertical divides it along y
        /// using horizontal bars. Both default until the panel reports a choice.
        /// </summary>
        private LineBarType barType = LineBarType.Horizental;
        private int uniformCount = 2;

        /// <summary>
        /// Wires the button, subscribes to the panel's OnGlassDetermined and starts with the panel
        /// hidden. A CanvasGroup gives a 0.05 s fade before deactivation, otherwise the panel is
        /// deactivated immediately. GUIUniformGlass must be assigned.
        /// </summary>
        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }

            CanvasGroup _CanvasGroup = GUIUniformGlass.GetComponent<CanvasGroup>();
            GUIUniformGlassCreate _GUICreate = GUIUniformGlass.GetComponent<GUIUniformGlassCreate>();
            if (_GUICreate != null)
            {
                // Stores the direction and part count chosen on the panel. These are read later by
                // LateUpdate and by the coroutine.
                _GUICreate.OnGlassDetermined += delegate (LineBarType barArrow, int glassCount)
                {
                    if (type == CommandType.Create_UniformGlass)
                    {
                        this.barType = barArrow;
                        uniformCount = glassCount;
                    }
                };
            }
            if (_CanvasGroup != null)
            {
                _CanvasGroup.DOFade(0f, 0.05f).OnComplete(delegate ()
                {
                    GUIUniformGlass.SetActive(false);
                });
            }
            else
            {
                GUIUniformGlass.SetActive(false);
            }
        }

        /// <summary>
        /// Makes this the active command and fades the panel in to full alpha over 0.5 s when it
        /// has a CanvasGroup.
        /// </summary>
        private void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;
            if (type == CommandType.Create_UniformGlass)
            {
                GUIUniformGlass.SetActive(true);
                CanvasGroup _CanvasGroup = GUIUniformGlass.GetComponent<CanvasGroup>();
                if (_CanvasGroup != null)
                {
                    _CanvasGroup.DOFade(1f, 0.5f);
                }

            }
        }

        /// <summary>
        /// Runs once per frame but acts only on a left mouse release that is not over UI, while
        /// this view's command is active and ObjectScript is non-empty.
        /// </summary>
        public void LateUpdate()
        {
            if (type != VirtualCCHelper.CmdType)
            {
                return;
            }
            if (VirtualCCHelper.ObjectScript.Count == 0)
            {
                return;
            }
            if (VirtualCCHelper.CmdType == CommandType.Create_UniformGlass)
            {
                if (VirtualCCHelper.IsOnUGUI()) return;
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // The break stops at the first frame whose CheckIn accepts the mouse, even if
                    // that entry is not a Frame.
                    foreach (var item in VirtualCCHelper.ReleationMap)
                    {
                        if (item.Value.CheckIn(Input.mousePosition))
                        {
                            Assets.Scripts.Comm.Frame temFrame = item.Value as Assets.Scripts.Comm.Frame;
                            if (temFrame != null)
                            {
                                //向该框体发信号
                                Vector3 pos = Input.mousePosition;
                                // Depth is the camera-to-frame z distance, so the world point lies
                                // on the frame's plane. That point is used to find the glass under
                                // the cursor.
                                pos.z = Math.Abs(temFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 target = Camera.main.ScreenToWorldPoint(pos);
                                Glass glass = temFrame.GetGlass(target);
                                // Only a Normal glass is split. A null result or any other glass
                                // type ignores the click.
                                if (glass != null && glass.GlassType == GlassTypeEnum.Normal)
                                {
                                    Vector2 p1 = glass.P1M;
                                    Vector2 p2 = glass.P2M;
                                    BarParameter barPara = new BarParameter();
                                    barPara.OwnID = item.Key;
                                    barPara.OwnFrame = temFrame;
                                    barPara.MousePos = Input.mousePosition;
                                    // The chosen direction maps to the opposite bar: Horizental
                                    // yields Create_VBar with a vertical bar, and Vertical yields
                                    // Create_HBar with a horizontal bar. Any other value leaves
                                    // type and BarPosition unset.
                                    if (barType == LineBarType.Horizental)
                                    {
                                        barPara.type = CommandType.Create_VBar;
                                        barPara.BarPosition = BarPosition.Vertical;
                                    }
                                    else if (barType == LineBarType.Vertical)
                                    {
                                        barPara.type = CommandType.Create_HBar;
                                        barPara.BarPosition = BarPosition.Horizental;
                                    }

                                    GlassParameter glassParameter = new GlassParameter();
                                    glassParameter.type = CommandType.Create_Glass;
                                    glassParameter.OwnID = item.Key;
                                    glassParameter.OwnFrame = temFrame;
                                    glassParameter.MousePos = Input.mousePosition;

                                    // Passes the glass corners and the frame's mullion width to
                                    // the coroutine, which does the layout. The bar and glass
                                    // parameters act as templates.
                                    StartCoroutine(this.SendUniformGlassSignal(barPara, glassParameter, glass.P1M, glass.P2M, temFrame.MullionWidthM, pos.z));
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The available length (p2 − p1) minus (count − 1) mullion widths is split into count
        /// equal parts. Bars sit between the parts and glasses at their centres. With x from 0 to
        /// 1, a mullion width of 0.1 and a count of 3, each part is 0.8 / 3 ≈ 0.2667.
        /// </summary>
        IEnumerator SendUniformGlassSignal(BarParameter barParameter, GlassParameter glassParameter, Vector2 p1m, Vector2 p2m, float mullionWidthM, float valueZ)
        {
            // Snapping is disabled so the computed positions are used as they are. It is turned
            // back on only after the last glass is dispatched.
            VirtualCCHelper.AutoAdsorptive = false;
            int index = 0;
            // A count of 1 sends no bars, and only one glass follows.
            while (index < uniformCount - 1)
            {
                Vector2 pos = p1m;
                if (barType == LineBarType.Horizental)
                {
                    float deltaW = (p2m.x - p1m.x - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    // A bar centre is (index + 1) parts, plus index earlier mullions, plus half a
                    // mullion, measured from p1.x, with y at the pane's vertical middle. In the
                    // example the bars land at x ≈ 0.3167 and 0.6833.
                    pos = new Vector2((deltaW) * (index + 1) + index * mullionWidthM + 0.5f * mullionWidthM, 0.5f * (p1m.y + p2m.y)) + new Vector2(p1m.x, 0);
                }
                else if (barType == LineBarType.Vertical)
                {
                    float deltaY = (p2m.y - p1m.y - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    pos = new Vector2(0.5f * (p1m.x + p2m.x), (deltaY) * (index + 1) + index * mullionWidthM + 0.5f * mullionWidthM) + new Vector2(0, p1m.y);
                }

                // Each dispatch gets a new parameter built from the template, with its own
                // WorldPos.
                BarParameter _barPara = new BarParameter(barParameter);
                _barPara.WorldPos = pos;
                BarSignal.Dispatch(_barPara);
                index++;
                // Waits 0.01 s between dispatches, so each one is handled in a later frame.
                yield return new WaitForSeconds(0.01f);
            }
            index = 0;
            // Sends one glass parameter per part.
            while (index < uniformCount)
            {
                Vector2 pos = p1m;
                if (barType == LineBarType.Horizental)
                {
                    float deltaW = (p2m.x - p1m.x - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    // A glass centre is index parts plus index mullions plus half a part. In the
                    // example these are x ≈ 0.1333, 0.5 and 0.8667.
                    pos = new Vector2((deltaW) * index + index * mullionWidthM + 0.5f * deltaW, 0.5f * (p1m.y + p2m.y)) + new Vector2(p1m.x, 0);
                }
                else if (barType == LineBarType.Vertical)
                {
                    float deltaY = (p2m.y - p1m.y - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    pos = new Vector2(0.5f * (p1m.x + p2m.x), (deltaY) * index + index * mullionWidthM + 0.5f * deltaY) + new Vector2(0, p1m.y);
                }


                GlassParameter _glassPara = new GlassParameter(glassParameter);
                // Glass positions are sent with z set to 0.
                _glassPara.WorldPos = new Vector3(pos.x, pos.y, 0);

                GlassSignal.Dispatch(_glassPara);
                index++;
                yield return new WaitForSeconds(0.01f);
            }
            // Snapping resumes only if the coroutine runs to the end.
            VirtualCCHelper.AutoAdsorptive = true;
        }
    }
}
