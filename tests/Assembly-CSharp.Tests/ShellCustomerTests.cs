using System.Linq;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// A dealer's customers listed from a new design's form, created (with the province and city
    /// boxes), edited, picked for the design, shown on a record's details and deleted through
    /// CustomerView and CreateCustomerView, against the backend stand-in.
    /// </summary>
    public class ShellCustomerTests
    {
        [Fact]
        public void DealerCreatesEditsAndDeletesACustomer()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    // What the login leaves behind: the token, the user and the cached province list.
                    TestHost.StartAsDealer(server, "shell-customers-");
                    TestHost.RunUntil(() => App.Data.AddressData != null);
                    int before = server.Store.Customers.Count;

                    // The list, opened from a new design's form (offered to a dealer), then a new customer from the form.
                    var newHouse = (Design.UINewHouseView)UIManager<NewHouseView>.ShowView().GetInnerView();
                    Assert.True(newHouse._btnSelect.visible);
                    newHouse._btnSelect.onClick.Call();
                    EngineLoop.RunFrames(5);
                    CreateCustomerView form = UIManager<CreateCustomerView>.ShowView();
                    form._view._boxSheng.selectedIndex = 1;
                    form.OnShnegfenChanged(null);
                    form._view._boxShi.selectedIndex = 1;
                    form._view._txtName.text = "王先生";
                    form._view._txtTel.text = "13800000000";
                    form._view._txtAddress.text = "香港东路1号";
                    form._view._btnSave.onClick.Call();
                    TestHost.RunUntil(() => server.Store.Customers.Count == before + 1);
                    var stored = server.Store.Customers.Last();
                    Assert.Equal("王先生", stored.name);
                    Assert.Equal(form.GetShengId(), stored.province_id);
                    Assert.Equal(form.GetShiId(), stored.city_id);
                    TestHost.RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Name == "王先生"));
                    CustomerBean bean = App.Data.CustomerData.CustomerBeans.First(c => c.Name == "王先生");

                    // Edit it through the same form.
                    CustomerView list = UIManager<CustomerView>.GetView();
                    list.onModifyClick(bean);
                    form = UIManager<CreateCustomerView>.GetView();
                    Assert.Equal("王先生", form._view._txtName.text);
                    form._view._txtName.text = "王女士";
                    form._view._btnSave.onClick.Call();
                    TestHost.RunUntil(() => server.Store.Customers.Any(c => c.id == bean.Id && c.name == "王女士"));
                    TestHost.RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Name == "王女士"));

                    // Edited again in a fresh form, changing only the phone: the address and the region stay.
                    int province = stored.province_id, city = stored.city_id;
                    UIManager<CustomerView>.GetView().onModifyClick(App.Data.CustomerData.CustomerBeans.First(c => c.Id == bean.Id));
                    form = UIManager<CreateCustomerView>.GetView();
                    form._view._txtTel.text = "13900000000";
                    form._view._btnSave.onClick.Call();
                    TestHost.RunUntil(() => server.Store.Customers.Any(c => c.id == bean.Id && c.tel == "13900000000"));
                    var edited = server.Store.Customers.Single(c => c.id == bean.Id);
                    Assert.Equal(("香港东路1号", province, city), (edited.address, edited.province_id, edited.city_id));
                    TestHost.RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Id == bean.Id && c.Tel == "13900000000"));

                    // Picked from its row for the new design, whose form names it.
                    var view = (Customer.UICustomerView)UIManager<CustomerView>.GetView().GetInnerView();
                    int row = App.Data.CustomerData.CustomerBeans.FindIndex(c => c.Id == bean.Id);
                    ((Customer.UICustomerItem)view._list.GetChildAt(row))._btnItem.onClick.Call();
                    Assert.Equal("王女士", newHouse._customer.text);

                    // A record saved for it shows the customer on its details.
                    House house = ShellRecordTests.AddHouse(server, "南阳台", "h-customer");
                    lock (server.Store.Sync)
                    {
                        house.customer_id = bean.Id;
                    }
                    RecordBean record;
                    var details = ShellRecordTests.OpenDetails(UIManager<RecordView>.ShowView(), house, out record);
                    Assert.True(details._itemCustomer.visible);
                    Assert.Equal("王女士", details._itemCustomer._txtName.text);

                    // Delete it from its row in the list opened again from the form, confirming the dialog.
                    newHouse._btnSelect.onClick.Call();
                    TestHost.RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Id == bean.Id));
                    view = (Customer.UICustomerView)UIManager<CustomerView>.GetView().GetInnerView();
                    var item = (Customer.UICustomerItem)view._list.GetChildAt(App.Data.CustomerData.CustomerBeans.FindIndex(c => c.Id == bean.Id));
                    item._btnDelete.onClick.Call();
                    EngineLoop.RunFrames(3);
                    var dialog = UIManager<Assets.Scripts.App.Module.Tips.DialogView>.GetView();
                    Assert.NotNull(dialog);
                    ((Tips.UIDialogView)dialog.GetInnerView())._dialog._btnConfirm.onClick.Call();
                    TestHost.RunUntil(() => !server.Store.Customers.Any(c => c.id == bean.Id));
                    TestHost.RunUntil(() => !App.Data.CustomerData.CustomerBeans.Any(c => c.Id == bean.Id));
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
