/*
 * Parameter dialog that replaces a beam's cross-section point list (XingCai) with a generated
 * outline. A tab chooses polygon, rectangle or circle. On commit, it reads that tab's inputs,
 * divides the lengths by 1000, builds points in the XY plane centred at the origin, assigns them
 * to Liang and hides the view. XCEditView sets Liang and the tab before the user commits.
 */
using System.Collections.Generic;
using Design;
using DestMath;
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;

public class XCParamView : BaseView
{
  public UIXCParamView view;
  private SunHouseLiangBean liang;

  public SunHouseLiangBean Liang
  {
    get { return liang; }
    set { liang = value; }
  }

  protected override GComponent GetUIInstance()
  {
    return view;
  }

  private void Awake()
  {
    view = UIXCParamView.CreateInstance();
    DesignBinder.BindAll();
    GRoot.inst.AddChild(view);

    view._widthInput._input.text   = 200 + string.Empty;
    view._heightInput._input.text  = 250 + string.Empty;
    view._radiusInput._input.text  = 200 + string.Empty;
    view._edgeNumInput._input.text = 5 + string.Empty;

    view._edgeLengthInput._input.text = 300 + string.Empty;

    view._img1.texture = new NTexture(Resources.Load<Texture>("Image/XingCais/1"));
    view._img2.texture = new NTexture(Resources.Load<Texture>("Image/XingCais/2"));
    view._img3.texture = new NTexture(Resources.Load<Texture>("Image/XingCais/3"));


    view._btnClose.onClick.Add(() => { view.visible = false; });
    view._btnCommit.onClick.Add(() =>
    {
      switch (view._XCType.selectedIndex)
      {
        case 0: //多边形
          // The edge count is parsed as an integer and the edge length is scaled, so the defaults
          // 5 and 300 become a pentagon with 0.3 sides.
          ChangeRePolyXC(UnitConversion.convertInt(view._edgeNumInput._input.text),
                         UnitConversion.convertFloat(view._edgeLengthInput._input.text) / 1000f);
          break;

        case 1: //矩形
          ChangeRectXC(UnitConversion.convertFloat(view._widthInput._input.text) / 1000f
                     , UnitConversion.convertFloat(view._heightInput._input.text) / 1000f);

          break;

        case 2: //圆
          ChangeCircleXC(UnitConversion.convertFloat(view._radiusInput._input.text) / 1000f);
          break;
      }
      view.visible = false;
    });
    base.Awake();
  }

  private void ChangeXC()
  {

  }

  /// <summary>
  /// Approximates a circle with 20 points at 18-degree steps. With radius 0.2, the first point is
  /// (0.2, 0) and the second is about (0.190, 0.062).
  /// </summary>
  private void ChangeCircleXC(float convertFloat)
  {
    if (liang == null)
    {
      Debug.LogError("no liang selected");
      return;
    }
    List<Vector3> xc = new List<Vector3> ();

    int count = 20;

    for (int i = 0; i < count; i++)
    {
      xc.Add(new Vector3(Mathf.Cos(i * 2 * Mathf.PI / count) * convertFloat, Mathf.Sin(i * 2 * Mathf.PI / count) * convertFloat, 0));
    }

    // The angle loop runs counter-clockwise; reversing it makes the points wind clockwise, like
    // the rectangle's corners.
    xc.Reverse();
    liang.XingCai = xc;
  }

  /// <summary>
  /// Corners go top-left, top-right, bottom-right, bottom-left. For example, w 0.2 and h 0.25 give
  /// (±0.1, ±0.125) with z left at 0.
  /// </summary>
  private void ChangeRectXC(float w, float h)
  {
    List<Vector3> xc =  new List<Vector3> ();
    xc.Add(new Vector3(-w / 2, h / 2));
    xc.Add(new Vector3(w / 2, h / 2));
    xc.Add(new Vector3(w / 2, -h / 2));
    xc.Add(new Vector3(-w / 2, -h / 2));
    liang.XingCai = xc;
  }

  private void ChangeRePolyXC(int edgeNum, float edgeLength)
  {

    List<Vector3> xc =  new List<Vector3> ();
    // Circumradius from side length: 2π/(2n) is π/n, so r = s / (2·sin(π/n)). For n 5 and s 0.3,
    // sin 36° ≈ 0.588 and r ≈ 0.255. An edge count of zero adds no points.
    var           r = edgeLength / 2f / Mathf.Sin(2 * Mathf.PI / (edgeNum * 2));
    for (var i = 0;
         i < edgeNum;
         i++)
    {
      // The first vertex lies on the +X axis, and the remaining vertices follow at equal angles
      // before the list is reversed.
      xc.Add(new Vector3(Mathf.Cos(i * 2 * Mathf.PI / edgeNum) * r,
                         Mathf.Sin(i * 2 * Mathf.PI / edgeNum) * r, 0));
    }
    xc.Reverse();
    liang.XingCai = xc;
  }
}
