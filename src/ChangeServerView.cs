/*
 * Panel that switches the API base address. It opens on controller page 0, and OnConfirm moves it
 * to page 1 only when the typed text equals a fixed code string. The official and test buttons set
 * SunHouseHelper.ServerApiWeb, show a message and close the panel.
 */
using Design;
using Assets.Comm.Scripts;
using FairyGUI;
using SunHouse.Event;
using UnityEngine;
using Assets.Scripts.App.Core;

class ChangeServerView : BaseView {
    Login.UIChangeServerView _view;
    public ChangeServerView() {
        
    }

    protected override GComponent GetUIInstance() {
        return _view;
    }
    

    // 初始化操作
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Login");
        Login.LoginBinder.BindAll();
        _view = Login.UIChangeServerView.CreateInstance();
        GRoot.inst.AddChild(_view);
        // Page 0 is set on every Awake, so page 1 is reachable only through OnConfirm.
        _view._ctr.selectedIndex = 0;
        AddMask();

        _view._btnConfirm.onClick.Add(OnConfirm);
        _view._btnOfficial.onClick.Add(OnOfficial);
        _view._btnTest.onClick.Add(OnTest);
        base.Awake();
    }

    /// <summary>
    /// The new address affects whatever later builds URLs from ServerApiWeb, such as the report
    /// link opened in ReportInfoView.
    /// </summary>
    void OnOfficial(EventContext context) {
        SunHouseHelper.ServerApiWeb = "http://sunroom.example";
        App.ShowMsg("已切换正式环境");
        CloseView();
    }

	void OnTest(EventContext context) {
        SunHouseHelper.ServerApiWeb = "http://test.sunroom.example";
        App.ShowMsg("已切换测试环境");
        CloseView();
    }

    void OnConfirm(EventContext context) {
        // Text is read from the label named input inside _input. Any other value leaves the page
        // as it was.
        string str = _view._input.GetChild("input").asLabel.title;
        if (str == "<SWITCH_CODE>")
        {
            _view._ctr.selectedIndex = 1;
        }
    }

    protected override void Start() {
        base.Start();
    }
}
