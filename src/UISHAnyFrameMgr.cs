/*
 * Drives a dialog for choosing a frame shape, entering its dimensions and returning a filled
 * parameter object. Awake loads two prefabs, wires the buttons, caches each group tab's Text and
 * underline, then builds the first group and hides the large panel. Choosing a group rebuilds one
 * icon item per FrameItem in that group. Choosing an item or a shortcut sets targetFrame and
 * builds one input row per described property of the type named by its frameName. OK creates that
 * type by reflection, copies each row's value into the property whose Description matches the
 * row's name, raises OnAnyFrameDetermined and closes.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 任意框体
/// </summary>
public class UISHAnyFrameMgr : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and hidden by both close paths.
    /// </summary>
    GameObject backGround;
    //基本信息
    //--------------
    /// <summary>
    /// 确定按钮
    /// </summary>
    public Button button_Ok;

    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button button_Cancel;

    /// <summary>
    /// 框体配置
    /// </summary>
    private FramesConfig framesConfig;

    /// <summary>
    /// 框体按钮
    /// </summary>
    private UnityEngine.Object frameItemPrefab;

    /// <summary>
    /// 参数按钮
    /// </summary>
    private UnityEngine.Object frameParaItemPrefab;

    /// <summary>
    /// 当前框体分组
    /// </summary>
    private FrameGroupEnum currentFrameGroupEnum = FrameGroupEnum.FrameThree;

    /// <summary>
    /// 当前框体分组列表
    /// </summary>
    private List<FrameItem> currentFrameList;

    /// <summary>
    /// 目标框体
    /// </summary>
    private FrameItem targetFrame;

    //框体选择大界面
    //--------------
    /// <summary>
    /// 框体参数布局
    /// </summary>
    public GameObject FrameParaContainers;

    /// <summary>
    /// 进入大界面
    /// </summary>
    public Button EnterAllFrameBtn;

    /// <summary>
    /// 框体图标
    /// </summary>
    public RawImage FrameIcon;

    /// <summary>
    /// 快捷键1：矩形框
    /// </summary>
    public Button FrameRectBtn;

    /// <summary>
    /// 快捷键2：右上梯度框
    /// </summary>
    public Button FrameTrapOnRightUpBtn;

    /// <summary>
    /// 快捷键3：合开的五边形
    /// </summary>
    public Button FramePentagonCCBtn;

    /// <summary>
    /// 快捷键4：矩形顶部弧形的框
    /// </summary>
    public Button FrameRectTopArcBtn;

    //框体选择大界面
    //--------------
    /// <summary>
    /// 大界面
    /// </summary>
    public GameObject AllFramePanel;

    /// <summary>
    /// 框体容器
    /// </summary>
    public GameObject FrameContainers;

    /// <summary>
    /// 返回主界面
    /// </summary>
    public Button EnterMainBtn;

    /// <summary>
    /// 三边框体
    /// </summary>
    public Button LoadThreeBtn;

    /// <summary>
    /// 四边框体
    /// </summary>
    public Button LoadFourBtn;

    /// <summary>
    /// 五边框体
    /// </summary>
    public Button LoadFiveBtn;

    /// <summary>
    /// 六边框体
    /// </summary>
    public Button LoadSixBtn;

    /// <summary>
    /// 弧形框体
    /// </summary>
    public Button LoadArcBtn;

    /// <summary>
    /// 其他
    /// </summary>
    public Button LoadOtherBtn;

    /// <summary>
    /// 三边字体
    /// </summary>
    private Text LoadThreeText;

    /// <summary>
    /// 四边字体
    /// </summary>
    private Text LoadFourText;

    /// <summary>
    /// 五边字体
    /// </summary>
    private Text LoadFiveText;

    /// <summary>
    /// 六边字体
    /// </summary>
    private Text LoadSixText;

    /// <summary>
    /// 弧形字体
    /// </summary>
    private Text LoadArcText;

    /// <summary>
    /// 其他字体
    /// </summary>
    private Text LoadOtherText;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadThreeLine;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadFourLine;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadFiveLine;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadSixLine;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadArcLine;

    /// <summary>
    /// 底线
    /// </summary>
    private Image LoadOtherLine;

    /// <summary>
    /// 选中颜色
    /// </summary>
    private Color loadColor = Color.red;


    /// <summary>
    /// Raised from OnButtonOk once every row has been copied into the parameter object.
    /// </summary>
    public event Action<AnyFrameParameter> OnAnyFrameDetermined;

    public void Awake()
    {
        Debug.Log("UIMono Awake Time:" + Time.realtimeSinceStartup);

        //初始化对象
        framesConfig = FramesConfig.GetInstance();
        // Both prefabs come from a Resources folder; a wrong path gives null, and the later
        // Instantiate calls would then throw.
        frameItemPrefab = UnityEngine.Resources.Load("Prefab/AnyFrame/UI/UIFrameItem", typeof(GameObject));
        frameParaItemPrefab = UnityEngine.Resources.Load("Prefab/AnyFrame/UI/UIParaItem", typeof(GameObject));

        //基本按键
        button_Ok.onClick.AddListener(OnButtonOk);
        button_Cancel.onClick.AddListener(OnButtonCancel);

        //进入大界面
        EnterAllFrameBtn.onClick.AddListener(DoLoadAllFramePanel);

        //快速选择框体
        FrameRectBtn.onClick.AddListener(() => { DoFastLoadFrame(FrameRectBtn); });
        // Each shortcut passes its own Button because DoFastLoadFrame picks the frame by that
        // button's GameObject name, not by the field it came from.
        FrameTrapOnRightUpBtn.onClick.AddListener(() => { DoFastLoadFrame(FrameTrapOnRightUpBtn); });
        FramePentagonCCBtn.onClick.AddListener(() => { DoFastLoadFrame(FramePentagonCCBtn); });
        FrameRectTopArcBtn.onClick.AddListener(() => { DoFastLoadFrame(FrameRectTopArcBtn); });

        //大界面
        EnterMainBtn.onClick.AddListener(DoUnLoadAllFramePanel);
        // The group tabs work the same way: DoLoadFrameGroup switches on the button's GameObject
        // name, so each tab must be named one of FrameThree, FrameFour, FrameFive, FrameSix,
        // FrameArc or FrameOther.
        LoadThreeBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadThreeBtn); });
        LoadFourBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadFourBtn); });
        LoadFiveBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadFiveBtn); });
        LoadSixBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadSixBtn); });
        LoadArcBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadArcBtn); });
        LoadOtherBtn.onClick.AddListener(() => { DoLoadFrameGroup(LoadOtherBtn); });

        // The label is the first Text found under each tab; ResetFrameType and DoLoadFrameGroup
        // recolour these cached references.
        LoadThreeText = LoadThreeBtn.transform.GetComponentInChildren<Text>();
        LoadFourText = LoadFourBtn.transform.GetComponentInChildren<Text>();
        LoadFiveText = LoadFiveBtn.transform.GetComponentInChildren<Text>();
        LoadSixText = LoadSixBtn.transform.GetComponentInChildren<Text>();
        LoadArcText = LoadArcBtn.transform.GetComponentInChildren<Text>();
        LoadOtherText = LoadOtherBtn.transform.GetComponentInChildren<Text>();

        // Each tab needs a child at Text/Line. If Find returns null, GetComponent throws and Awake
        // stops here, leaving the remaining caches unset.
        LoadThreeLine = LoadThreeBtn.transform.Find("Text/Line").GetComponent<Image>();
        LoadFourLine = LoadFourBtn.transform.Find("Text/Line").GetComponent<Image>();
        LoadFiveLine = LoadFiveBtn.transform.Find("Text/Line").GetComponent<Image>();
        LoadSixLine = LoadSixBtn.transform.Find("Text/Line").GetComponent<Image>();
        LoadArcLine = LoadArcBtn.transform.Find("Text/Line").GetComponent<Image>();
        LoadOtherLine = LoadOtherBtn.transform.Find("Text/Line").GetComponent<Image>();

        // Must run after the Text and Line caches are filled, because ResetData recolours them. It
        // builds the three-sided group as the default view before the large panel is hidden.
        DoLoadFrameGroup(LoadThreeBtn);
        AllFramePanel.SetActive(false);
    }

    /// <summary>
    /// DoLoadFrameGroup
    /// </summary>
    /// <param name="loadThreeBtn"></param>
    private void DoLoadFrameGroup(Button loadThreeBtn)
    {
        // Clears the tab highlights, the previous group's items and the parameter rows.
        // targetFrame is left as it was.
        ResetData();

        // An unrecognised name leaves currentFrameGroupEnum at its previous value with no tab
        // highlighted, so the previous group is rebuilt.
        switch (loadThreeBtn.name)
        {
            case "FrameThree":
                currentFrameGroupEnum = FrameGroupEnum.FrameThree;
                LoadThreeText.color = loadColor;
                LoadThreeLine.color = loadColor;
                break;
            case "FrameFour":
                currentFrameGroupEnum = FrameGroupEnum.FrameFour;
                LoadFourText.color = loadColor;
                LoadFourLine.color = loadColor;
                break;
            case "FrameFive":
                currentFrameGroupEnum = FrameGroupEnum.FrameFive;
                LoadFiveText.color = loadColor;
                LoadFiveLine.color = loadColor;
                break;
            case "FrameSix":
                currentFrameGroupEnum = FrameGroupEnum.FrameSix;
                LoadSixText.color = loadColor;
                LoadSixLine.color = loadColor;
                break;
            case "FrameArc":
                currentFrameGroupEnum = FrameGroupEnum.FrameArc;
                LoadArcText.color = loadColor;
                LoadArcLine.color = loadColor;
                break;
            case "FrameOther":
                currentFrameGroupEnum = FrameGroupEnum.FrameOther;
                LoadOtherText.color = loadColor;
                LoadOtherLine.color = loadColor;
                break;
            default:
                break;
        }

        // Filters the config list by group and sorts it by id; for example, ids 3, 1 and 2 become
        // items in the order 1, 2, 3. The FrameItem objects are the config's own, so the
        // gameObject link set below is written onto the shared entries.
        this.currentFrameList = framesConfig.FramesList.Where(item => item.groupEnum == currentFrameGroupEnum).OrderBy(item => item.id).ToList();

        this.currentFrameList.ForEach((item) =>
        {
            // Each item's new GameObject is stored on it so that DoLoadFrame can map a click back
            // to its FrameItem and CleanFrames can destroy it.
            GameObject frameItem = Instantiate(frameItemPrefab) as GameObject;
            item.gameObject = frameItem;
            frameItem.transform.SetParent(FrameContainers.transform);
            frameItem.GetComponentInChildren<Text>().text = item.description;
            // LoadFrameIcon does all of its work on its first step, so the icon is set during this
            // call.
            StartCoroutine(LoadFrameIcon(item, frameItem.GetComponentInChildren<RawImage>()));
            Button itemButton = frameItem.GetComponent<Button>();
            itemButton.onClick.AddListener(() => { DoLoadFrame(frameItem); });
        });
    }

    /// <summary>
    /// 加载框体到参数面板
    /// </summary>
    /// <param name="targetObject"></param>
    private void DoLoadFrame(GameObject targetObject)
    {
        // Rows from any earlier choice are destroyed before the new ones are built.
        CleanFrameParas();
        // Matches by GameObject reference, which is distinct for each item because every item was
        // instantiated separately.
        this.targetFrame = this.currentFrameList.Find(item => item.gameObject == targetObject);
        StartCoroutine(LoadFrameIcon(targetFrame, FrameIcon));
        LoadFramePara(targetFrame);
        // Closing the large panel returns to the parameter view, which now holds the new rows.
        DoUnLoadAllFramePanel();
    }

    /// <summary>
    ///  除了 AllFramePanel 界面外，一键可以加载的框体
    /// </summary>
    /// <param name="_button"></param>
    private void DoFastLoadFrame(Button _button)
    {
        // Only the parameter rows are cleared; the group list and its highlight stay for the large panel.
        CleanFrameParas();
        // An empty name marks a button whose name is none of Rect, TrapOnTopRight, PentagonCC or
        // RectTopArc.
        string targetFrameName = string.Empty;
        switch (_button.name)
        {
            case "Rect":
                targetFrameName = "AnyFrameParameter_Rectangle";
                break;

            case "TrapOnTopRight":
                targetFrameName = "AnyFrameParameter_RightTrapeziumOnTopRight";
                break;

            case "PentagonCC":
                targetFrameName = "AnyFrameParameter_PentagonCC";
                break;

            case "RectTopArc":
                targetFrameName = "AnyFrameParameter_RectangleTopArc";
                break;

            default:
                break;
        }

        // An unknown button returns here after the rows have already been cleared, leaving
        // targetFrame as before but with no rows.
        if (targetFrameName == string.Empty)
        {
            return;
        }
        // Searches the whole config rather than the current group, so a shortcut works whichever
        // group tab is active, and the first entry with that frameName wins. If none matches,
        // targetFrame and the icon stay as they were while the rows are gone.
        int frameindex = this.framesConfig.FramesList.FindIndex(item => item.frameName == targetFrameName);
        if (frameindex >= 0)
        {
            targetFrame = this.framesConfig.FramesList[frameindex];
            StartCoroutine(LoadFrameIcon(targetFrame, FrameIcon));
            LoadFramePara(targetFrame);
        }
    }

    /// <summary>
    /// 加载到面板上
    /// </summary>
    /// <param name="item"></param>
    private void LoadFramePara(FrameItem item)
    {
        //属性列表倒序
        List<PropertyInfo> paraPropertyList = System.Type.GetType("Assets.Scripts.Comm." + item.frameName + "," + System.Reflection.Assembly.GetExecutingAssembly()).GetProperties().ToList();
        // The type is resolved from frameName inside Assets.Scripts.Comm of this assembly; a name
        // with no such type gives null, and GetProperties throws. Rows are created in reverse of
        // the order reflection returned.
        paraPropertyList.Reverse();

        paraPropertyList.ForEach((para) =>
        {
            // Only properties that carry a DescriptionAttribute get a row; the others are skipped.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])para.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                GameObject paraItem = Instantiate(frameParaItemPrefab, this.FrameParaContainers.transform) as GameObject;
                // The row's GameObject name becomes the description, and OnButtonOk uses it as the
                // key for finding the property to fill.
                paraItem.name = attributes[0].Description;
                // The visible label adds a millimetre unit, which matches the 0.001 scaling
                // applied in OnButtonOk.
                paraItem.GetComponentInChildren<Text>().text = attributes[0].Description + "(mm):";
            }
        });
    }

    /// <summary>
    /// Hides only the large panel; the current group's items stay built for the next visit.
    /// </summary>
    private void DoUnLoadAllFramePanel()
    {
        AllFramePanel.SetActive(false);
    }

    private void DoLoadAllFramePanel()
    {
        AllFramePanel.SetActive(true);
    }

    /// <summary>
    /// Called only from DoLoadFrameGroup; it leaves targetFrame and currentFrameGroupEnum
    /// untouched.
    /// </summary>
    private void ResetData()
    {
        ResetFrameType();
        CleanFrames();
        CleanFrameParas();
    }

    /// <summary>
    /// 取消
    /// </summary>
    private void OnButtonCancel()
    {
        // Closes without raising any event; backGround must have been set by OnEnable.
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            backGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 确定
    /// </summary>
    private void OnButtonOk()
    {
        // Nothing happens until a frame has been chosen through an item or a shortcut, and the
        // dialog stays open.
        if (targetFrame == null)
        {
            return;
        }

        //通过Activator.CreateInstance根据名称创建对象
        Type type = System.Type.GetType("Assets.Scripts.Comm." + targetFrame.frameName + "," + System.Reflection.Assembly.GetExecutingAssembly());

        // The object is built from the same type name that produced the rows; a type not derived
        // from AnyFrameParameter makes the cast throw.
        AnyFrameParameter frame = (AnyFrameParameter)Activator.CreateInstance(type);
        frame.FrameTypeName = "AnyFrame";
        // frameTypeName must match an AnyFrameType member name exactly, or Enum.Parse throws and
        // no event is raised.
        frame.FrameType = (AnyFrameType)Enum.Parse(typeof(AnyFrameType), targetFrame.frameTypeName);

        // Walks the rows in child order and skips any row without an InputField.
        for (int i = 0; i < this.FrameParaContainers.transform.childCount; i++)
        {
            GameObject _targetGameObject = this.FrameParaContainers.transform.GetChild(i).gameObject;
            InputField _inputField = _targetGameObject.GetComponentInChildren<InputField>();
            if (_inputField != null)
            {
                // double.Parse throws on an empty or non-numeric field, which stops OK before the
                // event is raised or the dialog closes.
                double inputValue = double.Parse(_inputField.text) * 0.001f;

                List<PropertyInfo> paraPropertyList = frame.GetType().GetProperties().ToList();
                paraPropertyList.ForEach((para) =>
                {
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])para.GetCustomAttributes(typeof(DescriptionAttribute), false);

                    // Every property whose first Description equals the row's name receives the
                    // value; if no property matches, the entry is ignored.
                    if (attributes != null && attributes.Length > 0 && attributes[0].Description == _targetGameObject.name)
                    {
                        // Example: an entry of 1500 is stored as 1.5 on the matching property.
                        para.SetValue(frame, double.Parse(_inputField.text) * 0.001f, null);
                    }
                });

            }
        }
        // Raised before the fade, so subscribers get the frame while the dialog is still shown.
        OnAnyFrameDetermined(frame);

        //约束当前编辑的面板是否存在CanvasGroup
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            backGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        Debug.Log("33333333333333333333");
        // Fetched on every enable and kept for both close paths.
        backGround = VirtualSunHouseHelper.BackgroundPanel;
        backGround.SetActive(true);
    }

    /// <summary>
    /// 清除之前选择的框体状态
    /// </summary>
    private void ResetFrameType()
    {
        // Sets every tab's label and underline back to black before DoLoadFrameGroup turns the
        // chosen one red, so at most one tab is highlighted.
        Color blackColor = Color.black;
        LoadThreeText.color = blackColor;
        LoadThreeLine.color = blackColor;
        LoadFourText.color = blackColor;
        LoadFourLine.color = blackColor;
        LoadFiveText.color = blackColor;
        LoadFiveLine.color = blackColor;
        LoadSixText.color = blackColor;
        LoadSixLine.color = blackColor;
        LoadArcText.color = blackColor;
        LoadArcLine.color = blackColor;
        LoadOtherText.color = blackColor;
        LoadOtherLine.color = blackColor;
    }

    /// <summary>
    /// CleanFrames
    /// </summary>
    private void CleanFrames()
    {
        //用于清空已经赋值的对象
        if (currentFrameList == null)
        {
            return;
        }
        // Destroys each item's GameObject; Unity defers Destroy to the end of the frame, so the
        // objects disappear then.
        for (int i = currentFrameList.Count - 1; i >= 0; i--)
        {
            if (currentFrameList[i].gameObject != null)
            {
                Destroy(currentFrameList[i].gameObject);
            }
        }
        // Empties the old list, which DoLoadFrameGroup then replaces with a newly built one.
        currentFrameList.Clear();
    }

    /// <summary>
    /// 清除参数实体
    /// </summary>
    private void CleanFrameParas()
    {
        //用于清空已经赋值的对象
        for (int i = FrameParaContainers.transform.childCount - 1; i >= 0; i--)
        {
            // Destroy is deferred to the end of the frame, so childCount does not drop at once,
            // and rows built right after in the same frame sit beside the old ones until then.
            Destroy(FrameParaContainers.transform.GetChild(i).gameObject);
        }
    }

    private IEnumerator LoadFrameIcon(FrameItem _item, RawImage _rawImage)
    {
        // Cleared first so that a missing texture leaves the image blank instead of showing the
        // previous icon.
        _rawImage.texture = null;
        // The path is built from the group's numeric enum value and the icon name; for example,
        // value 2 with icon abc gives Textures/AnyFrame/Types/2/abc. The load is synchronous.
        Texture2D targetTexture2D = (Texture2D)UnityEngine.Resources.Load("Textures/AnyFrame/Types/" + (int)_item.groupEnum + "/" + _item.iconName);
        if (targetTexture2D != null)
        {
            _rawImage.texture = targetTexture2D;
        }
        // The only yield comes after the texture is set, so all of the work happens when
        // StartCoroutine is called.
        yield return null;

    }

}
