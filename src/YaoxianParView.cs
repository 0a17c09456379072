/*
 * Parameter dialog for three YaoXian custom flow path profiles; the _yaoxianType controller
 * selects the tab. Awake fills every tab with defaults, and the Show methods pick a tab. On
 * confirm, the selected tab's fields are parsed, divided by 1000 and passed to the matching
 * CustomFlowPathBean polygon builder. The polygon is dispatched as an OpCreateCustomFlowPath
 * operation right after an ActivityNothing event, then the view closes. Cancel only closes.
 */
using DestMath;
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;
using Design;



class YaoxianParView : BaseView
{
  private Design.UIYaoxianParView _view;
  protected override void Start()
  {
    base.Start();
   

  }

  protected override GComponent GetUIInstance()
  {
    return _view;
  }
  protected override void Awake()
  {
    UIPackage.AddPackage("UI/Design");
    DesignBinder.BindAll();
    _view = UIYaoxianParView.CreateInstance();

    GRoot.inst.AddChild(_view);
    AddMask(0.4f, false);

    _view._btnConfirm.onClick.Add(OnConfirm);
    _view._btnCancel.onClick.Add(OnCancel);

    // Defaults for each tab: the _txt fields belong to tab 0, the _tixing fields to tab 1 and the
    // _tuxing fields to tab 2. All are entered in the unit that OnConfirm divides by 1000.
    _view._txtx1._input.text = 100 + string.Empty;
    _view._txty1._input.text = 100 + string.Empty;
    _view._tixingx1._input.text = 600 + string.Empty;
    _view._tixingx2._input.text = 50 + string.Empty;
    _view._tixingx3._input.text = 500 + string.Empty;
    _view._tixingy1._input.text = 400 + string.Empty;
    _view._tixingy2._input.text = 100 + string.Empty;
    _view._tixingy3._input.text = 100 + string.Empty;

    _view._tuxingx1._input.text = 40 + string.Empty;
    _view._tuxingx2._input.text = 40 + string.Empty;
    _view._tuxingy1._input.text = 120 + string.Empty;
    _view._tuxingy2._input.text = 40 + string.Empty;
    _view._tuxingy3._input.text = 40 + string.Empty;



    base.Awake();
  }

  private void OnCancel(EventContext context)
  {

    CloseView();
  }

  private void OnConfirm(EventContext context)
  {

    // Each block handles one tab index. An index outside 0 to 2 dispatches nothing, and the view
    // still closes.
    if (_view._yaoxianType.selectedIndex == 0)
    {
      float edgeLength = UnitConversion.convertFloat(_view._txtx1._input.text);

      float closureThickness =
        UnitConversion.convertFloat(_view._txty1._input.text);

      // All three tabs send the same pair in the same order: ActivityNothing, then the ActivityOp
      // that carries the polygon and Type.YaoXian. With the defaults, tab 0 calls
      // GetYaoXian1Polygon(0.1, 0.1).
      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp,
                                       SunHouseOp.OpCreateCustomFlowPath,
                                       CustomFlowPathBean.GetYaoXian1Polygon(edgeLength / 1000f, closureThickness / 1000f),
                                       CustomFlowPathBean.Type.YaoXian));
    }


    if (_view._yaoxianType.selectedIndex == 1)
    {
      // With the defaults 600, 50, 500, 400, 100 and 100, the builder gets 0.6, 0.05, 0.5, 0.4,
      // 0.1 and 0.1 in x1, x2, x3, y1, y2, y3 order.
      float tixingx1 = UnitConversion.convertFloat(_view._tixingx1._input.text);
      float tixingx2 = UnitConversion.convertFloat(_view._tixingx2._input.text);
      float tixingx3 = UnitConversion.convertFloat(_view._tixingx3._input.text);

      float tixingy1 = UnitConversion.convertFloat(_view._tixingy1._input.text);
      float tixingy2 = UnitConversion.convertFloat(_view._tixingy2._input.text);
      float tixingy3 = UnitConversion.convertFloat(_view._tixingy3._input.text);


      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp,
                                       SunHouseOp.OpCreateCustomFlowPath,
                                       CustomFlowPathBean.GetYaoXian2Polygon(tixingx1/1000f, tixingx2/1000f, tixingx3/1000f,
                                       tixingy1/1000f, tixingy2/1000f, tixingy3/1000f),
                                       CustomFlowPathBean.Type.YaoXian));
    }


    if (_view._yaoxianType.selectedIndex == 2)
    {

      // With the defaults 40, 40, 120, 40 and 40, the builder gets 0.04, 0.04, 0.12, 0.04 and 0.04
      // in x1, x2, y1, y2, y3 order.
      float tuxingx1 = UnitConversion.convertFloat(_view._tuxingx1._input.text);
      float tuxingx2 = UnitConversion.convertFloat(_view._tuxingx2._input.text);
      float tuxingy1 = UnitConversion.convertFloat(_view._tuxingy1._input.text);
      float tuxingy2 = UnitConversion.convertFloat(_view._tuxingy2._input.text);
      float tuxingy3 = UnitConversion.convertFloat(_view._tuxingy3._input.text);


      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
      App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp,
                                     SunHouseOp.OpCreateCustomFlowPath,
                                     CustomFlowPathBean.GetYaoXian3Polygon(tuxingx1 / 1000f, tuxingx2 / 1000f
                                     , tuxingy1 / 1000f, tuxingy2 / 1000f, tuxingy3 / 1000f),
                                     CustomFlowPathBean.Type.YaoXian));
    }

    // Runs for every tab, even when no block matched.
    CloseView();
  }

  public void ShowCommonPar()
  {
    _view._yaoxianType.selectedIndex = 0;
  }

  /// <summary>
  /// Selects tab 1, which OnConfirm reads from the _tixing fields.
  /// </summary>
  public void ShowJietiPar()
  {
    _view._yaoxianType.selectedIndex = 1;
  }

  /// <summary>
  /// Selects tab 2, which OnConfirm reads from the _tuxing fields.
  /// </summary>
  public void ShowTixingPar()
  {
    _view._yaoxianType.selectedIndex = 2;
  }
}
