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
    /// project's design sent to the order server.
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
        }

        private static GameObject With<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            go.AddComponent<T>();
            return go;
        }

        /// <summary>The designer (scene 2): a 1500 x 1800 frame of the given catalogue product, saved into the current project; then back to scene 1.</summary>
        private static string SaveDesign(string name, int productID)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
            EngineLoop.Tick();
            var center = UnityEngine.Object.FindObjectsOfType<CCCenterView>().Single();
            center.DoCommandCtr(new FrameParameter(Vector2.zero, 1500, 1800, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null, productID));
            VirtualCCHelper.JsonFileName = name;
            center.SaveCC();
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            EngineLoop.Tick();
            return File.ReadAllText(VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + name + "CCData");
        }

        /// <summary>
        /// The order app logged in, a project holding the saved design w1 (a 平开窗, product 1 of the
        /// seed's catalogue), and scene 1's order dialog opened by the project's "send order" button.
        /// </summary>
        private static CCUISaveView OpenOrderDialog(ServerApp server, GALSARENMapInfo design, out string content)
        {
            // A first launch: no local orders left by an earlier test
            VirtualCCHelper.OrderDB = null;
            VirtualCCHelper.MainOrderDB = null;
            LegacyLoginTests.StartLegacyApp(server);
            VirtualCCHelper.currentProjectCategory = new GALSARENProjectCategoryInfo()
            {
                Name = "张先生", Telephone = "13800000000", Address = "示例路2号", dateTime = "2026-12-13 10:00:00",
                productList = new List<GALSARENMapInfo>() { design }
            };
            content = SaveDesign("w1", 1);

            VirtualCCHelper.type = 1;
            GameObject.Find("SendOrder").GetComponent<Button>().onClick.Invoke();
            return UnityEngine.Object.FindObjectsOfType<CCUISaveView>().Single();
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
        public void ProjectDesignIsSentAsAnOrderAndMarkedSent()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            int tab = VirtualCCHelper.type;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    var design = new GALSARENMapInfo() { MapID = 1, MapName = "w1", isProject = true };
                    string content;
                    CCUISaveView save = OpenOrderDialog(server, design, out content);
                    Assert.Equal("张先生", save.CustomNameObject.GetComponent<InputField>().text);
                    // The design's row picks its product through the three menus: category, group, product
                    var row = save.TargetGroup.GetComponentInChildren<CCOrderDetailItemView>();
                    Assert.Equal(new[] { "门窗", "铝合金窗", "平开窗" },
                        new[] { row.DropDownObjectTop, row.DropDownObjectSecond, row.DropDownObjectThird }.Select(d => d.GetComponent<Dropdown>().captionText.text));
                    save.SendBtnObj.GetComponent<Button>().onClick.Invoke();

                    GALSARENOrderInfo order = VirtualCCHelper.OrderDB.LocalOrderList.Single(o => o.OrderName == "w1");
                    TestHost.RunUntil(() => order.OrderStatus == CCOrderStatus.SendSuccess);
                    ErpOrder kept = server.Store.ErpOrders.Single(o => o.guid == order.customerOrderData.guid);
                    Assert.Equal(2001, kept.agency_id);
                    Assert.Equal("13800000000", kept.customer_phone);
                    Assert.Equal(design.GuidString, kept.designs.Single().guid);
                    Assert.Equal(content, kept.designs.Single().content);
                    Assert.Equal("平开窗", kept.designs.Single().name);
                    Assert.Contains("\"typeName\":\"Normal\"", content);
                    Assert.Contains(VirtualCCHelper.MainOrderDB.LocalMainOrderList, m => m.orderID == kept.id);
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.currentProjectCategory = null;
                    VirtualCCHelper.type = tab;
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void OrderRefusedByTheServerStaysUnsentAndIsNotKept()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            int tab = VirtualCCHelper.type;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    CCUISaveView save = OpenOrderDialog(server, new GALSARENMapInfo() { MapID = 1, MapName = "w1", isProject = true }, out _);
                    // The agency's account runs out after the login: the order server refuses its orders
                    server.Store.ExtendErpAccount("agent1", DateTime.Now.AddDays(-1));
                    save.SendBtnObj.GetComponent<Button>().onClick.Invoke();
                    TestHost.RunUntil(HttpIdle);

                    // A reply without "success" leaves the local order as it was, to be sent again
                    Assert.Equal(CCOrderStatus.UnSend, VirtualCCHelper.OrderDB.LocalOrderList.Single(o => o.OrderName == "w1").OrderStatus);
                    Assert.Empty(server.Store.ErpOrders);
                    Assert.Empty(VirtualCCHelper.MainOrderDB.LocalMainOrderList);
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.currentProjectCategory = null;
                    VirtualCCHelper.type = tab;
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
