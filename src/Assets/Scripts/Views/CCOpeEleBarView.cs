/*
 * Lets the user place a horizontal or vertical bar by clicking inside a frame. Clicking the
 * attached Button makes this view's type the global VirtualCCHelper.CmdType. After that, each
 * LateUpdate that sees a left-button release away from the UI hit-tests every registered element.
 * If a Frame contains the cursor, a BarParameter describing the click goes out through
 * ClickSignal, which the mediator forwards as a command. Init must be called before clicks are
 * handled.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine.EventSystems; 
using System.Collections.Generic;

namespace Assets.Scripts.Views
{
    public class CCOpeEleBarView : View
    {
		private Object _barPrefab;
        private Object _hInfoLabelPrefab;
        private Object _vInfoLabelPrefab;
        private Button button;
        public CommandType type;

        public strange.extensions.signal.impl.Signal<BarParameter> ClickSignal = new strange.extensions.signal.impl.Signal<BarParameter>();
        internal void Init()
        {
            _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
            _hInfoLabelPrefab = Resources.Load("Prefab/HInfo", typeof(GameObject));
            _vInfoLabelPrefab = Resources.Load("Prefab/VInfo", typeof(GameObject));
            button = this.GetComponent<Button>();
            if (null != button) {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
            VirtualCCHelper.CmdType = this.type;
        }

        /// <summary>
        /// True when the shared graphic raycaster hits any UI graphic at the current mouse
        /// position, so a release over a panel does not also place a bar.
        /// </summary>
        bool CheckGuiRaycastObjects()
		{
			UnityEngine.EventSystems.PointerEventData eventData = new UnityEngine.EventSystems.PointerEventData(VirtualCCHelper.eventSystem);
			eventData.pressPosition = UnityEngine.Input.mousePosition;
			eventData.position = UnityEngine.Input.mousePosition;
			
			List<UnityEngine.EventSystems.RaycastResult> list = new List<UnityEngine.EventSystems.RaycastResult>();
			VirtualCCHelper.graphicRaycaster.Raycast(eventData, list);
			return list.Count > 0;
		}
		
		public void LateUpdate()
		{
			// Several bar views can exist at once, but only the one whose type matches the current
			// command reacts. Nothing happens while no elements are registered.
			if (this.type != VirtualCCHelper.CmdType) {
				return;
			}
			if (VirtualCCHelper.ReleationMap.Count == 0) {
				return;	
			}
			if (VirtualCCHelper.CmdType == CommandType.Create_HBar || VirtualCCHelper.CmdType == CommandType.Create_VBar)
			{
				if (CheckGuiRaycastObjects())
				{
					return;
				}
				if (VirtualCCHelper.IsOnUGUI()) {
					return;
				}
				if (Input.GetMouseButtonUp(0))
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);                     
					bool isIn = false;
					BarParameter _paramterObj = new BarParameter();
					// The loop does not stop at the first hit: if more than one Frame contains the
					// cursor, the last one enumerated fills the parameter.
					foreach (KeyValuePair<int, CCBase> map in VirtualCCHelper.ReleationMap)
					{
						if (map.Value.CheckIn(Input.mousePosition)) {
							Frame _frame = map.Value as Frame;
							if (null != _frame) {
								isIn = true;
								_paramterObj.type = this.type;
								_paramterObj.OwnID = map.Key;
								_paramterObj.OwnFrame = _frame;
								_paramterObj.MousePos = Input.mousePosition;
								_paramterObj.BarPosition = BarPosition.Horizental;
								// Create_VBar gives Vertical; the only other command reaching this
								// point, Create_HBar, keeps Horizental.
								if (VirtualCCHelper.CmdType == CommandType.Create_HBar) {
									_paramterObj.BarPosition = BarPosition.Horizental;
								}
								else if(VirtualCCHelper.CmdType == CommandType.Create_VBar){
									_paramterObj.BarPosition = BarPosition.Vertical;
								}
								Vector3 screenPos = Input.mousePosition;
								// Depth is the z distance between camera and frame, so the world
								// point lies on the frame's plane. For example, a camera at z -10
								// and a frame at z 0 give 10.
								screenPos.z = System.Math.Abs(_frame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
								Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
								_paramterObj.WorldPos = worldPos;
							}
						}
					}
					if(isIn){
                        ClickSignal.Dispatch(_paramterObj);
					}
				}
			}
		}
    }
}
