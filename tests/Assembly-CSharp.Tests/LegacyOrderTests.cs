using System.Collections.Generic;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The legacy (mobile CC) app's orders: a design priced by its product's formulas.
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

            // The price sheet row as its prefab holds it: a picture and a grid of attribute cells.
            var row = new GameObject("OrderPriceDetailItem", typeof(RectTransform));
            var item = row.AddComponent<OrderPriceDetailItem>();
            item.SpriteObject = new GameObject("Sprite");
            item.SpriteObject.AddComponent<Image>();
            item.TargetGroup = new GameObject("Grid");
            item.TargetGroup.AddComponent<GridLayoutGroup>();
            item.orderFormatsPanelGameObject = new GameObject("Formats", typeof(RectTransform));
            item.formulaTextGameObject = new GameObject("Formula");
            item.formulaTextGameObject.AddComponent<Text>();
            item.priceInfoTextGameObject = new GameObject("PriceInfo");
            item.priceInfoTextGameObject.AddComponent<Text>();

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
    }
}
