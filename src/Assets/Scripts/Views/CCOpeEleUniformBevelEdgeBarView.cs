/*
 * Places a uniform four-sided triangle roof on a frame by clicking in the scene. The button only
 * selects the shared command mode. LateUpdate then watches for a left-button release that lands
 * outside any UI element. On release it finds the FrameBase under the cursor and converts the
 * cursor to that frame's coordinates. It then dispatches a parameter carrying the frame's ID and
 * that point.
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
    public class CCOpeEleUniformBevelEdgeBarView : View
    {
        Button button;
        public SHCommandType type = SHCommandType.Create_AnyTriangleRoofUniformFour;
     
        public Signal<GALSARENSingleDrawParameter> ClickSignal = new Signal<GALSARENSingleDrawParameter>();

        internal void Init()
        {
            button = GetComponent<UnityEngine.UI.Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        /// <summary>
        /// Only the mode is set here. Placement waits for a later mouse release handled in
        /// LateUpdate.
        /// </summary>
        private void OnButtonClick()
        {
            VirtualSunHouseHelper.CmdType = type;
        
        }

        /// <summary>
        /// Raycasts the current mouse position against the configured UI graphic raycaster. Any hit
        /// means the pointer is over UI, and the scene click is ignored.
        /// </summary>
        bool CheckGuiRaycastObjects()
        {
            PointerEventData eventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }

        public void LateUpdate()
        {
            // Every instance of this view polls each frame, so this check lets only the one whose
            // type matches the active mode react.
            if (type != VirtualSunHouseHelper.CmdType)
                return;

            if (VirtualSunHouseHelper.GALSARENObjectScript.Count == 0)
                return;

            if (CheckGuiRaycastObjects())
                return;

            if (VirtualSunHouseHelper.IsOnUGUI())
                return;

            if (Input.GetMouseButtonUp(0))
            {
                bool inFlag = false;
                GALSARENSingleDrawParameter targetGlassParameter = new GALSARENSingleDrawParameter();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Every matching frame overwrites the same parameter. When several frames contain
                // the cursor, the last one enumerated in the map wins.
                foreach (var key in VirtualSunHouseHelper.GALSARENReleationMap)
                {
                    FrameBase ft = key.Value as FrameBase;
                    if (ft != null)
                    {
                        if (key.Value.CheckIn(Input.mousePosition))
                        {
                            inFlag = true;
                            targetGlassParameter.cmdType = type;
                            targetGlassParameter.OwnID = key.Key;
                            targetGlassParameter.MousePos = Input.mousePosition;

                            var rClick = Input.mousePosition;
                            // The screen point's depth is set to the z distance between the frame
                            // and the camera, so ScreenToWorldPoint lands on the frame's plane.
                            // With the camera at z=-10 and the frame at z=0 the depth is 10.
                            rClick.z = System.Math.Abs(ft.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                            Vector3 world = Camera.main.ScreenToWorldPoint(rClick);
                            targetGlassParameter.WorldPosVector = ft.TransAbsoluteToVector(new Vector3d(world));
                        }
                    }
                }
                // Nothing is sent when the release hits no frame.
                if (inFlag)
                {
                    ClickSignal.Dispatch(targetGlassParameter);
                }
            }
        }
    }
}
