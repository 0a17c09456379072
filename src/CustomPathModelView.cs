/*
 * Shows a masked panel of buttons for building custom path elements. Three buttons each dispatch
 * an ActivityOpEvent with a SunHouseOp and then close the panel. _btnYaoxian instead switches the
 * panel to a second page, whose three buttons open YaoxianParView at one of its parameter pages.
 * The owner learns the outcome through OnSelect, raised by the dispatching buttons and by the page
 * switch, and through OnCancel, raised after the close button shuts the panel.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using System;
using UnityEngine;

class CustomPathModelView : BaseView
{
	UICustomPathModelView _view;
    public Action OnSelect;
    public Action OnCancel;

	public CustomPathModelView()
	{
     
	}

	protected override GComponent GetUIInstance()
	{
		return _view;
	}

	protected override void Awake()
	{
		// The package has to be added and its bindings registered before CreateInstance, which
		// builds the component from them.
		UIPackage.AddPackage("UI/Design");
		DesignBinder.BindAll();
		_view = UICustomPathModelView.CreateInstance();
		GRoot.inst.AddChild(_view);


        AddMask(0.4f, true);

        // Only switches _SceneCtr to page 1 and raises OnSelect; unlike the other buttons, this
        // one does not close the panel.
        _view._btnYaoxian.onClick.Add(() => {
            _view._SceneCtr.selectedIndex = 1;
            if (OnSelect != null)
            {
                OnSelect();
            }
        });

        _view._btnYX1.onClick.Add(OnYaoxian1);
        _view._btnYX2.onClick.Add(OnYaoxian2);
        _view._btnYX3.onClick.Add(OnYaoxian3);

        _view._btnShuicao.onClick.Add(() => {

            App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.CreateFlume));
            if (OnSelect != null)
            {
                OnSelect();
            }
            CloseView();
        });


        _view._btnDangshuiban.onClick.Add(() => {

            // Unlike the other two dispatches, this one goes through OpCreateCustomFlowPath and
            // carries the polygon from CustomFlowPathBean.GetDangShuiBanPolygon with the
            // DangShuiBan type.
            App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.OpCreateCustomFlowPath, CustomFlowPathBean.GetDangShuiBanPolygon(), CustomFlowPathBean.Type.DangShuiBan));
            if (OnSelect != null)
            {
                OnSelect();
            }
            CloseView();
        });
        _view._btnLuoShuiGuan.onClick.Add(() => {

            App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.CreateDownpipe));
            if (OnSelect != null)
            {
                OnSelect();
            }
            CloseView();
        });

        _view._btnClose.onClick.Add(() => {
            // The panel is closed before OnCancel runs, so the callback sees it already shut.
            CloseView();
            if (OnCancel != null)
            {
                OnCancel();
            }
        });
        base.Awake();
	}

    /// <summary>
    /// ShowView comes before GetView so the fetched view is the shown one; then the parameter page
    /// is chosen and this panel closed. These three handlers never raise OnSelect.
    /// </summary>
    private void OnYaoxian1(EventContext context)
    {
        UIManager<YaoxianParView>.ShowView();
        YaoxianParView view = UIManager<YaoxianParView>.GetView();
        view.ShowCommonPar();
        CloseView();
    }

    private void OnYaoxian2(EventContext context)
    {
        UIManager<YaoxianParView>.ShowView();
        YaoxianParView view = UIManager<YaoxianParView>.GetView();
        view.ShowJietiPar();
        CloseView();
    }

    private void OnYaoxian3(EventContext context)
    {
        UIManager<YaoxianParView>.ShowView();
        YaoxianParView view = UIManager<YaoxianParView>.GetView();
        view.ShowTixingPar();
        CloseView();
    }

    protected override void Start()
	{
		base.Start();
	}
}
