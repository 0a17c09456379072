/*
 * Runs the form for creating a customer, with name, phone and street fields and a province box
 * that drives the city box. Awake loads the UI package, builds the form and fills both boxes.
 * Saving posts the fields and, whatever the outcome, returns to the customer list and reloads it
 * two frames later. CustomerView reuses this form for editing by swapping the save handler and
 * calling OnShnegfenChanged and the id getters.
 */
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Comm.Scripts;
using BestHTTP;
using Newtonsoft.Json;
using CreateCustomer;

class CreateCustomerView : BaseView
{
    public UICreateCustomerView _view;

    protected override GComponent GetUIInstance()
    {
        return _view;
    }
    void OnDestroy()
    {
        UIPackage.RemovePackage("UI/CreateCustomer");
    }

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/CreateCustomer");
        CreateCustomerBinder.BindAll();
        _view = UICreateCustomerView.CreateInstance();
        GRoot.inst.AddChild(_view);
        _view._btnSave.onClick.Add(OnSave);
        _view._titleCom._btnBack.onClick.Add(delegate()
        {
            App.Schedule.ScheduleByFrameOnce(2,delegate()
            {
                UIManager<CustomerView>.ShowView();
            });
        });
        _view._boxSheng.items = AppModule.GetIns().AddressData.GetShengfenNames().ToArray();
        _view._boxSheng.onChanged.Add(OnShnegfenChanged);
        // Fills the city box for the province selected at startup, before any change event has
        // fired.
        OnShnegfenChanged(null);
        // base.Awake runs only after _view is built, so GetUIInstance returns the form rather than
        // null.
        base.Awake();

    }

    public void OnShnegfenChanged(EventContext context)
    {
        Debug.Log("省份更改");
        var shengId = GetShengId();
        _view._boxShi.items = AppModule.GetIns().AddressData.GetShiNames(shengId).ToArray();
    }

    public int GetShengId()
    {
        // The id list and the name list share indexes, so the selected index picks the matching id
        // string, which is then parsed to an int.
        var shengIds = AppModule.GetIns().AddressData.GetShengFenIds()[_view._boxSheng.selectedIndex];
        return int.Parse(shengIds);
    }
    public int GetShiId()
    {
        // City ids are looked up for the current province, so the city box must already have been
        // refilled for that province.
        var shiIds = AppModule.GetIns().AddressData.GetShiIds(GetShengId())[_view._boxShi.selectedIndex];
        return int.Parse(shiIds);
    }

    public void OnSave(EventContext context)
    {
        var name = _view._txtName.text;
        var tel = _view._txtTel.text;
        var address = _view._txtAddress.text;
        var shengId = GetShengId();
        var shiId= GetShiId();
        App.ShowWating("正在保存");
        var request = LanreRelHelper.Request(LanreRelHelper.AddCustomer(), delegate (HTTPRequest req, HTTPResponse res)
        {
            if(res==null){
                App.ShowMsg("服务端未响应！");
            }else if (res.IsSuccess)
            {
                App.ShowMsg("保存成功！");
            }
            else
            {
                if (res.StatusCode == 422)
                {
                    App.ShowMsg("名字，电话为必要信息！");
                }
                App.ShowMsg("保存失败！");
                Debug.LogError(res.StatusCode);
            }
            App.HideWating();
            // Two frames later the list view is shown and reloaded, even after a failed save.
            App.Schedule.ScheduleByFrameOnce(2, delegate() {
                var view = UIManager<CustomerView>.ShowView();
                view.UpdateView();
            });
        }, HTTPMethods.Post);
        request.AddField("name", name);
        request.AddField("tel", tel);
        request.AddField("address", address);
        // Ids are sent as strings, so 11 becomes "11".
        request.AddField("province_id",shengId+string.Empty);
        request.AddField("city_id",shiId+string.Empty);
        request.Send();
    }

    protected override void Start()
    {
        base.Start();
    }

}
