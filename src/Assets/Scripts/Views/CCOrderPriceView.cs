/*
 * Shows a price breakdown for the selected products, one detail row each, plus a total that an
 * entered promotional amount adjusts. Callers fill selectedMapInfos, customerDesignList and
 * productInfoKSList, then call FillUserInfo, which rebuilds the rows and sums their prices into
 * totalPrice. Edits to the total price input field redraw the total and breakdown labels from the
 * stored totalPrice without rebuilding any rows.
 */
using Assets.Scripts.Comm;
using FairyGUI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Zentanex.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    public class CCOrderPriceView : strange.extensions.mediation.impl.View
    {
        public GameObject CancelObj;
        public GameObject Background;
        /// <summary>
        /// Sum of the row prices from the last InitProduce; OnInputFieldValue adds the entered
        /// amount to it.
        /// </summary>
        float totalPrice = 0;
        public GameObject TotalPriceGameObject;
        public GameObject PriceInfoGameObject;
        public GameObject TotalPriceInputFieldGameObject;

        int scriptId;
        int SelectID;

        private Dictionary<int, ProductInfoKS> selectedMapInfosDic = new Dictionary<int, ProductInfoKS>();
        private Dictionary<int, int> countDic = new Dictionary<int, int>();

        private Dictionary<int, String> otherInfoDic = new Dictionary<int, String>();

        /// <summary>
        /// 被选择的产品
        /// </summary>
        public List<GALSARENMapInfo> selectedMapInfos;
        public List<CustomerDesignData> customerDesignList;
        public List<ProductInfoKS> productInfoKSList;
        private HttpClient httpClient;

        private UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        public GameObject orderListViewGameObject;

        /// <summary>
        /// Pricing formula strings handed to the detail rows in turn; rows alternate between the
        /// two added in Awake.
        /// </summary>
        private List<String> formulas = new List<string>();

        public CCOrderPriceView()
        {
        }

        private void Awake()
        {
            // -1 means no row has been chosen yet; DoSelect stores the chosen id.
            SelectID = -1;
            _itemPrefab = Resources.Load("Prefab/UI/OrderPriceDetailItem", typeof(GameObject));
            var CancelButton = CancelObj.GetComponent<Button>();
            CancelButton.onClick.AddListener(DoCancel);

            var TotalPriceInputField = TotalPriceInputFieldGameObject.GetComponent<InputField>();
            TotalPriceInputField.onValueChanged.AddListener(OnInputFieldValue);

            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
            formulas.Add("面积*单价 + 面积 + 500");
            formulas.Add("面积*单价 + 面积 * 3");

        }

        public void FillUserInfo()
        {
            InitProduce();

        }

        /// <summary>
        /// Text that does not parse as a float counts as 0. With a total of 1000 and an entry of
        /// "-50", the total label shows 950.00 and the breakdown shows 1,000.00 and -50.00, since
        /// N2 gives two decimals with group separators.
        /// </summary>
        private void OnInputFieldValue(String value)
        {
            float promoPrice = 0;
            try
            {
                promoPrice = float.Parse(value);
            }
            catch (Exception e)
            {
            }
            TotalPriceGameObject.GetComponent<Text>().text = string.Format("总价：<color=#FA7D54FF>{0:N2}</color>元", totalPrice + promoPrice);
            PriceInfoGameObject.GetComponent<Text>().text = string.Format("总额：{0:N2}元 优惠：{1:N2}元", totalPrice, promoPrice);
        }

        private void DoSelect(Button button, int id)
        {
            SelectID = id;
        }

       

        #region unitymethod


        internal void Init()
        {

        }

        private void DoCancel()
        {
            DoClose();
        }
        private void DoClose()
        {
            Background.SetActive(false);
            gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Returns the whole text, or the literal "error" when the file does not exist.
        /// </summary>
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


        /// <summary>
        /// Returns the file's bytes, or null when it does not exist.
        /// </summary>
        private byte[] LoadImage(string fullPath)
        {
            FileInfo file = new FileInfo(fullPath);
            if (!file.Exists)
            {
                return null;
            }
            FileStream files = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
            files.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[files.Length];
            files.Read(bytes, 0, (int)files.Length);
            files.Close();
            files.Dispose();
            files = null;
            return bytes;

        }

        void OnEnable()
        {

        }
        private void InitProduce()
        {
            Debug.Log("CCUISaveView InitProduce");
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            var count = 0;
            totalPrice = 0;
            // The three lists are indexed together by count, so customerDesignList and
            // productInfoKSList need at least as many entries as selectedMapInfos, in matching
            // order.
            foreach (GALSARENMapInfo orderInfo in selectedMapInfos)
            {
                GameObject go = Instantiate(_itemPrefab) as GameObject;
                go.name = "Item-" + orderInfo.MapID;
                go.transform.SetParent(TargetGroup.transform);
                go.transform.localScale = Vector3.one;
                OrderPriceDetailItem itemAdapter = go.GetComponent<OrderPriceDetailItem>();

                // With two formulas, rows 0, 2 and 4 get the first and rows 1, 3 and 5 get the
                // second.
                var index = count % formulas.Count;
                var f = formulas[index];
                itemAdapter.initItem(orderInfo, customerDesignList[count], f, productInfoKSList[count]);
                // totalPrice was reset above, so calling this again does not add to an old sum.
                totalPrice += itemAdapter.getPrice();
                count += 1;
            }
            TotalPriceGameObject.GetComponent<Text>().text = string.Format("总价：<color=#FA7D54FF>{0:N2}</color>元", totalPrice);
            var TotalPriceInputField = TotalPriceInputFieldGameObject.GetComponent<InputField>();
            var value = TotalPriceInputField.text;
            // An empty or unparsable input leaves the promotion at 0; unlike OnInputFieldValue,
            // the total label set above shows only the row sum.
            float promoPrice = 0;
            if (value.Length > 0)
            {
                float.TryParse(TotalPriceInputField.text, out promoPrice);
            }
            PriceInfoGameObject.GetComponent<Text>().text = string.Format("总额：{0:N2}元 优惠：{1:N2}元", totalPrice, promoPrice);
        }

        public void onOrderListButtonClicked()
        {
            orderListViewGameObject.SetActive(true);
        }
    }
}
