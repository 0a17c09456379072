/*
 * Panel for editing a DoubleLeaf's opening angle, open method and frame join type, applying each
 * change to the leaf immediately. SetDoubleLeaf stores the target and records those three values
 * in doubleLeafParameter. The slider and toggle listeners wired in Init write into the leaf,
 * recompute it and rotate both leaves. Submit dispatches the recorded and live values through
 * ClickSignal; cancel writes the recorded values back, recomputes and redraws. Both slide the
 * panel off screen and deactivate it when the tween ends.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCUIDoubleLeafView : View
	{
		public GameObject AngleTextObject;

		public GameObject AngleValueObject;

		public GameObject OpenGroupObject;

		public GameObject FrameJoinTypeGroupObject;

		public GameObject SubmitObject;

		public GameObject CancelObject;

		public GameObject BackGround;

		private Text _angleText;

		private Slider _angleValue;

		private Button _submitButton;

		private Button _cancelButtom;

		private DoubleLeaf _doubleLeaf;

		private DoubleLeafUIParameter doubleLeafParameter;

		public CommandType type = CommandType.Update_DoubleLeaf;
		private bool _closing;
		private void OnEnable()
		{
			_closing = false;
		}

		public Signal<UIDoubleLeafParameter> ClickSignal = new Signal<UIDoubleLeafParameter>();

		/// <summary>
		/// Must run once before use: it finds the text, slider and buttons and adds a listener to
		/// every toggle under the open and join groups. Each lambda captures its own loop-local
		/// item, so it reports its own toggle.
		/// </summary>
		internal void Init()
		{
			_angleText = AngleTextObject.GetComponent<Text>();
			_angleValue = AngleValueObject.GetComponent<Slider>();
			if (_angleValue != null)
			{
				_angleValue.onValueChanged.AddListener(delegate(float value)
				{
					SliderValueChange(value);
				});
			}
			_submitButton = SubmitObject.GetComponent<Button>();
			if (_submitButton != null)
			{
				_submitButton.onClick.AddListener(OnSubmitButtonClick);
			}
			_cancelButtom = CancelObject.GetComponent<Button>();
			if (_cancelButtom != null)
			{
				_cancelButtom.onClick.AddListener(OnCancelButtonClick);
			}
			Toggle[] openToggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
			for (int i = 0; i < openToggles.Length; i++)
			{
				Toggle item = openToggles[i];
				item.onValueChanged.AddListener(delegate(bool isOn)
				{
					DoOpenMethodChange(isOn, item.gameObject);
				});
			}
			Toggle[] frameJoinToggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
			for (int j = 0; j < frameJoinToggles.Length; j++)
			{
				Toggle item = frameJoinToggles[j];
				item.onValueChanged.AddListener(delegate(bool isOn)
				{
					DoFrameTypeJoin(isOn, item.gameObject);
				});
			}
		}

		/// <summary>
		/// Only a toggle turning on changes the join type, and names other than the three known
		/// ones fall back to Straight45. The Refresh after ReCal calls InitFrameType; since a
		/// toggle raises onValueChanged only when its state changes, that round trip stops once the
		/// toggles match.
		/// </summary>
		private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
		{
			if (isOn)
			{
				if (gameObject.name == "Straight45")
				{
					_doubleLeaf.BarJoinType = BarJoinType.Straight45;
				}
				else if (gameObject.name == "StraightH")
				{
					_doubleLeaf.BarJoinType = BarJoinType.StraightH;
				}
				else if (gameObject.name == "StraightV")
				{
					_doubleLeaf.BarJoinType = BarJoinType.StraightV;
				}
				else
				{
					_doubleLeaf.BarJoinType = BarJoinType.Straight45;
				}
				_doubleLeaf.ReCal();
				Refresh();
			}
		}

		private void SliderValueChange(float value)
		{
			// The slider value is truncated to an int, e.g. 37.8 becomes 37, before both leaves
			// are rotated.
			_doubleLeaf._angle = (int)value;
			UpdateRotation();
			Refresh();
		}

		private void UpdateRotation()
		{
			// Each leaf gets its own open way from the DoubleLeaf, but both share the same angle.
			VirtualCCHelper.SetLeafRotation(_doubleLeaf._leftLeaf.AttachObject, _doubleLeaf.GetLeftLeafOpenWay(), _doubleLeaf._angle);
			VirtualCCHelper.SetLeafRotation(_doubleLeaf._rightLeaf.AttachObject, _doubleLeaf.GetRightLeafOpenWay(), _doubleLeaf._angle);
		}

		private void DoOpenMethodChange(bool value, GameObject obj)
		{
			// Toggles switching off are ignored; only the newly selected method is applied.
			if (!value)
			{
				return;
			}
			if (!obj.GetComponent<Toggle>().isOn)
			{
				return;
			}
			if (obj.name == "In")
			{
				_doubleLeaf._OpenMethod = LeafOpenMethod.In;
				_angleValue.interactable = true;
			}
			else if (obj.name == "Out")
			{
				_doubleLeaf._OpenMethod = LeafOpenMethod.Out;
				_angleValue.interactable = true;
			}
			else if (obj.name == "Fixed")
			{
				_doubleLeaf._OpenMethod = LeafOpenMethod.Fixed;
				_angleText.text = "0";
				// Fixed forces the angle to 0 and locks the slider; writing the slider value also
				// raises SliderValueChange when the value actually changes.
				_doubleLeaf._angle = 0;
				_angleValue.value = 0f;
				_angleValue.interactable = false;
			}
			UpdateRotation();
			_doubleLeaf.ReCal();
		}

		private void InitOpenWayPanel()
		{
			InitOpenMethodPanel();
		}

		private void InitOpenMethodPanel()
		{
			// Rotation is reapplied first, so every Refresh, including the one in cancel, also
			// resets the leaf models to the current angle.
			UpdateRotation();
			Toggle[] openToggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
			for (int i = 0; i < openToggles.Length; i++)
			{
				Toggle toggle = openToggles[i];
				bool isCurrentMethod = false;
				// Only the matching toggle is switched on; nothing here switches the others off.
				// An open method other than In, Out or Fixed selects the Fixed toggle.
				if (_doubleLeaf._OpenMethod == LeafOpenMethod.In)
				{
					isCurrentMethod = ((toggle.gameObject.name == "In") ? true : false);
				}
				else if (_doubleLeaf._OpenMethod == LeafOpenMethod.Out)
				{
					isCurrentMethod = ((toggle.gameObject.name == "Out") ? true : false);
				}
				else if (_doubleLeaf._OpenMethod == LeafOpenMethod.Fixed)
				{
					isCurrentMethod = ((toggle.gameObject.name == "Fixed") ? true : false);
				}
				else
				{
					isCurrentMethod = ((toggle.gameObject.name == "Fixed") ? true : false);
				}
				if (isCurrentMethod)
				{
					toggle.isOn = true;
				}
			}
		}

		private void InitFrameType()
		{
			Toggle[] frameJoinToggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
			for (int i = 0; i < frameJoinToggles.Length; i++)
			{
				Toggle toggle = frameJoinToggles[i];
				if (toggle.gameObject.name == "Straight45")
				{
					toggle.isOn = ((_doubleLeaf.BarJoinType == BarJoinType.Straight45) ? true : false);
				}
				else if (toggle.gameObject.name == "StraightH")
				{
					toggle.isOn = ((_doubleLeaf.BarJoinType == BarJoinType.StraightH) ? true : false);
				}
				else if (toggle.gameObject.name == "StraightV")
				{
					toggle.isOn = ((_doubleLeaf.BarJoinType == BarJoinType.StraightV) ? true : false);
				}
				else
				{
					toggle.isOn = false;
				}
			}
		}

		public void OnSubmitButtonClick()
		{
			if (!base.gameObject.activeInHierarchy || _closing)
			{
				return;
			}
			UIDoubleLeafParameter uIDoubleLeafParameter = new UIDoubleLeafParameter();
			uIDoubleLeafParameter.type = type;
			uIDoubleLeafParameter.DoubleLeaf = _doubleLeaf;
			uIDoubleLeafParameter.PreData._angle = doubleLeafParameter._angle;
			uIDoubleLeafParameter.PreData._leafOpenMethod = doubleLeafParameter._leafOpenMethod;
			uIDoubleLeafParameter.PreData._frameJoinType = doubleLeafParameter._frameJoinType;
			uIDoubleLeafParameter.CurrentData._angle = _doubleLeaf._angle;
			uIDoubleLeafParameter.CurrentData._leafOpenMethod = _doubleLeaf._OpenMethod;
			uIDoubleLeafParameter.CurrentData._frameJoinType = _doubleLeaf.BarJoinType;
			// -1 remains if the leaf is not in ReleationMap; otherwise the last matching key is
			// used.
			uIDoubleLeafParameter.TargetID = -1;
			foreach (int key in VirtualCCHelper.ReleationMap.Keys)
			{
				DoubleLeaf doubleLeaf = VirtualCCHelper.ReleationMap[key] as DoubleLeaf;
				if (doubleLeaf != null && doubleLeaf == _doubleLeaf)
				{
					uIDoubleLeafParameter.TargetID = key;
				}
			}
			// Set before dispatch so a listener re-entering submit returns early; OnEnable clears
			// it.
			_closing = true;
			ClickSignal.Dispatch(uIDoubleLeafParameter);
			base.GetComponent<RectTransform>().DOMoveX(Screen.width + base.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(delegate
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
			_doubleLeaf._angle = doubleLeafParameter._angle;
			_doubleLeaf._OpenMethod = doubleLeafParameter._leafOpenMethod;
			_doubleLeaf.BarJoinType = doubleLeafParameter._frameJoinType;
			// Recomputes before Refresh so the restored angle and join type are shown. Refresh
			// also reapplies rotation through InitOpenMethodPanel.
			_doubleLeaf.ReCal();
			Refresh();
			base.GetComponent<RectTransform>().DOMoveX(Screen.width + base.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(delegate
			{
				BackGround.SetActive(false);
				base.gameObject.SetActive(false);
			});
		}

		public void SetDoubleLeaf(DoubleLeaf leaf)
		{
			_doubleLeaf = leaf;
			// Cancel restores these recorded values and submit reports them as PreData, so
			// SetDoubleLeaf must be called before either.
			doubleLeafParameter._angle = _doubleLeaf._angle;
			doubleLeafParameter._leafOpenMethod = _doubleLeaf._OpenMethod;
			doubleLeafParameter._frameJoinType = _doubleLeaf.BarJoinType;
		}

		public void Refresh()
		{
			if (_doubleLeaf == null)
			{
				return;
			}
			// Writing the slider value can raise SliderValueChange, which writes the same angle
			// back and refreshes once more before the values settle.
			_angleText.text = _doubleLeaf._angle.ToString();
			_angleValue.value = _doubleLeaf._angle;
			InitOpenWayPanel();
			InitFrameType();
		}
	}
}
