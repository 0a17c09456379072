/*
 * Places a double-glass leaf with the mouse. Pressing the attached button stores this view's
 * command type in the shared VirtualCCHelper state. While that type stays current, each LateUpdate
 * checks whether a left-button release landed on a frame, outside any UI. On a hit it fills a
 * DoubleLeafParameter with the frame, its key, and the pointer position in both screen and world
 * space. It then raises ClickSignal, which the mediator forwards.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using strange.extensions.injector;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	/// <summary>
	/// 双层玻璃
	/// </summary>
	public class CCOpeEleDoubleGlassLeafView : View
	{
		private Button button;
		public CommandType type;

			/// <summary>
		/// 事件参数!
		/// </summary>
		public Signal<DoubleLeafParameter> ClickSignal = new Signal<DoubleLeafParameter> ();

		internal void Init ()
		{
			button = this.GetComponent<Button> ();
			if (button != null) {
				button.onClick.AddListener (OnButtonClick);
			}
		}

		void OnButtonClick ()
		{
            VirtualCCHelper.CmdType = type;
        }
		
		/// <summary>
		/// Returns true when the shared graphic raycaster finds any UI element under the pointer,
		/// so clicks on interface widgets are not taken as placements.
		/// </summary>
		bool CheckGuiRaycastObjects ()
		{
			PointerEventData eventData = new PointerEventData (VirtualCCHelper.eventSystem);
			eventData.pressPosition = Input.mousePosition;
			eventData.position = Input.mousePosition;


			List<RaycastResult> list = new List<RaycastResult> ();
			VirtualCCHelper.graphicRaycaster.Raycast (eventData, list);
			return list.Count > 0;
		}

		public void LateUpdate ()
		{
			if (type != VirtualCCHelper.CmdType) {
				return;
			}
			if (VirtualCCHelper.ObjectScript.Count == 0) {
				return;
			}
			if (VirtualCCHelper.CmdType == CommandType.Create_DoubleGlassLeaf) {

				if (CheckGuiRaycastObjects ()) {
					return;
				}

				if (VirtualCCHelper.IsOnUGUI ()) {
					return;
				}

				if (Input.GetMouseButtonUp (0)) {
       
					bool flag = false;
					DoubleLeafParameter para = new DoubleLeafParameter ();

					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					foreach (KeyValuePair<int, CCBase> ret in VirtualCCHelper.ReleationMap) {
						if (ret.Value.CheckIn (Input.mousePosition)) {

							if (ret.Value is Frame) {
								flag = true;
								para.type = type;
								para.OwnID = ret.Key;
                                para.OwnFrame = ret.Value as Frame;
								para.MousePos = Input.mousePosition;

								Vector3 mousePos = Input.mousePosition;
								// The depth is the frame's distance along z from the camera, so
								// the world point lies on the frame's plane. For example, a camera
								// at z -10 and a frame at z 0 give a depth of 10.
								mousePos.z = Math.Abs (((Frame)ret.Value).AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
								Vector3 point = Camera.main.ScreenToWorldPoint (mousePos);
								para.WorldPos = point;
								
							}
						}
					}
					if (flag) {
						ClickSignal.Dispatch (para);
					}
				}
			}
		}
	}
}
