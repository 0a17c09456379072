/*
 * Models one frame outline as a list of vertex fractions over a bounding width and height, and
 * places mullions and infill elements into the holes that its bars enclose. The constructor runs
 * LoadFrame, which fills ptVectorGroup and frameBarGroup from an AnyFrameParameter. Cal then
 * scales the fractions to absolute outer points, derives inner and lap points, computes each frame
 * bar and seeds one hole from all frame bars. The Add methods turn a normalized click into
 * absolute coordinates, find the hole or bounding bars around it and attach the new element. Size
 * and shape edits pass through SetFrameParameter, and ReCal and ReCalInfoLabel rebuild points and
 * dimension labels.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Comm
{
  /// <summary>
  /// Frame whose outline comes from an AnyFrameType. Most types build straight bars between
  /// consecutive vertices, while arc, quadrant and custom types set their own bar heights. Every
  /// point list is indexed by vertex, and frame bar i runs from vertex i to vertex i+1, with the
  /// last bar wrapping back to vertex 0. CalPtIn and CalPtLapGroup rely on that layout when they
  /// read the bars before and after a vertex.
  /// </summary>
  public class AnyFrame : FrameBase
  {
    /// <summary>
    /// Absolute size of the bounding box, in the same units as p1M. Every vertex fraction in
    /// ptVectorGroup is multiplied by these in CalListCount and CalPtGroupOut, so changing them
    /// moves all points on the next calculation.
    /// </summary>
    protected double widthM;
    protected double heightM;
    /// <summary>
    /// Base lines for mullion dimension labels, placed by CalLabelInfoLine on one side of the
    /// bounding box of ptOutGroup; CalInfoLabelMullionBar projects mullion end points onto them.
    /// </summary>
    protected Line vLine;
    protected Line hLine;
    /// <summary>
    /// Side for the vertical and horizontal dimension labels. Default stops the labels that follow
    /// these modes from being added, and the other values pick the left or right edge and the
    /// bottom or top edge of the bounding box.
    /// </summary>
    protected AnyInfoLabelDirection anyInfoVShowMode = AnyInfoLabelDirection.VerticalLeft;
    protected AnyInfoLabelDirection anyInfoHShowMode = AnyInfoLabelDirection.HorizentalDown;

    /// <summary>
    /// Order matters here: LoadFrame must fill ptVectorGroup and frameBarGroup before any point is
    /// computed, and Cal reads PosPointList in CalPtLapGroup, so Cal runs after InitPosPoint.
    /// </summary>
    public AnyFrame(AnyFrameParameter _anyFrameParameter)
    {
      // Records the runtime type name, so a subclass reports its own name rather than AnyFrame.
      this.TypeName = this.GetType().Name;
      // The parameter object is kept by reference; SetFrameParameter later writes WidthM and
      // HeightM into this same object.
      this.anyFrameParameter = _anyFrameParameter;
      this.LoadFrame();
      this.InitPosPoint();
      this.Cal();
    }

    /// <summary>
    /// The setter only stores the value. Points, bars and p2M keep their old positions until a
    /// recalculation reads widthM again.
    /// </summary>
    public double WidthM
    {
      get => this.widthM;
      set => this.widthM = value;
    }

    public double HeightM
    {
      get => this.heightM;
      set => this.heightM = value;
    }

    /// <summary>
    /// Read by CalLabelInfoLine, CalInfoLabelFrameBar and CalInfoLabelMullionBar, so a new mode
    /// shows up only after ReCalInfoLabel runs.
    /// </summary>
    public AnyInfoLabelDirection AnyInfoHShowMode
    {
      get => this.anyInfoHShowMode;
      set => this.anyInfoHShowMode = value;
    }

    public AnyInfoLabelDirection AnyInfoVShowMode
    {
      get => this.anyInfoVShowMode;
      set => this.anyInfoVShowMode = value;
    }

    /// <summary>
    /// Assignment goes through SetFrameParameter, which may copy a single dimension into the
    /// existing parameter object instead of storing the new one.
    /// </summary>
    public override AnyFrameParameter AnyFrameParameter
    {
      get => this.anyFrameParameter;
      set => this.SetFrameParameter(value);
    }

    /// <summary>
    /// Applies one kind of change per call. A width difference larger than
    /// CCMathHelper.FloatEpsilon is checked first, then a height difference, and only when both
    /// sizes match is the whole parameter object replaced and the vertices rewritten. If width and
    /// height both differ, this call copies WidthM only.
    /// </summary>
    private void SetFrameParameter(AnyFrameParameter value)
    {
      // Writes into the current parameter object, so other fields of value are not taken on this
      // branch; ReLoadFrameSize then rescales the shape's side lengths to the new width.
      if (System.Math.Abs(this.anyFrameParameter.WidthM - value.WidthM) > CCMathHelper.FloatEpsilon)
      {
        this.anyFrameParameter.WidthM = value.WidthM;
        this.ReLoadFrameSize();
      }
      else if (System.Math.Abs(this.anyFrameParameter.HeightM - value.HeightM) > CCMathHelper.FloatEpsilon)
      {
        // Same as the width branch, for height: only HeightM is taken from value before the side
        // lengths are rescaled.
        this.anyFrameParameter.HeightM = value.HeightM;
        this.ReLoadFrameSize();
      }
      else
      {
        // With the size unchanged, value replaces the stored reference and ReLoadFrame rewrites
        // the vertex fractions from its side lengths, which covers edits to fields such as L1 or
        // H1.
        this.anyFrameParameter = value;
        this.ReLoadFrame();
      }
    }

    /// <summary>
    /// First full calculation. CalListCount must come first because it clears and refills the six
    /// point lists that the later steps assign by index. Inner points need the outer ones, lap
    /// points need both, and CalHole runs last, after the frame bars are computed.
    /// </summary>
    public override void Cal()
    {
      this.CalListCount();
      this.CalPtGroupOut();
      // CalPtIn reads PtOutGroup, so the outer points have to be current before this step.
      this.CalPtGroupIn();
      // Lap points intersect lines through the outer and inner points and read the join type of
      // each position point.
      this.CalPtLapGroup();
      this.CalFrameBar();
      // Adds the frame's starting hole. ReCal calls ReCalHoleAndGalsarenDraw at this point instead
      // of CalHole.
      this.CalHole();
    }

    /// <summary>
    /// Recalculation after an edit, in the same order as Cal. It also moves the position point
    /// objects to the new outer points, and it refreshes holes and attached elements instead of
    /// creating the first hole.
    /// </summary>
    public override void ReCal()
    {
      this.ReCalListCount();
      this.CalPtGroupOut();
      this.CalPtGroupIn();
      // Lap points are rebuilt from the refreshed outer and inner lists.
      this.ReCalPtLapGroup();
      // Runs after the outer points are refreshed, since it copies ptOutGroup into the position
      // point transforms.
      this.ReCalPosPoint();
      this.ReCalFrameBar();
      this.ReCalHoleAndGalsarenDraw();
    }

    /// <summary>
    /// CalLabelInfoLine comes first because CalInfoLabelMullionBar projects mullion ends onto the
    /// vLine and hLine it sets.
    /// </summary>
    public override void ReCalInfoLabel()
    {
      this.CalLabelInfoLine();
      this.CalInfoLabelFrameBar();
      this.CalInfoLabelArcBar();
      this.CalInfoLabelMullionBar();
    }

    /// <summary>
    /// Scales each vertex fraction by widthM and heightM and offsets it by p1M. For example, a
    /// fraction (0.5, 1) with width 2, height 1.5 and p1M (1, 0) gives (2, 1.5, 0). It assigns by
    /// index, so CalListCount must already have sized ptOutGroup to PointCount.
    /// </summary>
    public override void CalPtGroupOut()
    {
      for (int index = 0; index < this.PointCount; ++index)
      {
        this.ptOutGroup[index] = new Vector3d(this.ptVectorGroup[index].x * this.widthM, this.ptVectorGroup[index].y * this.heightM, 0.0) + new Vector3d(this.p1M.x, this.p1M.y, 0.0);
      }
    }

    /// <summary>
    /// Each inner point depends on the outer points of the vertex and its two neighbours and on the
    /// heights of the two adjacent frame bars; see CalPtIn.
    /// </summary>
    public override void CalPtGroupIn()
    {
      for (int index = 0; index < this.PointCount; ++index)
        this.ptInGroup[index] = (Vector3d) this.CalPtIn(index);
    }

    /// <summary>
    /// Returns the mullions on the same line as the target: horizontal bars sharing its P1M.y, or
    /// vertical bars sharing its P1M.x, within CCMathHelper.FloatEpsilon. The target itself matches
    /// its own coordinate, so it is in the result when it is in the list. Any other bar type yields
    /// null, not an empty list.
    /// </summary>
    public override List<MullionBar> GetMullionBarList(
      MullionBar _targetMullionBar)
    {
      if (_targetMullionBar.BarType == AnyBarType.Horizental)
        return this.hBarList.Where<MullionBar>(item => System.Math.Abs(item.P1M.y - _targetMullionBar.P1M.y) < CCMathHelper.FloatEpsilon).ToList<MullionBar>();
      return _targetMullionBar.BarType == AnyBarType.Vertical ? this.vBarList.Where<MullionBar>(item => System.Math.Abs(item.P1M.x - _targetMullionBar.P1M.x) < CCMathHelper.FloatEpsilon).ToList<MullionBar>() : null;
    }

    /// <summary>
    /// Places a new mullion through the clicked point. The incoming position goes through
    /// TransVectorToAbsolute, so it is given in normalized frame coordinates, where 0 to 1 spans
    /// the bounding box. GrowBar finds the bars that bound the click on either side and the end
    /// points. The end points are stored back in normalized form, so the bar keeps its relative
    /// place when the frame is resized. The result carries the new bar and its two bounding bars.
    /// </summary>
    public override GALSARENBaseStruct AddBar(
      Vector3d _worldPosVector,
      AnyBarType _barPosition)
    {
      AnyFrame anyFrame = this;
      MullionBar _mullionBar = null;
      BarBase _minBar = null;
      BarBase _maxBar = null;
      // The click is converted once; GrowBar and the hole lookup both work in absolute units.
      Vector2d _worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      if (_barPosition == AnyBarType.Horizental)
      {
        Vector2d p1 = Vector2d.zero;
        Vector2d p2 = Vector2d.zero;
        // For a horizontal bar, minBar is the bound to the left of the click and maxBar the bound
        // to the right. p1 and p2 are where the horizontal through the click, possibly snapped,
        // meets them.
        this.GrowBar(ref p1, ref p2, out _minBar, out _maxBar, LineBarType.Horizental, (Vector3d) _worldPos);
        // End points are converted back to normalized fractions with TransAbsoluteToVector and
        // cast to UnityEngine.Vector2 for the bar parameters.
        MullionBarPara _mullionBarPara = new MullionBarPara(this, _minBar, _maxBar, AnyBarType.Horizental, (UnityEngine.Vector2) this.TransAbsoluteToVector(p1), (UnityEngine.Vector2) this.TransAbsoluteToVector(p2), 0.0, this.MullionWidthM);
        _mullionBar = new MullionBar(_mullionBarPara);
        // The bar is registered in both the horizontal list and the combined list. Each bounding
        // bar records it in SubMinList or SubMaxList, which ties the new bar to the bars it ends
        // on.
        this.HBarList.Add(_mullionBar);
        this.HVBarList.Add(_mullionBar);
        _minBar.SubMinList.Add(_mullionBar);
        _maxBar.SubMaxList.Add(_mullionBar);
      }
      else if (_barPosition == AnyBarType.Vertical)
      {
        Vector2d p1 = Vector2d.zero;
        Vector2d p2 = Vector2d.zero;
        // For a vertical bar, minBar is the bound below the click and maxBar the bound above it.
        this.GrowBar(ref p1, ref p2, out _minBar, out _maxBar, LineBarType.Vertical, (Vector3d) _worldPos);
        MullionBarPara _mullionBarPara = new MullionBarPara(this, _minBar, _maxBar, AnyBarType.Vertical, (UnityEngine.Vector2) this.TransAbsoluteToVector(p1), (UnityEngine.Vector2) this.TransAbsoluteToVector(p2), 0.0, this.MullionWidthM);
        _mullionBar = new MullionBar(_mullionBarPara);
        this.VBarList.Add(_mullionBar);
        this.HVBarList.Add(_mullionBar);
        _minBar.SubMinList.Add(_mullionBar);
        _maxBar.SubMaxList.Add(_mullionBar);
      }
      // The hole containing the click is replaced by the polygons produced when the new mullion
      // cuts its bar list. All holes are then recalculated, because their bar lists may share the
      // new bar. A click in no hole takes the new bar off again and places nothing.
      if (_mullionBar != null)
      {
        // GetHoleIndexByWorldPos gives a hole Guid, or an empty string when the click is in no
        // hole.
        string indexGuid = this.GetHoleIndexByWorldPos(_worldPos);
        if (indexGuid.Equals(string.Empty))
        {
          Debug.LogError("Cut HoleGroup Error");
          this.DelBar(_mullionBar);
          return null;
        }
        HoleInfo holeInfo = this.holeInfoGroup.Find(item => item.Guid == indexGuid);
        // CCMathHelper.GetEndCuttingPolygonBarBase returns one bar list per piece of the cut hole;
        // each piece becomes a HoleInfo created with its flag false.
        List<List<BarBase>> barBaseLists = CCMathHelper.GetEndCuttingPolygonBarBase(holeInfo.BarList, _mullionBar);
        anyFrame.holeInfoGroup.Remove(holeInfo);
        barBaseLists.ForEach(item => anyFrame.holeInfoGroup.Add(new HoleInfo(item, false)));
        anyFrame.holeInfoGroup.ForEach(item => item.ReCal());
        Debug.Log("Hole Count:" + anyFrame.holeInfoGroup.Count);
      }
      // Owner links are set only after a successful hole split; the failed-split path has already
      // returned.
      if (_mullionBar != null)
      {
        _mullionBar.OwnFrame = this;
        _mullionBar.OwnElement = _mullionBar;
      }
      // The relation list holds the two bounding bars. When _barPosition is neither Horizental nor
      // Vertical, no bar is made, and both entries and the returned bar are null.
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      _releationList.Add(_minBar);
      _releationList.Add(_maxBar);
      return new GALSARENBaseStruct(_mullionBar, _releationList);
    }

    /// <summary>
    /// Fills the clicked hole with an AnyGlass built from the hole's bars, points and inner path.
    /// The command picks the quotation type: glass, fly screen or GRB. Any other command leaves
    /// DrawQuationType as constructed. The hole is marked used and linked to the new element, and
    /// the result lists every bar of the hole as related.
    /// </summary>
    public override GALSARENBaseStruct AddGlass(Vector3d _worldPosVector, SHCommandType _cmdType)
    {
      Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      // The hole lookup uses GetHoleIndexByWorldPos; the leaf and sash methods below test the
      // holes in screen space inline instead.
      string holeIndexByWorldPos = this.GetHoleIndexByWorldPos(worldPos);
      if (holeIndexByWorldPos == string.Empty)
      {
        Debug.LogError("Cut HoleGroup Error");
        return null;
      }
      // The Guid was just taken from holeInfoGroup, so one hole is expected to match it.
      HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos);
      AnyGlass _mccdrawBase = new AnyGlass(hole.BarList, hole.PtList, hole.PtInPathListGroup, this);
      if (_cmdType == SHCommandType.Create_AnyGlass)
        _mccdrawBase.DrawQuationType = QuationType.Glass;
      else if (_cmdType == SHCommandType.Create_AnyFlyScreen)
        _mccdrawBase.DrawQuationType = QuationType.FlyScreen;
      else if (_cmdType == SHCommandType.Create_AnyGRB)
        _mccdrawBase.DrawQuationType = QuationType.GRB;
      // The element joins galsarenDrawList, and the hole's IsUse flag and GalsarenDrawBase then
      // record it as the hole's filling.
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      // Every bar of the hole is returned as related, in the hole's own order.
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    /// <summary>
    /// Places a single sash or door leaf in the clicked hole. Only the three leaf commands are
    /// handled, and any other command returns null without touching the frame. The leaf is built
    /// from the hole's Guid rather than from its bar list, with this.LeafWidthM passed along.
    /// </summary>
    public override GALSARENBaseStruct AddLeaf(Vector3d _worldPosVector, SHCommandType _commandType)
    {
      if (_commandType == SHCommandType.Create_AnyGlassLeaf || _commandType == SHCommandType.Create_AnyScreenLeaf || _commandType == SHCommandType.Create_AnyLeafDoor)
      {
        Vector2d _worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
        // The click and each hole polygon are both converted with WorldToScrren before
        // IsInPolygon, so the test runs in screen coordinates. The first matching hole in
        // holeInfoGroup order wins, and no match gives an empty string.
        string holeIndexByWorldPos1 = this.holeInfoGroup.Where<HoleInfo>(item => VirtualSunHouseHelper.IsInPolygon((Vector2d) VirtualSunHouseHelper.WorldToScrren((UnityEngine.Vector2) _worldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList))).ToList<HoleInfo>().FirstOrDefault<HoleInfo>()?.Guid ?? string.Empty;
        if (holeIndexByWorldPos1 == string.Empty)
        {
          Debug.LogError("Cut HoleGroup Error");
          return null;
        }
        HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos1);
        AnyLeaf _mccdrawBase = null;
        if (_commandType == SHCommandType.Create_AnyGlassLeaf)
        {
          // Create_AnyGlassLeaf and Create_AnyLeafDoor both build an AnyGlassLeaf; the door
          // variant differs only in having DrawQuationType set to LeafDoor. Create_AnyScreenLeaf
          // reaches the else branch.
          _mccdrawBase = new AnyGlassLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
        }
        else if (_commandType == SHCommandType.Create_AnyLeafDoor)
        {
          AnyGlassLeaf anyGlassLeaf = new AnyGlassLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
          anyGlassLeaf.DrawQuationType = QuationType.LeafDoor;
          _mccdrawBase = anyGlassLeaf;
        }
        else
        {
          _mccdrawBase = new AnyScreenLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
        }
        this.galsarenDrawList.Add(_mccdrawBase);
        hole.IsUse = true;
        hole.GalsarenDrawBase = _mccdrawBase;
        List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
        hole.BarList.ForEach(item => _releationList.Add(item));
        _mccdrawBase.OwnFrame = this;
        _mccdrawBase.OwnElement = _mccdrawBase;
        return new GALSARENBaseStruct(_mccdrawBase, _releationList);
      }
      return null;
    }

    /// <summary>
    /// Same flow as AddLeaf, for double leaves: a screen-space hole lookup, one of three commands,
    /// and AnyDoubleGlassLeaf reused for the door variant with DrawQuationType DoubleLeafDoor.
    /// </summary>
    public override GALSARENBaseStruct AddDoubleLeaf(Vector3d _worldPosVector, SHCommandType _commandType)
    {
      if (_commandType == SHCommandType.Create_AnyDoubleGlassLeaf || _commandType == SHCommandType.Create_AnyDoubleScreenLeaf || _commandType == SHCommandType.Create_AnyDoubleLeafDoor)
      {
        Vector2d _worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
        string holeIndexByWorldPos1 = this.holeInfoGroup.Where<HoleInfo>(item => VirtualSunHouseHelper.IsInPolygon((Vector2d) VirtualSunHouseHelper.WorldToScrren((UnityEngine.Vector2) _worldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList))).ToList<HoleInfo>().FirstOrDefault<HoleInfo>()?.Guid ?? string.Empty;
        if (holeIndexByWorldPos1 == string.Empty)
        {
          Debug.LogError("Cut HoleGroup Error");
          return null;
        }
        HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos1);
        AnyDoubleLeaf _mccdrawBase = null;
        if (_commandType == SHCommandType.Create_AnyDoubleGlassLeaf)
        {
          _mccdrawBase = new AnyDoubleGlassLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
        }
        else if (_commandType == SHCommandType.Create_AnyDoubleLeafDoor)
        {
          AnyDoubleGlassLeaf doubleGlassLeaf = new AnyDoubleGlassLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
          doubleGlassLeaf.DrawQuationType = QuationType.DoubleLeafDoor;
          _mccdrawBase = doubleGlassLeaf;
        }
        else
        {
          _mccdrawBase = new AnyDoubleScreenLeaf(holeIndexByWorldPos1, this, this.LeafWidthM);
        }
        this.galsarenDrawList.Add(_mccdrawBase);
        hole.IsUse = true;
        hole.GalsarenDrawBase = _mccdrawBase;
        List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
        hole.BarList.ForEach(item => _releationList.Add(item));
        _mccdrawBase.OwnFrame = this;
        _mccdrawBase.OwnElement = _mccdrawBase;
        return new GALSARENBaseStruct(_mccdrawBase, _releationList);
      }
      return null;
    }

    /// <summary>
    /// Places a folding leaf group in the clicked hole. _foldableOptions must hold at least two
    /// entries, since indices 0 and 1 go to the constructor. The last constructor argument is true
    /// only for the door command, which also sets DrawQuationType to FoldableLeafDoor.
    /// </summary>
    public override GALSARENBaseStruct AddFoldableLeafGroup(
      Vector3d _worldPosVector,
      SHCommandType _commandType,
      int[] _foldableOptions)
    {
      if (_commandType == SHCommandType.Create_FoldLeaf || _commandType == SHCommandType.Create_FoldLeafDoor)
      {
        Vector2d _worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
        string holeIndexByWorldPos1 = this.holeInfoGroup.Where<HoleInfo>(item => VirtualSunHouseHelper.IsInPolygon((Vector2d) VirtualSunHouseHelper.WorldToScrren((UnityEngine.Vector2) _worldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList))).ToList<HoleInfo>().FirstOrDefault<HoleInfo>()?.Guid ?? string.Empty;
        if (holeIndexByWorldPos1 == string.Empty)
        {
          Debug.LogError("Cut HoleGroup Error");
          return null;
        }
        HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos1);
        AnyFoldableLeafGroup _mccdrawBase = null;
        if (_commandType == SHCommandType.Create_FoldLeaf)
        {
          _mccdrawBase = new AnyFoldableLeafGroup(holeIndexByWorldPos1, this, this.LeafWidthM, _foldableOptions[0], _foldableOptions[1], false);
        }
        else if (_commandType == SHCommandType.Create_FoldLeafDoor)
        {
          _mccdrawBase = new AnyFoldableLeafGroup(holeIndexByWorldPos1, this, this.LeafWidthM, _foldableOptions[0], _foldableOptions[1], true);
          _mccdrawBase.DrawQuationType = QuationType.FoldableLeafDoor;
        }
        this.galsarenDrawList.Add(_mccdrawBase);
        hole.IsUse = true;
        hole.GalsarenDrawBase = _mccdrawBase;
        List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
        hole.BarList.ForEach(item => _releationList.Add(item));
        _mccdrawBase.OwnFrame = this;
        _mccdrawBase.OwnElement = _mccdrawBase;
        return new GALSARENBaseStruct(_mccdrawBase, _releationList);
      }
      return null;
    }

    /// <summary>
    /// Fills the clicked hole with an AnyWall from the hole's bars, points and inner path, with the
    /// same hole bookkeeping as AddGlass.
    /// </summary>
    public override GALSARENBaseStruct AddWall(Vector3d _worldPosVector)
    {
      Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      string holeIndexByWorldPos = this.GetHoleIndexByWorldPos(worldPos);
      if (holeIndexByWorldPos == string.Empty)
      {
        Debug.LogError("Cut HoleGroup Error");
        return null;
      }
      HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos);
      AnyWall _mccdrawBase = new AnyWall(hole.BarList, hole.PtList, hole.PtInPathListGroup, this);
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    /// <summary>
    /// Same as AddWall, but the hole gets an AnyTriRoof element.
    /// </summary>
    public override GALSARENBaseStruct AddTriRoof(Vector3d _worldPosVector)
    {
      Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      string holeIndexByWorldPos = this.GetHoleIndexByWorldPos(worldPos);
      if (holeIndexByWorldPos == string.Empty)
      {
        Debug.LogError("Cut HoleGroup Error");
        return null;
      }
      HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos);
      AnyTriRoof _mccdrawBase = new AnyTriRoof(hole.BarList, hole.PtList, hole.PtInPathListGroup, this);
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    /// <summary>
    /// Places an AnyArc element in the clicked hole. A vertical GrowBar probe through the click
    /// finds the bars below and above, and if the bar above is not an arc the method returns null
    /// and adds nothing. The part count is 3, 4 or 6 depending on the command; any other command
    /// leaves it at 0. MinBar, MaxBar and PartCount are set before Cal so the element computes with
    /// them.
    /// </summary>
    public override GALSARENBaseStruct AddArcUniform(
      Vector3d _worldPosVector,
      SHCommandType _commandType)
    {
      Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      string holeIndexByWorldPos = this.GetHoleIndexByWorldPos(worldPos);
      if (holeIndexByWorldPos == string.Empty)
      {
        Debug.LogError("Cut HoleGroup Error");
        return null;
      }
      HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos);
      Vector2d p1 = Vector2d.zero;
      Vector2d p2 = Vector2d.zero;
      BarBase minBar = null;
      BarBase maxBar = null;
      // Only the bounding bars are used here; p1 and p2 are discarded. GrowBar only reads the
      // frame, so the early return below leaves no change behind.
      this.GrowBar(ref p1, ref p2, out minBar, out maxBar, LineBarType.Vertical, (Vector3d) worldPos);
      if (!maxBar.IsArcBar())
        return null;
      int _partCount = 0;
      switch (_commandType)
      {
        case SHCommandType.Create_AnyArcUniformThree:
          _partCount = 3;
          break;
        case SHCommandType.Create_AnyArcUniformFour:
          _partCount = 4;
          break;
        case SHCommandType.Create_AnyArcUniformSix:
          _partCount = 6;
          break;
      }
      // Besides the hole's geometry, the element takes MullionWidthM.
      AnyArc _mccdrawBase = new AnyArc(hole.BarList, hole.PtList, hole.PtInPathListGroup, this.MullionWidthM, this);
      _mccdrawBase.MinBar = minBar;
      _mccdrawBase.MaxBar = maxBar;
      _mccdrawBase.PartCount = _partCount;
      _mccdrawBase.Cal();
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    /// <summary>
    /// Places an AnyGlassSashs element in the clicked hole, using the same screen-space lookup as
    /// AddLeaf. _sashInfo is stored as given, and Cal runs only after SashInfo and the quotation
    /// type are set, so the computation sees both.
    /// </summary>
    public override GALSARENBaseStruct AddGlassSashs(
      Vector3d _worldPosVector,
      SHCommandType _commandType,
      string _sashInfo = "00-11")
    {
      if (_commandType == SHCommandType.Create_AnyGlassSashs || _commandType == SHCommandType.Create_AnySashDoor)
      {
        Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
        string holeIndexByWorldPos1 = this.holeInfoGroup.Where<HoleInfo>(item => VirtualSunHouseHelper.IsInPolygon((Vector2d) VirtualSunHouseHelper.WorldToScrren((UnityEngine.Vector2) worldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList))).ToList<HoleInfo>().FirstOrDefault<HoleInfo>()?.Guid ?? string.Empty;
        if (holeIndexByWorldPos1 == string.Empty)
        {
          Debug.LogError("Cut HoleGroup Error");
          return null;
        }
        HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos1);
        AnyGlassSashs _mccdrawBase = new AnyGlassSashs(holeIndexByWorldPos1, this, this.LeafWidthM);
        _mccdrawBase.SashInfo = _sashInfo;
        if (_commandType == SHCommandType.Create_AnySashDoor)
          _mccdrawBase.DrawQuationType = QuationType.SashDoor;
        _mccdrawBase.Cal();
        this.galsarenDrawList.Add(_mccdrawBase);
        hole.IsUse = true;
        hole.GalsarenDrawBase = _mccdrawBase;
        List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
        hole.BarList.ForEach(item => _releationList.Add(item));
        _mccdrawBase.OwnFrame = this;
        _mccdrawBase.OwnElement = _mccdrawBase;
        return new GALSARENBaseStruct(_mccdrawBase, _releationList);
      }
      return null;
    }

    /// <summary>
    /// Maps a normalized position to absolute coordinates, one axis at a time. Values within
    /// FloatEpsilon of the range 0 to 1 scale across the bounding box. Values below 0 are absolute
    /// offsets left of or below p1M, and values above 1 are absolute offsets past the far edge.
    /// With p1M.x 1 and width 2, 0.5 gives 2, -0.2 gives 0.8, and 1.3 gives 3.3.
    /// </summary>
    public override Vector2d TransVectorToAbsolute(Vector2d _value)
    {
      Vector2d zero = Vector2d.zero;
      if (_value.x < -(double) VirtualSunHouseHelper.FloatEpsilon)
        zero.x = this.p1M.x + _value.x;
      else if (_value.x > 1.0 + (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.x = this.p1M.x + this.widthM + _value.x - 1.0;
      else
        zero.x = this.p1M.x + _value.x * this.widthM;
      if (_value.y < -(double) VirtualSunHouseHelper.FloatEpsilon)
        zero.y = this.p1M.y + _value.y;
      else if (_value.y > 1.0 + (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.y = this.p1M.y + this.heightM + _value.y - 1.0;
      else
        zero.y = this.p1M.y + _value.y * this.heightM;
      return zero;
    }

    /// <summary>
    /// Inverse of TransVectorToAbsolute with the same three ranges, so points outside the box keep
    /// their absolute overshoot. With p1M.x 1 and width 2, 2 gives 0.5, 0.8 gives -0.2, and 3.3
    /// gives 1.3. Inside the box the division needs a nonzero width or height.
    /// </summary>
    public override Vector2d TransAbsoluteToVector(Vector2d _value)
    {
      Vector2d zero = Vector2d.zero;
      if (this.p1M.x - _value.x > (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.x = _value.x - this.p1M.x;
      else if (_value.x - (this.p1M.x + this.widthM) > (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.x = _value.x - (this.p1M.x + this.widthM) + 1.0;
      else
        zero.x = (_value.x - this.p1M.x) / this.widthM;
      if (this.p1M.y - _value.y > (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.y = _value.y - this.p1M.y;
      else if (_value.y - (this.p1M.y + this.heightM) > (double) VirtualSunHouseHelper.FloatEpsilon)
        zero.y = _value.y - (this.p1M.y + this.heightM) + 1.0;
      else
        zero.y = (_value.y - this.p1M.y) / this.heightM;
      return zero;
    }

    /// <summary>
    /// Fills the first hole of the group without a click. "glass" and "xgs", in any letter case,
    /// give an AnyGlass, and every other value gives an AnyWall built with an extra true argument.
    /// The first entry of holeInfoGroup is taken as it is, whether or not it is already used.
    /// </summary>
    public GALSARENBaseStruct AddQuick(string type = "wall")
    {
      HoleInfo hole = this.holeInfoGroup.FirstOrDefault<HoleInfo>();
      GALSARENDrawBase _mccdrawBase;
      if (type.ToLower() == "glass")
        _mccdrawBase = new AnyGlass(hole.BarList, hole.PtList, hole.PtInPathListGroup, this);
      else if (type.ToLower() == "xgs")
        _mccdrawBase = new AnyGlass(hole.BarList, hole.PtList, hole.PtInPathListGroup, this);
      else
        _mccdrawBase = new AnyWall(hole.BarList, hole.PtList, hole.PtInPathListGroup, this, true);
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    /// <summary>
    /// Places an AnyHQB element in the clicked hole, built from the hole's Guid with a fixed 0.1f
    /// argument, and with the same hole bookkeeping as AddWall.
    /// </summary>
    public override GALSARENBaseStruct AddHQB(Vector3d _worldPosVector)
    {
      Vector2d worldPos = this.TransVectorToAbsolute((Vector2d) _worldPosVector);
      string holeIndexByWorldPos = this.GetHoleIndexByWorldPos(worldPos);
      if (holeIndexByWorldPos == string.Empty)
      {
        Debug.LogError("Cut HoleGroup Error");
        return null;
      }
      HoleInfo hole = this.holeInfoGroup.Find(item => item.Guid == holeIndexByWorldPos);
      AnyHQB _mccdrawBase = new AnyHQB(holeIndexByWorldPos, this, 0.1f);
      this.galsarenDrawList.Add(_mccdrawBase);
      hole.IsUse = true;
      hole.GalsarenDrawBase = _mccdrawBase;
      List<GALSARENDrawBase> _releationList = new List<GALSARENDrawBase>();
      hole.BarList.ForEach(item => _releationList.Add(item));
      _mccdrawBase.OwnFrame = this;
      _mccdrawBase.OwnElement = _mccdrawBase;
      return new GALSARENBaseStruct(_mccdrawBase, _releationList);
    }

    private void CalInfoLabel() => this.ReCalInfoLabel();

    /// <summary>
    /// Turns the parameter into vertex fractions and frame bars. Each shape adds its vertices in
    /// order as fractions of the bounding box, with side lengths such as L1 or H1 divided by WidthM
    /// or HeightM. Shapes with arcs or custom heights add their own bars and return early; all
    /// others fall through to the final loop, which closes the polygon with straight bars. Several
    /// if chains are separate, but each frame type matches one branch at most.
    /// </summary>
    private void LoadFrame()
    {
      AnyFrameParameter anyFrameParameter = this.anyFrameParameter;
      AnyFrameType frameType = anyFrameParameter.FrameType;
      // Size fields come straight from the parameter; p2M is the opposite corner of the bounding
      // box.
      this.p1M = anyFrameParameter.P1M;
      this.widthM = anyFrameParameter.WidthM;
      this.heightM = anyFrameParameter.HeightM;
      this.p2M = new Vector2d(this.p1M.x + this.widthM, this.p1M.y + this.heightM);
      if (frameType == AnyFrameType.Three)
      {
        // An apex centred on the top edge over a full-width base.
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.0f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.5f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      else if (frameType == AnyFrameType.Four)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.0f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.0f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      else if (frameType == AnyFrameType.Five)
      {
        // Five vertices: sides up to 0.6 of the height and a peak at the top centre. With height
        // 2.5 the side tops sit at 1.5.
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.0f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.6f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.5f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.6f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      else if (frameType == AnyFrameType.Six)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.0f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.0f, 1f, 0.0f));
        // The top-right corner is notched in to 0.8 of both the width and the height.
        this.ptVectorGroup.Add(new Vector3d(0.8f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.8f, 0.8f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.8f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      else if (frameType == AnyFrameType.Seven)
      {
        // The left side starts at 0.4 of the height, and the top edge dips to a vertex at (0.5,
        // 0.6).
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.4f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.0f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.5f, 0.6f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      else if (frameType == AnyFrameType.Eight)
      {
        // Corners cut at fixed fractions 0.33 and 0.66 of each side, unlike the Octagon type
        // below, which takes L1 to L4 and H1 to H4.
        this.ptVectorGroup.Add(new Vector3d(0.33f, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.33f, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.66f, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.33f, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.66f, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.66f, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.33f, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.66f, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.TrapezoidOnTopWithArc)
      {
        // The left and right heights differ. The box height becomes the larger one, and each
        // side's top vertex sits at that side's height over the maximum. With HeightM 2 and
        // HeightRightM 1.5, heightM is 2 and the right vertex sits at y 0.75. Only bar 1-2, the
        // top edge, takes an arc height.
        AnyFrameParameter_TrapezoidOnTopLeftWithArc frameParameter = anyFrameParameter as AnyFrameParameter_TrapezoidOnTopLeftWithArc;
        this.heightM = System.Math.Max(frameParameter.HeightM, frameParameter.HeightRightM);
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.HeightM / System.Math.Max(frameParameter.HeightM, frameParameter.HeightRightM), 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.HeightRightM / System.Math.Max(frameParameter.HeightM, frameParameter.HeightRightM), 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, frameParameter.ArcHeightM, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 3, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 3, 0, 0.0, this.FrameWidthM));
        return;
      }
      // Custom outlines take their vertices from VectorArray and one bar height per vertex from
      // HeightArray, which must be at least as long. The list is rotated so the vertex closest to
      // the origin comes first, keeping the original cyclic order; on a tie the earlier vertex
      // wins, since OrderBy is stable.
      if (frameType == AnyFrameType.Custom)
      {
        AnyFrameParameter_Custom frameParameter = anyFrameParameter as AnyFrameParameter_Custom;
        int length = frameParameter.VectorArray.Length;
        List<Vector3d> list = new List<Vector3d>();
        for (int index = 0; index < length; ++index)
          list.Add(frameParameter.VectorArray[index]);
        // Example: for vectors (1,0), (1,1), (0,1), (0,0), the nearest is (0,0) at index 3, so the
        // order becomes (0,0), (1,0), (1,1), (0,1), and the heights follow the same shift.
        Vector3d nearestPt = list.OrderBy<Vector3d, double>(item => Vector3d.Distance(item, Vector3d.zero)).FirstOrDefault<Vector3d>();
        int startIndex = list.IndexOf(nearestPt);
        List<double> heightList = new List<double>();
        for (int index = startIndex; index < length; ++index)
        {
          this.ptVectorGroup.Add(frameParameter.VectorArray[index]);
          heightList.Add(frameParameter.HeightArray[index]);
        }
        for (int index = 0; index < startIndex; ++index)
        {
          this.ptVectorGroup.Add(frameParameter.VectorArray[index]);
          heightList.Add(frameParameter.HeightArray[index]);
        }
        // Drops a vertex when both bars touching it have zero height and
        // CCMathHelper.GetPointIsInLine accepts it against its two neighbours at tolerance 0.001.
        // heightList[index1] belongs to the bar arriving at the vertex and heightList[index] to
        // the bar leaving it. The loop runs backwards so RemoveAt never shifts a vertex that has
        // not been visited yet. For (0,0), (0.5,0), (1,0), (1,1), (0,1), all at height 0, (0.5,0)
        // is the vertex tested against its neighbours on the base.
        for (int index = this.ptVectorGroup.Count - 1; index >= 0; --index)
        {
          int index1 = index - 1 < 0 ? this.ptVectorGroup.Count - 1 : index - 1;
          int index2 = index + 1 >= this.ptVectorGroup.Count ? 0 : index + 1;
          Vector3d p1 = this.ptVectorGroup[index1];
          Vector3d p0 = this.ptVectorGroup[index];
          Vector3d p2 = this.ptVectorGroup[index2];
          if (System.Math.Abs(heightList[index1]) < (double) VirtualCCHelper.FloatEpsilon && System.Math.Abs(heightList[index]) < (double) VirtualCCHelper.FloatEpsilon && CCMathHelper.GetPointIsInLine(p0, p1, p2, 0.001f))
          {
            this.ptVectorGroup.RemoveAt(index);
            heightList.RemoveAt(index);
          }
        }
        // The height list stays aligned with the vertices because every removal above drops an
        // entry from both. Each remaining vertex gets one bar to the next, the last wrapping to 0,
        // carrying its own height.
        List<FrameBar> frameBarGroup = this.frameBarGroup;
        for (int index = 0; index < this.ptVectorGroup.Count; ++index)
          frameBarGroup.Add(new FrameBar(this, index, index == this.ptVectorGroup.Count - 1 ? 0 : index + 1, heightList[index], this.FrameWidthM));
        return;
      }
      // The triangle and trapezium fractions below depend on L1 or L2 over WidthM, or on H1 over
      // HeightM, so the edited lengths are absolute while the vertices stay relative.
      if (frameType == AnyFrameType.IsoScelesTriangle)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.5, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.MiscellaneousTriangle)
      {
        AnyFrameParameter_MiscellaneousTriangle frameParameter = anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        // The apex sits at L1 along the base; with L1 0.6 and WidthM 2 it is at x 0.3.
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTriangleOnLeftDown)
      {
        // This outline has no (0,0) vertex; the two straight sides meet at (1,1).
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTriangleOnRightDown)
      {
        // This outline has no (1,0) vertex; the two straight sides meet at (0,1).
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTriangleOnLeftUp)
      {
        // This outline has no (0,1) vertex; the two straight sides meet at (1,0).
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTriangleOnRightUp)
      {
        // This outline has no (1,1) vertex; the two straight sides meet at (0,0).
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      // The top edge is inset by L1 from the left and L2 from the right. With WidthM 3, L1 0.5 and
      // L2 1, the top vertices sit at x 0.1667 and 0.6667.
      if (frameType == AnyFrameType.Trapezium)
      {
        AnyFrameParameter_Trapezium frameParameter = anyFrameParameter as AnyFrameParameter_Trapezium;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightUp)
      {
        // L1 sets where the bottom edge ends, measured from the left; the slanted side runs from
        // there to the top-right corner.
        AnyFrameParameter_RightTrapeziumOnRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightUp;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightDown)
      {
        AnyFrameParameter_RightTrapeziumOnRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightDown;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftUp)
      {
        // The bottom edge starts at 1 - L1/WidthM, so L1 is measured from the right corner.
        AnyFrameParameter_RightTrapeziumOnLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftUp;
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftDown)
      {
        AnyFrameParameter_RightTrapeziumOnLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftDown;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopLeft)
      {
        // H1 is the height of the right side; with H1 1.2 and HeightM 2 the top-right vertex is at
        // y 0.6.
        AnyFrameParameter_RightTrapeziumOnTopLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeft;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRight)
      {
        AnyFrameParameter_RightTrapeziumOnTopRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRight;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomLeft)
      {
        AnyFrameParameter_RightTrapeziumOnBottomLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomLeft;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        // The right side starts H1 below the top, so the bottom-right vertex sits at 1 -
        // H1/HeightM.
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomRight)
      {
        AnyFrameParameter_RightTrapeziumOnBottomRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomRight;
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      // Plain rectangle, listed from the bottom-left corner up the left side and around, in the
      // same order as the Four type.
      if (frameType == AnyFrameType.Rectangle)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0f, 0.0f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(0.0f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 1f, 0.0f));
        this.ptVectorGroup.Add(new Vector3d(1f, 0.0f, 0.0f));
      }
      // Vertices at the midpoints of the box edges, starting at the bottom centre.
      if (frameType == AnyFrameType.Rhombus)
      {
        this.ptVectorGroup.Add(new Vector3d(0.5, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.5, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.5, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.5, 0.0));
      }
      // Right-angled pentagons cut one corner with a slanted edge of horizontal size L1 and
      // vertical size H1. Here the top-left corner is cut, from (0, 1 - H1/HeightM) to (L1/WidthM,
      // 1).
      if (frameType == AnyFrameType.RightPentagonLeftUp)
      {
        AnyFrameParameter_RightPentagonLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftUp;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightPentagonRightUp)
      {
        AnyFrameParameter_RightPentagonRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightUp;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightPentagonLeftDown)
      {
        AnyFrameParameter_RightPentagonLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftDown;
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightPentagonRightDown)
      {
        AnyFrameParameter_RightPentagonRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightDown;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.Pentagon)
      {
        // General pentagon: a left side of height H1, a right side of height H2, and the apex at
        // L1 from the left.
        AnyFrameParameter_Pentagon frameParameter = anyFrameParameter as AnyFrameParameter_Pentagon;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.PentagonCC)
      {
        // Symmetric pentagon: both sides rise to H1 and the apex sits at the top centre.
        AnyFrameParameter_PentagonCC frameParameter = anyFrameParameter as AnyFrameParameter_PentagonCC;
        this.heightM = frameParameter.HeightM;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.5, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnLeft)
      {
        // Stepped outline: the left side rises to 1 - (H1 + H2)/HeightM, and a slanted edge climbs
        // to a vertex L1 from the right and H2 below the top. With HeightM 3, H1 1 and H2 0.5, the
        // left side ends at y 0.5 and the inner vertex is at y 0.8333.
        AnyFrameParameter_PentagonWithStairsOnLeft frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnLeft;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - (frameParameter.H1 + frameParameter.H2) / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnRight)
      {
        AnyFrameParameter_PentagonWithStairsOnRight frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnRight;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - (frameParameter.H1 + frameParameter.H2) / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      // Bottom cuts L1 and L2, side heights H1 and H2, and top cuts of L4 on the left and L3 on
      // the right.
      if (frameType == AnyFrameType.Hexagon)
      {
        AnyFrameParameter_Hexagon frameParameter = anyFrameParameter as AnyFrameParameter_Hexagon;
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L4 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L3 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.RightHexagon)
      {
        AnyFrameParameter_RightHexagon frameParameter = anyFrameParameter as AnyFrameParameter_RightHexagon;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.HexagonGapLeftUp)
      {
        // Gap hexagons cut a rectangular notch of L1 by H1 out of one corner; here it is the
        // top-left corner, which gives an inner corner at (L1/WidthM, 1 - H1/HeightM).
        AnyFrameParameter_HexagonGapLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftUp;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.HexagonGapRightUp)
      {
        AnyFrameParameter_HexagonGapRightUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightUp;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.HexagonGapLeftDown)
      {
        AnyFrameParameter_HexagonGapLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftDown;
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
      }
      else if (frameType == AnyFrameType.HexagonGapRightDown)
      {
        AnyFrameParameter_HexagonGapRightDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightDown;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
      }
      // Quadrant shapes are three-vertex outlines whose curved side is an arc bar, with height R
      // minus R times 0.7071067812, so R 1 gives about 0.2929. They return early so the common
      // loop adds no straight bars. Here the arc is bar 1-2, from (0,1) to (1,0).
      if (frameType == AnyFrameType.QuadrantOnRightUp)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, ((AnyFrameParameter_QuadrantOnRightUp) anyFrameParameter).R - ((AnyFrameParameter_QuadrantOnRightUp) anyFrameParameter).R * 0.7071067812, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 0, 0.0, this.FrameWidthM));
        return;
      }
      // Here the arc is bar 2-0, from the top-right vertex back to the origin.
      if (frameType == AnyFrameType.QuadrantOnRightDown)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 0, ((AnyFrameParameter_QuadrantOnRightDown) anyFrameParameter).R - ((AnyFrameParameter_QuadrantOnRightDown) anyFrameParameter).R * 0.7071067812, this.FrameWidthM));
        return;
      }
      // Here the arc is bar 0-1, from the origin up to the top-right vertex.
      if (frameType == AnyFrameType.QuadrantOnLeftUp)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, ((AnyFrameParameter_QuadrantOnLeftUp) anyFrameParameter).R - ((AnyFrameParameter_QuadrantOnLeftUp) anyFrameParameter).R * 0.7071067812, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 0, 0.0, this.FrameWidthM));
        return;
      }
      // Here the arc is bar 2-0, from (1,0) back to (0,1).
      if (frameType == AnyFrameType.QuadrantOnLeftDown)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 0, ((AnyFrameParameter_QuadrantOnLeftDown) anyFrameParameter).R - ((AnyFrameParameter_QuadrantOnLeftDown) anyFrameParameter).R * 0.7071067812, this.FrameWidthM));
        return;
      }
      // Rectangle whose top bar, 1-2, is an arc with height ArcHeightM.
      if (frameType == AnyFrameType.RectangleTopArc)
      {
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, ((AnyFrameParameter_RectangleTopArc) anyFrameParameter).ArcHeightM, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 3, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 3, 0, 0.0, this.FrameWidthM));
        return;
      }
      // H1 sets the right side height and H2 is the arc height of the slanted top bar.
      if (frameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeftArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, frameParameter.H2, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 3, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 3, 0, 0.0, this.FrameWidthM));
        return;
      }
      if (frameType == AnyFrameType.RightTrapeziumOnTopRightArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopRightArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRightArc;
        this.ptVectorGroup.Add(new Vector3d(0.0, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 0.0, 0.0));
        this.frameBarGroup.Add(new FrameBar(this, 0, 1, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 1, 2, frameParameter.H2, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 2, 3, 0.0, this.FrameWidthM));
        this.frameBarGroup.Add(new FrameBar(this, 3, 0, 0.0, this.FrameWidthM));
        return;
      }
      // Bottom corners are cut by L1 with H1 and by L2 with H2, and the top right by L3 with H3.
      // The left side ends H4 below the top, and from there an edge runs to the top-right cut.
      if (frameType == AnyFrameType.Heptagon)
      {
        AnyFrameParameter_Heptagon frameParameter = anyFrameParameter as AnyFrameParameter_Heptagon;
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - frameParameter.H4 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L3 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - frameParameter.H3 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 0.0, 0.0));
      }
      // Every corner of the box is cut: L1 and H1 at the bottom left, L2 and H2 at the bottom
      // right, L3 and H3 at the top right, and L4 and H4 at the top left.
      if (frameType == AnyFrameType.Octagon)
      {
        AnyFrameParameter_Octagon frameParameter = anyFrameParameter as AnyFrameParameter_Octagon;
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(0.0, 1.0 - frameParameter.H4 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(frameParameter.L4 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L3 / frameParameter.WidthM, 1.0, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, 1.0 - frameParameter.H3 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0));
        this.ptVectorGroup.Add(new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 0.0, 0.0));
      }
      // Closes the polygon for each straight-sided type: bar i runs from vertex i to i+1 and the
      // last bar back to 0, all with height 0.
      for (int index = 0; index < this.PointCount; ++index)
      {
        if (index == this.PointCount - 1)
          this.frameBarGroup.Add(new FrameBar(this, index, 0, 0.0, this.FrameWidthM));
        else
          this.frameBarGroup.Add(new FrameBar(this, index, index + 1, 0.0, this.FrameWidthM));
      }
      this.p2M = new Vector2d(this.p1M.x + this.widthM, this.p1M.y + this.heightM);
    }

    /// <summary>
    /// Applies a new width or height to a shape whose side lengths are absolute. Each length is
    /// scaled by the new size over the old one, which keeps ratios such as L1/WidthM unchanged, so
    /// ptVectorGroup needs no rewrite and the outline stretches in proportion. With width going
    /// from 2 to 3, an L1 of 0.5 becomes 0.75, and 0.75/3 equals 0.5/2. The old width or height
    /// must be nonzero.
    /// </summary>
    private void ReLoadFrameSize()
    {
      // Position and size come from the parameter, which SetFrameParameter has just updated; the
      // points themselves move when ReCal runs CalListCount and CalPtGroupOut.
      this.p1M = this.anyFrameParameter.P1M;
      // The old size is saved before the fields are overwritten; the ratios below divide by these
      // saved values.
      double widthM = this.widthM;
      double heightM = this.heightM;
      this.widthM = this.anyFrameParameter.WidthM;
      this.heightM = this.anyFrameParameter.HeightM;
      AnyFrameParameter anyFrameParameter = this.anyFrameParameter;
      AnyFrameType frameType = anyFrameParameter.FrameType;
      if (this.anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
      {
        AnyFrameParameter_MiscellaneousTriangle frameParameter = this.anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
        // Example: a width change from 2 to 3 turns L1 0.6 into 0.9, keeping the apex at x 0.3.
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
      }
      if (frameType == AnyFrameType.Trapezium)
      {
        AnyFrameParameter_Trapezium frameParameter = anyFrameParameter as AnyFrameParameter_Trapezium;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.L2 = this.widthM * frameParameter.L2 / widthM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightUp)
      {
        AnyFrameParameter_RightTrapeziumOnRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightDown)
      {
        AnyFrameParameter_RightTrapeziumOnRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftUp)
      {
        AnyFrameParameter_RightTrapeziumOnLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftDown)
      {
        AnyFrameParameter_RightTrapeziumOnLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopLeft)
      {
        // Trapezia defined by an H1 side scale with the height only.
        AnyFrameParameter_RightTrapeziumOnTopLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeft;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRight)
      {
        AnyFrameParameter_RightTrapeziumOnTopRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRight;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomLeft)
      {
        AnyFrameParameter_RightTrapeziumOnBottomLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomLeft;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomRight)
      {
        AnyFrameParameter_RightTrapeziumOnBottomRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomRight;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      // Pentagon lengths scale on both axes, each axis with its own ratio.
      if (frameType == AnyFrameType.RightPentagonLeftUp)
      {
        AnyFrameParameter_RightPentagonLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightPentagonRightUp)
      {
        AnyFrameParameter_RightPentagonRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightPentagonLeftDown)
      {
        AnyFrameParameter_RightPentagonLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightPentagonRightDown)
      {
        AnyFrameParameter_RightPentagonRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.Pentagon)
      {
        AnyFrameParameter_Pentagon frameParameter = anyFrameParameter as AnyFrameParameter_Pentagon;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
      }
      else if (frameType == AnyFrameType.PentagonCC)
      {
        AnyFrameParameter_PentagonCC frameParameter = anyFrameParameter as AnyFrameParameter_PentagonCC;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnLeft)
      {
        AnyFrameParameter_PentagonWithStairsOnLeft frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnLeft;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnRight)
      {
        AnyFrameParameter_PentagonWithStairsOnRight frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnRight;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
      }
      if (frameType == AnyFrameType.Hexagon)
      {
        AnyFrameParameter_Hexagon frameParameter = anyFrameParameter as AnyFrameParameter_Hexagon;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.L2 = this.widthM * frameParameter.L2 / widthM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
        frameParameter.L3 = this.widthM * frameParameter.L3 / widthM;
        frameParameter.L4 = this.widthM * frameParameter.L4 / widthM;
      }
      else if (frameType == AnyFrameType.RightHexagon)
      {
        AnyFrameParameter_RightHexagon frameParameter = anyFrameParameter as AnyFrameParameter_RightHexagon;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.L2 = this.widthM * frameParameter.L2 / widthM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
      }
      else if (frameType == AnyFrameType.HexagonGapLeftUp)
      {
        AnyFrameParameter_HexagonGapLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.HexagonGapRightUp)
      {
        AnyFrameParameter_HexagonGapRightUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightUp;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.HexagonGapLeftDown)
      {
        AnyFrameParameter_HexagonGapLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.HexagonGapRightDown)
      {
        AnyFrameParameter_HexagonGapRightDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightDown;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      // Quadrant types have no lengths to scale; instead the arc bar's height is recomputed from R
      // on the same bar index that LoadFrame gave the arc.
      if (frameType == AnyFrameType.QuadrantOnRightUp)
      {
        AnyFrameParameter_QuadrantOnRightUp frameParameter = this.anyFrameParameter as AnyFrameParameter_QuadrantOnRightUp;
        this.frameBarGroup[1].HeightM = frameParameter.R - frameParameter.R * 0.7071067812;
      }
      else if (frameType == AnyFrameType.QuadrantOnRightDown)
      {
        AnyFrameParameter_QuadrantOnRightDown frameParameter = this.anyFrameParameter as AnyFrameParameter_QuadrantOnRightDown;
        this.frameBarGroup[2].HeightM = frameParameter.R - frameParameter.R * 0.7071067812;
      }
      else if (frameType == AnyFrameType.QuadrantOnLeftUp)
      {
        AnyFrameParameter_QuadrantOnLeftUp frameParameter = this.anyFrameParameter as AnyFrameParameter_QuadrantOnLeftUp;
        this.frameBarGroup[0].HeightM = frameParameter.R - frameParameter.R * 0.7071067812;
      }
      else if (frameType == AnyFrameType.QuadrantOnLeftDown)
      {
        AnyFrameParameter_QuadrantOnLeftDown frameParameter = this.anyFrameParameter as AnyFrameParameter_QuadrantOnLeftDown;
        this.frameBarGroup[2].HeightM = frameParameter.R - frameParameter.R * 0.7071067812;
      }
      // Only H1 scales here; the arc height H2 kept in the parameter is not changed.
      if (frameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeftArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRightArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopRightArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRightArc;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
      }
      if (frameType == AnyFrameType.Heptagon)
      {
        AnyFrameParameter_Heptagon frameParameter = anyFrameParameter as AnyFrameParameter_Heptagon;
        frameParameter.L1 = this.widthM * frameParameter.L1 / widthM;
        frameParameter.H1 = this.heightM * frameParameter.H1 / heightM;
        frameParameter.L2 = this.widthM * frameParameter.L2 / widthM;
        frameParameter.H2 = this.heightM * frameParameter.H2 / heightM;
        frameParameter.L3 = this.widthM * frameParameter.L3 / widthM;
        frameParameter.H3 = this.heightM * frameParameter.H3 / heightM;
        frameParameter.H4 = this.heightM * frameParameter.H4 / heightM;
      }
      // Every type except Octagon, the last case handled, returns here.
      if (frameType != AnyFrameType.Octagon)
        return;
      AnyFrameParameter_Octagon frameParameter1 = anyFrameParameter as AnyFrameParameter_Octagon;
      frameParameter1.L1 = this.widthM * frameParameter1.L1 / widthM;
      frameParameter1.H1 = this.heightM * frameParameter1.H1 / heightM;
      frameParameter1.L2 = this.widthM * frameParameter1.L2 / widthM;
      frameParameter1.H2 = this.heightM * frameParameter1.H2 / heightM;
      frameParameter1.L3 = this.widthM * frameParameter1.L3 / widthM;
      frameParameter1.H3 = this.heightM * frameParameter1.H3 / heightM;
      frameParameter1.L4 = this.widthM * frameParameter1.L4 / widthM;
      frameParameter1.H4 = this.heightM * frameParameter1.H4 / heightM;
    }

    /// <summary>
    /// Rewrites vertex fractions in place from the current parameter after a shape-only edit, using
    /// the same formula per type as LoadFrame. Slots are assigned by index, so the frame must still
    /// have as many vertices as when LoadFrame ran; a shorter list makes the indexer throw
    /// ArgumentOutOfRangeException. Types with fixed fractions, quadrants and custom outlines are
    /// not handled here, and frame bars, including arc heights, are left as they are.
    /// </summary>
    private void ReLoadFrame()
    {
      AnyFrameParameter anyFrameParameter = this.anyFrameParameter;
      AnyFrameType frameType = anyFrameParameter.FrameType;
      if (this.anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
      {
        AnyFrameParameter_MiscellaneousTriangle frameParameter = this.anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 0.0, 0.0);
      }
      if (frameType == AnyFrameType.Trapezium)
      {
        AnyFrameParameter_Trapezium frameParameter = anyFrameParameter as AnyFrameParameter_Trapezium;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightUp)
      {
        AnyFrameParameter_RightTrapeziumOnRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightUp;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightDown)
      {
        AnyFrameParameter_RightTrapeziumOnRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightDown;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftUp)
      {
        AnyFrameParameter_RightTrapeziumOnLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftUp;
        this.ptVectorGroup[0] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftDown)
      {
        AnyFrameParameter_RightTrapeziumOnLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftDown;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopLeft)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeft;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRight)
      {
        AnyFrameParameter_RightTrapeziumOnTopRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRight;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomLeft)
      {
        AnyFrameParameter_RightTrapeziumOnBottomLeft frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomLeft;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomRight)
      {
        AnyFrameParameter_RightTrapeziumOnBottomRight frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomRight;
        this.ptVectorGroup[0] = new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      if (frameType == AnyFrameType.RightPentagonLeftUp)
      {
        AnyFrameParameter_RightPentagonLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftUp;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightPentagonRightUp)
      {
        AnyFrameParameter_RightPentagonRightUp frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightUp;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightPentagonLeftDown)
      {
        AnyFrameParameter_RightPentagonLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonLeftDown;
        this.ptVectorGroup[0] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightPentagonRightDown)
      {
        AnyFrameParameter_RightPentagonRightDown frameParameter = anyFrameParameter as AnyFrameParameter_RightPentagonRightDown;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.Pentagon)
      {
        AnyFrameParameter_Pentagon frameParameter = anyFrameParameter as AnyFrameParameter_Pentagon;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.PentagonCC)
      {
        AnyFrameParameter_PentagonCC frameParameter = anyFrameParameter as AnyFrameParameter_PentagonCC;
        // PentagonCC also refreshes heightM from the new parameter.
        this.heightM = frameParameter.HeightM;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(0.5, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnLeft)
      {
        AnyFrameParameter_PentagonWithStairsOnLeft frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnLeft;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0 - (frameParameter.H1 + frameParameter.H2) / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnRight)
      {
        AnyFrameParameter_PentagonWithStairsOnRight frameParameter = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnRight;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 1.0 - (frameParameter.H1 + frameParameter.H2) / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 0.0, 0.0);
      }
      if (frameType == AnyFrameType.Hexagon)
      {
        AnyFrameParameter_Hexagon frameParameter = anyFrameParameter as AnyFrameParameter_Hexagon;
        this.ptVectorGroup[0] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L4 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0 - frameParameter.L3 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightHexagon)
      {
        AnyFrameParameter_RightHexagon frameParameter = anyFrameParameter as AnyFrameParameter_RightHexagon;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.HexagonGapLeftUp)
      {
        AnyFrameParameter_HexagonGapLeftUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftUp;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.HexagonGapRightUp)
      {
        AnyFrameParameter_HexagonGapRightUp frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightUp;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 1.0 - frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.HexagonGapLeftDown)
      {
        AnyFrameParameter_HexagonGapLeftDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapLeftDown;
        this.ptVectorGroup[0] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.HexagonGapRightDown)
      {
        AnyFrameParameter_HexagonGapRightDown frameParameter = anyFrameParameter as AnyFrameParameter_HexagonGapRightDown;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0 - frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
      }
      if (frameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeftArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, 1.0, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRightArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopRightArc frameParameter = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRightArc;
        this.ptVectorGroup[0] = new Vector3d(0.0, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(1.0, 1.0, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0, 0.0, 0.0);
      }
      if (frameType == AnyFrameType.Heptagon)
      {
        AnyFrameParameter_Heptagon frameParameter = anyFrameParameter as AnyFrameParameter_Heptagon;
        this.ptVectorGroup[0] = new Vector3d(frameParameter.L1 / frameParameter.WidthM, 0.0, 0.0);
        this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter.H1 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[2] = new Vector3d(0.0, 1.0 - frameParameter.H4 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[3] = new Vector3d(1.0 - frameParameter.L3 / frameParameter.WidthM, 1.0, 0.0);
        this.ptVectorGroup[4] = new Vector3d(1.0, 1.0 - frameParameter.H3 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[5] = new Vector3d(1.0, frameParameter.H2 / frameParameter.HeightM, 0.0);
        this.ptVectorGroup[6] = new Vector3d(1.0 - frameParameter.L2 / frameParameter.WidthM, 0.0, 0.0);
      }
      if (frameType != AnyFrameType.Octagon)
        return;
      AnyFrameParameter_Octagon frameParameter1 = anyFrameParameter as AnyFrameParameter_Octagon;
      this.ptVectorGroup[0] = new Vector3d(frameParameter1.L1 / frameParameter1.WidthM, 0.0, 0.0);
      this.ptVectorGroup[1] = new Vector3d(0.0, frameParameter1.H1 / frameParameter1.HeightM, 0.0);
      this.ptVectorGroup[2] = new Vector3d(0.0, 1.0 - frameParameter1.H4 / frameParameter1.HeightM, 0.0);
      this.ptVectorGroup[3] = new Vector3d(frameParameter1.L4 / frameParameter1.WidthM, 1.0, 0.0);
      this.ptVectorGroup[4] = new Vector3d(1.0 - frameParameter1.L3 / frameParameter1.WidthM, 1.0, 0.0);
      this.ptVectorGroup[5] = new Vector3d(1.0, 1.0 - frameParameter1.H3 / frameParameter1.HeightM, 0.0);
      this.ptVectorGroup[6] = new Vector3d(1.0, frameParameter1.H2 / frameParameter1.HeightM, 0.0);
      this.ptVectorGroup[7] = new Vector3d(1.0 - frameParameter1.L2 / frameParameter1.WidthM, 0.0, 0.0);
    }

    /// <summary>
    /// Clears the outer, inner and four lap lists and refills them with one entry per vertex, each
    /// set to the absolute outer point, so later steps can assign by index. CalPtGroupOut,
    /// CalPtGroupIn and CalPtLapGroup then overwrite these placeholders.
    /// </summary>
    private void CalListCount()
    {
      this.ptOutGroup.Clear();
      this.ptInGroup.Clear();
      this.ptOutLapStartGroup.Clear();
      this.ptInLapStartGroup.Clear();
      this.ptOutLapEndGroup.Clear();
      this.ptInLapEndGroup.Clear();
      for (int index = 0; index < this.PointCount; ++index)
      {
        // Same formula as CalPtGroupOut: the fraction scaled by widthM and heightM, plus p1M.
        Vector3d ptOut = new Vector3d(this.ptVectorGroup[index].x * this.widthM, this.ptVectorGroup[index].y * this.heightM, 0.0) + new Vector3d(this.p1M.x, this.p1M.y, 0.0);
        this.ptOutGroup.Add(ptOut);
        this.ptInGroup.Add(ptOut);
        this.ptOutLapStartGroup.Add(ptOut);
        this.ptInLapStartGroup.Add(ptOut);
        this.ptOutLapEndGroup.Add(ptOut);
        this.ptInLapEndGroup.Add(ptOut);
      }
    }

    /// <summary>
    /// Recalculation rebuilds the lists the same way as the first calculation.
    /// </summary>
    private void ReCalListCount() => this.CalListCount();

    /// <summary>
    /// Runs Cal on each frame bar; ReCalFrameBar below uses each bar's ReCal instead.
    /// </summary>
    private void CalFrameBar() => this.frameBarGroup.ForEach(item => item.Cal());

    private void ReCalFrameBar() => this.frameBarGroup.ForEach(item => item.ReCal());

    /// <summary>
    /// Moves the Unity object of each position point to its outer vertex; PosPointList must hold at
    /// least PointCount entries.
    /// </summary>
    private void ReCalPosPoint()
    {
      for (int index = 0; index < this.PointCount; ++index)
        this.posPointList[index].AttachObject.transform.position = (UnityEngine.Vector3) this.ptOutGroup[index];
    }

    /// <summary>
    /// Starts the hole group with one hole bounded by every frame bar, then recalculates all holes.
    /// The bars are copied into a new BarBase list, so later changes to that list leave
    /// frameBarGroup untouched.
    /// </summary>
    private void CalHole()
    {
      List<BarBase> _frameBar = new List<BarBase>();
      this.frameBarGroup.ForEach(item => _frameBar.Add(item));
      this.holeInfoGroup.Add(new HoleInfo(_frameBar, false));
      this.holeInfoGroup.ForEach(item => item.ReCal());
    }

    /// <summary>
    /// Computes four lap points per vertex: outer start, inner start, outer end and inner end. By
    /// default they are the vertex's outer and inner points. When the incoming bar is straight, the
    /// join type of the vertex's position point replaces some of them with intersections of lines
    /// through the outer and inner points of the two bars, and StraightH and StraightV choose which
    /// intersections. An incoming arc bar keeps the defaults.
    /// </summary>
    private void CalPtLapGroup()
    {
      for (int index1 = 0; index1 < this.PointCount; ++index1)
      {
        // index3 is the previous vertex and index5 the next, so FrameBarGroup[index3] is the bar
        // arriving at this vertex.
        int index2 = index1;
        int index3 = index2 - 1 < 0 ? this.PointCount - 1 : index2 - 1;
        int index4 = index2;
        int index5 = index2 + 1 >= this.PointCount ? 0 : index2 + 1;
        Vector3d p0M1 = this.PtOutGroup[index2];
        Vector3d p0M2 = this.PtInGroup[index2];
        Vector3d p0M3 = this.PtOutGroup[index2];
        Vector3d p0M4 = this.PtInGroup[index2];
        bool prevBarIsArc = this.FrameBarGroup[index3].IsArcBar();
        bool flag2 = this.FrameBarGroup[index5].IsArcBar();
        List<Vector3d> ptOutGroup = this.PtOutGroup;
        List<Vector3d> ptInGroup = this.PtInGroup;
        PosPointItem posPoint1 = this.PosPointList[index3];
        PosPointItem posPoint2 = this.PosPointList[index4];
        PosPointItem posPoint3 = this.PosPointList[index5];
        // The outgoing edge is tested for vertical (equal x), then horizontal (equal y), then
        // slanted. In the vertical case each join type produces the intersections that the
        // horizontal and slanted cases give for the other join type.
        if (System.Math.Abs(ptOutGroup[index4].x - ptOutGroup[index5].x) < CCMathHelper.FloatEpsilon)
        {
          if (!prevBarIsArc)
          {
            if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightH)
            {
              // Outer start and inner end become the meeting point of the outgoing outer line with
              // the incoming inner line; inner start is where the two inner lines meet.
              p0M1 = p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptOutGroup[index4], (Vector2d) ptOutGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
              p0M2 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
            }
            else if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightV)
            {
              // Inner start and outer end become the meeting point of the outgoing inner line with
              // the incoming outer line; inner end is where the two inner lines meet.
              p0M2 = p0M3 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptOutGroup[index3], (Vector2d) ptOutGroup[index4]);
              p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
            }
          }
        }
        else if (System.Math.Abs(ptOutGroup[index4].y - ptOutGroup[index5].y) < CCMathHelper.FloatEpsilon)
        {
          // Horizontal outgoing edge: StraightH uses the intersections that StraightV uses for a
          // vertical edge, and the reverse.
          if (!prevBarIsArc)
          {
            if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightH)
            {
              p0M2 = p0M3 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptOutGroup[index3], (Vector2d) ptOutGroup[index4]);
              p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
            }
            else if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightV)
            {
              p0M1 = p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptOutGroup[index4], (Vector2d) ptOutGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
              p0M2 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
            }
          }
        }
        else if (!prevBarIsArc)
        {
          // Slanted outgoing edges use the same intersections as the horizontal case.
          if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightH)
          {
            p0M2 = p0M3 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptOutGroup[index3], (Vector2d) ptOutGroup[index4]);
            p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
          }
          else if (posPoint2.AnyBarJoinType == AnyBarJoinType.StraightV)
          {
            p0M1 = p0M4 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptOutGroup[index4], (Vector2d) ptOutGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
            p0M2 = (Vector3d) VirtualSunHouseHelper.GetIntersection((Vector2d) ptInGroup[index4], (Vector2d) ptInGroup[index5], (Vector2d) ptInGroup[index3], (Vector2d) ptInGroup[index4]);
          }
        }
        // All four entries are written even when no branch applied, which leaves the outer and
        // inner defaults for that vertex.
        this.ptOutLapStartGroup[index1] = p0M1;
        this.ptInLapStartGroup[index1] = p0M2;
        this.ptOutLapEndGroup[index1] = p0M3;
        this.ptInLapEndGroup[index1] = p0M4;
      }
    }

    private void ReCalPtLapGroup() => this.CalPtLapGroup();

    /// <summary>
    /// Finds the inner corner point at a vertex from its previous, own and next outer points, with
    /// FrameWidthM as the offset. Two straight bars give the intersection of the two GetLineDownPt
    /// lines. When a bar is an arc, its circle comes from the chord ends and a mid point at the bar
    /// height, the radius is reduced by FrameWidthM, and the answer is the crossing with a line or
    /// with the other circle that lies nearest the outer vertex.
    /// </summary>
    private Vector2d CalPtIn(int _index)
    {
      UnityEngine.Vector2 ptIn = UnityEngine.Vector2.zero;
      // Neighbour indices wrap: vertex 0's previous is the last vertex, and the last vertex's next
      // is 0.
      int index1 = _index - 1;
      if (index1 < 0)
        index1 = this.PtOutGroup.Count - 1;
      int index2 = _index + 1;
      if (index2 >= this.PtOutGroup.Count)
        index2 = 0;
      Vector2d p0M1 = (Vector2d) this.PtOutGroup[index1];
      Vector2d p0M2 = (Vector2d) this.PtOutGroup[_index];
      Vector2d p0M3 = (Vector2d) this.PtOutGroup[index2];
      Vector2d lineDownPt1 = VirtualSunHouseHelper.GetLineDownPt(p0M1, p0M2, p0M1, this.FrameWidthM);
      Vector2d lineDownPt2 = VirtualSunHouseHelper.GetLineDownPt(p0M1, p0M2, p0M2, this.FrameWidthM);
      Vector2d lineDownPt3 = VirtualSunHouseHelper.GetLineDownPt(p0M2, p0M3, p0M2, this.FrameWidthM);
      Vector2d lineDownPt4 = VirtualSunHouseHelper.GetLineDownPt(p0M2, p0M3, p0M3, this.FrameWidthM);
      // frameBarGroup[index1] runs from the previous vertex to this one, and frameBarGroup[_index]
      // runs from this one to the next.
      bool prevBarIsArc = this.frameBarGroup[index1].IsArcBar();
      bool nextBarIsArc = this.frameBarGroup[_index].IsArcBar();
      double heightM1 = this.frameBarGroup[index1].HeightM;
      // Arc data for the incoming bar: GetLineUpPt gives a mid point from the chord midpoint and
      // the bar height, and the centre comes from the three points. If that mid point sits 0.5 off
      // a chord of length 2, the circle has radius 1.25, and with FrameWidthM 0.07, r1 is 1.18.
      Vector2d _p = 0.5 * (p0M1 + p0M2);
      Vector2d arcMidPt1 = VirtualSunHouseHelper.GetLineUpPt(p0M1, p0M2, _p, heightM1);
      Vector2d arcCenterPt1 = VirtualSunHouseHelper.GetArcCenterPt(p0M1, arcMidPt1, p0M2);
      float radius1 = UnityEngine.Vector2.Distance((UnityEngine.Vector2) arcCenterPt1, (UnityEngine.Vector2) arcMidPt1);
      double r1 = (double) radius1 - this.FrameWidthM;
      // For a negative height the centre is recomputed from a mid point at height plus
      // FrameWidthM, while the radius is still measured to the original mid point.
      if (heightM1 < -(double) VirtualSunHouseHelper.FloatEpsilon)
      {
        Vector2d lineUpPt = VirtualSunHouseHelper.GetLineUpPt(p0M1, p0M2, _p, heightM1 + this.FrameWidthM);
        arcCenterPt1 = VirtualSunHouseHelper.GetArcCenterPt(p0M1, lineUpPt, p0M2);
        radius1 = UnityEngine.Vector2.Distance((UnityEngine.Vector2) arcCenterPt1, (UnityEngine.Vector2) arcMidPt1);
        r1 = (double) radius1 - this.FrameWidthM;
      }
      // Same construction for the outgoing bar.
      double heightM2 = this.frameBarGroup[_index].HeightM;
      Vector2d _p1 = 0.5 * (p0M2 + p0M3);
      Vector2d arcMidPt2 = VirtualSunHouseHelper.GetLineUpPt(p0M2, p0M3, _p1, heightM2);
      Vector2d arcCenterPt2 = VirtualSunHouseHelper.GetArcCenterPt(p0M2, arcMidPt2, p0M3);
      float radius2 = UnityEngine.Vector2.Distance((UnityEngine.Vector2) arcCenterPt2, (UnityEngine.Vector2) arcMidPt2);
      double r2 = (double) radius2 - this.FrameWidthM;
      if (heightM2 < -(double) VirtualSunHouseHelper.FloatEpsilon)
      {
        Vector2d lineUpPt = VirtualSunHouseHelper.GetLineUpPt(p0M2, p0M3, _p1, heightM2 + this.FrameWidthM);
        arcCenterPt2 = VirtualSunHouseHelper.GetArcCenterPt(p0M2, lineUpPt, p0M3);
        radius2 = UnityEngine.Vector2.Distance((UnityEngine.Vector2) arcCenterPt2, (UnityEngine.Vector2) arcMidPt2);
        r2 = (double) radius2 - this.FrameWidthM;
      }
      if (prevBarIsArc)
      {
        if (nextBarIsArc)
        {
          // Both bars are arcs: the inner point is where the two reduced circles cross, taking the
          // crossing nearest the outer vertex.
          Circle circle1 = new Circle(arcCenterPt2, r2);
          Circle circle2 = new Circle(arcCenterPt1, r1);
          // Equal circles have no single crossing, so the line from the vertex through circle1.Pt
          // is cut with the incoming circle instead, keeping the hit nearer the outer vertex.
          if (circle1 == circle2)
          {
            Vector2d p3_1 = Vector2d.zero;
            Vector2d p4 = Vector2d.zero;
            VirtualSunHouseHelper.StraightLineInterCircle(p0M2, circle1.Pt, arcCenterPt1, r1 * r1, ref p3_1, ref p4);
            ptIn = (UnityEngine.Vector2) (Vector2d.Distance(p3_1, (Vector2d) this.PtOutGroup[_index]) < Vector2d.Distance(p4, (Vector2d) this.PtOutGroup[_index]) ? p3_1 : p4);
          }
          else
            ptIn = VirtualSunHouseHelper.CircleIntersectCircle(circle1, circle2, (Vector2d) this.PtOutGroup[_index]);
        }
        else
        {
          // Incoming arc, straight outgoing bar: the outgoing bar's GetLineDownPt line is cut with
          // the reduced incoming circle, and the hit nearer the outer vertex is kept.
          Vector2d p3 = Vector2d.zero;
          Vector2d p4 = Vector2d.zero;
          VirtualSunHouseHelper.StraightLineInterCircle(lineDownPt4, lineDownPt3, arcCenterPt1, r1 * r1, ref p3, ref p4);
          ptIn = (UnityEngine.Vector2) (Vector2d.Distance(p3, (Vector2d) this.PtOutGroup[_index]) < Vector2d.Distance(p4, (Vector2d) this.PtOutGroup[_index]) ? p3 : p4);
          // For a negative incoming height the full radius1 replaces the reduced r1, and the
          // nearer hit is chosen again.
          if (heightM1 < 0.0)
          {
            Vector2d p3_1 = Vector2d.zero;
            Vector2d p4_1 = Vector2d.zero;
            VirtualSunHouseHelper.StraightLineInterCircle(lineDownPt4, lineDownPt3, arcCenterPt1, (double) (radius1 * radius1), ref p3_1, ref p4_1);
            ptIn = (UnityEngine.Vector2) (Vector2d.Distance(p3_1, (Vector2d) this.PtOutGroup[_index]) < Vector2d.Distance(p4_1, (Vector2d) this.PtOutGroup[_index]) ? p3_1 : p4_1);
          }
        }
      }
      else if (nextBarIsArc)
      {
        // Mirror case: straight incoming bar and arc outgoing bar, using the incoming bar's line
        // and the outgoing circle.
        Vector2d p3 = Vector2d.zero;
        Vector2d p4 = Vector2d.zero;
        VirtualSunHouseHelper.StraightLineInterCircle(lineDownPt1, lineDownPt2, arcCenterPt2, r2 * r2, ref p3, ref p4);
        ptIn = (UnityEngine.Vector2) (Vector2d.Distance(p3, (Vector2d) this.PtOutGroup[_index]) < Vector2d.Distance(p4, (Vector2d) this.PtOutGroup[_index]) ? p3 : p4);
        // For a negative outgoing height the full radius2 replaces r2, as in the incoming case.
        if (heightM2 < 0.0)
        {
          Vector2d p3_1 = Vector2d.zero;
          Vector2d p4_1 = Vector2d.zero;
          VirtualSunHouseHelper.StraightLineInterCircle(lineDownPt1, lineDownPt2, arcCenterPt2, (double) (radius2 * radius2), ref p3_1, ref p4_1);
          ptIn = (UnityEngine.Vector2) (Vector2d.Distance(p3_1, (Vector2d) this.PtOutGroup[_index]) < Vector2d.Distance(p4_1, (Vector2d) this.PtOutGroup[_index]) ? p3_1 : p4_1);
        }
      }
      else
        ptIn = (UnityEngine.Vector2) VirtualSunHouseHelper.GetIntersection(lineDownPt1, lineDownPt2, lineDownPt3, lineDownPt4);
      // The result passed through UnityEngine.Vector2, so it carries float precision.
      return (Vector2d) ptIn;
    }

    /// <summary>
    /// Finds the two bars that a new mullion through worldPos ends on, together with its end
    /// points. A horizontal request looks left and right for the nearest vertical mullion whose
    /// span covers the click height, or else for the frame bar crossed by a horizontal segment from
    /// the click to x -100 or x 100. A vertical request does the same downward and upward with
    /// horizontal mullions and y -100 or 100. The end points may then snap to an existing mullion
    /// or to a bounding bar's range.
    /// </summary>
    private void GrowBar(
      ref Vector2d p1,
      ref Vector2d p2,
      out BarBase minBar,
      out BarBase maxBar,
      LineBarType _barType,
      Vector3d worldPos)
    {
      // Both outputs stay null for any type other than Horizental or Vertical.
      minBar = null;
      maxBar = null;
      if (_barType == LineBarType.Horizental)
      {
        BarBase barBase1 = null;
        // A vertical mullion is a left bound when its centre is left of the click and the click y
        // lies strictly between its P1M.y and P2M.y; the nearest has the largest centre x. With a
        // mullion at x 1 spanning y 0 to 2 and a click at (2, 1), that mullion is the left bound.
        List<MullionBar> list1 = this.vBarList.Where<MullionBar>(item =>
        {
          return item.CenterPt.x < worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y;
        }).OrderByDescending<MullionBar, double>(item => item.CenterPt.x).ToList<MullionBar>();
        // Without such a mullion, the crossed frame bar with the smallest centre x is taken; First
        // throws InvalidOperationException if the segment crosses no frame bar.
        if (list1.Count > 0)
          barBase1 = list1.First<MullionBar>();
        else
          barBase1 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y))).ToList<FrameBar>().OrderBy<FrameBar, double>(item => item.CenterPt.x).First<FrameBar>();
        BarBase barBase2 = null;
        // The right bound mirrors the left: the nearest mullion with its centre right of the
        // click, or else the crossed frame bar with the largest centre x.
        List<MullionBar> list2 = this.vBarList.Where<MullionBar>(item =>
        {
          return item.CenterPt.x > worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y;
        }).OrderBy<MullionBar, double>(item => item.CenterPt.x).ToList<MullionBar>();
        if (list2.Count > 0)
          barBase2 = list2.First<MullionBar>();
        else
          barBase2 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100.0, worldPos.y))).ToList<FrameBar>().OrderByDescending<FrameBar, double>(item => item.CenterPt.x).First<FrameBar>();
        // The end points are where the horizontal through the click meets each bounding bar, as
        // computed by the bars themselves.
        Vector2d minPt = barBase1.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y));
        Vector2d maxPt = barBase2.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100.0, worldPos.y));
        // With automatic snapping on, an existing horizontal mullion within BarAdsorptiveValue of
        // the click height gives the new bar its y, provided it lies wholly beyond the new span,
        // starting at or right of maxPt or ending at or left of minPt. The one closest in height
        // wins, so bars in neighbouring bays line up.
        if (VirtualSunHouseHelper.AutoAdsorptive)
        {
          MullionBar mullionBar = this.HBarList.Where<MullionBar>(x => System.Math.Abs(x.P1M.y - worldPos.y) < (double) VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.x - maxPt.x > -(double) VirtualSunHouseHelper.FloatEpsilon || (double) -VirtualSunHouseHelper.FloatEpsilon < minPt.x - x.P2M.x)).OrderBy<MullionBar, double>(x => System.Math.Abs(x.P1M.y - worldPos.y)).FirstOrDefault<MullionBar>();
          if (mullionBar != null)
            minPt.y = maxPt.y = mullionBar.P1M.y;
        }
        // A bounding bar that reports the click in its adsorptive range overrides the y again with
        // its own snap point. The check on barBase2 runs last, so its snap wins when both apply.
        if (barBase1.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y)))
        {
          Vector2d snapPt = barBase1.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y));
          minPt.y = snapPt.y;
          maxPt.y = snapPt.y;
        }
        if (barBase2.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y)))
        {
          Vector2d snapPt = barBase2.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y));
          minPt.y = snapPt.y;
          maxPt.y = snapPt.y;
        }
        // For a horizontal bar, minBar and maxBar are the left and right bounds.
        p1 = minPt;
        p2 = maxPt;
        minBar = barBase1;
        maxBar = barBase2;
      }
      else
      {
        // Vertical request: the same search turned by 90 degrees, using horizontal mullions whose
        // x span covers the click.
        if (_barType != LineBarType.Vertical)
          return;
        BarBase barBase3 = null;
        List<MullionBar> list3 = this.hBarList.Where<MullionBar>(item =>
        {
          return item.CenterPt.y < worldPos.y && item.P1M.x < worldPos.x && worldPos.x < item.P2M.x;
        }).OrderByDescending<MullionBar, double>(item => item.CenterPt.y).ToList<MullionBar>();
        if (list3.Count > 0)
          barBase3 = list3.First<MullionBar>();
        else
          barBase3 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0))).ToList<FrameBar>().OrderBy<FrameBar, double>(item => item.CenterPt.y).FirstOrDefault<FrameBar>();
        BarBase barBase4 = null;
        List<MullionBar> list4 = this.hBarList.Where<MullionBar>(item =>
        {
          return item.CenterPt.y > worldPos.y && item.P1M.x < worldPos.x && worldPos.x < item.P2M.x;
        }).OrderBy<MullionBar, double>(item => item.CenterPt.y).ToList<MullionBar>();
        if (list4.Count > 0)
          barBase4 = list4.First<MullionBar>();
        else
          barBase4 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, 100.0))).ToList<FrameBar>().OrderByDescending<FrameBar, double>(item => item.CenterPt.y).FirstOrDefault<FrameBar>();
        Vector2d minPt = barBase3.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0));
        Vector2d maxPt = barBase4.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, 100.0));
        // Snapping aligns x with a vertical mullion within BarAdsorptiveValue that lies wholly
        // above maxPt or below minPt.
        if (VirtualSunHouseHelper.AutoAdsorptive)
        {
          MullionBar mullionBar = this.vBarList.Where<MullionBar>(x => System.Math.Abs(x.P1M.x - worldPos.x) < (double) VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.y - maxPt.y > -(double) VirtualSunHouseHelper.FloatEpsilon || minPt.y - x.P2M.y > -(double) VirtualSunHouseHelper.FloatEpsilon)).OrderBy<MullionBar, double>(x => System.Math.Abs(x.P1M.x - worldPos.x)).FirstOrDefault<MullionBar>();
          if (mullionBar != null)
            minPt.x = maxPt.x = mullionBar.P1M.x;
        }
        // Bounding-bar snapping then sets x, and the upper bar's result is applied last.
        if (barBase3.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0)))
        {
          Vector2d snapPt = barBase3.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0));
          minPt.x = snapPt.x;
          maxPt.x = snapPt.x;
        }
        if (barBase4.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0)))
        {
          Vector2d snapPt = barBase4.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100.0));
          minPt.x = snapPt.x;
          maxPt.x = snapPt.x;
        }
        // For a vertical bar, minBar is the bound below the click and maxBar the bound above it.
        p1 = minPt;
        p2 = maxPt;
        minBar = barBase3;
        maxBar = barBase4;
      }
    }

    private void GrowGlass(ref Vector2d p1, ref Vector2d p2, Vector3d worldPos)
    {
      BarBase barBase1 = null;
      List<MullionBar> list1 = this.vBarList.Where<MullionBar>(item =>
      {
        return item.CenterPt.x < worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y;
      }).OrderByDescending<MullionBar, double>(item => item.CenterPt.x).ToList<MullionBar>();
      if (list1.Count > 0)
        barBase1 = list1.First<MullionBar>();
      else
        barBase1 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y))).ToList<FrameBar>().OrderBy<FrameBar, double>(item => item.CenterPt.x).First<FrameBar>();
      BarBase barBase2 = null;
      List<MullionBar> list2 = this.vBarList.Where<MullionBar>(item =>
      {
        return item.CenterPt.x > worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y;
      }).OrderBy<MullionBar, double>(item => item.CenterPt.x).ToList<MullionBar>();
      if (list2.Count > 0)
        barBase2 = list2.First<MullionBar>();
      else
        barBase2 = this.frameBarGroup.Where<FrameBar>(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100.0, worldPos.y))).ToList<FrameBar>().OrderByDescending<FrameBar, double>(item => item.CenterPt.x).First<FrameBar>();
      Vector2d minPt = barBase1.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100.0, worldPos.y));
      Vector2d maxPt = barBase2.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100.0, worldPos.y));
      if (!VirtualSunHouseHelper.AutoAdsorptive)
        return;
      MullionBar mullionBar = this.HBarList.Where<MullionBar>(x => System.Math.Abs(x.P1M.y - worldPos.y) < (double) VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.x - maxPt.x > -(double) VirtualSunHouseHelper.FloatEpsilon || (double) -VirtualSunHouseHelper.FloatEpsilon < minPt.x - x.P2M.x)).OrderBy<MullionBar, double>(x => System.Math.Abs(x.P1M.y - worldPos.y)).FirstOrDefault<MullionBar>();
      if (mullionBar == null)
        return;
      minPt.y = maxPt.y = mullionBar.P1M.y;
    }

    /// <summary>
    /// Places vLine and hLine on the bounding box of the outer points. VerticalRight puts vLine on
    /// the right edge and any other vertical mode on the left; HorizentalUp puts hLine on the top
    /// edge and any other mode on the bottom. With outer x from 0 to 3 and y from 0 to 2,
    /// HorizentalUp gives hLine from (0,2) to (3,2).
    /// </summary>
    private void CalLabelInfoLine()
    {
      // Min and Max need at least one point in ptOutGroup.
      double x1 = this.ptOutGroup.Min<Vector3d>(item => item.x);
      double x2 = this.ptOutGroup.Max<Vector3d>(item => item.x);
      double y1 = this.ptOutGroup.Min<Vector3d>(item => item.y);
      double y2 = this.ptOutGroup.Max<Vector3d>(item => item.y);
      this.vLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x1, y2));
      this.hLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x2, y1));
      if (this.anyInfoVShowMode == AnyInfoLabelDirection.VerticalLeft)
        this.vLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x1, y2));
      else if (this.anyInfoVShowMode == AnyInfoLabelDirection.VerticalRight)
        this.vLine = new Line(new UnitPoint(x2, y1), new UnitPoint(x2, y2));
      else
        this.vLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x1, y2));
      if (this.anyInfoHShowMode == AnyInfoLabelDirection.HorizentalDown)
        this.hLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x2, y1));
      else if (this.anyInfoHShowMode == AnyInfoLabelDirection.HorizentalUp)
        this.hLine = new Line(new UnitPoint(x1, y2), new UnitPoint(x2, y2));
      else
        this.hLine = new Line(new UnitPoint(x1, y1), new UnitPoint(x2, y1));
    }

    /// <summary>
    /// Adds dimension labels for the outline: overall width along the bottom and overall height up
    /// the left, then labels for each side length the shape type exposes. Positions are built in
    /// absolute units and converted with TransAbsoluteToVector, so the labels live in normalized
    /// frame space. The overall labels use the current show modes, and most shape labels use a
    /// fixed direction, but every label is added only when the matching mode is not Default.
    /// </summary>
    private void CalInfoLabelFrameBar()
    {
      AnyInfoLabel anyInfoLabel1 = new AnyInfoLabel(this, this.TransAbsoluteToVector(this.anyFrameParameter.P1M), this.TransAbsoluteToVector(this.anyFrameParameter.P1M + new Vector2d(this.anyFrameParameter.WidthM, 0.0)), AnyInfoLabelType.Level3, this.anyInfoHShowMode);
      // ValueName comes from CCMathHelper.GetVarName over an expression that reads the parameter
      // member being measured.
      anyInfoLabel1.ValueName = CCMathHelper.GetVarName<string, double>(p => this.anyFrameParameter.WidthM);
      if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
        this.frameHProjectionInfoLabelList.Add(anyInfoLabel1);
      AnyInfoLabel anyInfoLabel2 = new AnyInfoLabel(this, this.TransAbsoluteToVector(this.anyFrameParameter.P1M), this.TransAbsoluteToVector(this.anyFrameParameter.P1M + new Vector2d(0.0, this.anyFrameParameter.HeightM)), AnyInfoLabelType.Level3, this.anyInfoVShowMode);
      anyInfoLabel2.ValueName = CCMathHelper.GetVarName<string, double>(p => this.anyFrameParameter.HeightM);
      if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
        this.frameVProjectionInfoLabelList.Add(anyInfoLabel2);
      AnyFrameParameter anyFrameParameter = this.anyFrameParameter;
      AnyFrameType frameType = anyFrameParameter.FrameType;
      // The label measures L1 from the left end of the base, matching the apex offset in
      // LoadFrame, and follows the horizontal show mode.
      if (this.anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
      {
        AnyFrameParameter_MiscellaneousTriangle _framePara = this.anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
        AnyInfoLabel anyInfoLabel3 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, this.anyInfoHShowMode);
        anyInfoLabel3.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel3);
      }
      if (frameType == AnyFrameType.Trapezium)
      {
        AnyFrameParameter_Trapezium _framePara = anyFrameParameter as AnyFrameParameter_Trapezium;
        // Trapezium insets are labelled along the top edge: L1 from the left corner, and L2 ending
        // at the right edge.
        AnyInfoLabel anyInfoLabel4 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel4.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel4);
        AnyInfoLabel anyInfoLabel5 = new AnyInfoLabel(this, this.TransAbsoluteToVector(new Vector2d(_framePara.P1M.x + (_framePara.WidthM - _framePara.L2), _framePara.HeightM)), this.TransAbsoluteToVector(new Vector2d(_framePara.P1M.x + _framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel5.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L2);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel5);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightUp)
      {
        AnyFrameParameter_RightTrapeziumOnRightUp _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightUp;
        AnyInfoLabel anyInfoLabel6 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel6.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel6);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnRightDown)
      {
        AnyFrameParameter_RightTrapeziumOnRightDown _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnRightDown;
        AnyInfoLabel anyInfoLabel7 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel7.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel7);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftUp)
      {
        AnyFrameParameter_RightTrapeziumOnLeftUp _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftUp;
        AnyInfoLabel anyInfoLabel8 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel8.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel8);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnLeftDown)
      {
        AnyFrameParameter_RightTrapeziumOnLeftDown _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnLeftDown;
        AnyInfoLabel anyInfoLabel9 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel9.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel9);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopLeft)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeft _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeft;
        // H1 labels sit on the side whose height H1 sets in LoadFrame, with a fixed VerticalRight
        // or VerticalLeft direction.
        AnyInfoLabel anyInfoLabel10 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel10.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel10);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRight)
      {
        AnyFrameParameter_RightTrapeziumOnTopRight _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRight;
        AnyInfoLabel anyInfoLabel11 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel11.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel11);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomLeft)
      {
        AnyFrameParameter_RightTrapeziumOnBottomLeft _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomLeft;
        AnyInfoLabel anyInfoLabel12 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel12.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel12);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnBottomRight)
      {
        AnyFrameParameter_RightTrapeziumOnBottomRight _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnBottomRight;
        AnyInfoLabel anyInfoLabel13 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel13.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel13);
      }
      // Right pentagons label the cut corner's horizontal size L1 along the cut edge's top or
      // bottom, and its vertical size H1 on the cut side.
      if (frameType == AnyFrameType.RightPentagonLeftUp)
      {
        AnyFrameParameter_RightPentagonLeftUp _framePara = anyFrameParameter as AnyFrameParameter_RightPentagonLeftUp;
        AnyInfoLabel anyInfoLabel14 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel14.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel14);
        AnyInfoLabel anyInfoLabel15 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel15.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel15);
      }
      else if (frameType == AnyFrameType.RightPentagonRightUp)
      {
        AnyFrameParameter_RightPentagonRightUp _framePara = anyFrameParameter as AnyFrameParameter_RightPentagonRightUp;
        AnyInfoLabel anyInfoLabel16 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel16.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel16);
        AnyInfoLabel anyInfoLabel17 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel17.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel17);
      }
      else if (frameType == AnyFrameType.RightPentagonLeftDown)
      {
        AnyFrameParameter_RightPentagonLeftDown _framePara = anyFrameParameter as AnyFrameParameter_RightPentagonLeftDown;
        AnyInfoLabel anyInfoLabel18 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel18.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel18);
        AnyInfoLabel anyInfoLabel19 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel19.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel19);
      }
      else if (frameType == AnyFrameType.RightPentagonRightDown)
      {
        AnyFrameParameter_RightPentagonRightDown _framePara = anyFrameParameter as AnyFrameParameter_RightPentagonRightDown;
        AnyInfoLabel anyInfoLabel20 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel20.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel20);
        AnyInfoLabel anyInfoLabel21 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel21.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel21);
      }
      else if (frameType == AnyFrameType.Pentagon)
      {
        AnyFrameParameter_Pentagon _framePara = anyFrameParameter as AnyFrameParameter_Pentagon;
        AnyInfoLabel anyInfoLabel22 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel22.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel22);
        AnyInfoLabel anyInfoLabel23 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel23.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel23);
        // Like the MiscellaneousTriangle label, this L1 label follows the horizontal show mode
        // instead of a fixed direction.
        AnyInfoLabel anyInfoLabel24 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, this.anyInfoHShowMode);
        anyInfoLabel24.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel24);
      }
      else if (frameType == AnyFrameType.PentagonCC)
      {
        AnyFrameParameter_PentagonCC _framePara = anyFrameParameter as AnyFrameParameter_PentagonCC;
        AnyInfoLabel anyInfoLabel25 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel25.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel25);
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnLeft)
      {
        AnyFrameParameter_PentagonWithStairsOnLeft _framePara = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnLeft;
        AnyInfoLabel anyInfoLabel26 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel26.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel26);
        // Stair pentagons stack H1 and H2 on one side: H1 runs from HeightM - H1 - H2 up to
        // HeightM - H2, and H2 runs from there to the top. With HeightM 3, H1 1 and H2 0.5, H1
        // spans 1.5 to 2.5 and H2 spans 2.5 to 3.
        AnyInfoLabel anyInfoLabel27 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H1 - _framePara.H2)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel27.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel27);
        AnyInfoLabel anyInfoLabel28 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H2)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel28.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel28);
      }
      else if (frameType == AnyFrameType.PentagonWithStairsOnRight)
      {
        AnyFrameParameter_PentagonWithStairsOnRight _framePara = anyFrameParameter as AnyFrameParameter_PentagonWithStairsOnRight;
        AnyInfoLabel anyInfoLabel29 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel29.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel29);
        AnyInfoLabel anyInfoLabel30 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H1 - _framePara.H2)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel30.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel30);
        AnyInfoLabel anyInfoLabel31 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H2)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel31.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel31);
      }
      if (frameType == AnyFrameType.Hexagon)
      {
        AnyFrameParameter_Hexagon _framePara = anyFrameParameter as AnyFrameParameter_Hexagon;
        // Hexagon labels cover all four horizontal cuts and both side heights, each on the edge
        // where LoadFrame applies it.
        AnyInfoLabel anyInfoLabel32 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel32.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel32);
        AnyInfoLabel anyInfoLabel33 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L2, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel33.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L2);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel33);
        AnyInfoLabel anyInfoLabel34 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L4, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel34.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L4);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel34);
        AnyInfoLabel anyInfoLabel35 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L3, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel35.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L3);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel35);
        AnyInfoLabel anyInfoLabel36 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel36.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel36);
        AnyInfoLabel anyInfoLabel37 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel37.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel37);
      }
      else if (frameType == AnyFrameType.RightHexagon)
      {
        AnyFrameParameter_RightHexagon _framePara = anyFrameParameter as AnyFrameParameter_RightHexagon;
        AnyInfoLabel anyInfoLabel38 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel38.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel38);
        AnyInfoLabel anyInfoLabel39 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L2, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel39.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L2);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel39);
        AnyInfoLabel anyInfoLabel40 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel40.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel40);
        AnyInfoLabel anyInfoLabel41 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel41.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel41);
      }
      else if (frameType == AnyFrameType.HexagonGapLeftUp)
      {
        AnyFrameParameter_HexagonGapLeftUp _framePara = anyFrameParameter as AnyFrameParameter_HexagonGapLeftUp;
        AnyInfoLabel anyInfoLabel42 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel42.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel42);
        AnyInfoLabel anyInfoLabel43 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel43.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel43);
      }
      else if (frameType == AnyFrameType.HexagonGapRightUp)
      {
        AnyFrameParameter_HexagonGapRightUp _framePara = anyFrameParameter as AnyFrameParameter_HexagonGapRightUp;
        AnyInfoLabel anyInfoLabel44 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel44.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel44);
        AnyInfoLabel anyInfoLabel45 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H1)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel45.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel45);
      }
      else if (frameType == AnyFrameType.HexagonGapLeftDown)
      {
        AnyFrameParameter_HexagonGapLeftDown _framePara = anyFrameParameter as AnyFrameParameter_HexagonGapLeftDown;
        AnyInfoLabel anyInfoLabel46 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel46.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel46);
        AnyInfoLabel anyInfoLabel47 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel47.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel47);
      }
      else if (frameType == AnyFrameType.HexagonGapRightDown)
      {
        AnyFrameParameter_HexagonGapRightDown _framePara = anyFrameParameter as AnyFrameParameter_HexagonGapRightDown;
        AnyInfoLabel anyInfoLabel48 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L1, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel48.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel48);
        AnyInfoLabel anyInfoLabel49 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel49.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel49);
      }
      // Quadrant types clear both label lists, which drops the overall width and height labels
      // added above, and show only the radius R along the straight horizontal side.
      if (frameType == AnyFrameType.QuadrantOnRightUp)
      {
        this.frameHProjectionInfoLabelList.Clear();
        this.frameVProjectionInfoLabelList.Clear();
        AnyFrameParameter_QuadrantOnRightUp _framePara = this.anyFrameParameter as AnyFrameParameter_QuadrantOnRightUp;
        AnyInfoLabel anyInfoLabel50 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d((double) _framePara.R, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel50.ValueName = CCMathHelper.GetVarName<string, double>(p => (double) _framePara.R);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel50);
      }
      else if (frameType == AnyFrameType.QuadrantOnRightDown)
      {
        this.frameHProjectionInfoLabelList.Clear();
        this.frameVProjectionInfoLabelList.Clear();
        AnyFrameParameter_QuadrantOnRightDown _framePara = this.anyFrameParameter as AnyFrameParameter_QuadrantOnRightDown;
        AnyInfoLabel anyInfoLabel51 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d((double) _framePara.R, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel51.ValueName = CCMathHelper.GetVarName<string, double>(p => (double) _framePara.R);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel51);
      }
      else if (frameType == AnyFrameType.QuadrantOnLeftUp)
      {
        this.frameHProjectionInfoLabelList.Clear();
        this.frameVProjectionInfoLabelList.Clear();
        AnyFrameParameter_QuadrantOnLeftUp _framePara = this.anyFrameParameter as AnyFrameParameter_QuadrantOnLeftUp;
        AnyInfoLabel anyInfoLabel52 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d((double) _framePara.R, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel52.ValueName = CCMathHelper.GetVarName<string, double>(p => (double) _framePara.R);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel52);
      }
      else if (frameType == AnyFrameType.QuadrantOnLeftDown)
      {
        this.frameHProjectionInfoLabelList.Clear();
        this.frameVProjectionInfoLabelList.Clear();
        AnyFrameParameter_QuadrantOnLeftDown _framePara = this.anyFrameParameter as AnyFrameParameter_QuadrantOnLeftDown;
        AnyInfoLabel anyInfoLabel53 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d((double) _framePara.R, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel53.ValueName = CCMathHelper.GetVarName<string, double>(p => (double) _framePara.R);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel53);
      }
      // Arched right trapezia label only the side height H1; arc bars get their labels in
      // CalInfoLabelArcBar.
      if (frameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopLeftArc _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
        AnyInfoLabel anyInfoLabel54 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel54.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel54);
      }
      else if (frameType == AnyFrameType.RightTrapeziumOnTopRightArc)
      {
        AnyFrameParameter_RightTrapeziumOnTopRightArc _framePara = anyFrameParameter as AnyFrameParameter_RightTrapeziumOnTopRightArc;
        AnyInfoLabel anyInfoLabel55 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel55.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel55);
      }
      // Heptagon labels: L1 and L2 on the bottom, L3 on the top, H1 and H4 on the left, and H2 and
      // H3 on the right.
      if (frameType == AnyFrameType.Heptagon)
      {
        AnyFrameParameter_Heptagon _framePara = anyFrameParameter as AnyFrameParameter_Heptagon;
        AnyInfoLabel anyInfoLabel56 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel56.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L1);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel56);
        AnyInfoLabel anyInfoLabel57 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L2, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
        anyInfoLabel57.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L2);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel57);
        AnyInfoLabel anyInfoLabel58 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM - _framePara.L3, _framePara.HeightM)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
        anyInfoLabel58.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.L3);
        if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
          this.frameHProjectionInfoLabelList.Add(anyInfoLabel58);
        AnyInfoLabel anyInfoLabel59 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel59.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H1);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel59);
        AnyInfoLabel anyInfoLabel60 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel60.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H2);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel60);
        AnyInfoLabel anyInfoLabel61 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM - _framePara.H3)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(_framePara.WidthM, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
        anyInfoLabel61.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H3);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel61);
        AnyInfoLabel anyInfoLabel62 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM - _framePara.H4)), this.TransAbsoluteToVector(_framePara.P1M + new Vector2d(0.0, _framePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
        anyInfoLabel62.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara.H4);
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.frameVProjectionInfoLabelList.Add(anyInfoLabel62);
      }
      // Octagon labels follow the heptagon layout, with L4 added on the top left.
      if (frameType != AnyFrameType.Octagon)
        return;
      AnyFrameParameter_Octagon _framePara1 = anyFrameParameter as AnyFrameParameter_Octagon;
      AnyInfoLabel anyInfoLabel63 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(0.0, 0.0)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.L1, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
      anyInfoLabel63.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.L1);
      if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
        this.frameHProjectionInfoLabelList.Add(anyInfoLabel63);
      AnyInfoLabel anyInfoLabel64 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM - _framePara1.L2, 0.0)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, 0.0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
      anyInfoLabel64.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.L2);
      if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
        this.frameHProjectionInfoLabelList.Add(anyInfoLabel64);
      AnyInfoLabel anyInfoLabel65 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM - _framePara1.L3, _framePara1.HeightM)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, _framePara1.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
      anyInfoLabel65.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.L3);
      if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
        this.frameHProjectionInfoLabelList.Add(anyInfoLabel65);
      AnyInfoLabel anyInfoLabel66 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(0.0, _framePara1.HeightM)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.L4, _framePara1.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
      anyInfoLabel66.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.L4);
      if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
        this.frameHProjectionInfoLabelList.Add(anyInfoLabel66);
      AnyInfoLabel anyInfoLabel67 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(0.0, _framePara1.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
      anyInfoLabel67.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.H1);
      if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
        this.frameVProjectionInfoLabelList.Add(anyInfoLabel67);
      AnyInfoLabel anyInfoLabel68 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, 0.0)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, _framePara1.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
      anyInfoLabel68.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.H2);
      if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
        this.frameVProjectionInfoLabelList.Add(anyInfoLabel68);
      AnyInfoLabel anyInfoLabel69 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, _framePara1.HeightM - _framePara1.H3)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(_framePara1.WidthM, _framePara1.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
      anyInfoLabel69.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.H3);
      if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
        this.frameVProjectionInfoLabelList.Add(anyInfoLabel69);
      AnyInfoLabel anyInfoLabel70 = new AnyInfoLabel(this, this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(0.0, _framePara1.HeightM - _framePara1.H4)), this.TransAbsoluteToVector(_framePara1.P1M + new Vector2d(0.0, _framePara1.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
      anyInfoLabel70.ValueName = CCMathHelper.GetVarName<string, double>(p => _framePara1.H4);
      if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
        this.frameVProjectionInfoLabelList.Add(anyInfoLabel70);
    }

    /// <summary>
    /// Adds one arc label per arc frame bar, from the bar's OutAnyInfoLabelPtStart to its
    /// OutAnyInfoLabelPtEnd in normalized form, and keeps the bar on the label.
    /// </summary>
    private void CalInfoLabelArcBar() => this.frameBarGroup.ForEach(item =>
    {
      if (!item.IsArcBar())
        return;
      this.arcBarInfoLabelList.Add(new AnyInfoLabelArcBar(this, this.TransAbsoluteToVector(item.OutAnyInfoLabelPtStart), this.TransAbsoluteToVector(item.OutAnyInfoLabelPtEnd))
      {
        FrameBar = item
      });
    });

    /// <summary>
    /// Builds chained dimension labels for mullion positions. Vertical mullion ends are projected
    /// onto hLine and horizontal ones onto vLine, between the two box corners on that side. The
    /// points are sorted, and each neighbouring pair becomes a Level1 label whose AttachMinBar and
    /// AttachMaxBar hold the mullion at each end, or null at a box corner. Labels along the width
    /// go to vBarInfoLabelList and those along the height to hBarInfoLabelList.
    /// </summary>
    private void CalInfoLabelMullionBar()
    {
      double x1 = this.ptOutGroup.Min<Vector3d>(item => item.x);
      double x2 = this.ptOutGroup.Max<Vector3d>(item => item.x);
      double y1 = this.ptOutGroup.Min<Vector3d>(item => item.y);
      double y2 = this.ptOutGroup.Max<Vector3d>(item => item.y);
      UnitPoint unitPoint1 = new UnitPoint(x1, y1);
      UnitPoint unitPoint2 = new UnitPoint(x2, y1);
      UnitPoint unitPoint1_1 = new UnitPoint(x1, y1);
      UnitPoint unitPoint2_1 = new UnitPoint(x1, y2);
      // Corner points use the same side choice as CalLabelInfoLine, so each chain starts and ends
      // on the line its projections use.
      if (this.anyInfoVShowMode == AnyInfoLabelDirection.VerticalLeft)
      {
        unitPoint1_1 = new UnitPoint(x1, y1);
        unitPoint2_1 = new UnitPoint(x1, y2);
      }
      else if (this.anyInfoVShowMode == AnyInfoLabelDirection.VerticalRight)
      {
        unitPoint1_1 = new UnitPoint(x2, y1);
        unitPoint2_1 = new UnitPoint(x2, y2);
      }
      if (this.anyInfoHShowMode == AnyInfoLabelDirection.HorizentalDown)
      {
        unitPoint1 = new UnitPoint(x1, y1);
        unitPoint2 = new UnitPoint(x2, y1);
      }
      else if (this.anyInfoHShowMode == AnyInfoLabelDirection.HorizentalUp)
      {
        unitPoint1 = new UnitPoint(x1, y2);
        unitPoint2 = new UnitPoint(x2, y2);
      }
      List<InfoLabelMullionItem> _vProjectctionList1 = new List<InfoLabelMullionItem>();
      List<InfoLabelMullionItem> _hProjectctionList1 = new List<InfoLabelMullionItem>();
      // Each chain starts and ends with a box corner that carries no bar; every point goes through
      // CCMathHelper.AddPoint.
      CCMathHelper.AddPoint(ref _vProjectctionList1, unitPoint1_1, null);
      this.hBarList.ForEach(item =>
      {
        // Only P2M of each mullion is projected.
        UnitPoint projectction = this.vLine.GetProjectction(new UnitPoint((UnityEngine.Vector2) item.P2M));
        CCMathHelper.AddPoint(ref _vProjectctionList1, projectction, item);
      });
      CCMathHelper.AddPoint(ref _vProjectctionList1, unitPoint2_1, null);
      CCMathHelper.AddPoint(ref _hProjectctionList1, unitPoint1, null);
      this.vBarList.ForEach(item =>
      {
        UnitPoint projectction = this.hLine.GetProjectction(new UnitPoint((UnityEngine.Vector2) item.P2M));
        CCMathHelper.AddPoint(ref _hProjectctionList1, projectction, item);
      });
      CCMathHelper.AddPoint(ref _hProjectctionList1, unitPoint2, null);
      // Projections are ordered along each line, by Y for the vertical chain and by X for the
      // horizontal one.
      List<InfoLabelMullionItem> list1 = _vProjectctionList1.OrderBy<InfoLabelMullionItem, double>(item => item.ProjectPt.Y).ToList<InfoLabelMullionItem>();
      List<InfoLabelMullionItem> list2 = _hProjectctionList1.OrderBy<InfoLabelMullionItem, double>(item => item.ProjectPt.X).ToList<InfoLabelMullionItem>();
      // A chain of only the two corners gets no labels. For example, a box from x 0 to 3 with
      // vertical mullions at 1 and 2 gives points 0, 1, 2 and 3 and so three labels, the first
      // with no min bar and the last with no max bar.
      if (list2.Count > 2)
      {
        for (int index = 0; index < list2.Count - 1; ++index)
        {
          Vector2d _value1 = new Vector2d(list2[index].ProjectPt);
          Vector2d _value2 = new Vector2d(list2[index + 1].ProjectPt);
          AnyInfoLabel anyInfoLabel = new AnyInfoLabel(this, this.TransAbsoluteToVector(_value1), this.TransAbsoluteToVector(_value2), AnyInfoLabelType.Level1, this.anyInfoHShowMode);
          anyInfoLabel.AttachMinBar = list2[index].MullionBar;
          anyInfoLabel.AttachMaxBar = list2[index + 1].MullionBar;
          if (this.anyInfoHShowMode != AnyInfoLabelDirection.Default)
            this.vBarInfoLabelList.Add(anyInfoLabel);
        }
      }
      // The vertical chain follows the same rule, and it is the last step, so the early return
      // ends the method.
      if (list1.Count <= 2)
        return;
      for (int index = 0; index < list1.Count - 1; ++index)
      {
        Vector2d _value3 = new Vector2d(list1[index].ProjectPt);
        Vector2d _value4 = new Vector2d(list1[index + 1].ProjectPt);
        AnyInfoLabel anyInfoLabel = new AnyInfoLabel(this, this.TransAbsoluteToVector(_value3), this.TransAbsoluteToVector(_value4), AnyInfoLabelType.Level1, this.anyInfoVShowMode);
        anyInfoLabel.AttachMinBar = list1[index].MullionBar;
        anyInfoLabel.AttachMaxBar = list1[index + 1].MullionBar;
        if (this.anyInfoVShowMode != AnyInfoLabelDirection.Default)
          this.hBarInfoLabelList.Add(anyInfoLabel);
      }
    }
  }
}
