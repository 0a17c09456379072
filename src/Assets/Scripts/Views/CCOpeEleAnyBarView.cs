/*
 * Turns a mouse release over a frame into a bar-placement request. Clicking the button only
 * records this view's command type in the shared VirtualSunHouseHelper.CmdType. From then on,
 * LateUpdate checks each frame that this type is still active and that the pointer is not over UI.
 * On a left-button release it finds the frame under the cursor. It fills a GALSARENBarParameter
 * with the frame's key, the screen position, the bar orientation and a frame-local point, and
 * dispatches ClickSignal, which the mediator forwards.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCOpeEleAnyBarView : View
    {
        public Signal<GALSARENBarParameter> ClickSignal = new Signal<GALSARENBarParameter>();

        private Button button;

        /// <summary>
        /// Public, so each instance holds its own command type; LateUpdate acts only while the
        /// shared CmdType equals it.
        /// </summary>
        public SHCommandType type;

        /// <summary>
        /// Without a Button component no click handler is attached, and the view acts only if
        /// CmdType is set to its type elsewhere.
        /// </summary>
        internal void Init()
        {
            button = base.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
            // This only selects the mode; the bar itself is placed by a later click that
            // LateUpdate detects.
            VirtualSunHouseHelper.CmdType = type;
        }

        /// <summary>
        /// Returns true when the shared graphic raycaster finds any UI graphic under the mouse, so
        /// clicks on UI are not treated as scene clicks.
        /// </summary>
        private bool CheckGuiRaycastObjects()
        {
            PointerEventData pointerEventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem);
            pointerEventData.pressPosition = Input.mousePosition;
            pointerEventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(pointerEventData, list);

            return list.Count > 0;
        }

        public void LateUpdate()
        {
            if (type != VirtualSunHouseHelper.CmdType)
            {
                return;
            }

            // With no registered element there is nothing to place a bar on.
            if (VirtualSunHouseHelper.GALSARENReleationMap.Count == 0)
            {
                return;
            }

            if (VirtualSunHouseHelper.CmdType == SHCommandType.Create_AnyHBar || VirtualSunHouseHelper.CmdType == SHCommandType.Create_AnyVBar)
            {
                if (CheckGuiRaycastObjects())
                {
                    return;
                }

                // This is a second UI check through the helper; if either check is true, the frame
                // is skipped.
                if (VirtualSunHouseHelper.IsOnUGUI())
                {
                    return;
                }

                // This fires only on the frame the left button is released, so a bar is requested
                // once per click.
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    bool clickin = false;

                    GALSARENBarParameter galsaRenBarParameter = new GALSARENBarParameter();

                    foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
                    {
                        FrameBase frameBase = item.Value as FrameBase;

                        // Only FrameBase entries qualify, and CheckIn decides whether the screen
                        // position falls inside that element.
                        if (frameBase != null && item.Value.CheckIn(Input.mousePosition))
                        {
                            clickin = true;

                            galsaRenBarParameter.cmdType = type;

                            galsaRenBarParameter.OwnID = item.Key;

                            galsaRenBarParameter.MousePos = Input.mousePosition;

                            // Horizontal is the fallback; the branches below only change it for
                            // the vertical command.
                            galsaRenBarParameter.BarPosition = AnyBarType.Horizental;

                            if (VirtualSunHouseHelper.CmdType == SHCommandType.Create_AnyHBar)
                            {
                                galsaRenBarParameter.BarPosition = AnyBarType.Horizental;
                            }
                            else if (VirtualSunHouseHelper.CmdType == SHCommandType.Create_AnyVBar)
                            {
                                galsaRenBarParameter.BarPosition = AnyBarType.Vertical;
                            }

                            Vector3 mousePos = Input.mousePosition;

                            // The depth for ScreenToWorldPoint is the camera-to-frame distance
                            // along z, so the point lands on the frame's plane; for example, a
                            // frame at z 0 and a camera at z -10 give depth 10.
                            mousePos.z = System.Math.Abs(frameBase.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);

                            Vector3 result = Camera.main.ScreenToWorldPoint(mousePos);

                            Vector3d vect = new Vector3d(result);

                            // The frame converts the absolute world point into its own vector form
                            // before it is sent.
                            galsaRenBarParameter.WorldPosVector = frameBase.TransAbsoluteToVector(vect);

                            // The first matching frame in the map's enumeration order wins.
                            break;
                        }
                    }

                    // Nothing is dispatched if the release was not over any frame.
                    if (clickin)
                    {
                        ClickSignal.Dispatch(galsaRenBarParameter);
                    }
                }
            }
        }
    }
}
