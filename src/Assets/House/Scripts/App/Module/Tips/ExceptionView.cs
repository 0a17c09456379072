/*
 * Shows a fatal-error screen. Awake loads the Common package, builds the view under a 40% mask and
 * wires its two buttons, then ShowException puts the message in the scrolling text. Confirm ends
 * the application, and help opens HelpView on top.
 */
using Assets.Scripts.App.Core;
using Common;
using FairyGUI;
using UnityEngine;

using Assets.House.Scripts.App.Module.Home;

namespace Assets.House.Scripts.App.Module.Tips
{   
    internal class ExceptionView : BaseView
    {
        UIExceptionView _view;
        protected override FairyGUI.GComponent GetUIInstance()
        {
		    return _view;

        }
        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Common");
            CommonBinder.BindAll();
            _view = UIExceptionView.CreateInstance();
            GRoot.inst.AddChild(_view);
            AddMask(0.4f, false);
            _view._btnConfirm.onClick.Add(() =>
            {
                // Quitting is the only way out of this view; nothing here closes it.
                Application.Quit();                
            });
            _view._btnHelp.onClick.Add(() =>
            {
                UIManager<HelpView>.ShowView();
            });
            base.Awake();
        }

        

        public void ShowException(string msg)
        {
            _view._scrollText._txtContent.text = msg;
        }
    }
}
