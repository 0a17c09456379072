/*
 * Builds one entry in an order price list: the design's picture, a read-only grid of its
 * attributes, the pricing formula text and the total price. initItem stores the inputs, starts the
 * image load and the panel refresh, and writes the formula text. RefreshOrderFormatsPanel rebuilds
 * the attribute grid and then calls getPrice before SetGridHeight. That order matters, because
 * getPrice sets hasTangShu, which SetGridHeight reads to leave the set-count attribute out of the
 * row count.
 */
using System;
using System.Collections;
using System.IO;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class OrderPriceDetailItem : MonoBehaviour
{
    UnityEngine.Object orderPricePrefab;

    public GameObject SpriteObject;
    Image spriteImage;

    GALSARENMapInfo _mapInfo;
    CustomerDesignData _design;
    string _formula;
    ProductInfoKS _productInfoKS;

    public GameObject orderFormatsPanelGameObject;
    public GameObject TargetGroup;
    public GameObject formulaTextGameObject;
    public GameObject priceInfoTextGameObject;

    bool hasTangShu = false;

    // Use this for initialization
    void Awake()
    {
        // The prefab is loaded once here, and every refresh creates its grid items from it.
        orderPricePrefab = Resources.Load("Prefab/UI/OrderPriceItem", typeof(GameObject));
    }


    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initItem(GALSARENMapInfo mapInfo, CustomerDesignData design, string formula, ProductInfoKS productInfoKS)
    {
        _mapInfo = mapInfo;
        _design = design;
        _formula = formula;
        _productInfoKS = productInfoKS;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<Image>();
        }

        StartCoroutine(LoadSprite(spriteImage, $"{VirtualCCHelper.currentProjectCategory.getSubDirName()}/{_mapInfo.MapName}"));
        StartCoroutine(RefreshOrderFormatsPanel());

        string fanYaoResult = string.Empty;
        foreach (script_money_enduser item in _productInfoKS.ScriptMoneyEndusers)
        {
            // Each entry adds "(price)*(quantity)*(discount)*(0.1)". An empty discount counts as
            // 10, so the factor is 10*0.1=1. Price 100, quantity 2 and no discount give
            // "(100)*(2)*(10)*(0.1)".
            fanYaoResult += $"({item.price})*({item.quantity})*({(item.discount == string.Empty ? "10" : item.discount)})*(0.1)";
        }
        formulaTextGameObject.GetComponent<Text>().text = fanYaoResult;
    }

    /// <summary>
    /// Reads the PNG with a FileStream one frame after starting. The screen-sized texture is
    /// replaced by LoadImage, and any exception is logged.
    /// </summary>
    IEnumerator LoadByIO(Image spriteImage, string path)
    {
        yield return null;
        try
        {
            path = VirtualCCHelper.JsonFolderPath + path + ".png";
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            int width = Screen.width;
            int height = Screen.height;
            Texture2D texture = new Texture2D(width, height);
            texture.LoadImage(bytes);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            spriteImage.sprite = sprite;
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// Loads through WWW with a file URL. On an error the Image keeps its current sprite.
    /// </summary>
    IEnumerator LoadSprite(Image spriteImage, string path)
    {
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
        WWW www = new WWW(path);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))   //当资源加载完成时  
        {
            Texture2D texture = www.texture;      //www中内容转换为贴图  
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (sprite != null)
            {
                spriteImage.sprite = sprite;          //将贴图赋给image  
            }
        }
    }

    /**刷新订单样式面板 */
    internal IEnumerator RefreshOrderFormatsPanel()
    {
        // The rebuild runs one frame after the coroutine starts.
        yield return null;

        if (VirtualCCHelper.JsonFolderPath == null)
        {
            yield break;
        }

        // Children are removed from the last index down. Destroy only takes effect at the end of
        // the frame.
        for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(TargetGroup.transform.GetChild(i).gameObject);
        }

        // 回收资源
        Resources.UnloadUnusedAssets();
        // 释放内存
        System.GC.Collect();

        // With no project category, the grid stays empty and the price text is not updated.
        if (VirtualCCHelper.currentProjectCategory == null)
        {
            yield break;
        }
        int id = 0;
        foreach (cc_customer_design_attr item in _design.DesignAttrList)
        {
            // Items are named Item-0, Item-1 and so on, in DesignAttrList order.
            GameObject go = Instantiate(orderPricePrefab) as GameObject;
            RectTransform rect = go.GetComponent<RectTransform>();

            rect.anchoredPosition = new Vector2(0, 0);
            go.name = "Item-" + id.ToString();
            // SetParent keeps the world transform, so the scale is set back to one afterwards.
            go.transform.SetParent(TargetGroup.transform);
            go.transform.localScale = Vector3.one;

            OrderPriceItem spi = go.GetComponent<OrderPriceItem>();
            spi.initItem(item);
            id++;
        }

        // N2 prints two decimals, so 1234.5 becomes 1,234.50 (the separators depend on culture),
        // shown in rich-text colour.
        priceInfoTextGameObject.GetComponent<Text>().text = $"价格：<color=#FA7D54FF>{getPrice():N2}</color>元";

        // 调整格子高度
        SetGridHeight(3);
    }

    /// <summary>
    /// For each pricing entry, the attribute values are put into the formula, the formula is
    /// evaluated with NCalc, and the results are added up. The sum is multiplied by the 樘数 value.
    /// </summary>
    public float getPrice()
    {
        // The multiplier stays 1 if there is no 樘数 attribute or its value is empty.
        int tangshu = 1;
        float width = 0;
        float height = 0;
        int i = 0;

        float result = 0;
        foreach (script_money_enduser item in _productInfoKS.ScriptMoneyEndusers)
        {

            string formula = $"({item.price})*({item.quantity})*({(item.discount == string.Empty ? "10" : item.discount)})*(0.1)";
            foreach (cc_customer_design_attr attr in _design.DesignAttrList)
            {
                // The 樘数 attribute only sets the multiplier and hasTangShu. The continue skips
                // label substitution for it.
                if (attr.label.CompareTo("樘数") == 0)
                {
                    if (attr.value.Length != 0)
                    {
                        tangshu = int.Parse(attr.value);
                    }
                    hasTangShu = true;
                    continue;
                }
                else if (attr.label.CompareTo("总宽") == 0)
                {
                    if (attr.value.Length != 0)
                    {
                        // Dimensions are scaled by 0.001, so 1500 becomes 1.5.
                        width = float.Parse(attr.value) * 0.001f;
                    }
                }
                else if (attr.label.CompareTo("总高") == 0)
                {
                    if (attr.value.Length != 0)
                    {
                        height = float.Parse(attr.value) * 0.001f;
                    }
                }
                i++;

                // Every occurrence of the label is replaced by the value. An empty value leaves
                // the label in place, except 单价, which gets the fixed expression.
                if (formula.Contains(attr.label))
                {
                    if (attr.value.Length == 0)
                    {
                        if (attr.label == "单价")
                        {
                            formula = formula.Replace(attr.label, "2000 / 1000 / 1000");
                        }
                    }
                    else
                    {
                        formula = formula.Replace(attr.label, attr.value);
                    }
                }

            }

            // 面积 is replaced only after all attributes have been read, so both dimensions are
            // known whatever their order. For example, 1500 and 2000 give 1.5*2=3.
            if (formula.Contains("面积"))
            {
                formula = formula.Replace("面积", (width * height).ToString());
            }

            if (item.price.Equals("单价")) {
                formula = formula.Replace("单价", "2000 / 1000 / 1000");
            }

            // If evaluation throws, o stays 0, so that entry adds nothing.
            object o = 0;
            try
            {
                NCalc.Expression expression = new NCalc.Expression(formula);
                o = expression.Evaluate();
            }
            catch (Exception)
            {

            }
            result += float.Parse(o.ToString());
        }

        // Entries of 300 and 200 with a 樘数 of 2 give 1000.
        return tangshu * result;
    }

    public void SetGridHeight(int num)
    {
        GridLayoutGroup gridLayoutGroup = TargetGroup.GetComponent<GridLayoutGroup>();
        float itemNum = _design.DesignAttrList.Count;
        if (hasTangShu)
        {
            itemNum--;
        }
        // This is ceiling division. Seven attributes with one 樘数 give 6, and (6+3-1)/3 = 2 rows.
        int hang = (int)(itemNum + num - 1) / num;
        float gridHeight = hang * gridLayoutGroup.cellSize.y;

        // 32 is added as extra space on top of the rows.
        gridHeight += 32;

        orderFormatsPanelGameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, gridHeight);
        // This object is 200 units taller than the attribute panel.
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight + 200);
    }
}
