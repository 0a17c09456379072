/*
 * Follows the same click-to-command flow as the glass draw view, but for the Create_AnyGlassSashs
 * command, and each dispatched parameter also carries a sash type string. Clicking the button arms
 * the command and instantiates a GUI_Sash prefab from Resources. If that prefab has a
 * SashTypeManager, its OnSashType event overwrites sashType. LateUpdate later copies whatever
 * value sashType holds when the mouse is released over a frame. CheckIn receives the command type,
 * so frames can accept or reject the point per command.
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
    public class CCOpeEleAnySashView : View {
        private Button button;
        public SHCommandType type = SHCommandType.Create_AnyGlassSashs;
        public Signal<GALSARENDrawBaseParameter> ClickSignal = new Signal<GALSARENDrawBaseParameter>();
        /// <summary>
        /// This default is sent until a sash GUI reports a choice.
        /// </summary>
        string sashType = "00-11-220";

        internal void Init() {
            button = GetComponent<Button>();
            if (button != null) {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        void OnButtonClick() {
            VirtualSunHouseHelper.CmdType = type;
            // Each click creates a fresh GUI_Sash instance and subscribes its own handler.
            // Whichever instance raises OnSashType last decides the value.
            var GUISash = GameObject.Instantiate(Resources.Load("Prefab/AnyFrame/GUI/GUI_Sash", typeof(GameObject))) as GameObject;
            var SashTypeMgr = GUISash.GetComponent<SashTypeManager>();
            if (SashTypeMgr != null) {
                // The handler only stores the value and dispatches nothing. The choice takes
                // effect on the next release over a frame.
                SashTypeMgr.OnSashType += (string sashTypeValue) => {
                    sashType = sashTypeValue;
                };
            }
        }

        bool CheckGuiRaycastObjects() {
            PointerEventData eventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem) {
                pressPosition = Input.mousePosition,
                position = Input.mousePosition
            };

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }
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
                GALSARENDrawBaseParameter glassParameter = new GALSARENDrawBaseParameter();
                Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                // When several frames accept the point, the last one visited overwrites the owner
                // id and position.
                foreach (var a in VirtualSunHouseHelper.GALSARENReleationMap) {
                    FrameBase frm = a.Value as FrameBase;
                    if (frm != null && a.Value.CheckIn(Input.mousePosition, type)) {
                        draged = true;
                        glassParameter.cmdType = this.type;
                        glassParameter.OwnID = a.Key;
                        glassParameter.MousePos = Input.mousePosition;
                        Vector3 v3 = Input.mousePosition;
                        // The depth is the z distance between the frame and the camera, so the
                        // screen point is projected onto the frame's plane before it is converted
                        // to frame coordinates.
                        v3.z = Math.Abs(frm.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                        var pos = Camera.main.ScreenToWorldPoint(v3);
                        glassParameter.WorldPosVector = frm.TransAbsoluteToVector((Vector2d)new Vector3d(pos));
                        // The sash type is read at release time, so a selection made after the
                        // button click but before the scene click is included.
                        glassParameter.SashType = sashType;
                    }
                }
                // The parameter is sent only if at least one frame matched.
                if (draged) {
                    ClickSignal.Dispatch(glassParameter);
                }
            }
        }
    }
}
