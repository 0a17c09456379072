/*
 * Turns a button into a tool for placing security frames inside existing frames. The button makes
 * this the active command in VirtualCCHelper.CmdType and fades in the GUISecurityFrameCreate
 * panel. The panel reports a direction and a count, and the view stores them. On each later left
 * mouse release that lands on a frame and not on UI, LateUpdate fills a SecurityParameter with the
 * frame, its ID, the mouse position, a world point and the stored count, then dispatches it on
 * ClickSignal. Init must run first, since it wires the button and the panel event.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCOpeEleSecurityFrameView : View
    {
        private Button button = null;
        /// <summary>
        /// Fixed command for this view. OnButtonClick writes it into the shared CmdType, and
        /// LateUpdate does nothing unless CmdType still equals it.
        /// </summary>
        private CommandType type = CommandType.Create_SecurityFrame;
        public GameObject GUISecurityFrameCreate = null;
        public Signal<SecurityParameter> ClickSignal = new Signal<SecurityParameter>();

        private LineBarType barType = LineBarType.Horizental;
        /// <summary>
        /// Frame count sent with each click. It stays 2 until the panel raises
        /// OnSecurityFrameDetermined.
        /// </summary>
        private int securityFrameCount = 2;

        /// <summary>
        /// Adds the button listener, subscribes to the panel's choice event and starts with the
        /// panel hidden. A missing Button or GUISecurityFrameCreate component is skipped, but
        /// GUISecurityFrameCreate itself must be assigned, because GetComponent is called on it
        /// directly.
        /// </summary>
        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }

            CanvasGroup _CanvasGroup = GUISecurityFrameCreate.GetComponent<CanvasGroup>();
            GUISecurityFrameCreate _GUICreate = GUISecurityFrameCreate.GetComponent<GUISecurityFrameCreate>();
            if (_GUICreate != null)
            {
                // Keeps the direction and count picked on the panel, so the next frame click uses
                // them.
                _GUICreate.OnSecurityFrameDetermined += delegate (LineBarType barArrow, int _securityFrameCount)
                {
                    if (type == CommandType.Create_SecurityFrame)
                    {
                        this.barType = barArrow;
                        securityFrameCount = _securityFrameCount;
                    }
                };
            }
            // With a CanvasGroup the panel fades to alpha 0 over 0.05 s and is deactivated when
            // the tween completes. Without one it is deactivated at once.
            if (_CanvasGroup != null)
            {
                _CanvasGroup.DOFade(0f, 0.05f).OnComplete(delegate ()
                {
                    GUISecurityFrameCreate.SetActive(false);
                });
            }
            else
            {
                GUISecurityFrameCreate.SetActive(false);
            }
        }

        private void OnButtonClick()
        {
            // Setting the shared command makes this view's LateUpdate start handling clicks. The
            // other views shown compare CmdType with their own type, so they stop reacting.
            VirtualCCHelper.CmdType = type;
            if (type == CommandType.Create_SecurityFrame)
            {
                GUISecurityFrameCreate.SetActive(true);
                CanvasGroup _CanvasGroup = GUISecurityFrameCreate.GetComponent<CanvasGroup>();
                if (_CanvasGroup != null)
                {
                    _CanvasGroup.DOFade(1f, 0.5f);
                }
            }
        }

        /// <summary>
        /// 是否点击在UGUI上面
        /// </summary>
        /// <returns></returns>
        private bool CheckGuiRaycastObjects()
        {
            // Raycasts the current mouse position against UI graphics through the shared
            // graphicRaycaster. It returns true when at least one UI element lies under the
            // pointer.
            PointerEventData eventData = new PointerEventData(VirtualCCHelper.eventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
            List<RaycastResult> list = new List<RaycastResult>();
            VirtualCCHelper.graphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }

        public void LateUpdate()
        {
            if (type != VirtualCCHelper.CmdType)
            {
                return;
            }
            // Nothing is handled while ObjectScript is empty.
            if (VirtualCCHelper.ObjectScript.Count == 0)
            {
                return;
            }
            if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
            {
                // Clicks over UI belong to the interface, so both UI checks must fail before a
                // mouse release counts as a frame click.
                if (CheckGuiRaycastObjects()) return;
                if (VirtualCCHelper.IsOnUGUI()) return;
                if (Input.GetMouseButtonUp(0))
                {
                    bool ret = false;
                    SecurityParameter barPara = new SecurityParameter();
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // The loop has no break. If several frames contain the mouse, each one
                    // overwrites barPara, and the last match in map order is what gets sent.
                    foreach (var item in VirtualCCHelper.ReleationMap)
                    {
                        if (item.Value.CheckIn(Input.mousePosition))
                        {
                            Assets.Scripts.Comm.Frame temFrame = item.Value as Assets.Scripts.Comm.Frame;
                            if (temFrame != null)
                            {
                                ret = true;
                                barPara.type = type;
                                barPara.OwnID = item.Key;
                                barPara.OwnFrame = temFrame;
                                barPara.MousePos = Input.mousePosition;
                                Vector3 pos = Input.mousePosition;
                                // Uses the camera-to-frame distance along z as the screen point's
                                // depth, so ScreenToWorldPoint lands on the frame's plane. With
                                // the camera at z = -10 and the frame at z = 0, the depth is 10.
                                pos.z = Math.Abs(temFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 target = Camera.main.ScreenToWorldPoint(pos);

                                barPara.WorldPos = target;
                                barPara.Count = securityFrameCount;
                            }
                        }
                    }
                    // A click that hits no Frame sends nothing.
                    if (ret)
                    {
                        ClickSignal.Dispatch(barPara);
                    }
                }
            }
        }
    }
}
