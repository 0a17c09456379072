using System.Linq;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// J13: a dealer's customers listed, created (with the province and city boxes), edited and deleted
    /// through CustomerView and CreateCustomerView, against the backend stand-in.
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

                    // The list, then a new customer from the form.
                    CustomerView list = UIManager<CustomerView>.ShowView();
                    list.UpdateView();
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
                    list = UIManager<CustomerView>.GetView();
                    list.onModifyClick(bean);
                    form = UIManager<CreateCustomerView>.GetView();
                    Assert.Equal("王先生", form._view._txtName.text);
                    form._view._txtName.text = "王女士";
                    form._view._btnSave.onClick.Call();
                    TestHost.RunUntil(() => server.Store.Customers.Any(c => c.id == bean.Id && c.name == "王女士"));
                    TestHost.RunUntil(() => App.Data.CustomerData.CustomerBeans.Any(c => c.Name == "王女士"));

                    // Delete it from its row, confirming the dialog.
                    list = UIManager<CustomerView>.GetView();
                    var view = (Customer.UICustomerView)list.GetInnerView();
                    int row = App.Data.CustomerData.CustomerBeans.FindIndex(c => c.Id == bean.Id);
                    var item = (Customer.UICustomerItem)view._list.GetChildAt(row);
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
