/*
 * Collects a name and an optional customer for a new house and returns both through the
 * SetOnConfirm callback. Selecting a customer hides this view and opens CustomerView. When a
 * customer is picked, its bean is stored, both customer views close, and this view is shown again
 * with the customer's name filled in.
 */
using Design;
using FairyGUI;
using Ctrl = Design.UINewHouseView;
using System;
using Assets.Scripts.App.Core;
using Assets.Comm.Scripts;

internal class NewHouseView : BaseView
{
    private Ctrl _view;
    private CustomerBean _bean;
    private Action<string, int> _onConfirm;

    protected override GComponent GetUIInstance()
    {
        return _view;
    }

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        Design.DesignBinder.BindAll();
        _view = Ctrl.CreateInstance();
        GRoot.inst.AddChild(_view);

        _view._btnSelect.onClick.Add(OnSelect);
        _view._btnConfirm.onClick.Add(OnConfirm);
        var isOrg = SunHouseHelper.userInfo.organization != null;

        // Users who belong to an organization get no customer button, so their confirm passes -1
        // as the customer id.
        _view._btnSelect.visible = !isOrg;
        AddMask(0.4f, true);

        base.Awake();
    }

    public void SetOnConfirm(Action<string, int> action)
    {
        _onConfirm = action;
    }

    private void OnConfirm(EventContext context)
    {
        var name = _view._txtName.text;
        // A blank name becomes the default placeholder name, and -1 stands for no chosen customer.
        if (name.Length == 0)
            name = "未命名";
        int customeId = -1;
        if (_bean != null) {
            customeId = _bean.Id;
        }

        if (_onConfirm != null)
            _onConfirm.Invoke(name,customeId);

        UIManager<NewHouseView>.HideView();
    }

    private void OnSelect(EventContext context)
    {
        var customerView = UIManager<CustomerView>.ShowView();
        customerView.UpdateView();
        customerView.SetOnClick((CustomerBean bean) => {
            _bean = bean;
            _view._customer.text = bean.Name;
            UIManager<CreateCustomerView>.CloseView();
            UIManager<CustomerView>.CloseView();
            ShowView();
        });
        HideView();
    }

    protected override void Start()
    {
        base.Start();
    }
}
