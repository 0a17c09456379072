/*
 * Places evenly spaced bars across a glass pane without creating glass. The button activates
 * Create_Uniform and shows the GUIUniformGlass panel, which supplies a direction and a part count.
 * A left mouse release on a Normal glass in a frame starts a coroutine. The coroutine dispatches
 * count − 1 bar parameters on BarSignal at the dividing lines, with AutoAdsorptive switched off
 * until the last one is sent.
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
    public class CCOpeEleUniformView : View
    {
        private Button button = null;
        /// <summary>
        /// Fixed command that gates LateUpdate and is written into the shared CmdType on click.
        /// </summary>
        private CommandType type = CommandType.Create_Uniform;
        public GameObject GUIUniformGlass = null;
        public Signal<BarParameter> BarSignal = new Signal<BarParameter>();

        /// <summary>
        /// Horizental produces vertical bars spaced along x, and Vertical produces horizontal bars
        /// spaced along y. The count stays 2 until the panel reports a choice.
        /// </summary>
        private LineBarType barType = LineBarType.Horizental;
        private int uniformCount = 2;

        /// <summary>
        /// Wires the button, subscribes to the panel's OnGlassDetermined and hides the panel. With
        /// a CanvasGroup it fades out over 0.05 s first. GUIUniformGlass must be assigned.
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
                // Stores the panel's direction and count for the next click on a glass.
                _GUICreate.OnGlassDetermined += delegate (LineBarType barArrow, int glassCount)
                {
                    if (type == CommandType.Create_Uniform)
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

        private void OnButtonClick()
        {
            // Activates this command and fades the panel in over 0.5 s when a CanvasGroup is
            // present.
            VirtualCCHelper.CmdType = type;
            if (type == CommandType.Create_Uniform)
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
        /// Acts only on a left mouse release, outside UI, while Create_Uniform is the active
        /// command and ObjectScript has entries.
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
            if (VirtualCCHelper.CmdType == CommandType.Create_Uniform)
            {
                if (VirtualCCHelper.IsOnUGUI()) return;
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Stops at the first frame whose CheckIn accepts the mouse position.
                    foreach (var item in VirtualCCHelper.ReleationMap)
                    {
                        if (item.Value.CheckIn(Input.mousePosition))
                        {
                            Assets.Scripts.Comm.Frame temFrame = item.Value as Assets.Scripts.Comm.Frame;
                            if (temFrame != null)
                            {
                                //向该框体发信号
                                Vector3 pos = Input.mousePosition;
                                // The camera-to-frame z distance puts the world point on the
                                // frame's plane, so GetGlass can find the pane under the cursor.
                                pos.z = Math.Abs(temFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 target = Camera.main.ScreenToWorldPoint(pos);
                                Glass glass = temFrame.GetGlass(target);
                                // Clicks on missing or non-Normal glass are ignored.
                                if (glass != null && glass.GlassType == GlassTypeEnum.Normal)
                                {
                                    Vector2 p1 = glass.P1M;
                                    Vector2 p2 = glass.P2M;
                                    BarParameter barPara = new BarParameter();
                                    barPara.OwnID = item.Key;
                                    barPara.OwnFrame = temFrame;
                                    barPara.MousePos = Input.mousePosition;
                                    // Direction maps to the opposite bar type: Horizental gives
                                    // Create_VBar and Vertical gives Create_HBar. Any other value
                                    // leaves type and BarPosition unset.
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

                                    // This glass parameter is built and passed in, but the
                                    // coroutine here sends bars only.
                                    GlassParameter glassParameter = new GlassParameter();
                                    glassParameter.type = CommandType.Create_Glass;
                                    glassParameter.OwnID = item.Key;
                                    glassParameter.OwnFrame = temFrame;
                                    glassParameter.MousePos = Input.mousePosition;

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
        /// The span p2 − p1, minus (count − 1) mullion widths, is divided into count equal parts.
        /// Each bar is centred one part plus the previous mullions past p1. With x from 0 to 1, a
        /// mullion width of 0.1 and a count of 3, bars go at x ≈ 0.3167 and 0.6833.
        /// </summary>
        IEnumerator SendUniformGlassSignal(BarParameter barParameter, GlassParameter glassParameter, Vector2 p1m, Vector2 p2m, float mullionWidthM, float valueZ)
        {
            // Snapping is off while the bars are sent and is restored after the loop completes.
            VirtualCCHelper.AutoAdsorptive = false;
            int index = 0;
            while (index < uniformCount - 1)
            {
                Vector2 pos = p1m;
                if (barType == LineBarType.Horizental)
                {
                    float deltaW = (p2m.x - p1m.x - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    pos = new Vector2((deltaW) * (index + 1) + index * mullionWidthM + 0.5f * mullionWidthM, 0.5f * (p1m.y + p2m.y)) + new Vector2(p1m.x, 0);
                }
                else if (barType == LineBarType.Vertical)
                {
                    float deltaY = (p2m.y - p1m.y - mullionWidthM * (uniformCount - 1)) / uniformCount;
                    pos = new Vector2(0.5f * (p1m.x + p2m.x), (deltaY) * (index + 1) + index * mullionWidthM + 0.5f * mullionWidthM) + new Vector2(0, p1m.y);
                }

                // A new parameter is built from the template for each bar, and each dispatch is
                // followed by a 0.01 s wait.
                BarParameter _barPara = new BarParameter(barParameter);
                _barPara.WorldPos = pos;
                BarSignal.Dispatch(_barPara);
                index++;
                yield return new WaitForSeconds(0.01f);
            }

            VirtualCCHelper.AutoAdsorptive = true;
        }
    }
}
