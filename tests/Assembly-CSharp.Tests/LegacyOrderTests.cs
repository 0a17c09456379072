using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zentanex.Unity.Communication.Client;

namespace SunHouse.Tests
{
    /// <summary>
    /// The legacy (mobile CC) app's orders: a design priced by its product's formulas, and a
    /// project's design sent to the order server from scene 1's order dialog, then its order list.
    /// </summary>
    public class LegacyOrderTests
    {
        private static cc_customer_design_attr Attr(string label, string value)
        {
            return new cc_customer_design_attr() { label = label, name = label, value = value };
        }

        [Fact]
        public void PriceDetailEvaluatesEachMoneyFormulaAndMultipliesByTheWindowCount()
        {
            EngineLoop.Reset();
            VirtualCCHelper.JsonFolderPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "legacy-price-" + System.IO.Path.GetRandomFileName());
            VirtualCCHelper.currentProjectCategory = new GALSARENProjectCategoryInfo() { Name = "p", dateTime = "2026-12-13 10:00:00" };

            // The price sheet's row, as the quotation view makes it.
            var item = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/UI/OrderPriceDetailItem")).GetComponent<OrderPriceDetailItem>();

            var product = new ProductInfoKS()
            {
                Id = 7,
                Name = "平开窗",
                ScriptMoneyEndusers = new List<script_money_enduser>()
                {
                    // (面积*800)*(1)*(10)*(0.1): an empty discount counts as 10, i.e. no discount
                    new script_money_enduser() { price = "面积*800", quantity = "1", discount = string.Empty },
                    // (颜色加价)*(2)*(9)*(0.1) with the colour surcharge taken from the design's attribute
                    new script_money_enduser() { price = "颜色加价", quantity = "2", discount = "9" },
                    // a formula that can't be evaluated adds nothing
                    new script_money_enduser() { price = "未知项", quantity = "1", discount = string.Empty },
                }
            };
            var design = new CustomerDesignData()
            {
                count = 3,
                DesignAttrList = new List<cc_customer_design_attr>() { Attr("总宽", "1500"), Attr("总高", "2000"), Attr("颜色加价", "100"), Attr("樘数", "3") }
            };

            item.initItem(new GALSARENMapInfo() { MapName = "w1" }, design, string.Empty, product);

            // area 1.5 m x 2 m = 3 m²: 2400 + 180 + 0 per window, times 3 windows
            Assert.Equal(7740.0, item.getPrice(), 1);
            Assert.Equal("(面积*800)*(1)*(10)*(0.1)(颜色加价)*(2)*(9)*(0.1)(未知项)*(1)*(10)*(0.1)", item.formulaTextGameObject.GetComponent<Text>().text);

            // A design whose size and window count were left empty: no area, one window.
            design.DesignAttrList = new List<cc_customer_design_attr>() { Attr("总宽", ""), Attr("总高", ""), Attr("颜色加价", "100"), Attr("樘数", "") };
            item.initItem(new GALSARENMapInfo() { MapName = "w2" }, design, string.Empty, product);
            Assert.Equal(180.0, item.getPrice(), 1);
        }

        /// <summary>
        /// The order app logged in, a project 张先生 created on its page holding a design (a 平开窗, product 1 of the
        /// seed's catalogue) drawn in the designer its Add opens, and scene 1's order dialog opened by the project's
        /// "send order" button.
        /// </summary>
        private static CCUISaveView OpenOrderDialog(out GALSARENMapInfo design, out string content)
        {
            OrderMainSceneTests.CreateProject("张先生", "示例路2号", "13800000000");
            OrderMainSceneTests.DrawAndSave(OrderMainSceneTests.One<CCMainView>().topRightGameObject_project);
            design = VirtualCCHelper.currentProjectCategory.productList.Single();
            content = File.ReadAllText(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + design.MapName + "CCData");
            OrderMainSceneTests.Press(OrderMainSceneTests.One<CCMainView>().topRightGameObject_project, "SendOrder");
            return OrderMainSceneTests.One<CCUISaveView>();
        }

        /// <summary>True once the program's HTTP client has no request queued or awaiting its reply.</summary>
        private static bool HttpIdle()
        {
            HttpClient client = UnityCommunicationManager.CreateInstance().GetHttpClient();
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            return ((ICollection)typeof(HttpClient).GetField("requestQueue", flags).GetValue(client)).Count == 0
                && ((ICollection)typeof(HttpClient).GetField("requests", flags).GetValue(client)).Count == 0;
        }

        [Fact]
        public void DesignIsSentForTheCustomerTypedWhomTheNextOrderOffersAndTheOrderListShowsItsConfirmationAndChildOrders()
        {
            OrderMainSceneTests.OnMainScreen((server, main) =>
            {
                GALSARENMapInfo design;
                string content;
                // A customer typed into the order dialog replaces the project's
                CCUISaveView save = OpenOrderDialog(out design, out content);
                Assert.Equal("张先生", save.CustomNameObject.GetComponent<InputField>().text);
                OrderMainSceneTests.Type(save.CustomNameObject, "赵女士");
                OrderMainSceneTests.Type(save.TelephoneObject, "13600000000");
                OrderMainSceneTests.Type(save.AddressObject, "示例路5号");
                // The design's row picks its product through the three menus: category, group, product
                var row = save.TargetGroup.GetComponentInChildren<CCOrderDetailItemView>();
                Assert.Equal(new[] { "门窗", "铝合金窗", "平开窗" },
                    new[] { row.DropDownObjectTop, row.DropDownObjectSecond, row.DropDownObjectThird }.Select(d => d.GetComponent<Dropdown>().captionText.text));
                save.SendBtnObj.GetComponent<Button>().onClick.Invoke();

                GALSARENOrderInfo order = VirtualCCHelper.OrderDB.LocalOrderList.Single(o => o.OrderName == design.MapName);
                TestHost.RunUntil(() => order.OrderStatus == CCOrderStatus.SendSuccess);
                ErpOrder kept = server.Store.ErpOrders.Single(o => o.guid == order.customerOrderData.guid);
                Assert.Equal(2001, kept.agency_id);
                Assert.Equal("赵女士", kept.customer_name);
                Assert.Equal("13600000000", kept.customer_phone);
                Assert.Equal(design.GuidString, kept.designs.Single().guid);
                Assert.Equal(content, kept.designs.Single().content);
                Assert.Equal("平开窗", kept.designs.Single().name);
                Assert.Contains("\"typeName\":\"Normal\"", content);
                Assert.Contains(VirtualCCHelper.MainOrderDB.LocalMainOrderList, m => m.orderID == kept.id);

                // The next order (a new drawing's) lists the typed customer, and picking it fills the dialog
                OrderMainSceneTests.DrawAndSave(OrderMainSceneTests.One<CCMainView>().topRightGameObject_project);
                OrderMainSceneTests.Press(OrderMainSceneTests.One<CCMainView>().topRightGameObject_project, "SendOrder");
                save = OrderMainSceneTests.One<CCUISaveView>();
                Assert.Equal("张先生", save.CustomNameObject.GetComponent<InputField>().text);
                save.UserObject.GetComponent<Button>().onClick.Invoke();
                save.UserGroup.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
                save.UserBtnOkObject.GetComponent<Button>().onClick.Invoke();
                Assert.Equal(new[] { "赵女士", "13600000000", "示例路5号" },
                    new[] { save.CustomNameObject, save.TelephoneObject, save.AddressObject }.Select(f => f.GetComponent<InputField>().text));

                // The order list opens from the price sheet and from the dialog, and its Back closes it
                GameObject list = save.orderListViewGameObject;
                save.PriceObj.GetComponent<Button>().onClick.Invoke();
                OrderMainSceneTests.Press(save.OrderPriceUIObj, "OrderList");
                Assert.True(list.activeSelf);
                OrderMainSceneTests.Press(list, "Back");
                Assert.False(list.activeSelf);
                OrderMainSceneTests.Press(save, "OrderList");
                EngineLoop.Tick();
                var sent = list.GetComponentInChildren<CCMainOrderListItem>();
                Assert.Equal("赵女士", sent.NameText.text);

                // Its row's 确认 shows the order's confirmation pictures; the status button, the child orders, closed again
                sent.ConfirmBtn.onClick.Invoke();
                TestHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ConfirmationsMgr>().Length == 1);
                Assert.Equal("1/1", OrderMainSceneTests.One<ConfirmationsMgr>().stepInfoText.text);
                sent.StatusBtn.onClick.Invoke();
                TestHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CCChildOrderMgr>().Length == 1);
                OrderMainSceneTests.Press(OrderMainSceneTests.One<CCChildOrderMgr>(), "Close");
                EngineLoop.Tick();
                Assert.Empty(UnityEngine.Object.FindObjectsOfType<CCChildOrderMgr>());
            });
        }

        [Fact]
        public void OrderRefusedByTheServerStaysUnsentAndIsNotKept()
        {
            OrderMainSceneTests.OnMainScreen((server, main) =>
            {
                GALSARENMapInfo design;
                CCUISaveView save = OpenOrderDialog(out design, out _);
                // The agency's account runs out after the login: the order server refuses its orders
                server.Store.ExtendErpAccount("agent1", DateTime.Now.AddDays(-1));
                save.SendBtnObj.GetComponent<Button>().onClick.Invoke();
                TestHost.RunUntil(HttpIdle);

                // A reply without "success" leaves the local order as it was, to be sent again
                Assert.Equal(CCOrderStatus.UnSend, VirtualCCHelper.OrderDB.LocalOrderList.Single(o => o.OrderName == design.MapName).OrderStatus);
                Assert.Empty(server.Store.ErpOrders);
                Assert.Empty(VirtualCCHelper.MainOrderDB.LocalMainOrderList);
            });
        }
    }
}
