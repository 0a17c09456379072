/*
 * Places a fly screen with the mouse. The attached button stores this view's type as the shared
 * current command. While that type stays current and ReleationMap holds entries, LateUpdate
 * ignores pointers over UI. On a left-button release over a Frame, it builds a FlyScreenParameter
 * from that frame, its key and the pointer position in screen and world space. It then raises
 * ClickSignal, which the mediator relays onward.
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
	public class CCOpeEleFlyScreenView : View
	{
		private Button button;
		public CommandType type;

		/// <summary>
		/// 事件参数!
		/// </summary>
		public Signal<FlyScreenParameter> ClickSignal = new Signal<FlyScreenParameter> ();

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
		/// Returns true when the shared graphic raycaster hits any UI element at the mouse
		/// position. That lets clicks on panels and buttons pass without placing anything.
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
			if (VirtualCCHelper.ReleationMap.Count == 0) {
				return;
			}
			if (VirtualCCHelper.CmdType == CommandType.Create_FlyScreen) {

				if (CheckGuiRaycastObjects ()) {
					return;
				}

                if (VirtualCCHelper.IsOnUGUI () ) {
					return;
				}

				// GetMouseButtonUp is true only during the frame in which the left button is
				// released, so one release yields at most one dispatch.
				if (Input.GetMouseButtonUp (0)) {
       
					bool clickin = false;
					FlyScreenParameter para = new FlyScreenParameter ();
					
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					foreach (KeyValuePair<int, CCBase> ret in VirtualCCHelper.ReleationMap) {
						if (ret.Value.CheckIn (Input.mousePosition)) {
							
							if (ret.Value is Frame) {
								clickin = true;
								para.type = type;
								para.OwnID = ret.Key;
                                para.OwnFrame = ret.Value as Frame;
								para.MousePos = Input.mousePosition;
								
								Vector3 mousePos = Input.mousePosition;
								mousePos.z = Math.Abs (((Frame)ret.Value).AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
								Vector3 point = Camera.main.ScreenToWorldPoint (mousePos);
								para.WorldPos = point;
								
							}
						}
					}
					if (clickin) {
						ClickSignal.Dispatch (para);
					}
				}
			}
		}
	}
}
