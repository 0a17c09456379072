/*
 * Two masked overlay views drawn at sortingOrder 1000. TipsView plays a timed tip and then hides
 * itself. WattingView plays a busy animation with a caption.
 */
using System;
using Assets.Scripts.App.Core;
using FairyGUI;
using Tips;
using UnityEngine;

namespace Assets.Scripts.App.Module.Tips
{
    internal class TipsView : BaseView
    {
        UITipsView _view;
        protected override FairyGUI.GComponent GetUIInstance()
        {
		    return _view;

        }
        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Tips");
            global::Tips.TipsBinder.BindAll();
            _view = global::Tips.UITipsView.CreateInstance();
            _view.sortingOrder = 1000;//确保在最上层
            GRoot.inst.AddChild(_view);
            AddMask(0.4f, false);
            base.Awake();
        }
        public void ShowTips(string content)
        {
            //内容一样，不播放
            if (content.Equals(_view._txtContent.text))
            {
                // Skips the replay. Because the completion callback empties the text, the same tip
                // can show again once the earlier one has finished.
                return;
            }
            _view._txtContent.text = content;
            // Stop() does not fire the earlier callback; if it did, that callback would empty the
            // text just set.
            _view._actionShow.Stop();
            PlayCompleteCallback callback = () => {
                // Clearing the text here is what lets the equality check above accept the same
                // content next time.
                _view._txtContent.text = string.Empty;
                HideView();
            };
            _view._actionShow.Play(callback);
        }
    }


    //菊花
    internal class WattingView : BaseView
    {
        UIWatingView _view;
        protected override FairyGUI.GComponent GetUIInstance()
        {
		    return _view;

        }
        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Tips");
            global::Tips.TipsBinder.BindAll();
            _view = global::Tips.UIWatingView.CreateInstance();
            _view.sortingOrder = 1000;//确保在最上层
            GRoot.inst.AddChild(_view);
            AddMask(0.4f, false);
            base.Awake();
        }

        public void Play(string content)
        {
            // No completion callback is given, so nothing here hides this view; it stays until it
            // is closed from outside.
            _view._actionWating.Play();
            _view._txtContent.text = content;
        }
    }
}
