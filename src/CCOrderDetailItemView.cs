/*
 * Drives one order line in the ordering UI. It holds a three-level product cascade of dropdowns,
 * an order-count stepper, a free-text info field and a grid of order-format fields that is rebuilt
 * for the chosen product. OnEnable fills the top dropdown from VirtualCCHelper.ProductInfoData,
 * and each level's handler rebuilds the next level from items whose ParentId matches, until an
 * entry with Id above zero is copied in as the selected product. initItem preselects the cascade
 * from a map's saved frame data and loads its preview picture. Changes leave through three events:
 * one for the product, one for the count and one for the other-info text.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CCOrderDetailItemView : MonoBehaviour
{
    public GameObject DropDownObjectTop;
    public GameObject DropDownObjectSecond;
    public GameObject DropDownObjectThird;


    private Dropdown dropdownTop;
    private Dropdown dropdownSecond;
    private Dropdown dropdownThird;

    /// <summary>
    /// Each map goes from a dropdown option index to the ProductInfoKS shown at that index. It is
    /// filled together with that dropdown's options, so its keys run 0..n-1 in option order.
    /// </summary>
    private Dictionary<int, ProductInfoKS> TopDropDownDic = new Dictionary<int, ProductInfoKS>();
    private Dictionary<int, ProductInfoKS> SecondDropDownDic = new Dictionary<int, ProductInfoKS>();
    private Dictionary<int, ProductInfoKS> ThirdDropDownDic = new Dictionary<int, ProductInfoKS>();
    /// <summary>
    /// Prefab instantiated once per order format in RefreshOrderFormatsPanel.
    /// </summary>
    private UnityEngine.Object orderFormatPrefab;

    public GameObject subButtonGameObject;
    public GameObject addButtonGameObject;
    /// <summary>
    /// Holds the order count as text: the stepper buttons parse it and write it back, and initItem
    /// resets it to 1.
    /// </summary>
    public GameObject CountInputFieldGameObject;
    public GameObject SpriteObject;
    private Image spriteImage;

    /// <summary>
    /// Currently selected product, a copy made by setProductInfoKS; RefreshOrderFormatsPanel and
    /// SetGridHeight read its OrderFormats.
    /// </summary>
    private ProductInfoKS _productInfoKS;
    /// <summary>
    /// Map set by initItem; its MapName is used to build the CCData, WHData and picture paths.
    /// </summary>
    private GALSARENMapInfo _mapInfo;

    //显示订购信息的表单
    public GameObject orderFormatsPanelGameObject;
    /// <summary>
    /// Parent of the instantiated order-format items; the cell height of its GridLayoutGroup drives
    /// SetGridHeight.
    /// </summary>
    public GameObject TargetGroup;

    //订购信息
    public GameObject otherInfoInputFieldGameObject;

    //产品信息选择完毕后传出
    public event onProductInfoKSChangedEventHandler onProductInfoKSChanged;

    //订单个数改变时传出
    public event onCountChangedEventHandler onCountChanged;

    //订购信息改变时传出
    public event onOtherInfoChangedEventHandler onOtherInfoChanged;

    /// <summary>
    /// Set by RefreshOrderFormatsPanel when a format with the skipped label is present, so that
    /// SetGridHeight leaves that format out of the row count.
    /// </summary>
    bool hasTangShu;

    void Awake()
    {
        // All listeners are registered here, so Awake has to run before the dropdowns, buttons or
        // input field can report changes.
        orderFormatPrefab = Resources.Load("Prefab/UI/OrderFormatItem", typeof(GameObject));

        //获取控件
        dropdownTop = DropDownObjectTop.GetComponent<Dropdown>();
        dropdownSecond = DropDownObjectSecond.GetComponent<Dropdown>();
        dropdownThird = DropDownObjectThird.GetComponent<Dropdown>();

        //注册一级下拉菜单事件
        dropdownTop.onValueChanged.AddListener(DoDropDownTop);
        //注册二级下拉菜单事件
        dropdownSecond.onValueChanged.AddListener(DoDropDownSecond);
        //注册三级下拉菜单事件
        dropdownThird.onValueChanged.AddListener(DoDropDownThird);

        //注册减订单按钮点击事件
        subButtonGameObject.GetComponent<Button>().onClick.AddListener(onSubButtonClicked);


        //注册添加订单按钮点击事件
        addButtonGameObject.GetComponent<Button>().onClick.AddListener(onAddButtonClicked);

        //注册订购信息输入项改变事件
        otherInfoInputFieldGameObject.GetComponent<InputField>().onValueChanged.AddListener(otherInfoInputFieldChanged);
    }

    //当订购信息输入项改变时
    private void otherInfoInputFieldChanged(string value)
    {
        if (onOtherInfoChanged != null)
        {
            onOtherInfoChanged(value);
        }
    }


    /// <summary>
    /// Stores a JSON round-trip copy of the chosen product, so later edits to its order formats
    /// land on this copy and not on the entry in VirtualCCHelper.ProductInfoData. The panel rebuild
    /// is a coroutine that waits one frame, so onProductInfoKSChanged fires before the new format
    /// items exist.
    /// </summary>
    private void setProductInfoKS(ProductInfoKS productInfoKS)
    {
        string json = JsonUtility.ToJson(productInfoKS);
        _productInfoKS = JsonUtility.FromJson<ProductInfoKS>(json);
        StartCoroutine(RefreshOrderFormatsPanel());
        if (onProductInfoKSChanged != null)
        {
            onProductInfoKSChanged(_productInfoKS);
        }
    }

    /// <summary>
    /// Last level: an entry with Id above zero becomes the product, and the caption is set by hand
    /// from the option text.
    /// </summary>
    private void DoDropDownThird(int arg0)
    {
        if (ThirdDropDownDic.ContainsKey(arg0))
        {
            ProductInfoKS productInfoKS = ThirdDropDownDic[arg0];
            if (productInfoKS.Id > 0)
            {
                setProductInfoKS(productInfoKS);
            }
            if (dropdownThird.options.Count > 0)
            {
                dropdownThird.captionText.text = dropdownThird.options[arg0].text;
            }
        }
    }

    /// <summary>
    /// Middle level: an entry with Id above zero is taken as the product directly and the third
    /// list stays empty. Otherwise the third list is rebuilt from items whose ParentId equals this
    /// entry's Id, and its first option is selected.
    /// </summary>
    private void DoDropDownSecond(int arg0)
    {
        if (SecondDropDownDic.ContainsKey(arg0))
        {
            // The third dropdown is shown and emptied on every valid selection, before either
            // branch runs.
            DropDownObjectThird.SetActive(true);
            ThirdDropDownDic.Clear();
            dropdownThird.options.Clear();
            ProductInfoKS productInfoKS = SecondDropDownDic[arg0];
            if (productInfoKS.Id > 0)
            {
                setProductInfoKS(productInfoKS);
            }
            else
            {
                // v counts only matching items, so it becomes both the option index and the
                // dictionary key for each added entry.
                int v = 0;
                if (VirtualCCHelper.ProductInfoData != null)
                    foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
                    {
                        if (item.ParentId == productInfoKS.Id)
                        {
                            Dropdown.OptionData optionData = new Dropdown.OptionData();
                            optionData.text = item.Name;
                            dropdownThird.options.Add(optionData);
                            ThirdDropDownDic.Add(v++, item);
                        }
                    }
                if (dropdownThird.options.Count > 0)
                {
                    dropdownThird.captionText.text = dropdownThird.options[0].text;
                    // DoDropDownThird is called by hand when the value is already 0, because
                    // changing the options list does not raise onValueChanged.
                    if (dropdownThird.value != 0)
                        dropdownThird.value = 0;
                    else
                        DoDropDownThird(0);
                }
                dropdownThird.RefreshShownValue();

                if (dropdownSecond.options.Count > 0)
                {
                    dropdownSecond.captionText.text = dropdownSecond.options[arg0].text;
                }
            }
        }
    }

    /// <summary>
    /// Top level: clears both lower levels, fills the second dropdown with the children of the
    /// chosen top entry and selects its first option, which cascades into DoDropDownSecond.
    /// Example: for a top entry with Id 5, every item with ParentId 5 is listed as keys 0, 1, 2 in
    /// list order.
    /// </summary>
    private void DoDropDownTop(int arg0)
    {
        if (TopDropDownDic.ContainsKey(arg0))
        {
            DropDownObjectSecond.SetActive(true);
            // The third level stays hidden until DoDropDownSecond runs for a valid entry and shows
            // it again.
            DropDownObjectThird.SetActive(false);
            SecondDropDownDic.Clear();
            ThirdDropDownDic.Clear();
            dropdownSecond.options.Clear();
            dropdownThird.options.Clear();
            //修改二级下拉菜单选项
            int parentID = TopDropDownDic[arg0].Id;
            int v = 0;
            if (VirtualCCHelper.ProductInfoData != null)
            {
                foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
                {
                    if (item.ParentId == parentID)
                    {
                        Dropdown.OptionData optionData = new Dropdown.OptionData();
                        optionData.text = item.Name;
                        dropdownSecond.options.Add(optionData);
                        SecondDropDownDic.Add(v++, item);
                    }
                }
                dropdownSecond.RefreshShownValue();
            }
            if (dropdownSecond.options.Count > 0)
            {
                dropdownSecond.captionText.text = dropdownSecond.options[0].text;
                // As in DoDropDownSecond, index 0 is pushed through the handler whether or not the
                // value actually changes.
                if (dropdownSecond.value != 0)
                    dropdownSecond.value = 0;
                else
                    DoDropDownSecond(0);
            }
            dropdownSecond.RefreshShownValue();

            if (dropdownTop.options.Count > 0)
            {
                dropdownTop.captionText.text = dropdownTop.options[arg0].text;
            }
        }
    }

    /// <summary>
    /// Rebuilds the top level from items with ParentId 0 each time the object is enabled; with no
    /// product data the top dropdown is disabled and left empty. The lower dropdowns' options are
    /// cleared here, but their dictionaries keep their entries until the next top or second
    /// selection. No top entry goes through the handler, so nothing cascades until the user picks
    /// one or initItem runs.
    /// </summary>
    void OnEnable()
    {
        dropdownTop.options.Clear();
        dropdownSecond.options.Clear();
        dropdownThird.options.Clear();
        TopDropDownDic.Clear();
        int v = 0;
        if (VirtualCCHelper.ProductInfoData != null)
        {
            dropdownTop.interactable = true;
            foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
            {
                if (item.ParentId == 0)
                {
                    Dropdown.OptionData optionData = new Dropdown.OptionData();
                    optionData.text = item.Name;
                    dropdownTop.options.Add(optionData);
                    TopDropDownDic.Add(v++, item);
                }
            }
            if (dropdownTop.options.Count > 0)
            {
                dropdownTop.captionText.text = dropdownTop.options[0].text;
            }
        }
        else
        {
            dropdownTop.interactable = false;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Adds one to the count shown in the field and re-enables the minus button. int.Parse throws a
    /// FormatException if the field text is not a whole number.
    /// </summary>
    public void onAddButtonClicked()
    {
        InputField cnt = CountInputFieldGameObject.GetComponent<InputField>();
        int count = int.Parse(cnt.text);
        count++;

        cnt.text = count.ToString();

        subButtonGameObject.GetComponent<Button>().interactable = true;

        if (onCountChanged != null)
        {
            onCountChanged(count);
        }
    }

    /// <summary>
    /// Subtracts one, but only writes back and reports results of at least 1. Example: text "2"
    /// becomes "1", onCountChanged(1) fires and the minus button is disabled.
    /// </summary>
    public void onSubButtonClicked()
    {
        InputField cnt = CountInputFieldGameObject.GetComponent<InputField>();
        int count = int.Parse(cnt.text);
        count--;

        if (count >= 1)
        {
            cnt.text = count.ToString();

            if (onCountChanged != null)
            {
                onCountChanged(count);
            }
        }

        if (count == 1)
        {
            subButtonGameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            subButtonGameObject.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Preselects the product cascade for a saved map and resets the count. It searches
    /// TopDropDownDic, so it expects OnEnable to have filled the top level first. The handlers are
    /// called directly in the order Top, Second, Third, because each one rebuilds the dictionary
    /// that the next lookup searches.
    /// </summary>
    public void initItem(GALSARENMapInfo mapInfo)
    {
        _mapInfo = mapInfo;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<Image>();
        }
        // The path is JsonFolderPath, then the category subdirectory, then the map name with the
        // CCData suffix; no extension is added.
        string fullPath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "//" + _mapInfo.MapName + "CCData";
        string jsonContent = LoadFile(fullPath);
        // LoadFile returns the literal "error" when the file does not exist. In that case no
        // preselection happens, but the picture and the count are still set.
        if (jsonContent != "error")
        {
            JsonMobileCCData data = JsonUtility.FromJson<JsonMobileCCData>(jsonContent);
            if (data != null)
            {
                // Only the first frame is read; its typeName picks the frame type that jsonData is
                // parsed into to get the ProductID.
                JsonFrameStruct frameStruct = data.FrameList.FirstOrDefault();
                int productID = -1;
                if (frameStruct.typeName == "Normal")
                {
                    productID = JsonUtility.FromJson<Frame>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "BevelEdgeWindow")
                {
                    productID = JsonUtility.FromJson<FrameBEW>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "TriangleRoof")
                {
                    productID = JsonUtility.FromJson<FrameTR>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "SeparationArc")
                {
                    productID = JsonUtility.FromJson<FrameSA>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "ConjoinedArc")
                {
                    productID = JsonUtility.FromJson<FrameCA>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "ConjoinedArcSecond")
                {
                    productID = JsonUtility.FromJson<FrameCAS>(frameStruct.jsonData).ProductID;
                }
                else if (frameStruct.typeName == "UnfilledCorner")
                {
                    productID = JsonUtility.FromJson<FrameUC>(frameStruct.jsonData).ProductID;
                }
                // productID stays -1 when typeName matches none of the listed types, and then
                // preselection is skipped.
                if (productID >= 0)
                {
                    // Walks up two levels: the product's parent is the second-level entry, and
                    // that entry's parent is the top-level entry. LINQ First throws
                    // InvalidOperationException if the matching entry is not in the rebuilt
                    // dictionary.
                    int parentID = VirtualCCHelper.ProductInfoData.ProductInfoList.Find(x => x.Id == productID).ParentId;
                    int parentParentID = VirtualCCHelper.ProductInfoData.ProductInfoList.Find(x => x.Id == parentID).ParentId;
                    int topKey = TopDropDownDic.First(x => x.Value.Id == parentParentID).Key;

                    DoDropDownTop(topKey);

                    int key = SecondDropDownDic.First(x => x.Value.Id == parentID).Key;

                    DoDropDownSecond(key);

                    int thirdKey = ThirdDropDownDic.First(x => x.Value.Id == productID).Key;

                    DoDropDownThird(thirdKey);
                }
            }
        }
        // The picture is loaded asynchronously from the category subdirectory and the map name;
        // LoadSprite adds the .png extension.
        StartCoroutine(LoadSprite(spriteImage, string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), _mapInfo.MapName)));
        // The count restarts at 1 and the minus button is disabled to match, since 1 is the lowest
        // count the stepper writes.
        CountInputFieldGameObject.GetComponent<InputField>().text = "1";
        subButtonGameObject.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Reads the PNG bytes synchronously; any exception, such as a missing file, is only logged.
    /// LoadImage replaces the screen-sized texture's dimensions with the image's own.
    /// </summary>
    private IEnumerator LoadByIO(Image spriteImage, string path)
    {
        yield return null;
        try
        {
            path = VirtualCCHelper.JsonFolderPath + path + ".png";
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            fs.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bytes = new byte[fs.Length];//创建一个长度为文件大小的字节流
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            int width = Screen.width;
            int height = Screen.height;
            Texture2D texture2D = new Texture2D(width, height);
            texture2D.LoadImage(bytes);
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            spriteImage.sprite = sprite;
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

    }
    private IEnumerator LoadSprite(Image spriteImage, string path)
    {
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
        WWW www = new WWW(path);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture2D = www.texture;
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            if (sprite != null)
            {
                spriteImage.sprite = sprite;
            }
        }
    }

    /// <summary>
    /// Rebuilds the order-format grid for _productInfoKS one frame after it is started. Old items
    /// are destroyed first, even when the category is null and the rebuild stops early.
    /// </summary>
    internal IEnumerator RefreshOrderFormatsPanel()//实例化表单内容
    {
        yield return null;
        if (VirtualCCHelper.JsonFolderPath == null)
            yield break;
        for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(TargetGroup.transform.GetChild(i).gameObject);
        }
        // Asks Unity to unload unreferenced assets and forces a garbage collection on every
        // rebuild.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        if (VirtualCCHelper.currentProjectCategory == null)
            yield break;

        int id = 0;
        // Defaults used when the map has no WHData file; otherwise the values read from the file
        // replace them.
        DrawPictureParameter drawPictureParameter = new DrawPictureParameter(0, 0, 666666);
        string fullPath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "//" + _mapInfo.MapName + "WHData";
        string jsonContent = LoadFile(fullPath);
        if (jsonContent != "error")
        {
            drawPictureParameter = JsonUtility.FromJson<DrawPictureParameter>(jsonContent);
        }
        // Creates one prefab item per order format, except the label that only sets hasTangShu. id
        // counts created items, so names run Item-0, Item-1 and so on.
        foreach (var item in _productInfoKS.OrderFormats)
        {
            if (item.label.CompareTo("樘数") == 0)
            {
                hasTangShu = true;
                continue;
            }
            var orderFormatObject = Instantiate(orderFormatPrefab) as GameObject;
            orderFormatObject.GetComponent<RectTransform>().anchoredPosition = new Vector2();
            orderFormatObject.name = "Item-" + id.ToString();
            orderFormatObject.transform.SetParent(TargetGroup.transform);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after parenting.
            orderFormatObject.transform.localScale = Vector3.one;
            var v = orderFormatObject.GetComponent<CCOrderFormatItemView>();
            v.initItem(item);

            // For the two size labels, the input is filled from totalHeightMM or totalWidthMM of
            // the WHData parameters and locked against editing.
            if (item.label.CompareTo("总高") == 0)
            {
                InputField inputField_c = v.gameObject.GetComponentInChildren<InputField>();
                if (inputField_c != null)
                {
                    inputField_c.text = drawPictureParameter.totalHeightMM.ToString();
                    inputField_c.interactable = false;
                }
            }
            else if (item.label.CompareTo("总宽") == 0)
            {
                InputField inputField_k = v.gameObject.GetComponentInChildren<InputField>();
                if (inputField_k != null)
                {
                    inputField_k.text = drawPictureParameter.totalWidthMM.ToString();
                    inputField_k.interactable = false;
                }
            }
            id++;
        }
        // 3 is the column count used for the row calculation.
        SetGridHeight(3);
    }

    /// <summary>
    /// Reads the whole file as text, or returns the string "error" when the file does not exist;
    /// callers test for that value rather than for null.
    /// </summary>
    private string LoadFile(string fullPath)
    {
        string ls_Text;
        System.IO.FileInfo t = new System.IO.FileInfo(fullPath);
        if (!t.Exists)
        {
            return "error";
        }
        System.IO.StreamReader sr = null;
        sr = System.IO.File.OpenText(fullPath);
        ls_Text = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        return ls_Text;
    }

    /// <summary>
    /// Sizes the format panel and this item to fit the grid, with rows being the ceiling of formats
    /// over num. Example: 7 formats including the skipped label leave 6, and (6 + 3 - 1) / 3 = 2
    /// rows, so the panel is 2 cell heights plus 32 and the item is 200 taller than that.
    /// </summary>
    public void SetGridHeight(int num)
    {
        var gridLayoutGroup = TargetGroup.GetComponent<GridLayoutGroup>();
        float formatCnt = _productInfoKS.OrderFormats.Count;
        if (hasTangShu)
        {
            formatCnt -= 1;
        }
        int rowCnt = (int)(formatCnt + num - 1) / num;
        float height = rowCnt * gridLayoutGroup.cellSize.y;
        height = height + 32;
        orderFormatsPanelGameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, height);
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height + 200);
    }

    //订购信息，包括客户姓名 联系电话 地址 备注
    public delegate void onOtherInfoChangedEventHandler(string otherInfo);

    //产品信息选择完毕后传出
    public delegate void onProductInfoKSChangedEventHandler(ProductInfoKS productInfoKS);

    //订单个数改变时传出
    public delegate void onCountChangedEventHandler(int count);
}
