/*
 * Turns a left-button release over a frame in the scene into a GALSARENDrawBaseParameter sent on
 * ClickSignal, but only while the shared VirtualSunHouseHelper.CmdType equals this view's type.
 * Init hooks the attached Button, and clicking that Button sets CmdType to type, which arms
 * LateUpdate. Each frame, LateUpdate stops early if another command is active, no objects exist,
 * or the pointer is over UI. On release it scans every frame in the relation map and fills a
 * single parameter with the owner id, the mouse position and a frame-local point.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using System;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnyGalsarenDrawBaseView : View {
        private Button button;
        /// <summary>
        /// LateUpdate acts only while CmdType equals this command, and the button click sets
        /// CmdType to it.
        /// </summary>
        public SHCommandType type = SHCommandType.Create_AnyGlass;
        public Signal<GALSARENDrawBaseParameter> ClickSignal = new Signal<GALSARENDrawBaseParameter>();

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
        /// Raycasts the UI graphic raycaster at the mouse position and returns true when any UI
        /// graphic lies under the pointer. A click over a panel is then ignored instead of also
        /// hitting the frame behind it.
        /// </summary>
        protected bool CheckGuiRaycastObjects() {
            PointerEventData eventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem) {
                pressPosition = Input.mousePosition,
                position = Input.mousePosition
            };

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }

        public virtual void LateUpdate() {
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
                GALSARENDrawBaseParameter glassParameter = new GALSARENDrawBaseParameter();
                Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                // Every frame whose CheckIn accepts the point overwrites the same parameter. When
                // frames overlap, the last match in the map's iteration order is the one sent.
                foreach (var a in VirtualSunHouseHelper.GALSARENReleationMap) {
                    FrameBase frm = a.Value as FrameBase;
                    if (frm != null && a.Value.CheckIn(Input.mousePosition, type)) {
                        draged = true;
                        glassParameter.cmdType = this.type;
                        glassParameter.OwnID = a.Key;
                        glassParameter.MousePos = Input.mousePosition;
                        Vector3 v3 = Input.mousePosition;
                        // ScreenToWorldPoint needs a depth from the camera. Using the z distance
                        // between the frame and the camera projects the click onto the frame's
                        // plane: a frame at z 0 with the camera at z -10 gives depth 10.
                        v3.z = Math.Abs(frm.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                        var pos = Camera.main.ScreenToWorldPoint(v3);
                        // The world point is converted into the frame's own coordinates, so the
                        // command receives a position relative to the frame that was hit.
                        glassParameter.WorldPosVector = frm.TransAbsoluteToVector((Vector2d)new Vector3d(pos));
                    }
                }
                // Nothing is sent when no frame accepted the point.
                if (draged) {
                    ClickSignal.Dispatch(glassParameter);
                }
            }
        }
    }
}
