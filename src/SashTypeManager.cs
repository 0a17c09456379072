/*
 * Picker that lets the user choose a glass count and then one sash code for that count, reporting
 * the chosen code through OnSashType. Awake fills the code table, loads the item prefab, wires the
 * buttons, highlights the current count and rebuilds the item list; SetSashGlassCount repeats
 * those last three steps. Each item is a button named after its code, and a click stores that name
 * in sashType and recolours the items so only the match is highlighted. OK and Cancel both destroy
 * the whole panel, and Cancel reports an empty string.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 窗扇类型选择器
/// </summary>
public class SashTypeManager : MonoBehaviour
{
    /// <summary>
    /// At most one of these count images is tinted selectColor, the one matching
    /// currentSashGlassCount.
    /// </summary>
    public Image twoCountImage;
    public Image threeCountImage;
    public Image fourCountImage;
    public Image sixCountImage;
    public Image eightCountImage;
    public Button button_Ok;
    public Button button_Cancel;
    public GameObject group;
    public event System.Action<string> OnSashType;

    private UnityEngine.Object sashItemPrefab;

    /// <summary>
    /// 窗扇对象的类型编码
    /// </summary>
    string sashType = "00-11-220";
    Color normalColor = new Color(1, 1, 1, 1);
    Color selectColor = new Color(1, 0.5f, 0.3f, 1);
    /// <summary>
    /// Starts at 2, whose list contains the default sashType, so OK reports that code when no item
    /// was clicked.
    /// </summary>
    int currentSashGlassCount = 2;
    string sashPrefabPath = "Prefab/AnyFrame/GUI/SashItem";
    string textureResPath = "Textures/SashOpenWay/GlassSashLeaf/";

    /// <summary>
    /// 玻璃窗扇的名字
    /// </summary>
    Dictionary<int, List<string>> sashNamesGroup = new Dictionary<int, List<string>>();
    void Awake()
    {
        // The code table and prefab must be ready before LoadCurrentSashs runs; an exception, for
        // example from an unassigned image or group, is logged and leaves the panel only partly
        // set up.
        try
        {
            InitSashNameData();
            InitData();
            if (button_Ok != null)
            {
                button_Ok.onClick.AddListener(() => this.OnButtonOk());
            }
            if (button_Cancel != null)
            {
                button_Cancel.onClick.AddListener(() => this.OnButtonCancel());
            }
            UpdateSashCount();
            CleanSashs();
            LoadCurrentSashs();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Awake Error:" + ex);
        }
    }
    /// <summary>
    /// The table has keys 2, 3, 4 and 6 only, so a count of 8 highlights its image but loads no
    /// items; each code is used as an item name and as a sprite file name.
    /// </summary>
    void InitSashNameData()
    {
        List<string> list2 = new List<string>();
        list2.Add("00-11");
        list2.Add("01-10");
        list2.Add("00-11-220");
        list2.Add("00-11-221");
        list2.Add("01-10-221");
        sashNamesGroup.Add(2, list2);
        List<string> list3 = new List<string>() { "00-11-20", "00-11-20-320", "00-11-20-320-422" };
        sashNamesGroup.Add(3, list3);
        List<string> list4 = new List<string>();
        list4.Add("00-11-21-30");
        list4.Add("01-10-20-31");
        list4.Add("00-11-21-30-420-523");
        list4.Add("00-11-21-30-421-522");
        list4.Add("01-10-20-31-421-522");
        sashNamesGroup.Add(4, list4);
        List<string> list6 = new List<string>() { "01-10-21-31-40-51-621-724", "01-11-20-30-41-51-622-723", "01-11-22-32-41-51-602-703" };
        sashNamesGroup.Add(6, list6);
    }
    void InitData()
    {
        //Loading
        sashItemPrefab = Resources.Load(sashPrefabPath, typeof(GameObject));
    }
    private void OnButtonCancel()
    {
        if (OnSashType != null)
        {
            OnSashType(string.Empty);
        }
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            // With a CanvasGroup, Destroy is scheduled 0.5 s after the 0.5 s fade ends, so the
            // panel disappears about one second after the click.
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                Destroy(gameObject,0.5f);
            });
        }
        else
            Destroy(gameObject, 0.5f);
    }
    private void OnButtonOk()
    {
        if (OnSashType != null)
        {
            OnSashType(sashType);
        }
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                Destroy(gameObject, 0.5f);
            });
        }
        else
            Destroy(gameObject, 0.5f);
    }
    /// <summary>
    /// Only recolours the existing items and does not rebuild them.
    /// </summary>
    void SetSashType(string _value)
    {
        sashType = _value;
        UpdateSashs();
    }
    /// <summary>
    /// sashType is not reset here, so OK can still report a code chosen under the previous count.
    /// </summary>
    public void SetSashGlassCount(int _value)
    {
        currentSashGlassCount = _value;
        UpdateSashCount();
        CleanSashs();
        LoadCurrentSashs();
    }

    void UpdateSashCount()
    {
        twoCountImage.color = normalColor;
        threeCountImage.color = normalColor;
        fourCountImage.color = normalColor;
        sixCountImage.color = normalColor;
        eightCountImage.color = normalColor;
        if (currentSashGlassCount == 2)
        {
            twoCountImage.color = selectColor;
        }
        else if (currentSashGlassCount == 3)
        {
            threeCountImage.color = selectColor;
        }
        else if (currentSashGlassCount == 4)
        {
            fourCountImage.color = selectColor;
        }
        else if (currentSashGlassCount == 6)
        {
            sixCountImage.color = selectColor;
        }
        else if (currentSashGlassCount == 8)
        {
            eightCountImage.color = selectColor;
        }
    }
    void UpdateSashs()
    {
        // GetComponentsInChildren skips inactive children and would include an Image on group
        // itself; matching uses the GameObject name that LoadCurrentSashs set to the code.
        var list = group.GetComponentsInChildren<Image>();
        var nlist = list.ToList<Image>();
        Image targetImage = null;
        nlist.ForEach(item => {
            item.color = normalColor;
            if (item.transform.name == sashType)
            {
                targetImage = item;
            }
        });
        if (targetImage != null)
        {
            targetImage.color = selectColor;
        }
    }
    void LoadCurrentSashs()
    {
        if (sashNamesGroup.ContainsKey(currentSashGlassCount))
        {
            var list = sashNamesGroup[currentSashGlassCount];
            list.ForEach(item => {
                // For count 3 and code 00-11-20 the sprite path is
                // Textures/SashOpenWay/GlassSashLeaf/3/00-11-20; if no sprite exists there, the
                // image gets a null sprite.
                var obj = Instantiate(sashItemPrefab, group.transform) as GameObject;
                obj.name = item;
                var image = obj.GetComponent<Image>();
                var texture = Resources.Load(textureResPath+currentSashGlassCount+"/"+ item, typeof(Sprite)) as Sprite;
                image.sprite = texture;
                var btn = obj.GetComponent<Button>();
                btn.onClick.AddListener(() => {
                    // btn.name is the item's GameObject name, so the click passes the item's code.
                    SetSashType(btn.name);
                });
            });
        }
    }
    void CleanSashs()
    {
        GameObject go = group;
        int cCount = go.transform.childCount;
        // Destroy is deferred to the end of the frame, so old items still exist, and can still
        // match in UpdateSashs, while LoadCurrentSashs adds the new ones in the same call.
        for (int i = cCount - 1; i >= 0; i--)
        {
            Destroy(go.transform.GetChild(i).gameObject);
        }
    }
}
