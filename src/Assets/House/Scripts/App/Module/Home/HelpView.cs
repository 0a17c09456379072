/*
 * Builds the help dialog. Awake loads the Login UI package, binds its generated classes, creates
 * the help component, adds it to the root with a mask, fills its labels and hooks the button
 * clicks. The URL button opens the site in the browser. The copy buttons put the phone or QQ
 * number on the system clipboard and show a tip. The close button closes the view through
 * UIManager.
 */
using Assets.Scripts.App.Core;
using Login;
using UnityEngine;

namespace Assets.House.Scripts.App.Module.Home
{
  using App = Assets.Scripts.App.Core.App;
  class HelpView : BaseView
  {
    private const string Url = @"http://www.sunroom.example/index-sunroom.html";
    private const string Tel = @"400-000-0000";
    private const string QQ  = @"100000000";
    
    private Login.UIHelpView _view;

    protected override FairyGUI.GComponent GetUIInstance()
    {
      return _view;
    }
    protected override void Awake()
    {
      FairyGUI.UIPackage.AddPackage("UI/Login");
      LoginBinder.BindAll();
      _view = UIHelpView.CreateInstance();
      FairyGUI.GRoot.inst.AddChild(_view);
      AddMask(0.4f, true);

      // Label text is set directly here; the Tel and QQ constants are read only by the copy
      // handlers.
      _view._txtUrl.text = @"官网地址:";
      _view._txtTel.text = @"售后电话:400-000-0000";
      _view._txtQQ.text = @"售后QQ:100000000";

      _view._btnHelpUrl.onClick.Add(() =>
      {
        Application.OpenURL(Url);
      });

      _view._btnClose.onClick.Add(() =>
      {
        UIManager<HelpView>.CloseView();
      });
      _view._btnCopyQQ.onClick.Add(OnCopyQQ);
      _view._btnCopyTel.onClick.Add(OnCopyTel);
      base.Awake();
    }

    private void OnCopyTel(FairyGUI.EventContext context)
    {
      // TextEditor copies only its selection. For a single-line editor, OnFocus selects the whole
      // text, so Copy puts all of it on the system clipboard.
      TextEditor te = new TextEditor {text = Tel};
      te.OnFocus();
      te.Copy();
      App.ShowTips(@"已复制");
    }

    private void OnCopyQQ(FairyGUI.EventContext context)
    {
      TextEditor te = new TextEditor { text = QQ };
      te.OnFocus();
      te.Copy();
      App.ShowTips(@"已复制");
    }

    private void OnOpen(FairyGUI.EventContext context)
    {
      Application.OpenURL(Url);
    }

    private void CloseUI(FairyGUI.EventContext context)
    {
      CloseView();
    }
  }
}
