/*
 * Drives a slide-out panel that edits a FrameSA's width, height, wall height, arc height and join
 * type. Init resolves the inputs and button listeners, SetFrame supplies the frame, and Refresh
 * copies its values in. A submit builds a UIFrameSAParameter with the frame's previous values in
 * PreData and the panel's values in CurrentData, dispatches it on ClickSignal and slides the panel
 * away, while cancel only slides it away. _closing is cleared in OnEnable and stops repeated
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
    public class CCUIFrameSAView : View
	{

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

	    private FrameSA _frame = null;
        public GameObject BackGround;
	    public InputField _arcHeightInput;
	    protected CommandType type = CommandType.Update_FrameSA;
	    private bool _closing;
	    private void OnEnable()
	    {
	        _closing = false;
	    }


        public Signal<UIFrameSAParameter> ClickSignal = new Signal<UIFrameSAParameter>();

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

        private void OnSubmitButtonClick()
	    {
	        // Only _closing is checked; in this class the method is reached only through the
	        // submit button listener added in Init.
	        if (_closing)
	            return;
	        BarJoinType barJoinType = BarJoinType.Straight45;

	        // The first active toggle that is on decides the join type by its object name; no
	        // active toggle or an unknown name gives Straight45.
	        IEnumerable<Toggle> toggles = JoinTypeGroupObject.GetComponent<ToggleGroup>().ActiveToggles();
            foreach (Toggle toggle in toggles)
	        {
	            if (toggle.isOn)
	            {
	                switch (toggle.name)
	                {
	                    case "Straight45":
	                        barJoinType = BarJoinType.Straight45;break;
	                    case "StraightH":
	                        barJoinType = BarJoinType.StraightH;break;
	                    case "StraightV":
	                        barJoinType = BarJoinType.StraightV;break;
	                    default:
	                        barJoinType = BarJoinType.Straight45;break;
	                }
	                break;
	            }
	        }

            float PreWallHeightMM = _frame.WallHeightMM;
            float PreArcHeightMM = _frame.ArcHeightMM;

	        UIFrameSAParameter parameter = new UIFrameSAParameter();

	        parameter.type = type;
            parameter.FrameSA = _frame;
	        parameter.PreData.BarJonType = _frame.FrameBarJoinType;
	        parameter.PreData.WallHeightMM = _frame.WallHeightMM;
	        parameter.PreData.ArcHeightMM = _frame.ArcHeightMM;
	        parameter.PreData.P1MM = _frame.P1MM;
	        parameter.PreData.P2MM = _frame.P2MM;

	        parameter.CurrentData.BarJonType = barJoinType;
	        // Single.Parse throws on empty or non-numeric text, and the parses run before _closing
	        // is set, so a bad entry dispatches nothing and the panel stays open.
	        parameter.CurrentData.WallHeightMM = Single.Parse(_wallHeightInput.text);
            // Arc height is capped at half the entered width: width 1000 with arc 600 gives 500,
            // while arc 400 stays 400.
            parameter.CurrentData.ArcHeightMM = Single.Parse(_arcHeightInput.text) > Single.Parse(_widthInput.text) * 0.5f ? Single.Parse(_widthInput.text) * 0.5f : Single.Parse(_arcHeightInput.text);
            // P1 shifts vertically by the wall-height change, so going from 900 to 1100 raises
            // P1.y by 200. P2 then adds the entered width and height to the shifted P1.
            parameter.CurrentData.P1MM = _frame.P1MM + new Vector2(0, Single.Parse(_wallHeightInput.text) - PreWallHeightMM);
            parameter.CurrentData.P2MM = parameter.CurrentData.P1MM  +  new Vector2(Single.Parse(_widthInput.text), Single.Parse(_heightInput.text));
	        parameter.TargetID = -1;
	        // Finds this frame's key in ReleationMap by reference. The value -1 stays when the
	        // frame is absent, and the last match wins.
	        foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
	        {
	            FrameSA frame = kv.Value as FrameSA;
	            if (frame != null && frame == _frame)
	            {
	                parameter.TargetID = kv.Key;
	            }
	        }

            // Set before Dispatch, so even a listener that triggers a submit again during dispatch
            // is turned away.
            _closing = true;
            ClickSignal.Dispatch(parameter);

			// The panel is deactivated only after the 0.5-second slide finishes; _closing turns away
			// a second click during the slide.
			GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, 0.5f).OnComplete(() =>
			{
            	BackGround.SetActive(false);
				gameObject.SetActive(false);			    
			});
        }

	    private void OnCancelButtonClick()
	    {
	        // Cancel dispatches nothing and restores no values; it only blocks further submits and
	        // starts the same slide.
	        _closing = true;
			GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, 0.5f).OnComplete(() =>
			{
            	BackGround.SetActive(false);
				gameObject.SetActive(false);			    
			});
	    }

	    public void SetFrame(FrameSA frame)
	    {
	        _frame = frame;
	    }

	    public void Refresh()
	    {
	        if (_frame == null)
	        {
	            return;
	        }

            // Width and height are rounded with RoundMM and formatted with MMAccuracy, while wall
            // and arc height use plain ToString; Init must have run first.
            _widthInput.text = VirtualCCHelper.RoundMM(_frame.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frame.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _wallHeightInput.text = _frame.WallHeightMM.ToString();
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
	    }
		
	}

}
