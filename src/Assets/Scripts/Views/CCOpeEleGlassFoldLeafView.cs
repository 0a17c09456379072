/*
 * Lets the user place a fold leaf by releasing the left mouse button over a frame while the shared
 * command type is Create_FoldLeaf. The button only switches VirtualCCHelper.CmdType. LateUpdate
 * polls every frame, skips clicks over UI, finds the frame under the cursor in ReleationMap and
 * dispatches a FoldLeafParameter through ClickSignal, which the mediator forwards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassFoldLeafView : View
    {
        private Button button;
        public CommandType type = CommandType.Create_FoldLeaf;
        public Signal<FoldLeafParameter> ClickSignal = new Signal<FoldLeafParameter>(); 
        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }
        private void OnButtonClick()
        {
            // Switching the shared command type is all the click does; the placement itself
            // happens in LateUpdate.
            VirtualCCHelper.CmdType = type;
        }
        /// <summary>
        /// Raycasts the GraphicRaycaster at the cursor; any UI graphic hit counts, so clicks on
        /// panels are not taken as placements.
        /// </summary>
        private bool CheckGuiRaycastObjects()
        {
            PointerEventData eventData = new PointerEventData(VirtualCCHelper.eventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
            List<RaycastResult> list = new List<RaycastResult>();
            VirtualCCHelper.graphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }
        public void LateUpdate()
        {
            // Every instance runs this each frame; the type check keeps it idle unless fold-leaf
            // creation is the active command.
            if (type != VirtualCCHelper.CmdType)
            {
                return;
            }
            // Nothing can be placed while ObjectScript is empty.
            if(VirtualCCHelper.ObjectScript.Count == 0)
            {
                return;
            }
            if (VirtualCCHelper.CmdType == CommandType.Create_FoldLeaf)
            {
                // Two UI checks, a direct raycast and VirtualCCHelper.IsOnUGUI; either one blocks
                // the click.
                if (CheckGuiRaycastObjects())
                {
                    return;
                }
                if (VirtualCCHelper.IsOnUGUI())
                {
                    return;
                }
                // Acts on release of the left button, not on press.
                if (Input.GetMouseButtonUp(0))
                {
                    bool isFrameIn = false;
                    FoldLeafParameter frameLeafPara = new FoldLeafParameter();
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Each frame under the cursor overwrites the parameter, so if several match,
                    // the last one enumerated is sent.
                    foreach (var kv in VirtualCCHelper.ReleationMap)
                    {
                        if (kv.Value.CheckIn(Input.mousePosition))
                        {
                            if (kv.Value is Frame)
                            {
                                Frame frame = kv.Value as Frame;
                                isFrameIn = true;
                                //填充数据
                                frameLeafPara.type = type;
                                frameLeafPara.OwnID = kv.Key;
                                frameLeafPara.OwnFrame = frame;
                                frameLeafPara.MousePos = Input.mousePosition;
                                Vector3 mousePos = Input.mousePosition;
                                // Depth is the camera-to-frame z distance, so ScreenToWorldPoint
                                // lands on the frame's plane, e.g. a frame at z 0 and a camera at
                                // z -10 give depth 10.
                                mousePos.z = Math.Abs(frame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 mouseWordPos = Camera.main.ScreenToWorldPoint(mousePos);
                                frameLeafPara.WorldPos = mouseWordPos;
                            }
                        }
                    }
                    // Hits on non-Frame entries and clicks on empty space dispatch nothing.
                    if (isFrameIn)
                    {
                        ClickSignal.Dispatch(frameLeafPara);
                    }
                }
            }
        }
    }
}
