/*
 * Places a double-screen leaf with the mouse. The attached button makes this view's type the
 * shared current command. After that, each LateUpdate skips frames where the pointer is over UI,
 * or where ObjectScript is empty. When the left button is released over a Frame registered in
 * ReleationMap, it builds a DoubleLeafParameter. That parameter holds the frame, its key, the
 * screen position and the world point on the frame's plane, and it is raised through ClickSignal.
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
	/// 双层屏蔽
	/// </summary>
	public class CCOpeEleDoubleScreenLeafView : View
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
			if (VirtualCCHelper.CmdType == CommandType.Create_DoubleScreenLeaf) {

				if (CheckGuiRaycastObjects ()) {
					return;
				}

				if (VirtualCCHelper.IsOnUGUI ()) {
					return;
				}

				if (Input.GetMouseButtonUp (0)) {
       
					bool clickin = false;
					DoubleLeafParameter para = new DoubleLeafParameter ();

					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					// If several frames contain the pointer, each later match in the map's
					// enumeration overwrites the parameter, so the last one wins. The signal still
					// fires only once.
					foreach (KeyValuePair<int, CCBase> ret in VirtualCCHelper.ReleationMap) {
						if (ret.Value.CheckIn (Input.mousePosition)) {

							if (ret.Value is Frame) {
								clickin = true;
								para.type = type;
								para.OwnID = ret.Key;
                                para.OwnFrame = ret.Value as Frame;
								para.MousePos = Input.mousePosition;

								Vector3 mousePos = Input.mousePosition;
								// This uses the absolute z gap between the frame's object and the
								// camera. A frame at z 2 seen from a camera at z -8 gives a depth
								// of 10, which puts the world point on the frame.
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
