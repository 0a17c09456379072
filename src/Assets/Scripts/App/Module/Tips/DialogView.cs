/*
 * Shows a two-button confirm dialog above most UI (sortingOrder 1000) behind a 40% mask. Each show
 * call resets the buttons, sets the text and button layout, then plays the show transition. Click
 * handlers are attached only when that transition completes, so clicks during the animation do
 * nothing. Each handler runs the caller's action, if given, and then closes the view through
 * UIManager. ShowDilog2 does the same with payment-specific button labels.
 */
using System;
using Assets.Scripts.App.Core;
using FairyGUI;
using Tips;
using UnityEngine;

namespace Assets.Scripts.App.Module.Tips
{   
    internal class DialogView : BaseView
    {
        UIDialogView _view;
        protected override FairyGUI.GComponent GetUIInstance()
        {
		    return _view;

        }
        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Tips");
            global::Tips.TipsBinder.BindAll();
            _view = global::Tips.UIDialogView.CreateInstance();
            _view.sortingOrder = 1000;
            GRoot.inst.AddChild(_view);
            AddMask(0.4f, false);
            base.Awake();
        }

        public void ShowDilog(string content, Action onConfirm, Action OnCancel, string title = "提示", int index = 0)
        {
            var dialog = _view._dialog;
            // index selects a page of the button controller; the default is page 0.
            dialog._btnCtr.selectedIndex = index;
            // Clearing first drops handlers left by an earlier call on this same view object, so
            // one click runs only the current call's actions.
            dialog._btnConfirm.onClick.Clear();
            dialog._btnCancel.onClick.Clear();
            dialog._txtContent.text = content;
            // Runs when _showaction finishes; until then both buttons have no handlers.
            PlayCompleteCallback callback = () => {
                dialog._btnConfirm.onClick.Add(() => {
                    // A null action is skipped, and the dialog still closes.
                    if (onConfirm != null) { onConfirm(); }
                    UIManager<DialogView>.CloseView();
                });
                dialog._btnCancel.onClick.Add(() => {
                    if (OnCancel != null)
                    {
                        OnCancel();
                    }
                    UIManager<DialogView>.CloseView();
                });
            };
            _view._showaction.Play(callback);
        }

        public void ShowDilog2(string content, Action onConfirm, Action OnCancel, string title = "提示", int index = 0)
        {
            var dialog = _view._dialog;
            dialog._btnCtr.selectedIndex = index;
            dialog._btnConfirm.onClick.Clear();
            dialog._btnCancel.onClick.Clear();
            // These labels stay on the buttons afterwards, because ShowDilog never sets button
            // text.
            dialog._btnConfirm.text = "现在付款";
            dialog._btnCancel.text = "暂不付款";
            dialog._txtContent.text = content;
            PlayCompleteCallback callback = () => {
                dialog._btnConfirm.onClick.Add(() => {
                    if (onConfirm != null) { onConfirm(); }
                    UIManager<DialogView>.CloseView();
                });
                dialog._btnCancel.onClick.Add(() => {
                    if (OnCancel != null)
                    {
                        OnCancel();
                    }
                    UIManager<DialogView>.CloseView();
                });
            };
            _view._showaction.Play(callback);
        }
    }
}
