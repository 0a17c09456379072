/*
 * Panel for editing a CornerBarGroup's angle, height and wall height. SetCornerBarGroup picks the
 * target, and Refresh fills the three input fields from it. Submit turns the typed values into a
 * UICornerBarGroupParameter carrying the old and new endpoints and angle, dispatches it on
 * ClickSignal and slides the panel away. Cancel only slides the panel away and changes nothing on
 * the group. Init must run first to find the fields and wire the buttons.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCUICornerBarGroupView : View
	{
		public GameObject AngleInputObject;

		public GameObject HeightInputObject;

		public GameObject WallHeightInputObject;

		public GameObject SubmitObject;

		public GameObject CancelObject;

		private InputField _angleInput;

		private InputField _heightInput;

		private InputField _wallHeightInput;

		private Button _submitButton;

		private Button _cancelButtom;

		public GameObject BackGround;

		private CornerBarGroup cornerBarGroup;

		private CommandType type = CommandType.Update_CornerBarGroup;
		/// <summary>
		/// _closing blocks repeated submits during the close tween and is reset whenever the panel
		/// is enabled.
		/// </summary>
		private bool _closing;
		private void OnEnable()
		{
			_closing = false;
		}

		public Signal<UICornerBarGroupParameter> ClickSignal = new Signal<UICornerBarGroupParameter>();

		internal void Init()
		{
			_heightInput = HeightInputObject.GetComponentInChildren<InputField>();
			_wallHeightInput = WallHeightInputObject.GetComponentInChildren<InputField>();
			_angleInput = AngleInputObject.GetComponentInChildren<InputField>();
			_submitButton = SubmitObject.GetComponent<Button>();
			// A missing Button component only leaves that click unwired; the mediator's signals
			// still reach the handlers.
			if (_submitButton != null)
			{
				_submitButton.onClick.AddListener(OnSubmitButtonClick);
			}
			_cancelButtom = CancelObject.GetComponent<Button>();
			if (_cancelButtom != null)
			{
				_cancelButtom.onClick.AddListener(OnCancelButtonClick);
			}
		}

		public void OnSubmitButtonClick()
		{
			if (!base.gameObject.activeInHierarchy || _closing)
			{
				return;
			}
			UICornerBarGroupParameter uICornerBarGroupParameter = new UICornerBarGroupParameter();
			uICornerBarGroupParameter.type = type;
			uICornerBarGroupParameter.TargetCornerBarGroup = cornerBarGroup;
			uICornerBarGroupParameter.PreData.P1MM = cornerBarGroup.P1MM;
			uICornerBarGroupParameter.PreData.P2MM = cornerBarGroup.P2MM;
			uICornerBarGroupParameter.PreData.Angle = cornerBarGroup.CornerAngle;
			// Vertical: P1 keeps its x and takes the wall height as y, and P2 lies head plus side
			// width to the right and the height above, e.g. wall 900 and height 300 give P2.y =
			// 1200. Horizontal swaps the roles: the height adds to x, and head plus side width
			// adds to y. For a group that is neither, the CurrentData points are not set here.
			if (cornerBarGroup.IsVertical())
			{
				uICornerBarGroupParameter.CurrentData.P1MM = new Vector2(cornerBarGroup.P1MM.x, float.Parse(_wallHeightInput.text));
				uICornerBarGroupParameter.CurrentData.P2MM = new Vector2(cornerBarGroup.P1MM.x + VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM, float.Parse(_wallHeightInput.text) + float.Parse(_heightInput.text));
			}
			else if (cornerBarGroup.IsHorizontal())
			{
				uICornerBarGroupParameter.CurrentData.P1MM = new Vector2(cornerBarGroup.P1MM.x, float.Parse(_wallHeightInput.text));
				uICornerBarGroupParameter.CurrentData.P2MM = new Vector2(cornerBarGroup.P1MM.x + float.Parse(_heightInput.text), float.Parse(_wallHeightInput.text) + VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM);
			}
			// Like the fields above, the angle goes through float.Parse, which throws on
			// non-numeric text before _closing is set or anything is dispatched.
			uICornerBarGroupParameter.CurrentData.Angle = float.Parse(_angleInput.text);
			uICornerBarGroupParameter.TargetID = -1;
			foreach (int key in VirtualCCHelper.ReleationMap.Keys)
			{
				CornerBarGroup cornerBarGroup = VirtualCCHelper.ReleationMap[key] as CornerBarGroup;
				if (cornerBarGroup != null && cornerBarGroup == this.cornerBarGroup)
				{
					uICornerBarGroupParameter.TargetID = key;
				}
			}
			_closing = true;
			ClickSignal.Dispatch(uICornerBarGroupParameter);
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
			base.GetComponent<RectTransform>().DOMoveX(Screen.width + base.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(delegate
			{
				BackGround.SetActive(false);
				base.gameObject.SetActive(false);
			});
		}

		public void SetCornerBarGroup(CornerBarGroup _cornerBarGroup)
		{
			cornerBarGroup = _cornerBarGroup;
		}

		public void Refresh()
		{
			if (cornerBarGroup == null)
			{
				return;
			}
			// Height shows LengthMM rounded and formatted with MMAccuracy; wall height is P1MM.y.
			_heightInput.text = VirtualCCHelper.RoundMM(cornerBarGroup.LengthMM).ToString(VirtualCCHelper.MMAccuracy);
			_wallHeightInput.text = cornerBarGroup.P1MM.y.ToString();
			_angleInput.text = cornerBarGroup.CornerAngle.ToString();
		}
	}
}
