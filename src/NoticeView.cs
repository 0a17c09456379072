/*
 * Shows notice text in a masked dialog at sortingOrder 1000, with two ways in. ShowAppNotice
 * fetches text from SunHouseHelper.NoticeUrl; on success it opens the view and fills it, and on
 * failure it closes it. ShowOrganizationNotice opens the view once with content supplied by the
 * caller. The static _openingOrganizationNotice flag stops Awake from starting an app-notice fetch
 * that would overwrite the organization text.
 */
using System;
using BestHTTP;
using FairyGUI;
using Login;
using UnityEngine;
using Assets.Scripts.App.Core;
using Assets.Comm.Scripts;

internal class NoticeView : BaseView
{
    UINoticeView _view;
    public static bool HasShowOrganizationNotice = false;
    static bool _openingOrganizationNotice = false;
    protected override FairyGUI.GComponent GetUIInstance()
    {
	    return _view;

    }
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Login");
        LoginBinder.BindAll();
        _view = UINoticeView.CreateInstance();
        GRoot.inst.AddChild(_view);
        _view.sortingOrder = 1000;//确保在最上层
        AddMask(0.4f, true);
        _view._com._btnClose.onClick.Add(CloseView);
        // Unless the organization notice is opening the view, starts the notice request while the
        // view is still being built; the reply later shows or closes it.
        if (!_openingOrganizationNotice)
            ShowAppNotice();
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();   

    }

    public void SetContent(string content)
    {
        _view._com._content._txtContent.text = content;
    }

    public static void ShowAppNotice()
    {
        string url = SunHouseHelper.NoticeUrl;
        // The response callback runs after the request finishes, possibly long after the view was
        // built.
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Get, (originalRequest, response) =>
        {
            if (response.IsSuccess)
            {
                // ShowView returns the view instance, and SetContent then replaces any text
                // already in it.
                NoticeView view = UIManager<NoticeView>.ShowView();
                view.SetContent(response.DataAsText);
            }
            else
            {
                UIManager<NoticeView>.CloseView();
            }
        });
        request.Send();
    }

    public static void ShowOrganizationNotice(string content)
    {
        // The flag is static, so after the first call every later call does nothing.
        if (!HasShowOrganizationNotice){
            HasShowOrganizationNotice = true;
            _openingOrganizationNotice = true;
            NoticeView view;
            try
            {
                view =UIManager<NoticeView>.ShowView();
            }
            finally
            {
                // The finally block resets the flag even if ShowView throws, so later Awake calls
                // fetch app notices again.
                _openingOrganizationNotice = false;
            }
            view.SetContent(content);
        }
    }
}
