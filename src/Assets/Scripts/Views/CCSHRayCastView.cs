/*
 * Handles left clicks in the scene for selection and double clicks. Each press outside the UI is
 * raycast against physics colliders. A miss clears every highlight under the root group. A hit
 * either raises a double-click signal or makes the hit object, or its AnyBarSelfMgr owner, the
 * current selection and highlights it. Hits on objects with particular names also raise a signal
 * carrying that name. Init must run first, since it caches the event system, raycaster, root group
 * and background panel from the shared helper.
 */
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCSHRayCastView : View
	{
		public Signal<string> AudoModiSignal = new Signal<string>();

		public Signal DoubleSignal = new Signal();

		private GameObject rootGameObject;

		private GameObject backgroundPanel;

		private EventSystem eventSystem;

		private GraphicRaycaster graphicRaycaster;

		/// <summary>
		/// Holds the time of the last single-click hit; t2 holds the time of the current one, and
		/// both come from realtimeSinceStartup.
		/// </summary>
		private float t1;

		private float t2;

		internal void Init()
		{
			eventSystem = VirtualSunHouseHelper.UIEventSystem;
			graphicRaycaster = VirtualSunHouseHelper.UIGraphicRaycaster;
			rootGameObject = VirtualSunHouseHelper.RootGroup;
			backgroundPanel = VirtualSunHouseHelper.BackgroundPanel;
		}

		private bool CheckGuiRaycastObjects()
		{
			PointerEventData pointerEventData = new PointerEventData(eventSystem)
			{
				pressPosition = Input.mousePosition,
				position = Input.mousePosition
			};
			List<RaycastResult> list = new List<RaycastResult>();
			graphicRaycaster.Raycast(pointerEventData, list);
			return list.Count > 0;
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (VirtualSunHouseHelper.IsOnUGUI())
				{
					return;
				}

				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
				{
					t2 = Time.realtimeSinceStartup;

					// Two hits within 0.25 s, for example at 3.10 s and 3.30 s, count as a double
					// click when the second hit resolves to the current selection.
					if (t2 - t1 < 0.25f)
					{
						// A child carrying AnyBarSelfMgr stands for its owner, as in the selection below.
						AnyBarSelfMgr owner = hit.transform.GetComponent<AnyBarSelfMgr>();
						var _go = owner != null ? owner.OwnGameObject : hit.transform.gameObject;

						if (VirtualSunHouseHelper.CurrentGameObject == _go)
						{
							DoubleSignal.Dispatch();

							// Returning here skips the t1 update and the reselection, so a third
							// quick click is timed from the first: a click at 3.40 s is 0.30 s
							// later and counts as a single click.
							return;
						}
					}

					// Misses leave t1 unchanged, so only hits start the double-click window.
					t1 = t2;

					VirtualSunHouseHelper.CurrentGameObject = hit.transform.gameObject;

					// All outlines under the root are reset before the new selection is
					// highlighted, so earlier highlights do not remain.
					ResetGameObject(rootGameObject);

					GameObject selectedObject = hit.transform.gameObject;

					// A hit on a part carrying AnyBarSelfMgr selects and highlights its owner
					// instead.
					AnyBarSelfMgr anyBarSelfMgr = VirtualSunHouseHelper.CurrentGameObject.GetComponent<AnyBarSelfMgr>();

					if (anyBarSelfMgr != null)
					{
						selectedObject = anyBarSelfMgr.OwnGameObject;

						VirtualSunHouseHelper.CurrentGameObject = selectedObject;
					}

					SetGameObject(selectedObject);

					//自动判断什么类型
					if (hit.transform.gameObject.name == "BarValue" || hit.transform.gameObject.name == "ArcBarValue" || hit.transform.gameObject.name == "FrameValue")
					{
						// The name check uses the object actually hit, not the resolved owner.
						AudoModiSignal.Dispatch(hit.transform.gameObject.name);
					}
				}
				else
				{
					ResetGameObject(rootGameObject);
				}
			}
		}

		/// <summary>
		/// Recursively restores each LineRenderer in the subtree to a black color, sorting order 1
		/// and a z of OutLineOffset.
		/// </summary>
		private void ResetGameObject(GameObject parentGameObject)
		{
			LineRenderer lineRenderer = parentGameObject.GetComponent<LineRenderer>();

			if (lineRenderer != null)
			{
				Material material = lineRenderer.material;

				if (material != null)
				{
					material.SetColor("_Color", Color.black);
				}

				lineRenderer.sortingOrder = 1;

				Vector3 localPosition = parentGameObject.transform.localPosition;
				parentGameObject.transform.localPosition = new Vector3(localPosition.x, localPosition.y, VirtualSunHouseHelper.OutLineOffset);
			}

			foreach (Transform item in parentGameObject.transform)
			{
				ResetGameObject(item.gameObject);
			}
		}

		/// <summary>
		/// Recursively highlights the subtree in red with sorting order 10 and a z of
		/// OutLineOffsetPop; children named CornerGroup or JoinBar, with their descendants, are
		/// left unchanged.
		/// </summary>
		private void SetGameObject(GameObject targetObj)
		{
			LineRenderer lineRenderer = targetObj.GetComponent<LineRenderer>();

			if (lineRenderer != null)
			{
				Material material = lineRenderer.material;

				if (material != null)
				{
					material.SetColor("_Color", Color.red);
				}

				lineRenderer.sortingOrder = 10;

				Vector3 localPosition = targetObj.transform.localPosition;

				targetObj.transform.localPosition = new Vector3(localPosition.x, localPosition.y, VirtualSunHouseHelper.OutLineOffsetPop);
			}

			foreach (Transform item in targetObj.transform)
			{
				if (item.gameObject.name != "CornerGroup" && item.gameObject.name != "JoinBar")
				{
					SetGameObject(item.gameObject);
				}
			}
		}
	}
}
