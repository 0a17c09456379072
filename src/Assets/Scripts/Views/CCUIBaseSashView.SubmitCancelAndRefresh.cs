/*
 * Edits a BaseSash through a slide-in panel. SetSash records the sash's count, join type, path-way
 * type and open way in baseSashParameter, and it must run before submit or cancel. Refresh pushes
 * the live sash values into the sprite, the count controls and the join-type toggles, and OnEnable
 * re-arms the panel. Submit sends the recorded values and the live values together through
 * ClickSignal, while cancel copies the recorded values back onto the sash. Both slide the panel
 * off the right edge and hide it when the tween ends.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
	public partial class CCUIBaseSashView : View
	{
		/// <summary>
		/// Turns on only the toggle whose object name matches the sash's BarJoinType; toggles with
		/// any other name are switched off.
		/// </summary>
		private void InitFrameType()
		{
			Toggle[] componentsInChildren = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Toggle toggle = componentsInChildren[i];
				if (toggle.gameObject.name == "Straight45")
				{
					toggle.isOn = ((_baseSash.BarJoinType == BarJoinType.Straight45) ? true : false);
				}
				else if (toggle.gameObject.name == "StraightH")
				{
					toggle.isOn = ((_baseSash.BarJoinType == BarJoinType.StraightH) ? true : false);
				}
				else if (toggle.gameObject.name == "StraightV")
				{
					toggle.isOn = ((_baseSash.BarJoinType == BarJoinType.StraightV) ? true : false);
				}
				else
				{
					toggle.isOn = false;
				}
			}
		}

		public void OnSubmitButtonClick()
		{
			// _closing blocks a second submit while the close tween runs; OnEnable clears it
			// again.
			if (!base.gameObject.activeInHierarchy || _closing)
			{
				return;
			}
			UIBaseSashParameter uIBaseSashParameter = new UIBaseSashParameter();
			uIBaseSashParameter.type = type;
			uIBaseSashParameter.BaseSash = _baseSash;
			uIBaseSashParameter.PreData.count = baseSashParameter.count;
			uIBaseSashParameter.PreData.pathWayType = baseSashParameter.pathWayType;
			uIBaseSashParameter.PreData.frameJoinType = baseSashParameter.frameJoinType;
			uIBaseSashParameter.PreData.leafOpenWay = baseSashParameter.leafOpenWay;
			uIBaseSashParameter.CurrentData.count = _baseSash.Count;
			uIBaseSashParameter.CurrentData.pathWayType = _baseSash._pathWayType;
			uIBaseSashParameter.CurrentData.frameJoinType = _baseSash.BarJoinType;
			uIBaseSashParameter.CurrentData.leafOpenWay = _baseSash._leafOpenWay;
			// -1 stays if the sash is not a value in ReleationMap; when several keys map to it,
			// the last key visited wins.
			uIBaseSashParameter.TargetID = -1;
			foreach (KeyValuePair<int, CCBase> current in VirtualCCHelper.ReleationMap)
			{
				BaseSash baseSash = current.Value as BaseSash;
				if (baseSash != null && baseSash == _baseSash)
				{
					uIBaseSashParameter.TargetID = current.Key;
				}
			}
			// Set before dispatch, so a listener that triggers submit again hits the early return
			// above.
			_closing = true;
			ClickSignal.Dispatch(uIBaseSashParameter);
			_leaf = null;
			// Moves the panel's x over 0.5 s to half its width plus 10 past Screen.width, e.g.
			// 1920 + 400 * 0.5 + 10 = 2130 for a 400-wide panel; the backdrop and panel are
			// deactivated only when the tween completes.
			base.GetComponent<RectTransform>().DOMoveX(Screen.width + base.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, 0.5f).OnComplete(delegate
			{
				BackGround.SetActive(false);
				base.gameObject.SetActive(false);
			});
		}

		public void OnCancelButtonClick()
		{
			if (!base.gameObject.activeInHierarchy)
			{
				return;
			}
			_closing = true;
			// Restores the four values captured by SetSash, then UpdateSash and Refresh rebuild
			// and redraw from them.
			_baseSash.Count = baseSashParameter.count;
			_baseSash.BarJoinType = baseSashParameter.frameJoinType;
			_baseSash._pathWayType = baseSashParameter.pathWayType;
			_baseSash._leafOpenWay = baseSashParameter.leafOpenWay;
			UpdateSash();
			Refresh();
			_leaf = null;
			base.GetComponent<RectTransform>().DOMoveX(Screen.width + base.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, 0.5f).OnComplete(delegate
			{
				BackGround.SetActive(false);
				base.gameObject.SetActive(false);
			});
		}

		public void SetSash(BaseSash baseSash)
		{
			_baseSash = baseSash;
			baseSashParameter.count = _baseSash.Count;
			baseSashParameter.frameJoinType = _baseSash.BarJoinType;
			baseSashParameter.pathWayType = _baseSash._pathWayType;
			baseSashParameter.leafOpenWay = _baseSash._leafOpenWay;
			// Only these two path-way codes update the in/out open-way indicator; for any other
			// code the method returns here, after the values are recorded.
			if (!(_baseSash._pathWayType == "00-11-201") && !(_baseSash._pathWayType == "01-10-200"))
			{
				return;
			}
			ScreenLeaf screenLeaf = _baseSash._sashElementList.Where((SashElement x) => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf as ScreenLeaf;
			if (screenLeaf != null)
			{
				// Inward open ways show InOpenObject and outward ones show OutOpenObject; any
				// other open way leaves both objects as they were.
				if (screenLeaf.LeafOpenWay == LeafOpenWay.InwardDown || screenLeaf.LeafOpenWay == LeafOpenWay.InwardLeft || screenLeaf.LeafOpenWay == LeafOpenWay.InwardRight || screenLeaf.LeafOpenWay == LeafOpenWay.InwardLeftDown || screenLeaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
				{
					InOpenObject.SetActive(true);
					OutOpenObject.SetActive(false);
				}
				else if (screenLeaf.LeafOpenWay == LeafOpenWay.OutwardLeft || screenLeaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp || screenLeaf.LeafOpenWay == LeafOpenWay.OutwardRight || screenLeaf.LeafOpenWay == LeafOpenWay.OutwardRightUp || screenLeaf.LeafOpenWay == LeafOpenWay.OutwardUp)
				{
					InOpenObject.SetActive(false);
					OutOpenObject.SetActive(true);
				}
			}
		}

		public void Refresh()
		{
			if (_baseSash == null)
			{
				return;
			}
			Sprite sprite = null;
			if (_baseSash.sashType == SashType.GlassSash)
			{
				// The sprite path is built from folder, count and path-way code, e.g. count 2 with
				// "00-11-201" loads "Textures/SashOpenWay/GlassSashLeaf/2/00-11-201".
				sprite = (Resources.Load("Textures/SashOpenWay/GlassSashLeaf/" + _baseSash.Count + "/" + _baseSash._pathWayType, typeof(Sprite)) as Sprite);
			}
			else if (_baseSash.sashType == SashType.ScreenSash)
			{
				sprite = (Resources.Load("Textures/SashOpenWay/ScreenSashLeaf/" + _baseSash.Count + "/" + _baseSash._pathWayType, typeof(Sprite)) as Sprite);
			}
			// When no sprite loads, or the sash type is neither glass nor screen, the previous
			// image stays.
			if (sprite != null)
			{
				_sashOpenWay.sprite = sprite;
			}
			_sashCountText.text = _baseSash.Count.ToString();
			_sashCountValue.value = _baseSash.Count;
			InitFrameType();
		}

		private bool _closing;
		private void OnEnable()
		{
			// Re-arms submit each time the panel is shown, and rebuilds the leaf UI from the
			// current path-way code when a sash is set.
			_closing = false;
			PlayBtn.interactable = true;
			if (_baseSash != null)
			{
				SetLeafUI(_baseSash._pathWayType);
			}
		}
	}
}
