/*
 * Lists the products of the current project category as rows filtered by name, and shows their
 * combined area and price. RefreshPanel rebuilds the rows and then starts UpdateSimpleMoney, which
 * waits 0.4 seconds before CalMoney totals the category. For each product, CalMoney reads its
 * saved size file and fills the product's height and width fields through InitProduct. It then
 * builds a design record with GetDesignData and prices it with GetPrice, which turns each money
 * line into an arithmetic expression that NCalc evaluates. RequestAgentPrice asks a server for an
 * agent price by product id and parses the reply.
 */
using Assets.Scripts.Comm;
using BestHTTP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class TelviMexDBView : View
    {
        public Signal LoadSignal = new Signal();
        private UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        /// <summary>
        /// The row operation panel last reported as open; opening a different one hides it.
        /// </summary>
        private GameObject curOperationPanel;
        public Text TotalInfo;

        public TelviMexDBView()
        {
        }

        private void Awake()
        {
            _itemPrefab = Resources.Load("Prefab/UI/ProjectItem", typeof(GameObject));
        }

        internal void Init()
        {
            // Stays empty until CalMoney writes a total.
            TotalInfo.text = string.Empty;
        }

        internal System.Collections.IEnumerator RefreshPanel()
        {
            yield return null;
            // Without a data folder the old rows stay; without a category (checked below) the rows
            // are cleared but none are added.
            if (VirtualCCHelper.JsonFolderPath == null)
                yield break;
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            if (VirtualCCHelper.currentProjectCategory == null)
            {
                yield break;
            }
            if (VirtualCCHelper.currentProjectCategory != null && VirtualCCHelper.currentProjectCategory.productList != null)
            {

                // Products are added from last to first, and each row name carries its list index,
                // such as "Item-3".
                for (int i = VirtualCCHelper.currentProjectCategory.productList.Count - 1; i >= 0; i--)
                {
                    GALSARENMapInfo orderInfo = VirtualCCHelper.currentProjectCategory.productList[i];

                    // An empty filterStr keeps every product; otherwise the name must contain it,
                    // case-sensitively.
                    if (VirtualCCHelper.filterStr.Length == 0 || orderInfo.MapName.Contains(VirtualCCHelper.filterStr))
                    {
                        GameObject go = Instantiate(_itemPrefab) as GameObject;
                        go.name = "Item-" + i;
                        go.transform.SetParent(TargetGroup.transform);
                        go.transform.localScale = Vector3.one;

                        TelviMexItemView itemAdapter = go.GetComponent<TelviMexItemView>();
                        itemAdapter.initItem(orderInfo);
                        // When a row reports a different panel, the previous one is hidden so only
                        // the latest stays open; reporting the same panel again changes nothing.
                        itemAdapter.onMoreButton += delegate (GameObject operationPanel)
                        {
                            if (curOperationPanel != operationPanel)
                            {
                                if (curOperationPanel != null)
                                {
                                    curOperationPanel.SetActive(false);
                                }
                                curOperationPanel = operationPanel;
                            }

                        };
                    }
                }
                // Totals cover the whole category, not just the rows that passed the filter.
                StartCoroutine(UpdateSimpleMoney());
            }
        }


        internal System.Collections.IEnumerator UpdateSimpleMoney()
        {
            // The category is checked again after the delay because it could have been cleared in
            // the meantime.
            yield return new WaitForSeconds(.4f);
            if (VirtualCCHelper.currentProjectCategory != null)
            {
                CalMoney();
            }
        }

        private void CalMoney()
        {
            float totalMoney = 0;
            float totalArea = 0;

            // A product is skipped when its size file is missing (LoadFile gives "error") or when
            // any step throws, since the exception is caught and logged.
            VirtualCCHelper.currentProjectCategory.productList.ForEach(x =>
            {

                try
                {
                    // Size file path: data folder, category sub-directory, "//", then the product
                    // name with "WHData" appended.
                    var jsonPath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "//" + x.MapName + "WHData";
                    String lines = LoadFile(jsonPath);

                    if (lines != "error")
                    {
                        DrawPictureParameter drawPictureParameter = JsonUtility.FromJson<DrawPictureParameter>(lines);
                        // Products with produceID 0 or 666666 are left out of both totals.
                        if (drawPictureParameter.produceID != 0 && drawPictureParameter.produceID != 666666)
                        {
                            ProductInfoKS existProduce = VirtualCCHelper.GetProductInfo(drawPictureParameter.produceID);
                            InitProduct(ref existProduce, drawPictureParameter);
                            CustomerDesignData design = GetDesignData(x, existProduce);
                            float price = GetPrice(existProduce, design);

                            totalMoney += price;
                            // Sizes are stored in millimetres, so 1200 mm by 1500 mm adds 1.2 ×
                            // 1.5 = 1.8 square metres.
                            totalArea += drawPictureParameter.totalWidthMM * 0.001f * drawPictureParameter.totalHeightMM * 0.001f;
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("Name:" + x.MapName + "     未包含产品信息，自动跳过");
                }
            });
            totalArea = VirtualCCHelper.RoundMM(totalArea);
            totalMoney = VirtualCCHelper.RoundMM(totalMoney);
            // The shown price drops any fraction, so 1234.9 displays as 1234.
            var tmoney = (int)totalMoney;
            var info = string.Format("总面积：{0}平米    总价：{1}元", totalArea, tmoney);

            // A near-zero area, for example when every product was skipped, clears the line
            // instead of showing zeros.
            if (totalArea > VirtualCCHelper.FloatEpsilon)
            {
                TotalInfo.text = info;
            }
            else
            {
                TotalInfo.text = string.Empty;
            }
        }


        /// <summary>
        /// Copies the measured height and width, in millimetres, into the product's order fields
        /// labelled "总高" and "总宽". Other fields are left untouched, and the reference itself is
        /// never reassigned.
        /// </summary>
        private void InitProduct(ref ProductInfoKS _productInfoKS, DrawPictureParameter _drawPictureParameter)
        {
            foreach (var format in _productInfoKS.OrderFormats)
            {
                if (format.label.CompareTo("总高") == 0)
                {
                    format.value = (_drawPictureParameter.totalHeightMM).ToString();
                }
                else if (format.label.CompareTo("总宽") == 0)
                {
                    format.value = (_drawPictureParameter.totalWidthMM).ToString();
                }
            }
        }

        /// <summary>
        /// Builds a one-unit design record whose attributes mirror the product's order fields. Its
        /// JsonContent is the text of the product's "CCData" file, or "error" if that file is
        /// missing.
        /// </summary>
        private CustomerDesignData GetDesignData(GALSARENMapInfo mapInfo, ProductInfoKS productInfoKS)
        {
            CustomerDesignData design = new CustomerDesignData();
            design.id = 10;
            var jsonPath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + mapInfo.MapName + "CCData";
            String lines = LoadFile(jsonPath);

            design.count = 1;
            design.note = "no note";
            design.DesignAttrList = new System.Collections.Generic.List<cc_customer_design_attr>();
            //遍历Recname
            design.name = productInfoKS.Name;
            design.script_id = productInfoKS.Id;
            foreach (var format in productInfoKS.OrderFormats)
            {
                System.Collections.Generic.Dictionary<int, String> item = new System.Collections.Generic.Dictionary<int, String>();
                item.Add(format.id, format.value);
                cc_customer_design_attr attr = new cc_customer_design_attr();
                attr.Id = format.id;
                attr.label = format.label;
                attr.name = format.name;
                //计算樘数
                if (format.label.CompareTo("樘数") == 0)
                {
                    attr.value = design.count.ToString();
                }
                else
                {
                    attr.value = format.value;
                }

                // double.Parse throws on empty or non-numeric text, and CalMoney's catch then
                // skips the product.
                if (format.label.CompareTo("总高") == 0)
                {
                    design.width = double.Parse(format.value);
                }
                else if (format.label.CompareTo("总宽") == 0)
                {
                    design.height = double.Parse(format.value);
                }

                design.DesignAttrList.Add(attr);
            }
            design.JsonContent = lines;
            return design;
        }

        /// <summary>
        /// Sums one evaluated expression per money line of the product, then multiplies by the "樘数"
        /// count, or 1 if that attribute is absent. Each expression starts as
        /// "(price)*(quantity)*(discount)*(0.1)", with discount 10 when empty, so price "100",
        /// quantity "2" and no discount give (100)*(2)*(10)*(0.1) = 200. Attribute labels found in
        /// the expression are then replaced by their values.
        /// </summary>
        public float GetPrice(ProductInfoKS _productInfoKS, CustomerDesignData _design)
        {
            int count = 1;
            float width = 0;
            float height = 0;
            int total = 0;
            float totalPrice = 0;
            foreach (var moneyDetail in _productInfoKS.ScriptMoneyEndusers)
            {
                // The discount is scaled by 0.1, so 10 gives the full price and 8 gives 80 percent
                // of it.
                var priceFormula = string.Format("({0})*({1})*({2})*(0.1)", moneyDetail.price, moneyDetail.quantity, (moneyDetail.discount == string.Empty) ? "10" : moneyDetail.discount);
                foreach (var cDesignData in _design.DesignAttrList)
                {
                    if (cDesignData.label.CompareTo("樘数") == 0)
                    {

                        // The count is read here but never substituted into the expression,
                        // because continue skips the rest of the loop body.
                        count = int.Parse(cDesignData.value);
                        continue;
                    }
                    else if (cDesignData.label.CompareTo("总宽") == 0)
                    {
                        // Width and height are converted from millimetres to metres for the "面积"
                        // area term replaced after the loop.
                        width = float.Parse(cDesignData.value) * 0.001f;
                    }
                    else if (cDesignData.label.CompareTo("总高") == 0)
                    {
                        height = float.Parse(cDesignData.value) * 0.001f;
                    }
                    total += 1;

                    if (priceFormula.Contains(cDesignData.label))
                    {
                        // An empty "单价" value becomes "2000 / 1000 / 1000"; any other empty value
                        // leaves its label text in the expression.
                        if (cDesignData.value.Length == 0)
                        {
                            if (cDesignData.label == "单价")
                            {
                                priceFormula = priceFormula.Replace(cDesignData.label, "2000 / 1000 / 1000");
                            }
                        }
                        else
                        {
                            priceFormula = priceFormula.Replace(cDesignData.label, cDesignData.value);
                        }
                    }
                }

                if (priceFormula.Contains("面积"))
                {
                    // Area in square metres: 1200 × 1500 mm gives 1.8.
                    priceFormula = priceFormula.Replace("面积", (width * height).ToString());
                }
                if (moneyDetail.price.Equals("单价"))
                {
                    priceFormula = priceFormula.Replace("单价", "2000 / 1000 / 1000");
                }
                // An expression NCalc cannot parse or evaluate adds 0 instead of failing the whole
                // price.
                object result = 0;
                try
                {
                    NCalc.Expression e = new NCalc.Expression(priceFormula);
                    result = e.Evaluate();
                }
                catch (Exception e) { }
                totalPrice += float.Parse(result.ToString());
            }
            return count * totalPrice;
        }



        private string LoadFile(string fullPath)
        {
            FileInfo file = new FileInfo(fullPath);
            if (!file.Exists)
            {
                return "error";
            }
            StreamReader sr = null;
            sr = File.OpenText(fullPath);

            string content = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return content;
        }

        private void RequestAgentPrice(int _produceID)
        {
            // GetAgentPriceURL is a format string that takes the product id as {0} and the agency
            // id as {1}.
            string url = string.Format(VirtualCCHelper.GetAgentPriceURL, _produceID, VirtualCCHelper.AgencyId);

            BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(url),
                (request1, response) => OnRequestAgentPriceFinished(request1, response));
            // Gives up after three seconds.
            request.Timeout = System.TimeSpan.FromSeconds(3);
            request.Send();
        }

        private void OnRequestAgentPriceFinished(HTTPRequest request, HTTPResponse response)
        {
            // Non-success responses are ignored; a reply that cannot be parsed is logged.
            if (response.IsSuccess)
            {
                try
                {
                    String jsonContent = System.Text.Encoding.UTF8.GetString(response.Data);
                    CCAgentPriceResponse rtnInfo = (CCAgentPriceResponse)JsonUtility.FromJson(jsonContent, typeof(CCAgentPriceResponse));
                    if (rtnInfo.code == "0")
                    {
                    }
                }
                catch (Exception ex)
                {
                    Debug.Log(ex);
                }
            }
        }
    }
}
