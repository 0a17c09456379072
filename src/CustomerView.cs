/*
 * Lists customers in a virtual list and lets the user add, edit or delete them. UpdateView clears
 * the shared CustomerBeans list and requests the customer list from the server. The response fills
 * CustomerBeans and sets the item count, and ItemRenderer reads each row from it by index. Adding
 * and editing both hand off to CreateCustomerView, and editing refills that form and replaces its
 * save handler with a PATCH request. An optional callback set through SetOnClick receives the
 * tapped customer.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;
using Customer;
using Assets.Scripts.App.Module.Design;
using Assets.Comm.Scripts;
using BestHTTP;
using Newtonsoft.Json;

class CustomerView : BaseView
{
    Customer.UICustomerView _view;

    /// <summary>
    /// This callback receives the tapped row's bean. When it is null, taps do nothing.
    /// </summary>
    private System.Action<CustomerBean> _onClick;
    protected override GComponent GetUIInstance()
    {
        return _view;
    }

    void OnDestroy()
    {
        UIPackage.RemovePackage("UI/Customer");
    }

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Customer");
        CustomerBinder.BindAll();
        _view = UICustomerView.CreateInstance();
        GRoot.inst.AddChild(_view);
        _view._list.SetVirtual();
        _view._list.itemRenderer = ItemRenderer;
        // Back closes this view and both related views, then returns to the tool view.
        _view._titleCom._btnBack.onClick.Add(delegate()
        {
            CloseView();
            UIManager<CreateCustomerView>.CloseView();
            UIManager<NewHouseView>.CloseView();
            UIManager<ToolView>.ShowView();
        });
        // Adding only hides this view, so it is still there for CreateCustomerView to show again
        // after saving.
        _view._btnAdd.onClick.Add(delegate()
        {
            HideView();
            UIManager<NewHouseView>.HideView();
            UIManager<CreateCustomerView>.ShowView();
        });
        base.Awake();
    }

    private void ItemRenderer(int index, GObject item)
    {
        // Virtual list items are reused, so every field and handler is reset here for the bean at
        // this index.
        var bean = AppModule.GetIns().CustomerData.CustomerBeans[index];
        var t = item as UICustomerItem;
        // Row numbers are 1-based, so index 0 shows 1.
        t._btnItem._txtNum.text = ""+(index + 1);
        t._btnItem._txtName.text = bean.Name;
        t._btnItem._txtAddress.text = bean.Address;
        t._btnItem._txtTel.text = bean.Tel;
        t._btnItem._txtName.editable = false;
        t._btnItem._txtNum.editable = false;
        t._btnItem._txtAddress.editable = false;
        t._btnItem._txtTel.editable = false;
        // Set replaces the previous handler, so a reused item never deletes or edits an older
        // row's customer.
        t._btnDelete.onClick.Set(delegate()
        {
            App.ShowDilog("确定删除该记录?此操作无法撤销!", delegate()
            {
                // The delete request is sent only after the user confirms the dialog.
                var req=LanreRelHelper.Request(LanreRelHelper.CustomerDelete(bean.Id), OnDeleteCustomerResponse,HTTPMethods.Delete);  
                req.Send();
            });
        });
        t._btnModify.onClick.Set((EventContext _)=>{
            onModifyClick(bean);
        });
        t.onClick.Clear();
        t._btnItem.onClick.Set(delegate()
        {
            if (_onClick != null)
            {
                _onClick(bean);
            }
        });
    }

    public void SetOnClick(System.Action<CustomerBean> action)
    {
        _onClick = action;
    }

    public void OnDeleteCustomerResponse(HTTPRequest req, HTTPResponse rep)
    {
        // The message and the reload follow any response, and the list then shows what the server
        // returns.
        App.ShowMsg("已经删除!");
        UIManager<NewHouseView>.HideView();
        UIManager<CreateCustomerView>.HideView();
        ShowView();
        UpdateView();
    }

    public void onModifyClick(CustomerBean bean)
    {
        HideView();
        UIManager<NewHouseView>.HideView();
        var ccv =UIManager<CreateCustomerView>.ShowView();
        ccv._view._txtName.text = bean.Name;
        ccv._view._txtTel.text = bean.Tel;
        ccv._view._txtAddress.text = bean.Street;
        // Province ids are stored as strings, so the int id is converted to a string to find its
        // index.
        ccv._view._boxSheng.selectedIndex = AppModule.GetIns().AddressData.GetShengFenIds().IndexOf(bean.ProvinceId + string.Empty);
        // The city box is refilled for that province before the city index is chosen. In the
        // reverse order, the city index would point into the old province's list.
        ccv.OnShnegfenChanged(null);
        ccv._view._boxShi.selectedIndex = AppModule.GetIns().AddressData.GetShiIds(bean.ProvinceId).IndexOf(bean.CityId + string.Empty);
        // Removing OnSave keeps the form from also creating a new customer when an edit is saved.
        ccv._view._btnSave.onClick.Remove(ccv.OnSave);
        ccv._view._btnSave.onClick.Add((EventContext evt)=>{
            var req = LanreRelHelper.Request(LanreRelHelper.CustomerDelete(bean.Id), OnModifyResponse,HTTPMethods.Patch);  
            var name = ccv._view._txtName.text;
            var tel = ccv._view._txtTel.text;
            var address =  ccv._view._txtAddress.text;
            var shengId = ccv.GetShengId();
            var shiId = ccv.GetShiId();
            req.AddField("name", name);
            req.AddField("tel", tel);
            req.AddField("address", address);
            req.AddField("province_id", shengId + string.Empty);
            req.AddField("city_id", shiId + string.Empty);
            req.Send();
        });
        ccv.ShowView();
    }

    public void OnModifyResponse(HTTPRequest req, HTTPResponse rep)
    {
        if (rep == null)
        {
            App.ShowMsg("服务端未响应！");
        }
        else if (rep.IsSuccess)
        {
            App.ShowMsg("保存成功！");
        }
        else
        {
            if (rep.StatusCode == 422)
            {
                App.ShowMsg("名字，电话为必要信息！");
            }
            App.ShowMsg("保存失败！");
        }
        App.HideWating();
        UIManager<CreateCustomerView>.CloseView();
        var view = UIManager<CustomerView>.ShowView();
        // Carries the click callback over to the view that ShowView returns, so row taps keep
        // working after an edit.
        view._onClick = _onClick;
        view.UpdateView();
    }


    public void UpdateView()
    {
        AppModule.GetIns().CustomerData.CustomerBeans.Clear();
        var req = LanreRelHelper.Request(LanreRelHelper.CustomerList(), onResponseCustomerList,HTTPMethods.Get);
        // The list is emptied before the request goes out, because the renderer would otherwise
        // index into the cleared CustomerBeans.
        _view._list.numItems = 0;
        _view._list.RefreshVirtualList();
        req.Send();
        App.ShowWating("请稍等");
    }

    public void onResponseCustomerList(HTTPRequest req, HTTPResponse res)
    {
        App.ShowWating("请稍等");
        AppModule.GetIns().CustomerData.CustomerBeans.Clear();
        // Reads the body only on success; the whole list is replaced by the returned page.
        if (res == null || !res.IsSuccess)
        {
            App.HideWating();
            return;
        }
        var root = JsonConvert.DeserializeObject<CustomerServerJson.Root>(res.DataAsText);
        // A body that deserializes to null or lacks the data arrays leaves the list empty.
        if (root == null || root.data == null || root.data.data == null)
        {
            App.HideWating();
            return;
        }
        root.data.data.ForEach(delegate (CustomerServerJson.DataItem itr)
        {
            AppModule.GetIns().CustomerData.CustomerBeans.Add(
                    itr.ToCustomerBean());
        });
        _view._list.SetVirtual();
        // The item count follows the filled list, so the renderer's indexes stay in range.
        _view._list.numItems = AppModule.GetIns().CustomerData.CustomerBeans.Count;
        _view._list.RefreshVirtualList();
        App.HideWating();
    }

    protected override void Start()
    {
        base.Start();
    }

}
