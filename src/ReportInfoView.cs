/*
 * Dialog that collects a designer name and a remark and posts a report request for the record set
 * by UpdateView. Create adds one group of form fields per report page, each group carrying the
 * same designer and remark, and sends the request. On success it offers to open that record's
 * report page built from ServerApiWeb. UpdateView has to run before the create button is clicked,
 * because Create reads _record.
 */
using System;
using Assets.Comm.Scripts;
using BestHTTP;
using DG.Tweening;
using FairyGUI;
using Design;
using Assets.Scripts.App.Core;
using FairyGUI.Utils;
using SunHouse.Event;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.App.Module.Home;


class ReportInfoView : BaseView {
    Design.UIReportInfoView _view;
    RecordBean _record;

    public ReportInfoView() {

    }

    protected override GComponent GetUIInstance() {
        return _view;
    }


    // 初始化操作
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        DesignBinder.BindAll();
        _view = Design.UIReportInfoView.CreateInstance();
        GRoot.inst.AddChild(_view);
        AddMask(0.4f);

        // The pattern (.*) passes any character, so both inputs accept free text.
        _view._txtShejiyuan.GetChild("input").asTextInput.restrict = "(.*)";
        _view._txtBeizhu.GetChild("input").asTextInput.restrict = "(.*)";

        _view._btnCreate.onClick.Add(OnCreate);
        base.Awake();
    }

    void OnCreate(EventContext context) {
        var name = _view._txtShejiyuan.GetChild("input").text;
        var remark = _view._txtBeizhu.GetChild("input").text;
        Debug.Log(name);
        Debug.Log(remark);

        // The panel hides right after Create starts the request. The result arrives later through
        // a dialog in the request callback.
        Create(name, remark);
        HideView();

    }

    protected override void Start() {
        base.Start();
    }



    public void UpdateView(RecordBean bean) {
        _record = bean;
    }

    void Create(string shejiRenyuan, string beizhu) {
        ReportInfo report_info = _record.ReportInfo ;
        // Nothing is sent when the record has no report info or no pages; the failure dialog is
        // shown instead.
        if (report_info == null || report_info.Pages.Count ==0 )
        {
            App.ShowDilog("生成失败");
            return;
        }

        // The record id becomes a string by concatenation with string.Empty. The callback only
        // runs once the request sent below completes.
        var req = SunHouseHelper.Request(SunHouseHelper.Report(_record.Id + string.Empty),
            (req1, res) => {

                Action func = () => {
                    
                    // The report page path uses the same record id, joined to whatever
                    // ServerApiWeb holds when the response arrives.
                    string url = SunHouseHelper.ServerApiWeb + string.Format("/admin/resources/{0}/report", _record.Id);
                    Application.OpenURL(url);
                };

                if (res.IsSuccess) {
                    App.ShowDilog("生成成功，是否查看？", func);
                } else {
                    App.ShowDilog("生成失败" + res.DataAsText);
                }
            }, HTTPMethods.Post);

        // Fields are indexed as metas[0][name], metas[1][name] and so on, with six per page, so
        // two pages send twelve fields.
        for (int i = 0; i < report_info.Pages.Count; i++) {
            ReportPage page = report_info.Pages[i];
            req.AddField(string.Format("metas[{0}][name]", i), page.Name);
            req.AddField(string.Format("metas[{0}][image]", i), page.ImageUrl);
            req.AddField(string.Format("metas[{0}][model]", i), page.Model);
            req.AddField(string.Format("metas[{0}][description]", i), page.Description);

            req.AddField(string.Format("metas[{0}][designer]", i), shejiRenyuan);
            req.AddField(string.Format("metas[{0}][comment]", i), beizhu);
        }

        req.Send();
    }
}
