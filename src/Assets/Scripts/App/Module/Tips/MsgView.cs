/*
 * Shows a transient message above other UI (sortingOrder 1000) with no mask. Show restarts the
 * show transition with the new text, and the view hides itself when the transition completes.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using Tips;
using UnityEngine;

namespace Assets.Scripts.App.Module.Tips
{
    internal class MsgView : BaseView
    {
        UIMsgView _view;
        protected override FairyGUI.GComponent GetUIInstance()
        {
		    return _view;

        }
        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Tips");
            global::Tips.TipsBinder.BindAll();
            _view = global::Tips.UIMsgView.CreateInstance();
            _view.sortingOrder = 1000;//确保在最上层
            GRoot.inst.AddChild(_view);
            base.Awake();
        }

        public void Show(string msg)
        {
            // Stop(true, false) jumps the running playback to its end without firing its callback,
            // so the earlier HideView cannot hide the message shown now.
            _view._showAction.Stop(true, false);
            _view._txtContent.text = msg;
            PlayCompleteCallback callback = () => {
                HideView();
            };
            _view._showAction.Play(callback);
        }
    }
}
