/*
 * Drives a slide-out panel for editing a FrameCA. Init resolves the inputs and hooks the buttons,
 * SetFrame supplies the frame, and Refresh copies its sizes and bar-info modes into the inputs and
 * toggles. A submit packs the frame's old values into PreData and the panel's values into
 * CurrentData of a UIFrameCAParameter, dispatches it on ClickSignal and slides the panel off the
 * right edge, while cancel only slides it away. _closing is cleared in OnEnable and turns away
 * submits while the panel leaves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using UnityEngine.Events;

namespace Assets.Scripts.Views
{
    public class CCUIFrameCAView : View
	{

        /// <summary>
        /// Containers set in the Inspector: Init finds the InputField on each input object or its
        /// children, and the Button on the submit and cancel objects themselves.
        /// </summary>
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject WallHeightInputObject;
        public GameObject JoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;

        private InputField _widthInput;
        private InputField _heightInput;
        private InputField _wallHeightInput;
        private Button _submitButton;
        private Button _cancelButtom;

	    /// <summary>
	    /// Must be set through SetFrame before a submit, which reads it directly; Refresh simply
	    /// returns while it is null.
	    /// </summary>
	    private FrameCA _frame = null;
        public GameObject BackGround;
	    public InputField _arcHeightInput;
	    public Toggle HNull;
        public Toggle HLeft;
        public Toggle HRight;
        public Toggle VNull;
        public Toggle VUp;
        public Toggle VDown;
	    protected CommandType type = CommandType.Update_FrameCA;
	    private bool _closing;
	    private void OnEnable()
	    {
	        _closing = false;
	    }


        public Signal<UIFrameCAParameter> ClickSignal = new Signal<UIFrameCAParameter>();

	    internal void Init()
	    {        
	        
	        //使用GameObject
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _wallHeightInput = WallHeightInputObject.GetComponentInChildren<InputField>();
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

	    }

	    private void Update()
	    {

	    }

	    public void OnSubmitButtonClick()
	    {
	        // The method is public, so callers other than the button can reach it; the guard keeps
	        // a hidden or closing panel from dispatching.
	        if (!gameObject.activeInHierarchy || _closing)
	        {
	            return;
	        }

	        BarJoinType barJoinType = BarJoinType.Straight45;

	        // The join type comes from the name of the first toggle in the group that is on; with
	        // no active toggle or an unknown name it stays Straight45.
	        IEnumerable<Toggle> toggles = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle toggle in toggles)
	        {
	            if (toggle.isOn)
	            {
	                switch (toggle.name)
                    {
                        case "Straight45":
                            barJoinType = BarJoinType.Straight45; break;
                        case "StraightH":
                            barJoinType = BarJoinType.StraightH; break;
                        case "StraightV":
                            barJoinType = BarJoinType.StraightV; break;
                        default:
	                        barJoinType = BarJoinType.Straight45; break;
	                }
	                break;
	            }
	        }

            float PreWallHeightMM = _frame.WallHeightMM;
            float PreArcHeightMM = _frame.ArcHeightMM;

	        UIFrameCAParameter parameter = new UIFrameCAParameter();

	        parameter.type = type;
            parameter.FrameCA = _frame;
	        parameter.PreData.BarJonType = _frame.FrameBarJoinType;
	        parameter.PreData.WallHeightMM = _frame.WallHeightMM;
	        parameter.PreData.ArcHeightMM = _frame.ArcHeightMM;
	        parameter.PreData.P1MM = _frame.P1MM;
	        parameter.PreData.P2MM = _frame.P2MM;
            parameter.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            parameter.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;

            parameter.CurrentData.BarJonType = barJoinType;
	        // Single.Parse throws on empty or non-numeric text, and the parses run before _closing
	        // is set, so a bad entry dispatches nothing and leaves the panel open.
	        parameter.CurrentData.WallHeightMM = Single.Parse(_wallHeightInput.text);
            // Arc height is capped at 0.45 times the entered width: width 1000 with arc 500 gives
            // 450, while arc 300 stays 300.
            parameter.CurrentData.ArcHeightMM = Single.Parse(_arcHeightInput.text) > Single.Parse(_widthInput.text) * 0.45f ? Single.Parse(_widthInput.text) * 0.45f : Single.Parse(_arcHeightInput.text);
            // P1 moves vertically by the wall-height change, and P2 adds the entered width and
            // height to the moved P1; for example, an old wall height of 900 and a new one of 1000
            // shift P1.y by +100.
            parameter.CurrentData.P1MM = _frame.P1MM + new Vector2(0, Single.Parse(_wallHeightInput.text) - PreWallHeightMM);
            parameter.CurrentData.P2MM = parameter.CurrentData.P1MM  +  new Vector2(Single.Parse(_widthInput.text), Single.Parse(_heightInput.text));
            parameter.CurrentData.hBarInfoModeEnum = GetHBarInfoPos();
            parameter.CurrentData.vBarInfoModeEnum = GetVBarInfoPos();
	        parameter.TargetID = -1;
	        // Finds this frame's key in ReleationMap by reference. TargetID stays -1 when the
	        // frame is absent, and the last matching key wins if it occurs more than once.
	        foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
	        {
	            FrameCA frame = kv.Value as FrameCA;
	            if (frame != null && frame == _frame)
	            {
	                parameter.TargetID = kv.Key;
	            }
	        }

            _closing = true;
            ClickSignal.Dispatch(parameter);

			// Slides the panel's x to the screen width plus half its sizeDelta width plus 10 over
			// 0.5 s, for example 1920 + 300 + 10 = 2230 for a 600-wide panel. BackGround and the
			// panel are hidden only when the tween completes.
			GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, 0.5f).OnComplete(() =>
			{
            	BackGround.SetActive(false);
				gameObject.SetActive(false);			    
			});
        }

	    public void OnCancelButtonClick()
	    {
	        if (!gameObject.activeInHierarchy)
	        {
	            return;
	        }
	        _closing = true;

			GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, 0.5f).OnComplete(() =>
			{
            	BackGround.SetActive(false);
				gameObject.SetActive(false);			    
			});
	    }

	    public void SetFrame(FrameCA frame)
	    {
	        _frame = frame;
	    }

	    public void Refresh()
	    {
	        if (_frame == null)
	        {
	            return;
	        }
            // Width and height are rounded with RoundMM and formatted with MMAccuracy; wall and
            // arc height use plain ToString.
            _widthInput.text = VirtualCCHelper.RoundMM(_frame.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frame.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _wallHeightInput.text = _frame.WallHeightMM.ToString();
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
            UpdateHVBarInfoPos();
	    }

        /// <summary>
        /// Turns on the toggle matching each mode; a mode outside the listed cases leaves the
        /// toggles as they are.
        /// </summary>
        private void UpdateHVBarInfoPos()
        {
            if (_frame == null)
            {
                return;
            }
            
            switch (_frame.HBarInfoMode)
            {
                case HBarInfoModeEnum.Null:
                    HNull.isOn = true;
                    break;
                case HBarInfoModeEnum.Left:
                    HLeft.isOn = true;
                    break;
                case HBarInfoModeEnum.Right:
                    HRight.isOn = true;
                    break;
            }

            switch (_frame.VBarInfoMode)
            {
                case VBarInfoModeEnum.Null:
                    VNull.isOn = true;
                    break;
                case VBarInfoModeEnum.Up:
                    VUp.isOn = true;
                    break;
                case VBarInfoModeEnum.Down:
                    VDown.isOn = true;
                    break;
            }
        }

	    /// <summary>
	    /// Checks Null, Left and Right in that order and returns the first toggle that is on; with
	    /// none on it falls back to Null.
	    /// </summary>
	    private HBarInfoModeEnum GetHBarInfoPos()
	    {
            if (HNull.isOn)
                return HBarInfoModeEnum.Null;
            if (HLeft.isOn)
                return HBarInfoModeEnum.Left;
            if (HRight.isOn)
                return HBarInfoModeEnum.Right;
            return HBarInfoModeEnum.Null;
	    }

        private VBarInfoModeEnum GetVBarInfoPos()
        {
            if (VNull.isOn)
                return VBarInfoModeEnum.Null;
            if (VUp.isOn)
                return VBarInfoModeEnum.Up;
            if (VDown.isOn)
                return VBarInfoModeEnum.Down;
            return VBarInfoModeEnum.Null;
        }
		
	}

}
