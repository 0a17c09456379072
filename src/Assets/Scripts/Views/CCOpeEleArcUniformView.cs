/*
 * Lets the user pick an arc split type in the shared GUIArcUniform panel and then click a frame to
 * apply it. The button only fades the panel in. The panel's OnArcUniformTypeDetermined event sets
 * both this view's type and the shared CmdType, and that is what arms LateUpdate. On a later
 * left-button release over a frame, LateUpdate sends a GALSARENSingleDrawParameter carrying the
 * chosen type, the owner id and a frame-local point.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;
using UnityEngine;
using System;
using DG.Tweening;

namespace Assets.Scripts.Views {
    public class CCOpeEleArcUniformView : View {
        private Button button;
        /// <summary>
        /// This default holds until the panel reports a choice, and the choice replaces it for all
        /// later clicks.
        /// </summary>
        SHCommandType type = SHCommandType.Create_AnyArcUniformFour;
        public Signal<GALSARENSingleDrawParameter> ClickSignal = new Signal<GALSARENSingleDrawParameter>();
        GameObject GUIArcUniform;

        internal void Init() {
            // The panel is read from the helper during Init, so the helper must provide it by
            // then.
            GUIArcUniform = VirtualSunHouseHelper.GUIArcUniform;
            button = GetComponent<Button>();
            if (button != null) {
                button.onClick.AddListener(OnButtonClick);
            }
            var canvasGroup = GUIArcUniform.GetComponent<CanvasGroup>();
            var guiMgr = GUIArcUniform.GetComponent<SHGUIArcUniformMgr>();
            if (guiMgr != null) {
                // Setting CmdType here, rather than on the button click, means the scene only
                // responds after a type has been chosen in the panel.
                guiMgr.OnArcUniformTypeDetermined += (SHCommandType shCommandType) => {
                    type = shCommandType;
                    VirtualSunHouseHelper.CmdType = type;
                };
            }
            // With no CanvasGroup there is no else branch, so the panel stays active after Init.
            if (canvasGroup != null) {
                canvasGroup.DOFade(0, 0.05f).OnComplete(() => {
                    GUIArcUniform.SetActive(false);
                });
            }
        }

        /// <summary>
        /// The click leaves CmdType untouched, so the previous command stays active until the panel
        /// picks a type.
        /// </summary>
        void OnButtonClick() {
            GUIArcUniform.SetActive(true);
                var canvasGroup = GUIArcUniform.GetComponent<CanvasGroup>();
                if (canvasGroup != null) {
                    canvasGroup.DOFade(1, 0.5f);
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
                GALSARENSingleDrawParameter glassParameter = new GALSARENSingleDrawParameter();
                Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                foreach (var a in VirtualSunHouseHelper.GALSARENReleationMap) {
                    FrameBase frm = a.Value as FrameBase;
                    // When several frames accept the point, the last one visited supplies the
                    // owner id and position.
                    if (frm != null && a.Value.CheckIn(Input.mousePosition)) {
                        draged = true;
                        glassParameter.cmdType = this.type;
                        glassParameter.OwnID = a.Key;
                        glassParameter.MousePos = Input.mousePosition;
                        Vector3 v3 = Input.mousePosition;
                        // The camera-to-frame z distance is used as the depth so the click is
                        // projected onto the frame's plane before conversion.
                        v3.z = Math.Abs(frm.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                        var pos = Camera.main.ScreenToWorldPoint(v3);
                        glassParameter.WorldPosVector = frm.TransAbsoluteToVector((Vector2d)new Vector3d(pos));
                    }
                }
                // A parameter is sent only if at least one frame matched.
                if (draged) {
                    ClickSignal.Dispatch(glassParameter);
                }
            }
        }
    }
}
