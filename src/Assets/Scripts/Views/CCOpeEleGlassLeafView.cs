/*
 * Turns a left-button release over a frame into a request to create a glass leaf. A button on the
 * same object writes this view's type into the shared VirtualCCHelper.CmdType. Each LateUpdate
 * then acts only while that tool is active and the pointer is not over UGUI. Every entry of
 * VirtualCCHelper.ReleationMap is tested with CheckIn, and a Frame that contains the pointer fills
 * a LeafParameter, which ClickSignal sends to its listeners. Init has to run first to wire the
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using Assets.Scripts.Comm;
namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassLeafView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Stays null when the object has no Button component, and Init then adds no listener.
        /// </summary>
        private Button button;
        /// <summary>
        /// Set per instance; LateUpdate acts only when this equals both VirtualCCHelper.CmdType and
        /// Create_GlassLeaf.
        /// </summary>
        public CommandType type;
        public Signal<LeafParameter> ClickSignal = new Signal<LeafParameter>();

        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;
        }

        /// <summary>
        /// 检测是否存在UI对象
        /// </summary>
        /// <returns>true的话说明当前位置存在UGUI元素</returns>
        private bool CheckGuiRaycastObjects()
        {
            // Both positions are set to the cursor, so the raycast tests what lies under it in
            // this frame.
            PointerEventData eventData = new PointerEventData(VirtualCCHelper.eventSystem)
            {
                pressPosition = Input.mousePosition,
                position = Input.mousePosition
            };

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualCCHelper.graphicRaycaster.Raycast(eventData, list);

            // Any graphic the shared raycaster hits counts, whatever its kind.
            return list.Count > 0;
        }

        public void LateUpdate()
        {
            // Every tool view runs this each frame, and the shared CmdType decides which single
            // view handles the release.
            if (type != VirtualCCHelper.CmdType)
                return;
            if (VirtualCCHelper.ObjectScript.Count == 0)
                return;

            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
            {
                // Two UI tests run, this raycast and VirtualCCHelper.IsOnUGUI; if either reports
                // UI under the cursor, the release is not treated as a scene click.
                if (CheckGuiRaycastObjects())
                    return;
                if (VirtualCCHelper.IsOnUGUI())
                {
                    return;
                }
                // This is true only in the frame the left button goes up, so one release sends at
                // most one dispatch.
                if (Input.GetMouseButtonUp(0))
                {
                    bool clickin = false;
                    LeafParameter parameter = new LeafParameter();
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Each entry is tested, and entries that are not Frames are skipped; if
                    // several frames contain the point, the last one enumerated overwrites the
                    // parameter.
                    foreach (var r in VirtualCCHelper.ReleationMap)
                    {
                        if (r.Value.CheckIn(Input.mousePosition))
                        {
                            if (r.Value is Frame)
                            {
                                Frame frame = r.Value as Frame;
                                clickin = true;
                                parameter.type = type;
                                parameter.OwnID = r.Key;
                                parameter.OwnFrame = frame;
                                parameter.MousePos = Input.mousePosition;
                                Vector3 vec = Input.mousePosition;

                                // ScreenToWorldPoint needs a depth, and the camera-to-frame z
                                // distance supplies it; for example, a camera at z = -10 and a
                                // frame at z = 0 give a depth of 10.
                                vec.z = System.Math.Abs(frame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 p = Camera.main.ScreenToWorldPoint(vec);
                                parameter.WorldPos = p;
                            }
                        }
                    }
                    // Nothing is sent when no frame contains the release point.
                    if (clickin)
                    {
                        ClickSignal.Dispatch(parameter);
                    }
                }
            }
        }
    }
}
