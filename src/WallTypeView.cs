/*
 * Dialog that picks a wall type for one plane. Each of its three buttons calls FillWallModel on
 * the stored SunHousePlaneBean with a different WallType, then closes the view.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using FairyGUI;
using UnityEngine;

class WallTypeView : BaseView
{
  private Design.UIWallTypeView _view;
  private SunHousePlaneBean     _plane;

  protected override GComponent GetUIInstance()
  {
    return _view;
  }

  protected override void Awake()
  {
    UIPackage.AddPackage("UI/Design");
    Design.DesignBinder.BindAll();
    _view = Design.UIWallTypeView.CreateInstance();
    GRoot.inst.AddChild(_view);

    _view._btnDls.onClick.Add(OnDls);
    _view._btnQiqiang.onClick.Add(OnQiqiang);
    _view._btnZhuanqiang.onClick.Add(OnZhuanqiang);

    AddMask(0.4f, true);
    base.Awake();
  }

  /// <summary>
  /// Must be called with the target plane before any button is clicked, because the handlers call
  /// _plane without a null check.
  /// </summary>
  public void UpdateView(SunHousePlaneBean bean)
  {
    _plane = bean;
  }

  private void OnDls(EventContext context)
  {
    _plane.FillWallModel(null, SunHousePlaneBean.WallType.Dalishi);
    CloseView();
  }


  private void OnQiqiang(EventContext context)
  {
    _plane.FillWallModel(null, SunHousePlaneBean.WallType.QiQiang);
    CloseView();
  }

  private void OnZhuanqiang(EventContext context)
  {
    _plane.FillWallModel(null, SunHousePlaneBean.WallType.ZhuanQiang);
    CloseView();
  }
  protected override void Start()
  {
    base.Start();
  }

}
