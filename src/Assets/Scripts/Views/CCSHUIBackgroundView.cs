/*
 * Backs the background panel shown behind the editing panels. It publishes its GameObject as
 * VirtualSunHouseHelper.BackgroundPanel, which CCSHUIAnyLeafView reads and deactivates after
 * Submit or Cancel. It also wires its child button to ClickSignal and, while active, raises
 * ReturnSignal for either Enter key.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCSHUIBackgroundView : strange.extensions.mediation.impl.View
    {


        //ClickSignal
        public Signal ClickSignal = new Signal();

        public Signal ReturnSignal = new Signal();

        private void Awake()
        {
            UnityEngine.Debug.Log("Bg Awake Time:" + Time.realtimeSinceStartup);
            // Set here and again in Init; CCSHUIAnyLeafView.Init copies this reference, so it must
            // be set before that runs.
            VirtualSunHouseHelper.BackgroundPanel = gameObject;
            base.Awake();
        }

        private void Start()
        {
            UnityEngine.Debug.Log("Bg start Time:" + Time.realtimeSinceStartup);

        }
        private void OnEnable()
        {
            UnityEngine.Debug.Log("Bg OnEnable Time:" + Time.realtimeSinceStartup);
        }


        internal void Init()
        {
            VirtualSunHouseHelper.BackgroundPanel = gameObject;
            UnityEngine.Debug.Log("Bg Init Time:" + Time.realtimeSinceStartup);
            Button background = this.GetComponentInChildren<Button>();
            if (background != null)
            {
                background.onClick.AddListener(OnButtonClick);
            }
            // Starting inactive also stops Update, so key presses raise nothing until something
            // activates the panel.
            gameObject.SetActive(false);
        }

        void OnButtonClick()
        {
            UnityEngine.Debug.Log("Click Background");
            ClickSignal.Dispatch();
        }
        void Update()
        {
            // Keypad Enter and the main Return key both dispatch; the else-if sends at most one
            // signal per frame.
            if (UnityEngine.Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                ReturnSignal.Dispatch();
            }
            else if (UnityEngine.Input.GetKeyDown(KeyCode.Return))
            {
                ReturnSignal.Dispatch();
            }
        }
    }
}
