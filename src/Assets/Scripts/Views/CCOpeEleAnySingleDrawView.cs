/*
 * Sends a GALSARENSingleDrawParameter on ClickSignal when the left button is released over a frame
 * while CmdType equals this view's type. Clicking the attached Button sets that command. Its
 * default, Create_AnyGlass, is the same as the glass draw base view's default, so when both views
 * are active the same release is dispatched by each of them. Unlike the sash and base views,
 * CheckIn is called with the mouse position only.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;
using UnityEngine;
using System;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnySingleDrawView : View {
        private Button button;
        public SHCommandType type = SHCommandType.Create_AnyGlass;
        public Signal<GALSARENSingleDrawParameter> ClickSignal = new Signal<GALSARENSingleDrawParameter>();

        internal void Init() {
            button = GetComponent<Button>();
            if (button != null) {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        void OnButtonClick() {
            VirtualSunHouseHelper.CmdType = type;
        }

        /// <summary>
        /// Returns true when a UI graphic under the mouse is hit by the graphic raycaster, which
        /// blocks the scene click.
        /// </summary>
        bool CheckGuiRaycastObjects() {
            PointerEventData eventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem) {
                pressPosition = Input.mousePosition,
                position = Input.mousePosition
            };

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }
        /// <summary>
        /// The checks run in order: the command must match, objects must exist, and the pointer
        /// must be off UI. Only then is a left-button release this frame handled.
        /// </summary>
        public void LateUpdate() {
            if (type != VirtualSunHouseHelper.CmdType)
                return;
            if (VirtualSunHouseHelper.GALSARENObjectScript.Count == 0)
                return;
            if (CheckGuiRaycastObjects()) {
                return;
            }
            if (VirtualSunHouseHelper.IsOnUGUI()) {
                return;
            }
            if (Input.GetMouseButtonUp(0)) {
                bool draged = false;
                // send command;
                GALSARENSingleDrawParameter glassParameter = new GALSARENSingleDrawParameter();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                foreach (var a in VirtualSunHouseHelper.GALSARENReleationMap) {
                    FrameBase frm = a.Value as FrameBase;
                    // CheckIn gets no command type here, so a frame judges the point by position
                    // alone.
                    if (frm != null && a.Value.CheckIn(Input.mousePosition)) {
                        draged = true;
                        glassParameter.cmdType = this.type;
                        glassParameter.OwnID = a.Key;
                        glassParameter.MousePos = Input.mousePosition;
                        Vector3 v3 = Input.mousePosition;
                        // The depth is set to the camera-to-frame z distance so that
                        // ScreenToWorldPoint lands on the frame's plane. For example, a camera at
                        // z -8 and a frame at z 2 give depth 10.
                        v3.z = Math.Abs(frm.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                        var pos = Camera.main.ScreenToWorldPoint(v3);
                        glassParameter.WorldPosVector = frm.TransAbsoluteToVector((Vector2d)new Vector3d(pos));
                    }
                }
                // Overlapping matches collapse into one dispatch carrying the last matched frame.
                if (draged) {
                    ClickSignal.Dispatch(glassParameter);
                }
            }
        }
    }
}
