/*
 * Drives a slide-out panel that edits only the width, height and arc height of a FrameSA. Refresh
 * fills the three inputs from the frame given by SetFrame, after Init has resolved them. A submit
 * packs the old and new values into a UIFrameSAParameter, dispatches it on ClickSignal and slides
 * the panel off the right edge. Join type, wall height and P1 pass through unchanged, so only P2
 * and the arc height can differ from PreData.
 */
using System;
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
    public class CCUIFrameSAAncillaryView : View
	{

        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;

        private InputField _widthInput;
        private InputField _heightInput;
        private Button _submitButton;
        private Button _cancelButtom;

	    /// <summary>
	    /// Must be set by SetFrame before a submit, which reads it directly.
	    /// </summary>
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
	        // Only _closing is checked; OnEnable clears it when the panel is shown again.
	        if (_closing)
	            return;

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

	        parameter.CurrentData.BarJonType = _frame.FrameBarJoinType;
	        parameter.CurrentData.WallHeightMM = PreWallHeightMM;
            // Arc height is capped at half the entered width, so width 800 with arc 500 gives 400.
            // Single.Parse throws on empty or non-numeric text before _closing is set, which
            // leaves the panel open and dispatches nothing.
            parameter.CurrentData.ArcHeightMM = Single.Parse(_arcHeightInput.text) > Single.Parse(_widthInput.text) * 0.5f ? Single.Parse(_widthInput.text) * 0.5f : Single.Parse(_arcHeightInput.text);
	        parameter.CurrentData.P1MM = _frame.P1MM;
	        // P2 is the unchanged P1 plus the entered width and height: P1 (0, 900) with 1200 by
	        // 1500 gives (1200, 2400).
	        parameter.CurrentData.P2MM = parameter.CurrentData.P1MM  +  new Vector2(Single.Parse(_widthInput.text), Single.Parse(_heightInput.text));
	        parameter.TargetID = -1;
	        // TargetID is the ReleationMap key whose value is this same frame object, or -1 if
	        // there is none.
	        foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
	        {
	            FrameSA frame = kv.Value as FrameSA;
	            if (frame != null && frame == _frame)
	            {
	                parameter.TargetID = kv.Key;
	            }
	        }

            _closing = true;
            ClickSignal.Dispatch(parameter);

			// The panel and BackGround are deactivated only when the 0.5-second slide completes.
			GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, 0.5f).OnComplete(() =>
			{
            	BackGround.SetActive(false);
				gameObject.SetActive(false);			    
			});
        }

	    private void OnCancelButtonClick()
	    {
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
            // Width and height go through RoundMM and MMAccuracy formatting; arc height uses plain
            // ToString.
            _widthInput.text = VirtualCCHelper.RoundMM(_frame.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frame.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
	    }
		
	}

}
