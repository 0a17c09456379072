/*
 * Wall placement tool. Its button only sets the shared CmdType to the inspector-set type.
 * LateUpdate then reacts only when that type is Create_Wall. On a left mouse release outside UI
 * over a frame, it fills a WallParameter with the frame, its ID, the mouse position and a world
 * point, and dispatches it.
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

namespace Assets.Scripts.Views
{
    public class CCOpeEleWallView : View
    {
        private Button button = null;
        public CommandType type;
        public Signal<WallParameter> ClickSignal = new Signal<WallParameter>();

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
            // The click selects the command only. Actual placement waits for a later mouse release
            // in LateUpdate.
            VirtualCCHelper.CmdType = type;
        }

        /// <summary>
        /// 是否点击在UGUI上面
        /// </summary>
        /// <returns></returns>
        private bool CheckGuiRaycastObjects()
        {
            // Returns true when the UI raycast at the mouse position hits at least one graphic.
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
            // Unlike the other views, this one skips work when ReleationMap, the map it iterates,
            // is empty.
            if (VirtualCCHelper.ReleationMap.Count == 0)
            {
                return;
            }
            // Checked in addition to the type gate, so a button configured with any other type
            // never places walls.
            if (VirtualCCHelper.CmdType == CommandType.Create_Wall)
            {
                if (CheckGuiRaycastObjects()) return;
                if (VirtualCCHelper.IsOnUGUI()) return;
                if (Input.GetMouseButtonUp(0))
                {
                    bool ret = false;
                    WallParameter flyscreenParameter = new WallParameter();
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // There is no break. When several frames contain the mouse, the last match in
                    // map order fills the parameter that is sent.
                    foreach (var item in VirtualCCHelper.ReleationMap)
                    {
                        if (item.Value.CheckIn(Input.mousePosition))
                        {
                            Assets.Scripts.Comm.Frame temFrame = item.Value as Assets.Scripts.Comm.Frame;
                            if (temFrame != null)
                            {
                                ret = true;
                                //向该框体发信号

                                flyscreenParameter.type = type;
                                flyscreenParameter.OwnID = item.Key;
                                flyscreenParameter.OwnFrame = temFrame;
                                flyscreenParameter.MousePos = Input.mousePosition;
                                Vector3 pos = Input.mousePosition;
                                // The depth is the camera-to-frame z distance, so WorldPos lies on
                                // the frame's plane.
                                pos.z = Math.Abs(temFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                Vector3 target = Camera.main.ScreenToWorldPoint(pos);

                                flyscreenParameter.WorldPos = target;
                            }
                        }
                    }
                    // Nothing is dispatched unless a Frame was hit.
                    if (ret)
                    {
                        ClickSignal.Dispatch(flyscreenParameter);
                    }
                }
            }
        }

    }
}
