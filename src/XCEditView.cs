/*
 * Profile picker for a selected beam. It has two virtual lists built from Resources: section
 * shapes and Roman pillar styles, each pairing textures with a newline-separated name file by
 * index. Picking a section shape opens XCParamView and, from a scheduled callback, hands it the
 * beam and preselects the matching shape tab. Picking a pillar style checks that the beam is
 * vertical and dispatches a ChangeXingCai LiangAttributeEvent through the parent's dispatcher.
 * Completed picks and the close button hide the view instead of closing it.
 */
using System;
using System.Text;
using Design;
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;

public class XCEditView : BaseView
{
  /// <summary>
  /// Supplies the dispatcher for pillar changes, so it must be set before a pillar item is clicked.
  /// </summary>
  public AttributeView parent;
 private Design.UIXCEditView _view;

 /// <summary>
 /// Beam being edited. Both lists log an error and do nothing while it is null.
 /// </summary>
 private SunHouseLiangBean liang;

 private GList  xcList;
 private GList  romePillarList;
 private TextAsset xcTextAsset;
 private Texture[] xcTextures;
 private TextAsset rpTextAsset;
 private Texture[] rpTextures;

 private string[] xcNames;
 private string[] rpNames;

  public SunHouseLiangBean Liang
  {
    get { return liang; }
    set { liang = value; }
  }

  private void Awake()
  {
    UIPackage.AddPackage("UI/Design");
    Design.DesignBinder.BindAll();
    _view = Design.UIXCEditView.CreateInstance();
    GRoot.inst.AddChild(_view);


    AddMask(0.4f, true);

    xcTextures = Resources.LoadAll<Texture>("Image/XingCais");
    xcTextAsset = Resources.Load<TextAsset>("Txt/XCNames");

    rpTextures = Resources.LoadAll<Texture>("Image/RomePillars");
    rpTextAsset = Resources.Load<TextAsset>("Txt/RpNames");

    string xcStr     = Encoding.UTF8.GetString(xcTextAsset.bytes);
    // Item i of the section list shows texture i and line i of this file, so the file needs at
    // least as many lines as textures.
    xcNames = xcStr.Split('\n');

    string rpStr     = Encoding.UTF8.GetString(rpTextAsset.bytes);
    rpNames = rpStr.Split('\n');

    GList xl = _view._xcList;
    xl.SetVirtual();
    xl.itemRenderer = XCListItemRenderer;
    xcList          = xl;
    // Item counts come from the texture arrays, so extra name lines are never shown.
    xcList.numItems = xcTextures.Length;

    GList rl = _view._romePillarList;
    rl.SetVirtual();
    rl.itemRenderer = RPListItemRenderer;
    romePillarList          = rl;
    romePillarList.numItems = rpTextures.Length;


    _view._btnClose.onClick.Add(() => { _view.visible = false; });
    base.Awake();
  }

  public void XCListItemRenderer(int index, GObject item)
  {
    var uixcTmpItem = (UIXCTmpItem)item;
    uixcTmpItem._img.texture = new NTexture(xcTextures [index]);
    uixcTmpItem._txt.text    = xcNames [index];
    // A virtual list reuses item objects, so Set replaces the handler on each render and a single
    // click runs only the one for the current index.
    uixcTmpItem.onClick.Set(() =>
    {
      if (liang == null)
      {
        Debug.LogError("not select liang");
        return;
      }

      var xcp = UIManager<XCParamView>.ShowView();
      // The view is captured now and configured in a scheduled callback. The callback uses the
      // index from this render but reads liang from the field when it runs.
      App.Schedule.ScheduleOnce(1, () =>
      {
        xcp.Liang = liang;
        xcp.Liang.XingCaiId = string.Empty;
        // The list index becomes the tab index, so section items must be ordered like
        // XCParamView's tabs: 0 polygon, 1 rectangle, 2 circle.
        xcp.view._XCType.selectedIndex = index;
        _view.visible = false;
      });
    });
  }


  public void RPListItemRenderer(int index, GObject item)
  {
    var uixcTmpItem = (UIXCTmpItem)item;
    uixcTmpItem._img.texture = new NTexture(rpTextures [index]);
    uixcTmpItem._txt.text    = rpNames [index];
    uixcTmpItem.onClick.Set(() =>
    {
      if (liang == null)
      {
        Debug.LogError("not select liang");
        return;
      }

      // Items 0, 1 and 2 map to X1, X3 and Aizoom. Any other index dispatches nothing, but the
      // view is still hidden.
      switch (index)
      {
     
        case 0:
          OnX1();
          break;

        case 1:
          OnX3();
          break;
        case 2:
          OnAizoom();
          break;
      }


      _view.visible = false;
    });
  }


  /// <summary>
  /// Only a vertical beam accepts a pillar style. Otherwise a message is shown and nothing is
  /// dispatched. OnX3 and OnX1 follow the same pattern with their own constants.
  /// </summary>
  private void OnAizoom()
  {
    if (!liang.Verticality())
    {
      App.ShowMsg("请选择垂直立柱");
      return;
    }
    var xc = AppConstant.Luomazhu.Aizoom;
    parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeXingCai, liang, xc));
  }

  protected override GComponent GetUIInstance()
  {
    return _view;
  }


  private void OnX3()
  {
    if (!liang.Verticality())
    {
      App.ShowMsg("请选择垂直立柱");
      return;
    }
    var xc = AppConstant.Luomazhu.X3;
    parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeXingCai, liang, xc));
  }

  public void OnX1()
  {
    if (!liang.Verticality())
    {
      App.ShowMsg("请选择垂直立柱");
      return;
    }
    var xc = AppConstant.Luomazhu.X1;
    parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeXingCai, liang, xc));
  }
}
