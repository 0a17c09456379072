/*
 * Hosts the property panel that shows and edits whichever element is selected. Awake loads the
 * Design UI package, creates the panel, adds it to the UI root and then builds one helper per
 * element kind, each given this view as its parent. One controller on the panel decides which
 * sub-page is visible. Each Update method first switches that controller to its page and then
 * hands the data object to the matching helper. Start resets the controller to page 0, the empty
 * default.
 */
using SunHouse.Bean;
using UnityEngine;
using Design;
using SunHouse.Event;

public class AttributeView : BaseView
{
    /// <summary>
    /// Created in Awake and returned by both GetUIInstance and View. Every helper reaches its own
    /// sub-panel through View, so this must exist before any helper is built.
    /// </summary>
    private UIAttributeView _view;

    /// <summary>
    /// One helper per element kind, each built in Awake with this view as parent; the Update
    /// methods below forward to them.
    /// </summary>
    public VertexAttribute VertexAttribute;
    public LiangAttribute LiangAttribute;
    public PlaneAttribute PlaneAttribute;
    public WallAttribute wallAttribute;
    public LineAttribute LineAttribute;
    public DecorationAttribute DecorationAttribute;
    public FlumeAttribute FlumeAttribute;
    public LengthDimensionAttribute LengthDimensionAttribute;
    public CustomFlowPathAttribute CustomFlowPathAttribute;
    public TextDimensionAttribute TextDimensionAttribute;
    public CustomTextureAttribute CustomTextureAttribute;
    public EnvironmentAttribute EnvironmentAttribute;
    public VTextAttribute VTextAttribute;
    public StairAttribute StairAttribute;
    public DownpipeAttribute DownpipeAttribute;

    /// <summary>
    /// Hands the base class the same panel that View returns.
    /// </summary>
    protected override FairyGUI.GComponent GetUIInstance()
    {
        return _view;
    }

    public UIAttributeView View()
    {
        return _view;
    }

    override protected void Awake()
    {
        // The package and its bindings must be registered before CreateInstance, which builds the
        // component from that package.
        FairyGUI.UIPackage.AddPackage("UI/Design");
        DesignBinder.BindAll();
        _view = UIAttributeView.CreateInstance();
        FairyGUI.GRoot.inst.AddChild(_view);

        // base.Awake runs after _view is assigned, so a base-class call to GetUIInstance at this
        // point gets the created panel.
        base.Awake();
        // Each helper's constructor calls View() to attach its button and slider handlers, so
        // these lines must stay after _view is created.
        VertexAttribute = new VertexAttribute(this);
        LiangAttribute = new LiangAttribute(this);
        PlaneAttribute = new PlaneAttribute(this);
        wallAttribute = new WallAttribute(this);
        LineAttribute = new LineAttribute(this);
        DecorationAttribute = new DecorationAttribute(this);
        FlumeAttribute = new FlumeAttribute(this);
        LengthDimensionAttribute = new LengthDimensionAttribute(this);
        CustomFlowPathAttribute = new CustomFlowPathAttribute(this);
        TextDimensionAttribute = new TextDimensionAttribute(this);
        CustomTextureAttribute = new CustomTextureAttribute(this);
        EnvironmentAttribute = new EnvironmentAttribute(this);
        VTextAttribute = new VTextAttribute(this);
        StairAttribute = new StairAttribute(this);
        DownpipeAttribute = new DownpipeAttribute(this);
    }
    override protected void Start()
    {
        base.Start();
        // Starts on the empty page until something is selected.
        UpdateView();
    }
    /// <summary>
    /// Each Update method follows the same pattern: show the page, then pass the object to the
    /// helper, which keeps it so later edits apply to it.
    /// </summary>
    public void UpdateEnvironmentAttribute(EnvironmentBean environmentBean)
    {
        ShowEnvironmentAttribute();
        EnvironmentAttribute.Update(environmentBean);
    }
    public void UpdateVertexAttribute(SunHouseVertexBean sunHouseVertexBean)
    {
        ShowVertexAttribute();
        VertexAttribute.Update(sunHouseVertexBean);
    }
    internal void UpdatePlaneAttribute(SunHousePlaneBean sunHousePlaneBean)
    {
        ShowPlaneAttribute();
        PlaneAttribute.Update(sunHousePlaneBean);
    }
    //刷新梁属性面板
    internal void UpdateLiangAttribute(SunHouseLiangBean sunHouseLiangBean)
    {
        ShowLiangAttribute();
        LiangAttribute.Update(sunHouseLiangBean);
    }
    //刷新墙面属性面板
    internal void UpdateWallAttribute(WallBean wallBean)
    {
        ShowWallAttribute();
        wallAttribute.Update(wallBean);
    }

    //刷新线属性面板
    public void UpdateLineAttribute(CanvasLineBean lineBean)
    {
        ShowLineAttribute();
        LineAttribute.Update(lineBean);
    }
    //刷新装饰属性视图
    public void UpdateDecorationAttribute(DecorationBean decorationBean)
    {
        ShowDecorationAttribute();
        DecorationAttribute.Update(decorationBean);
    }
    public void UpdateFlumeAttribute(FlumeBean flumeBean)
    {
        ShowFlumeAttribute();
        FlumeAttribute.Update(flumeBean);
    }
    public void UpdateDownpipeAttribute(DownpipeBean downpipeBean)
    {
        ShowDownpipeAttribute();
        DownpipeAttribute.Update(downpipeBean);
    }
    public void UpdateDimensionAttribute(LengthDimensionBean bean)
    {
        ShowDimensionAttribute();
        LengthDimensionAttribute.Update(bean);
    }
    public void UpdateCustomFlowPathAttribute(CustomFlowPathBean bean)
    {
        ShowCustomAttribute();
        CustomFlowPathAttribute.Update(bean);
    }
    public void UpdateTextDimensionAttribute(TextDimensionBean bean)
    {
        ShowTextDimension();
        TextDimensionAttribute.Update(bean);
    }
    public void UpdateCustomTextureAttribute(CustomTextureBean bean)
    {
        ShowCustomTexture();
        CustomTextureAttribute.Update(bean);
    }
    public void UpdateStairAttribute(StairsBean bean)
    {
        ShowStair();
        // The stair helper is refreshed through UpdateBean rather than Update, unlike the other
        // kinds.
        StairAttribute.UpdateBean(bean);
    }
    public void UpdateVTextAttribute(VTextBean bean)
    {
        ShowVTextAttribute();
        VTextAttribute.Update(bean);
    }
    //恢复属性面板 默认视图
    public void UpdateView()
    {
        HideAll();
    }
    public void HideAll()
    {
        // Page 0 is the empty panel; both Start and UpdateView lead here.
        _view._AttributeCtr.selectedIndex = 0;
    }
    public void ShowVertexAttribute()
    {
        _view._AttributeCtr.selectedIndex = 1;
    }
    public void ShowLiangAttribute()
    {
        _view._AttributeCtr.selectedIndex = 2;
    }
    public void ShowPlaneAttribute()
    {
        _view._AttributeCtr.selectedIndex = 3;
    }
    public void ShowWallAttribute()
    {
        _view._AttributeCtr.selectedIndex = 4;
    }
    public void ShowLineAttribute()
    {
        _view._AttributeCtr.selectedIndex = 5;
    }
    public void ShowDecorationAttribute()
    {
        _view._AttributeCtr.selectedIndex = 6;
    }
    public void ShowFlumeAttribute()
    {
        _view._AttributeCtr.selectedIndex = 7;
    }
    public void ShowDimensionAttribute()
    {
        _view._AttributeCtr.selectedIndex = 8;
    }
    public void ShowCustomAttribute()
    {
        _view._AttributeCtr.selectedIndex = 9;
    }
    public void ShowTextDimension()
    {
        _view._AttributeCtr.selectedIndex = 10;
    }
    public void ShowCustomTexture()
    {
        _view._AttributeCtr.selectedIndex = 11;
    }
    public void ShowStair()
    {
        // Page numbers do not follow declaration order: stairs use 14, environment 12, vertical
        // text 13 and downpipes 15. A new page needs an index not used here.
        _view._AttributeCtr.selectedIndex = 14;
    }
    /// <summary>
    /// Private, so the environment and VText pages are reached only through their Update methods.
    /// </summary>
    private void ShowEnvironmentAttribute()
    {
        _view._AttributeCtr.selectedIndex = 12;
    }
    private void ShowVTextAttribute()
    {
        _view._AttributeCtr.selectedIndex = 13;
    }

    public void ShowDownpipeAttribute()
    {
        _view._AttributeCtr.selectedIndex = 15;
    }
}
