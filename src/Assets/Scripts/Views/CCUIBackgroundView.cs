/*
 * Turns input on a backdrop into two parameterless signals. A click on the first child Button
 * found fires ClickSignal, and a press of either Enter key fires ReturnSignal. Init must run first
 * to wire the button.
 */
using UnityEngine;
using  strange.extensions.mediation.impl;
using  strange.extensions.signal.impl;
using  UnityEngine.UI;
using  UnityEngine.Events;
namespace Assets.Scripts.Views
{

    public class CCUIBackgroundView : View
    {
        public Signal ClickSignal = new Signal();
        public Signal ReturnSignal = new Signal();
        internal void Init()
        {
            var button = GetComponentInChildren<Button>();
            if(button!=null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }
        void OnButtonClick()
        {
            Debug.Log("Click Background");
            ClickSignal.Dispatch();
        }
        void Update()
        {
            // The keypad Enter and main Return keys are checked in one else-if chain, so a single
            // frame dispatches at most once.
            if (Input.GetKeyDown(KeyCode.KeypadEnter))
                ReturnSignal.Dispatch();
            else if (Input.GetKeyDown(KeyCode.Return))
                ReturnSignal.Dispatch();
        }
    }
}
