/*
 * Drives an edit panel for a FrameTF. Refresh fills the width, height and Width1 inputs and the
 * divide toggles from the frame. The toggles keep a divide count of 0, 2 or 4 in a reused
 * parameter object, and submit packs the frame's old values and the edited ones into that object
 * and dispatches it on ClickSignal. Init must run first, since it creates the parameter object and
 * hooks the listeners; SetFrameTF then loads the frame. Submit and cancel both slide the panel off
 * to the right and then hide it and its background.
 */
using System;
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameTFView : View
    {
        public InputField Width;
        public InputField Height;
        public InputField Width1;
        public Toggle DivideZero;
        public Toggle DivideTwo;
        public Toggle DivideFour;

        public Button SubmitObject;
        public Button CancelObject;

        private FrameTF _frameTF;
        private CommandType type = CommandType.Update_FrameTF;
        /// <summary>
        /// Cleared in OnEnable and set when submit or cancel starts the slide-out, so a second
        /// submit during the 0.5 second animation is ignored.
        /// </summary>
        private bool _closing;

        public Signal<UIFrameTFParameter> ClickSignal = new Signal<UIFrameTFParameter>();
        public GameObject BackGround;

        /// <summary>
        /// Created once in Init and reused for every submit and every frame, so ClickSignal
        /// dispatches the same instance each time.
        /// </summary>
        private UIFrameTFParameter uIFrameTFParameter;


        internal void Init()
        {
            if (uIFrameTFParameter == null)
            {
                uIFrameTFParameter = new UIFrameTFParameter();
            }

            DivideZero.onValueChanged.AddListener(OnDivideZero);
            DivideTwo.onValueChanged.AddListener(OnDivideTwo);
            DivideFour.onValueChanged.AddListener(OnDivideFour);

            SubmitObject.onClick.AddListener(OnSubmitButtonClick);
            CancelObject.onClick.AddListener(OnCancelButtonClick);

            // Starts in the undivided state and writes DivideCount 0 into the parameter;
            // SetFrameTF later overwrites that with the frame's own count.
            OnDivideZero(true);
        }

        private void OnEnable()
        {
            _closing = false;
        }

        private void InitDivide()
        {
            DivideZero.isOn = true;
            DivideTwo.isOn = false;
            DivideFour.isOn = false;
            uIFrameTFParameter.CurrentData.DivideCount = 0;

        }

        /// <summary>
        /// The two and four handlers both read _frameTF, so they rely on SetFrameTF having run;
        /// each fills Width1 with half the frame width passed through RoundMM, e.g. WidthMM 1200
        /// gives 600.
        /// </summary>
        private void OnDivideFour(bool arg0)
        {
            if (arg0)
            {
                uIFrameTFParameter.CurrentData.DivideCount = 4;
                Width1.text = VirtualCCHelper.RoundMM(_frameTF.WidthMM * 0.5f).ToString(VirtualCCHelper.MMAccuracy);
            }
        }

        private void OnDivideTwo(bool arg0)
        {
            if (arg0)
            {
                uIFrameTFParameter.CurrentData.DivideCount = 2;
                Width1.text = VirtualCCHelper.RoundMM(_frameTF.WidthMM * 0.5f).ToString(VirtualCCHelper.MMAccuracy);
            }
        }

        /// <summary>
        /// Unlike the other two handlers, this one also sets all three toggles, which is what makes
        /// the call in Init a full reset; a false value from any toggle is ignored by every
        /// handler.
        /// </summary>
        private void OnDivideZero(bool arg0)
        {
            if (arg0)
            {
                uIFrameTFParameter.CurrentData.DivideCount = 0;
                DivideZero.isOn = true;
                DivideTwo.isOn = false;
                DivideFour.isOn = false;
            }
        }

        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }
            
           // The frame's stored values go to PreData before any input is read, so the dispatched
           // object carries both the old and the new state.
           uIFrameTFParameter.type =this.type;
           uIFrameTFParameter.Frame = _frameTF;

           uIFrameTFParameter.PreData.P1MM = _frameTF.P1MM;
           uIFrameTFParameter.PreData.P2MM = _frameTF.P2MM;
           uIFrameTFParameter.PreData.Width1MM = _frameTF.Width1MM;
           uIFrameTFParameter.PreData.DivideCount = _frameTF.DivideCount;


            //更新信息
            uIFrameTFParameter.CurrentData.P1MM = _frameTF.P1MM;
            // P1 stays where it is and P2 becomes P1 plus the typed width and height. float.Parse
            // throws on text that is not a number; nothing below then runs, so _closing stays
            // false and the panel stays open.
            uIFrameTFParameter.CurrentData.P2MM = _frameTF.P1MM +
                                                  new Vector2(float.Parse(Width.text), float.Parse(Height.text));
            uIFrameTFParameter.CurrentData.Width1MM = float.Parse(Width1.text);

             // The divide count chosen by the toggles only survives while Width1 is still half of
             // Width. Width 1200 with Width1 600 gives |1200-1200| = 0 and keeps the count, while
             // Width1 500 gives 200, which is above the epsilon, so the count resets to 0.
             if (Math.Abs(2.0f*float.Parse(Width1.text) - float.Parse(Width.text)) >
                 VirtualCCHelper.FloatEpsilon)
             {
                 uIFrameTFParameter.CurrentData.DivideCount = 0; //不再二等分或四等分时设置为0
             }

            
           // Stays -1 when no entry of ReleationMap holds this frame; if several entries match,
           // the last key visited wins because the loop does not stop.
           uIFrameTFParameter.TargetID = -1;
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                var ttarget = item.Value as FrameTF;
                if (ttarget != null && ttarget ==_frameTF)
                {
                    uIFrameTFParameter.TargetID = item.Key;
                }
            }
            
           _closing = true;
           ClickSignal.Dispatch(uIFrameTFParameter);

            // The target x is Screen.width plus half the panel width plus 10, e.g. 1920 + 400*0.5
            // + 10 = 2130. The panel slides out over 0.5 seconds, and then the callback hides it
            // and the background.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x*0.5f + 10f, 0.5f).OnComplete(
                delegate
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
            // Cancel dispatches nothing; it only blocks a later submit and runs the same
            // slide-out.
            _closing = true;
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(
                delegate
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });

        }


        /// <summary>
        /// Needs Init to have created the parameter object. It copies the frame into CurrentData so
        /// the divide count starts from the frame's value, but it leaves the inputs alone until
        /// Refresh runs.
        /// </summary>
        public void SetFrameTF(FrameTF frameTF)
        {
            this._frameTF = frameTF;

            //存储

            uIFrameTFParameter.CurrentData.P1MM = _frameTF.P1MM;
            uIFrameTFParameter.CurrentData.P2MM = _frameTF.P2MM;
            uIFrameTFParameter.CurrentData.Width1MM = _frameTF.Width1MM;
            uIFrameTFParameter.CurrentData.DivideCount = _frameTF.DivideCount;
        }


        public void Refresh()
        {
            if (_frameTF == null)
            {
                return;
            }

            Width.text = VirtualCCHelper.RoundMM(_frameTF.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            Height.text = VirtualCCHelper.RoundMM(_frameTF.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
            // Width1 is written before the toggles. Switching DivideTwo or DivideFour on fires its
            // handler, which replaces this text with half the width, while a toggle that is
            // already on fires nothing. A DivideCount other than 0, 2 or 4 leaves the toggles as
            // they are.
            Width1.text = VirtualCCHelper.RoundMM(_frameTF.Width1MM).ToString(VirtualCCHelper.MMAccuracy);

            //等分
            if (_frameTF.DivideCount == 0)
            {
                DivideZero.isOn = (true);
                DivideTwo.isOn = (false);
                DivideFour.isOn = (false);
            }
            else if (_frameTF.DivideCount == 2)
            {
                DivideZero.isOn = (false);
                DivideTwo.isOn = (true);
                DivideFour.isOn = (false);
            }
            else if (_frameTF.DivideCount == 4)
            {
                DivideZero.isOn = (false);
                DivideTwo.isOn = (false);
                DivideFour.isOn = (true);
            }
        }
    }
}
