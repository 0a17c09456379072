/*
 * Builds a polygonal frame from an AnyFrameParameter and keeps its geometry, bars, holes, filling
 * elements and dimension labels in step with later edits. LoadFrame turns the chosen frame type
 * into vertices inside a unit box (ptVectorGroup) plus one FrameBar per edge, and Cal then scales
 * those vertices by widthM and heightM from p1M into outer points, derives inner and lap points,
 * calculates the bars and seeds one hole bounded by every frame bar. The Add methods take a
 * frame-relative position, convert it with TransVectorToAbsolute, find the hole that contains it,
 * and either split that hole with a new mullion or fill it with glass, wall, roof, leaf, sash or
 * other elements. The point lists, bar lists and holeInfoGroup are shared by all of these steps,
 * so vertex data must be loaded before Cal or ReCal runs. Likewise, CalLabelInfoLine must run
 * before mullion dimension labels are projected onto the lines it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Concrete frame whose outline is picked by AnyFrameType. Most lists it reads and writes
    /// (ptVectorGroup, frameBarGroup, holeInfoGroup, hBarList, vBarList, galsarenDrawList and the
    /// label lists) are not declared here and come from FrameBase, so this class fills shared
    /// storage rather than owning its own copies.
    /// </summary>
    public class AnyFastQuickFrame : FrameBase
    {
        /// <summary>
        /// 窗框宽度
        /// 世界坐标系
        /// </summary>
        protected double widthM = 0;

        /// <summary>
        /// 窗框高度
        /// 世界坐标系
        /// </summary>
        protected double heightM = 0;

        /// <summary>
        /// 垂直方向的分割线
        /// </summary>
        protected Line vLine;

        /// <summary>
        /// 绘图方向的分割线
        /// </summary>
        protected Line hLine;

        /// <summary>
        /// 水平投影方向显示方式
        /// </summary>
        protected AnyInfoLabelDirection anyInfoVShowMode = AnyInfoLabelDirection.VerticalLeft;

        /// <summary>
        /// 垂直投影方向显示方式
        /// </summary>
        protected AnyInfoLabelDirection anyInfoHShowMode = AnyInfoLabelDirection.HorizentalDown;

        /// <summary>
        /// Construction order matters. LoadFrame reads the parameter into p1M, widthM, heightM,
        /// ptVectorGroup and frameBarGroup. InitPosPoint runs next, because CalPtLapGroup (reached
        /// from Cal) indexes PosPointList for every vertex. Cal then fills every derived point list
        /// and appends the first hole.
        /// </summary>
        public AnyFastQuickFrame(AnyFrameParameter _anyFrameParameter)
        {
            // Uses the runtime type, so an instance of a subclass records its own class name
            // rather than AnyFastQuickFrame.
            TypeName = GetType().Name;

            // The parameter object is kept by reference, not copied. AnyFrameParameter is used
            // with as-casts, so it is a reference type, and the in-place rescaling done later by
            // ReLoadFrameSize is visible to whoever passed the object in.
            anyFrameParameter = _anyFrameParameter;

            // LoadFrame appends to ptVectorGroup and frameBarGroup, so it relies on both being
            // empty here; calling it a second time would duplicate vertices and bars.
            LoadFrame();

            // Must precede Cal: CalPtLapGroup reads PosPointList[alpha], [beta] and [gamma] for
            // every vertex, and ReCalPosPoint later moves these same markers.
            InitPosPoint();

            // First full calculation; ReCal is the counterpart used after the frame has already
            // been built once.
            Cal();
        }

        /// <summary>
        /// Setting WidthM only stores the value. No points, bars or holes are recomputed until Cal
        /// or ReCal runs, and the parameter object's own WidthM is left unchanged.
        /// </summary>
        public double WidthM
        {
            get { return widthM; }
            set { widthM = value; }
        }

        /// <summary>
        /// A plain store into heightM with no rebuild. LoadFrame may already have replaced the
        /// parameter height with a derived one, for example the larger side height for
        /// TrapezoidOnTopWithArc.
        /// </summary>
        public double HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }

        /// <summary>
        /// Read by CalLabelInfoLine, CalInfoLabelFrameBar and CalInfoLabelMullionBar. None stops
        /// horizontal labels from being added, HorizentalUp moves the horizontal dimension line to
        /// the top of the bounding box, and a change only takes effect on the next ReCalInfoLabel.
        /// </summary>
        public AnyInfoLabelDirection AnyInfoHShowMode
        {
            get { return anyInfoHShowMode; }
            set { anyInfoHShowMode = value; }
        }

        /// <summary>
        /// Vertical counterpart of AnyInfoHShowMode. VerticalRight moves the vertical dimension
        /// line to the right edge of the bounding box, every other value puts it on the left edge,
        /// and None also stops vertical labels from being added.
        /// </summary>
        public AnyInfoLabelDirection AnyInfoVShowMode
        {
            get { return anyInfoVShowMode; }
            set { anyInfoVShowMode = value; }
        }



        /// <summary>
        /// The getter hands out the live parameter object. The setter does not replace it directly
        /// but routes through SetFrameParameter, which chooses between rescaling lengths and
        /// reloading vertices.
        /// </summary>
        public override AnyFrameParameter AnyFrameParameter
        {
            get { return anyFrameParameter; }
            set
            {
                SetFrameParameter(value);
            }
        }

        /// <summary>
        /// Only one kind of change is applied per call, checked in order: width first, then height,
        /// otherwise a full swap of the object. For example, with current width 2.0 and height 1.0,
        /// a value with width 2.5 and height 1.2 takes the first branch only; the height 1.2 and
        /// the other fields of value are not read in that call. No branch recomputes points or
        /// bars, so a later Cal or ReCal is needed for the geometry to follow.
        /// </summary>
        private void SetFrameParameter(AnyFrameParameter value)
        {
            // Differences of 1e-5 or less count as equal, so floating-point noise in an unchanged
            // width does not trigger rescaling. The float literal is widened to double for the
            // comparison.
            if (Math.Abs(anyFrameParameter.WidthM - value.WidthM) > 1e-5f)
            {
                anyFrameParameter.WidthM = value.WidthM;
                // ReLoadFrameSize compares the new width against the widthM field, which still
                // holds the old width at this point. That is why only the parameter, not widthM,
                // is updated before the call.
                ReLoadFrameSize();
            }
            else if (Math.Abs(anyFrameParameter.HeightM - value.HeightM) > 1e-5f)
            {
                // The height path mirrors the width path: only HeightM is copied into the kept
                // object before rescaling.
                anyFrameParameter.HeightM = value.HeightM;
                ReLoadFrameSize();
            }
            else
            {
                // With width and height unchanged, the incoming object replaces the stored one, so
                // shape lengths such as L1 and H1 now come from value.
                anyFrameParameter = value;
                // ReLoadFrame overwrites ptVectorGroup entries by index. It relies on the vertex
                // count that LoadFrame produced for the current frame type, so the new value is
                // expected to keep that FrameType.
                ReLoadFrame();
            }

        }

        #region 功能部分

        /// <summary>
        /// Full first-time build. Each step reads what the previous one wrote: outer points need
        /// the sized lists, inner points need the outer points and bar heights, lap points need
        /// both, and CalHole wraps the finished frame bars into the starting hole.
        /// </summary>
        public override void Cal()
        {
            // Clears and re-sizes the six point lists so the following steps can assign by index.
            CalListCount();
            // Outer points are the unit vertices scaled into world units.
            CalPtGroupOut();
            // Inner points are offset by FrameWidthM from the outer points computed just above, so
            // this call must follow CalPtGroupOut.
            CalPtGroupIn();
            // Lap points depend on both the outer and inner lists and on each vertex's join type.
            CalPtLapGroup();
            // Frame bars are calculated only after every point list exists.
            CalFrameBar();
            // CalHole appends a hole, so it is not repeated in ReCal, which calls
            // ReCalHoleAndGalsarenDraw instead.
            CalHole();
        }



        /// <summary>
        /// ReCal 重新计算形状集合
        /// </summary>
        public override void ReCal()
        {
            // Rebuild after a size or shape change. The point lists are cleared and refilled as in
            // Cal, then the existing position markers, bars and holes are updated in place instead
            // of being recreated.
            ReCalListCount();
            CalPtGroupOut();
            CalPtGroupIn();
            ReCalPtLapGroup();

            // Moves each position marker's object to its new outer point. It runs after the point
            // lists are rebuilt, so markers land on the current outline.
            ReCalPosPoint();
            ReCalFrameBar();
            //UposPoint的信息不会重新获取
            ReCalHoleAndGalsarenDraw();
        }

        /// <summary>
        /// Rebuilds the dimension labels. CalLabelInfoLine comes first because
        /// CalInfoLabelMullionBar projects mullion ends onto the vLine and hLine it sets. These
        /// label methods append to their lists; only the quadrant branches of CalInfoLabelFrameBar
        /// clear any list.
        /// </summary>
        public override void ReCalInfoLabel()
        {
            CalLabelInfoLine();
            CalInfoLabelFrameBar();
            CalInfoLabelArcBar();
            CalInfoLabelMullionBar();
        }

        #endregion

        #region 形状集合重新定位

        /// <summary>
        /// CalPtGroupOut 计算外延点
        /// </summary>
        public override void CalPtGroupOut()
        {
            // Maps each unit vertex into world units: x times widthM plus p1M.x, y times heightM
            // plus p1M.y, and z always 0. For a Five frame with widthM 2, heightM 1.5 and p1M (10,
            // 0), vertex (0.5, 1) becomes (11, 1.5).
            for (int i = 0; i < PointCount; i++)
            {
                Vector3d vector3d = new Vector3d(ptVectorGroup[i].x * widthM, ptVectorGroup[i].y * heightM, 0) + new Vector3d(p1M.x, p1M.y, 0);

                // Writes by index, so ptOutGroup must already hold PointCount entries, which
                // CalListCount ensures.
                ptOutGroup[i] = vector3d;
            }

        }


        public override void CalPtGroupIn()
        {
            // One inner point per vertex, from CalPtIn. CalPtIn reads ptOutGroup and
            // frameBarGroup, so this loop must follow CalPtGroupOut.
            for (int i = 0; i < PointCount; i++)
            {
                ptInGroup[i] = CalPtIn(i);
            }
        }





        #endregion
        #region 添加功能
        /// <summary>
        /// Returns the mullions that lie on the same grid line as the target. For a horizontal
        /// target these are the horizontal bars whose P1M.y is within 1e-5 of its own; for a
        /// vertical target, the vertical bars whose P1M.x matches. The target is included when it
        /// is in the list. Example: a horizontal target at y 1.2, with bars at y 1.2 and 1.8,
        /// returns only the bars at 1.2.
        /// </summary>
        public override List<MullionBar> GetMullionBarList(MullionBar _targetMullionBar)
        {
            if (_targetMullionBar.BarType == AnyBarType.Horizental)
            {
                return hBarList.Where(item => Math.Abs(item.P1M.y - _targetMullionBar.P1M.y) < 1e-5f).ToList();
            }
            else if (_targetMullionBar.BarType == AnyBarType.Vertical)
            {
                return vBarList.Where(item => Math.Abs(item.P1M.x - _targetMullionBar.P1M.x) < 1e-5f).ToList();
            }
            else
            {
                // Bar types other than Horizental and Vertical give null rather than an empty
                // list, so callers must check for null.
                return null;
            }

        }
        /// <summary>
        /// Adds one mullion through the given frame-relative point and splits the hole it crosses.
        /// GrowBar finds the two bars the new mullion runs between and its world end points. The
        /// mullion is then registered in its typed list, in the combined list and as a child of
        /// both end bars. If no hole contains the point, the mullion is removed again with DelBar
        /// and null is returned.
        /// </summary>
        public override GALSARENBaseStruct AddBar(Vector3d _worldPosVector, AnyBarType _barPosition)
        {
            MullionBar mullionBarAdd = null;
            BarBase barMin = null;
            BarBase barMax = null;
            // The input uses the frame-relative scale of TransVectorToAbsolute, where 0 to 1 spans
            // the frame. TranPos is in world units and is reused below for the hole lookup.
            Vector2d TranPos = TransVectorToAbsolute(_worldPosVector);
            if (_barPosition == AnyBarType.Horizental)
            {
                Vector2d p1 = Vector2d.zero;
                Vector2d p2 = Vector2d.zero;

                // p1 and p2 start at zero. GrowBar replaces them with the world points where the
                // line through TranPos meets the two bounding bars, and it picks barMin and
                // barMax.
                GrowBar(ref p1, ref p2, out barMin, out barMax, LineBarType.Horizental, TranPos);

                // End points are stored back in frame-relative form via TransAbsoluteToVector. The
                // trailing arguments pass 0 and MullionWidthM.
                MullionBarPara mullionBarPara = new MullionBarPara(this, barMin, barMax, AnyBarType.Horizental, TransAbsoluteToVector(p1), TransAbsoluteToVector(p2), 0, MullionWidthM);

                mullionBarAdd = new MullionBar(mullionBarPara);
                HBarList.Add(mullionBarAdd);
                HVBarList.Add(mullionBarAdd);

                // The new bar becomes a child of both bars it spans: SubMinList on the left or
                // lower bar, SubMaxList on the right or upper bar.
                barMin.SubMinList.Add(mullionBarAdd);
                barMax.SubMaxList.Add(mullionBarAdd);
            }
            else if (_barPosition == AnyBarType.Vertical)
            {
                Vector2d p1 = Vector2d.zero;
                Vector2d p2 = Vector2d.zero;

                GrowBar(ref p1, ref p2, out barMin, out barMax, LineBarType.Vertical, TranPos);

                MullionBarPara mullionBarPara = new MullionBarPara(this, barMin, barMax, AnyBarType.Vertical, TransAbsoluteToVector(p1), TransAbsoluteToVector(p2), 0, MullionWidthM);

                mullionBarAdd = new MullionBar(mullionBarPara);
                VBarList.Add(mullionBarAdd);
                HVBarList.Add(mullionBarAdd);

                barMin.SubMinList.Add(mullionBarAdd);
                barMax.SubMaxList.Add(mullionBarAdd);
            }
            else
            {

            }

            // Hole splitting only runs when a bar was built, so an unsupported bar type skips it.
            if (mullionBarAdd != null)
            {
                //找到交点。
                string indexGuid = GetHoleIndexByWorldPos(TranPos);
                // An empty guid means the point is in no hole: the bar added above is taken off
                // again and nothing is placed.
                if (indexGuid.Equals(string.Empty))
                {
                    Debug.LogError("Cut HoleGroup Error");
                    DelBar(mullionBarAdd);
                    return null;
                }
                // indexGuid is known to be non-empty here; Find returns the hole with that Guid.
                HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

                // GetEndCuttingPolygonBarBase cuts the hole's bounding bar loop with the new
                // mullion and returns one bar list per resulting piece.
                List<List<BarBase>> tempList = CCMathHelper.GetEndCuttingPolygonBarBase(holeInfo.BarList, mullionBarAdd);

                // The old hole is removed before its pieces are added, so holeInfoGroup never
                // holds both the whole region and its parts.
                holeInfoGroup.Remove(holeInfo);

                // Each piece becomes a new HoleInfo built with false as its second argument, the
                // same way CalHole builds the first hole.
                tempList.ForEach(item => { holeInfoGroup.Add(new HoleInfo(item, false)); });

                // Every hole is recalculated after the split, not only the new pieces.
                holeInfoGroup.ForEach(item => { item.ReCal(); });


                Debug.Log("Hole Count:" + holeInfoGroup.Count);
            }

            if (mullionBarAdd != null)
            {
                // OwnFrame and OwnElement are set only once the bar has survived the hole check.
                mullionBarAdd.OwnFrame = this;
                mullionBarAdd.OwnElement = mullionBarAdd;
            }
            // The related elements returned with the new bar are the two bars it was grown
            // between.
            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();

            releationList.Add(barMin);
            releationList.Add(barMax);

            return new GALSARENBaseStruct(mullionBarAdd, releationList);
        }

        /// <summary>
        /// Fills the hole under the given frame-relative point with an AnyGlass built from that
        /// hole's bars, outline points and inner paths. The command type argument is not read. The
        /// hole is marked used and keeps the glass as its element, and the returned relation list
        /// holds the hole's bars.
        /// </summary>
        public override GALSARENBaseStruct AddGlass(Vector3d _worldPosVector, SHCommandType _cmdType)
        {
            Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

            // GetHoleIndexByWorldPos returns an empty string when no hole contains the point. In
            // that case the method logs an error and returns null without changing anything.
            string indexGuid = GetHoleIndexByWorldPos(translateWorldPos);
            if (indexGuid == string.Empty)
            {
                Debug.LogError("Cut HoleGroup Error");
                return null;
            }

            HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

            AnyGlass anyGlass = new AnyGlass(holeInfo.BarList, holeInfo.PtList, holeInfo.PtInPathListGroup,this);

            // The glass is added to galsarenDrawList, and the hole refers to the same instance, so
            // both routes reach one object.
            galsarenDrawList.Add(anyGlass);

            holeInfo.IsUse = true;
            holeInfo.GalsarenDrawBase = anyGlass;


            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
            // A new list is built, so the caller holds the related bars without sharing the hole's
            // own BarList instance.
            holeInfo.BarList.ForEach(item => { releationList.Add(item); });

            if (anyGlass != null)
            {
                anyGlass.OwnFrame = this;
                anyGlass.OwnElement = anyGlass;
            }


            return new GALSARENBaseStruct(anyGlass, releationList);
        }

        /// <summary>
        /// Creates a single leaf in the hole under the point. Only the three listed command types
        /// are handled; any other returns null without logging. Unlike AddGlass, the hole is found
        /// here by an inline screen-space polygon test instead of GetHoleIndexByWorldPos, and the
        /// leaf receives the hole's Guid instead of its bars.
        /// </summary>
        public override GALSARENBaseStruct AddLeaf(Vector3d _worldPosVector, SHCommandType _commandType)
        {
            if (_commandType == SHCommandType.Create_AnyGlassLeaf || _commandType == SHCommandType.Create_AnyScreenLeaf || _commandType == SHCommandType.Create_AnyLeafDoor)
            {

                Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

                // The point and each hole outline are both converted with WorldToScrren before
                // IsInPolygon, so the test runs in screen space. The first hole in holeInfoGroup
                // order that contains the point wins. When none does, FirstOrDefault gives null,
                // and the null-conditional with ?? turns that into string.Empty.
                string indexGuid = holeInfoGroup.Where(item =>
                {
                    return VirtualSunHouseHelper.IsInPolygon(VirtualSunHouseHelper.WorldToScrren((Vector2)translateWorldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList));
                }).ToList().FirstOrDefault()?.Guid ?? string.Empty;

                if (indexGuid == string.Empty)
                {
                    Debug.LogError("Cut HoleGroup Error");
                    return null;
                }
                HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

                AnyLeaf anyLeaf = null;



                // Glass leaves and leaf doors share AnyGlassLeaf. The only other command that
                // reaches here, Create_AnyScreenLeaf, builds AnyScreenLeaf.
                if (_commandType == SHCommandType.Create_AnyGlassLeaf || _commandType == SHCommandType.Create_AnyLeafDoor)
                {
                    anyLeaf = new AnyGlassLeaf(indexGuid, this,LeafWidthM);
                }
                else
                {
                    anyLeaf = new AnyScreenLeaf(indexGuid, this,LeafWidthM);
                }


                galsarenDrawList.Add(anyLeaf);

                // The hole records that it is in use and which element fills it.
                holeInfo.IsUse = true;
                holeInfo.GalsarenDrawBase = anyLeaf;


                List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
                holeInfo.BarList.ForEach(item => { releationList.Add(item); });

                if (anyLeaf != null)
                {
                    anyLeaf.OwnFrame = this;
                    anyLeaf.OwnElement = anyLeaf;
                }
                return new GALSARENBaseStruct(anyLeaf, releationList);
            }
            return null;
        }


        /// <summary>
        /// Double-leaf version of AddLeaf. Only Create_AnyDoubleGlassLeaf and
        /// Create_AnyDoubleScreenLeaf are accepted, and the hole is found by the same screen-space
        /// polygon test. The glass command builds AnyDoubleGlassLeaf and the screen command builds
        /// AnyDoubleScreenLeaf.
        /// </summary>
        public override GALSARENBaseStruct AddDoubleLeaf(Vector3d _worldPosVector, SHCommandType _commandType)
        {
            if (_commandType == SHCommandType.Create_AnyDoubleGlassLeaf || _commandType == SHCommandType.Create_AnyDoubleScreenLeaf)
            {
                Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

                // Same lookup as AddLeaf: the first containing hole in list order, or an empty
                // string when none contains the point.
                string indexGuid = holeInfoGroup.Where(item =>
                {
                    return VirtualSunHouseHelper.IsInPolygon(VirtualSunHouseHelper.WorldToScrren((Vector2)translateWorldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList));
                }).ToList().FirstOrDefault()?.Guid ?? string.Empty;

                if (indexGuid == string.Empty)
                {
                    Debug.LogError("Cut HoleGroup Error");
                    return null;
                }
                HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

                AnyDoubleLeaf anyLeaf = null;

                if (_commandType == SHCommandType.Create_AnyDoubleGlassLeaf)
                {
                    anyLeaf = new AnyDoubleGlassLeaf(indexGuid, this,LeafWidthM);
                }
                else
                {
                    anyLeaf = new AnyDoubleScreenLeaf(indexGuid, this,LeafWidthM);
                }


                galsarenDrawList.Add(anyLeaf);

                holeInfo.IsUse = true;
                holeInfo.GalsarenDrawBase = anyLeaf;


                List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
                holeInfo.BarList.ForEach(item => { releationList.Add(item); });

                if (anyLeaf != null)
                {
                    anyLeaf.OwnFrame = this;
                    anyLeaf.OwnElement = anyLeaf;
                }
                return new GALSARENBaseStruct(anyLeaf, releationList);
            }
            return null;
        }





        /// <summary>
        /// Same flow as AddGlass, but the hole is filled with an AnyWall built from the hole's
        /// bars, points and inner paths.
        /// </summary>
        public override GALSARENBaseStruct AddWall(Vector3d _worldPosVector)
        {
            Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

            string indexGuid = GetHoleIndexByWorldPos(translateWorldPos);
            if (indexGuid == string.Empty)
            {
                Debug.LogError("Cut HoleGroup Error");
                return null;
            }
            HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

            AnyWall anyWall = new AnyWall(holeInfo.BarList, holeInfo.PtList, holeInfo.PtInPathListGroup,this);


            galsarenDrawList.Add(anyWall);

            holeInfo.IsUse = true;
            holeInfo.GalsarenDrawBase = anyWall;


            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
            holeInfo.BarList.ForEach(item => { releationList.Add(item); });

            if (anyWall != null)
            {
                anyWall.OwnFrame = this;
                anyWall.OwnElement = anyWall;
            }
            return new GALSARENBaseStruct(anyWall, releationList);
        }

        /// <summary>
        /// Same flow as AddGlass, with an AnyTriRoof as the filling element.
        /// </summary>
        public override GALSARENBaseStruct AddTriRoof(Vector3d _worldPosVector)
        {
            Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

            string indexGuid = GetHoleIndexByWorldPos(translateWorldPos);
            if (indexGuid == string.Empty)
            {
                Debug.LogError("Cut HoleGroup Error");
                return null;
            }
            HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

            AnyTriRoof roofTri = new AnyTriRoof(holeInfo.BarList, holeInfo.PtList, holeInfo.PtInPathListGroup,this);


            galsarenDrawList.Add(roofTri);

            holeInfo.IsUse = true;
            holeInfo.GalsarenDrawBase = roofTri;


            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
            holeInfo.BarList.ForEach(item => { releationList.Add(item); });

            if (roofTri != null)
            {
                roofTri.OwnFrame = this;
                roofTri.OwnElement = roofTri;
            }
            return new GALSARENBaseStruct(roofTri, releationList);
        }

        /// <summary>
        /// Adds an AnyGlassSashs to the hole under the point for Create_AnyGlassSashs or
        /// Create_AnySashDoor; other commands return null. The hole search is the screen-space
        /// polygon test used by AddLeaf.
        /// </summary>
        public override GALSARENBaseStruct AddGlassSashs(Vector3d _worldPosVector, SHCommandType _commandType, string _sashInfo)
        {
            if (_commandType == SHCommandType.Create_AnyGlassSashs || _commandType == SHCommandType.Create_AnySashDoor)
            {
                Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

                string indexGuid = holeInfoGroup.Where(item =>
                {
                    return VirtualSunHouseHelper.IsInPolygon(VirtualSunHouseHelper.WorldToScrren((Vector2)translateWorldPos), VirtualSunHouseHelper.WorldToScrren(item.PtList));
                }).ToList().FirstOrDefault()?.Guid ?? string.Empty;

                if (indexGuid == string.Empty)
                {
                    Debug.LogError("Cut HoleGroup Error");
                    return null;
                }
                HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

                AnyGlassSashs anyLeaf = new AnyGlassSashs(indexGuid, this,LeafWidthM);

                // SashInfo is assigned before Cal is called on the new element. This is the only
                // Add method here that calls Cal on the element it creates.
                anyLeaf.SashInfo = _sashInfo;

                anyLeaf.Cal();

                galsarenDrawList.Add(anyLeaf);

                holeInfo.IsUse = true;
                holeInfo.GalsarenDrawBase = anyLeaf;


                List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
                holeInfo.BarList.ForEach(item => { releationList.Add(item); });

                if (anyLeaf != null)
                {
                    anyLeaf.OwnFrame = this;
                    anyLeaf.OwnElement = anyLeaf;
                }
                return new GALSARENBaseStruct(anyLeaf, releationList);
            }
            return null;
        }


        #endregion


        #region 辅助方法

        /// <summary>
        /// Converts a frame-relative value to world units, with three ranges per axis. Inside 0 to
        /// 1 (with FloatEpsilon slack) it is a fraction of the frame size. Below 0 it is an
        /// absolute offset before p1M. Above 1 it is 1 plus an absolute offset past the far edge.
        /// With p1M.x 10 and widthM 2: 0.25 gives 10.5, -0.3 gives 9.7, and 1.5 gives 12.5.
        /// </summary>
        public override Vector2d TransVectorToAbsolute(Vector2d _value)
        {
            Vector2d vector2d = Vector2d.zero;

            // Negative values are treated as world distances, not fractions, so a point 0.3 left
            // of the frame is -0.3 whatever the frame width.
            if (_value.x < -VirtualSunHouseHelper.FloatEpsilon)
            {
                vector2d.x = p1M.x + _value.x;
            }
            else if (_value.x > VirtualSunHouseHelper.FloatEpsilon + 1)
            {
                vector2d.x = p1M.x + widthM + _value.x - 1;
            }
            else
            {
                // Fraction branch; values from -FloatEpsilon up to 1 + FloatEpsilon land here.
                vector2d.x = p1M.x + _value.x * widthM;
            }

            // The y axis follows the same three ranges, against p1M.y and heightM.
            if (_value.y < 0 - VirtualSunHouseHelper.FloatEpsilon)
            {
                vector2d.y = p1M.y + _value.y;
            }
            else if (_value.y > VirtualSunHouseHelper.FloatEpsilon + 1)
            {
                vector2d.y = p1M.y + heightM + _value.y - 1;
            }
            else
            {
                vector2d.y = p1M.y + _value.y * heightM;
            }

            return vector2d;
        }

        /// <summary>
        /// Inverse of TransVectorToAbsolute, using the same three ranges but deciding on the world
        /// value. Left of p1M gives a negative world offset, right of the far edge gives 1 plus the
        /// excess, and anything in between gives a fraction. With p1M.x 10 and widthM 2, 12.5 maps
        /// back to 1.5 and 9.7 to -0.3, so a round trip returns the original value.
        /// </summary>
        public override Vector2d TransAbsoluteToVector(Vector2d _value)
        {
            Vector2d vector2d = Vector2d.zero;

            if (p1M.x - _value.x > VirtualSunHouseHelper.FloatEpsilon)
            {
                vector2d.x = _value.x - p1M.x;
            }
            else if (_value.x - (p1M.x + widthM) > VirtualSunHouseHelper.FloatEpsilon)
            {

                // The excess beyond the far edge is kept in world units and shifted by 1, matching
                // the forward conversion.
                vector2d.x = (_value.x - (p1M.x + widthM)) + 1;
            }
            else
            {

                // The fraction branch divides by widthM; with widthM 0, double division yields
                // infinity or NaN rather than throwing.
                vector2d.x = (_value.x - p1M.x) / widthM;
            }



            // The same rules apply on y, against p1M.y and heightM.
            if (p1M.y - _value.y > VirtualSunHouseHelper.FloatEpsilon)
            {
                vector2d.y = _value.y - p1M.y;
            }
            else if (_value.y - (p1M.y + heightM) > VirtualSunHouseHelper.FloatEpsilon)
            {
                vector2d.y = (_value.y - (p1M.y + heightM)) + 1;
            }
            else
            {
                vector2d.y = (_value.y - p1M.y) / heightM;
            }

            return vector2d;
        }

        #endregion
        #region 外部接口实现
        /// <summary>
        /// Fills the first hole in holeInfoGroup without any position lookup. The comparison
        /// lower-cases type, so "Glass" and "GLASS" build glass; every other string, including the
        /// default, builds a wall. With an empty holeInfoGroup, holeInfo is null and the first
        /// member access throws NullReferenceException. A null type throws on ToLower.
        /// </summary>
        public GALSARENBaseStruct AddQuick(string type = "wall")
        {
            HoleInfo holeInfo = holeInfoGroup.FirstOrDefault();

            GALSARENDrawBase result = null;
            if (type.ToLower() == "glass")
            {
                AnyGlass anyGlass = new AnyGlass(holeInfo.BarList, holeInfo.PtList, holeInfo.PtInPathListGroup,this);
                result = anyGlass;
            }
            else
            {
                AnyWall anyWall = new AnyWall(holeInfo.BarList, holeInfo.PtList, holeInfo.PtInPathListGroup,this);
                result = anyWall;
            }

            galsarenDrawList.Add(result);

            holeInfo.IsUse = true;
            holeInfo.GalsarenDrawBase = result;


            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
            holeInfo.BarList.ForEach(item => { releationList.Add(item); });

            if (result != null)
            {
                result.OwnFrame = this;
                result.OwnElement = result;
            }
            return new GALSARENBaseStruct(result, releationList);
        }

        /// <summary>
        /// Places an AnyHQB in the hole under the point, using the same hole lookup as AddGlass.
        /// The element gets the hole Guid and a fixed 0.1f in the position where the leaves pass
        /// LeafWidthM.
        /// </summary>
        public override GALSARENBaseStruct AddHQB(Vector3d _worldPosVector)
        {
            Vector2d translateWorldPos = TransVectorToAbsolute(_worldPosVector);

            string indexGuid = GetHoleIndexByWorldPos(translateWorldPos);
            if (indexGuid == string.Empty)
            {
                Debug.LogError("Cut HoleGroup Error");
                return null;
            }
            HoleInfo holeInfo = holeInfoGroup.Find(item => item.Guid == indexGuid);

            AnyHQB anyHQB = new AnyHQB(indexGuid, this, 0.1f);


            galsarenDrawList.Add(anyHQB);

            holeInfo.IsUse = true;
            holeInfo.GalsarenDrawBase = anyHQB;


            List<GALSARENDrawBase> releationList = new List<GALSARENDrawBase>();
            holeInfo.BarList.ForEach(item => { releationList.Add(item); });

            if (anyHQB != null)
            {
                anyHQB.OwnFrame = this;
                anyHQB.OwnElement = anyHQB;
            }
            return new GALSARENBaseStruct(anyHQB, releationList);
        }
        #endregion


        #region 计算功能

        /// <summary>
        /// CalInfoLabel
        /// </summary>
        private void CalInfoLabel()
        {
            // Private wrapper that only runs the full label rebuild.
            ReCalInfoLabel();
        }

        /// <summary>
        /// Converts the parameter into unit-box vertices and, for shapes with arcs or explicit edge
        /// heights, into frame bars. The type tests are split into several independent if chains,
        /// but each frame type matches at most one branch. The arc, custom and quadrant branches
        /// build their own bars and return early. Every other type falls through to the closing
        /// loop, which joins consecutive vertices with straight bars.
        /// </summary>
        private void LoadFrame()
        {
            AnyFrameParameter _framePara = anyFrameParameter;

            AnyFrameType anyFrameType = _framePara.FrameType;

            // p1M is the bottom-left corner of the bounding box in world units. widthM and heightM
            // are copied here, and some shapes change heightM below.
            p1M = _framePara.P1M;
            widthM = _framePara.WidthM;
            heightM = _framePara.HeightM;

            // p2M is the opposite corner. Branches that return early keep this value; types that
            // reach the end get it recomputed there.
            p2M = new Vector2d(p1M.x + widthM, p1M.y + heightM);

            // Vertex coordinates are fractions of widthM and heightM. Bar i later joins vertex i
            // to vertex i+1, and the last vertex back to vertex 0. Three is a triangle with its
            // apex at the top middle.
            if (anyFrameType == AnyFrameType.Three)
            {
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0.5f, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

            }
            else if (anyFrameType == AnyFrameType.Four)
            {
                // Four is the full box listed bottom-left, top-left, top-right, bottom-right. With
                // this order, bar 0 is the left side, bar 1 the top, bar 2 the right side and bar
                // 3 the bottom.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

            }
            else if (anyFrameType == AnyFrameType.Five)
            {
                // Five: a box with shoulders at 0.6 of the height and an apex at the top middle.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 0.6f));
                ptVectorGroup.Add(new Vector3(0.5f, 1f));
                ptVectorGroup.Add(new Vector3(1, 0.6f));
                ptVectorGroup.Add(new Vector3(1, 0));

            }
            else if (anyFrameType == AnyFrameType.Six)
            {
                // Six: a box with a step cut from the top-right corner, 0.2 wide and 0.2 deep.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1f));
                ptVectorGroup.Add(new Vector3(0.8f, 1));
                ptVectorGroup.Add(new Vector3(0.8f, 0.8f));
                ptVectorGroup.Add(new Vector3(1f, 0.8f));
                ptVectorGroup.Add(new Vector3(1, 0));

            }
            else if (anyFrameType == AnyFrameType.Seven)
            {
                // Seven: starts 0.4 up the left side, rises to the top-left corner, dips to (0.5,
                // 0.6), rises to the top-right corner and ends at the bottom-right. The closing
                // edge therefore runs slanted from the bottom-right back to the start.
                ptVectorGroup.Add(new Vector3(0, 0.4f));
                ptVectorGroup.Add(new Vector3(0, 1f));
                ptVectorGroup.Add(new Vector3(0.5f, 0.6f));
                ptVectorGroup.Add(new Vector3(1f, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

            }
            else if (anyFrameType == AnyFrameType.Eight)
            {
                // Eight: an octagon with all four corners cut, using vertices at about one third
                // and two thirds of each side.
                ptVectorGroup.Add(new Vector3(0.33f, 0f));
                ptVectorGroup.Add(new Vector3(0f, 0.33f));
                ptVectorGroup.Add(new Vector3(0f, 0.66f));
                ptVectorGroup.Add(new Vector3(0.33f, 1f));
                ptVectorGroup.Add(new Vector3(0.66f, 1f));
                ptVectorGroup.Add(new Vector3(1f, 0.66f));
                ptVectorGroup.Add(new Vector3(1f, 0.33f));
                ptVectorGroup.Add(new Vector3(0.66f, 0f));
            }
            else if (anyFrameType == AnyFrameType.TrapezoidOnTopWithArc)
            {
                // Arched trapezoid with different left and right heights. heightM becomes the
                // larger of the two, so the taller side reaches y 1: with HeightM 2 and
                // HeightRightM 1.5, the left top is (0, 1) and the right top is (1, 0.75). Only
                // bar 1, the top edge from vertex 1 to vertex 2, gets ArcHeightM, and the branch
                // returns before the generic straight-bar loop.
                AnyFrameParameter_TrapezoidOnTopLeftWithArc tempAnyFramePara = _framePara as AnyFrameParameter_TrapezoidOnTopLeftWithArc;

                heightM = Math.Max(tempAnyFramePara.HeightM, tempAnyFramePara.HeightRightM);

                ptVectorGroup.Add(new Vector3d(0, 0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.HeightM / Math.Max(tempAnyFramePara.HeightM, tempAnyFramePara.HeightRightM), 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.HeightRightM / Math.Max(tempAnyFramePara.HeightM, tempAnyFramePara.HeightRightM), 0));
                ptVectorGroup.Add(new Vector3d(1, 0, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, tempAnyFramePara.ArcHeightM, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 3, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 3, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.Custom)
            {
                // Custom outline taken from VectorArray, with one height per edge in HeightArray,
                // which must have at least as many entries as VectorArray. The list is rotated so
                // that the vertex nearest the origin comes first, collinear vertices are dropped,
                // and one bar is built per remaining edge with that edge's own height.
                AnyFrameParameter_Custom tempAnyFramePara = _framePara as AnyFrameParameter_Custom;

                int targetCount = tempAnyFramePara.VectorArray.Length;

                List<Vector3d> tempVectorList = new List<Vector3d>();
                for (int i = 0; i < targetCount; i++)
                {
                    tempVectorList.Add(tempAnyFramePara.VectorArray[i]);
                }

                // OrderBy is a stable sort, so among vertices equally close to (0, 0) the earliest
                // one in the array is chosen. IndexOf then returns the first position holding that
                // value.
                Vector3d minVector = tempVectorList.OrderBy(item => Vector3d.Distance(item, Vector3d.zero)).FirstOrDefault();

                int minIndex = tempVectorList.IndexOf(minVector);

                List<double> tempHeightList = new List<double>();
                // The rotation keeps heights aligned with their vertices. For vectors [(1,0),
                // (0,0), (0,1), (1,1)] the minimum is at index 1, so the order becomes (0,0),
                // (0,1), (1,1), (1,0), and HeightArray is rotated the same way.
                for (int i = minIndex; i < targetCount; i++)
                {
                    ptVectorGroup.Add(tempAnyFramePara.VectorArray[i]);
                    tempHeightList.Add(tempAnyFramePara.HeightArray[i]);
                }

                for (int i = 0; i < minIndex; i++)
                {
                    ptVectorGroup.Add(tempAnyFramePara.VectorArray[i]);
                    tempHeightList.Add(tempAnyFramePara.HeightArray[i]);
                }

                // Walks backwards, so removing entry i does not shift the indices still to be
                // visited. Neighbours wrap around the ends and are read from the already shortened
                // list.
                List<int> removeLineDotCount = new List<int>();
                for (int i = ptVectorGroup.Count - 1; i >= 0; i--)
                {
                    Vector3d p = ptVectorGroup[i - 1 < 0 ? ptVectorGroup.Count - 1 : i - 1];
                    Vector3d p1 = ptVectorGroup[i];
                    Vector3d p2 = ptVectorGroup[i + 1 >= ptVectorGroup.Count ? 0 : i + 1];

                    // A vertex that GetPointIsInLine places on the line through its neighbours,
                    // such as (0, 0.5) between (0, 0) and (0, 1), is removed together with its
                    // edge height. This merges two edges into one longer edge.
                    if (CCMathHelper.GetPointIsInLine(p1, p, p2))
                    {
                        ptVectorGroup.RemoveAt(i);
                        tempHeightList.RemoveAt(i);
                    }
                }

                // Edge i runs from vertex i to vertex i+1, and the last edge closes back to vertex
                // 0. Its height is the one that belonged to the vertex it starts from.
                for (int i = 0; i < ptVectorGroup.Count; i++)
                {
                    frameBarGroup.Add(new FrameBar(this, i, i == ptVectorGroup.Count - 1 ? 0 : i + 1, tempHeightList[i], FrameWidthM));
                }
                return;
            }
            else if (anyFrameType == AnyFrameType.IsoScelesTriangle)
            {
                // IsoScelesTriangle uses the same vertices as Three.
                ptVectorGroup.Add(new Vector3(0f, 0));
                ptVectorGroup.Add(new Vector3(0.5f, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.MiscellaneousTriangle)
            {
                // MiscellaneousTriangle: the apex sits on the top line, L1 from the left; for
                // example, L1 0.5 with WidthM 2 gives x 0.25. As in every typed branch, the
                // as-cast yields null when the parameter is not the matching subclass, and the
                // following member access then throws.
                AnyFrameParameter_MiscellaneousTriangle tempAnyFramePara = _framePara as AnyFrameParameter_MiscellaneousTriangle;

                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));

            }
            else if (anyFrameType == AnyFrameType.RightTriangleOnLeftDown)
            {
                // Right triangles: each lists three corners of the box and leaves one out; here
                // the bottom-left corner is the one left out.
                ptVectorGroup.Add(new Vector3(0f, 1f));
                ptVectorGroup.Add(new Vector3(1f, 1f));
                ptVectorGroup.Add(new Vector3(1f, 0f));
            }
            else if (anyFrameType == AnyFrameType.RightTriangleOnRightDown)
            {
                // The bottom-right corner is left out.
                ptVectorGroup.Add(new Vector3(0f, 0f));
                ptVectorGroup.Add(new Vector3(0f, 1f));
                ptVectorGroup.Add(new Vector3(1f, 1f));
            }
            else if (anyFrameType == AnyFrameType.RightTriangleOnLeftUp)
            {
                // The top-left corner is left out.
                ptVectorGroup.Add(new Vector3(0f, 0f, 0f));
                ptVectorGroup.Add(new Vector3(1f, 1f, 0f));
                ptVectorGroup.Add(new Vector3(1f, 0f, 0f));
            }
            else if (anyFrameType == AnyFrameType.RightTriangleOnRightUp)
            {
                // The top-right corner is left out.
                ptVectorGroup.Add(new Vector3(0f, 0, 0f));
                ptVectorGroup.Add(new Vector3(0f, 1, 0f));
                ptVectorGroup.Add(new Vector3(1f, 0, 0f));

            }

            // Trapezium: the top edge is inset L1 from the left and L2 from the right. With WidthM
            // 3, L1 0.5 and L2 1, the top runs from x 1/6 to x 2/3.
            if (anyFrameType == AnyFrameType.Trapezium)
            {
                AnyFrameParameter_Trapezium tempAnyFramePara = _framePara as AnyFrameParameter_Trapezium;

                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightUp)
            {
                // The bottom edge is shortened to length L1 from the left. The bottom-right vertex
                // sits at x L1/WidthM, so the right side slants.
                AnyFrameParameter_RightTrapeziumOnRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightUp;
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightDown)
            {
                // The top edge ends L1 from the left, so the right side slants.
                AnyFrameParameter_RightTrapeziumOnRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightDown;
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftUp)
            {
                AnyFrameParameter_RightTrapeziumOnLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftUp;
                // The bottom edge starts L1 short of the right end, so the left side slants.
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftDown)
            {
                AnyFrameParameter_RightTrapeziumOnLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftDown;
                // The top edge starts L1 short of the right end.
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeft)
            {
                // The right side stops at height H1, and the top slopes down from the full-height
                // left side.
                AnyFrameParameter_RightTrapeziumOnTopLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeft;
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRight)
            {
                AnyFrameParameter_RightTrapeziumOnTopRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRight;
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                // The left side stops at height H1, and the top rises to the full-height right
                // side.
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomLeft)
            {
                AnyFrameParameter_RightTrapeziumOnBottomLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomLeft;
                ptVectorGroup.Add(new Vector3(0, 0, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                // The right side's lower vertex sits H1 below the top, so the closing bottom edge
                // slopes up to it.
                ptVectorGroup.Add(new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomRight)
            {
                AnyFrameParameter_RightTrapeziumOnBottomRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomRight;
                // The left side's lower vertex sits H1 below the top, so the closing edge from the
                // bottom-right corner slopes up to it.
                ptVectorGroup.Add(new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(0, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 0, 0));
            }

            // Rectangle uses the same four vertices as Four, so its bar order is left, top, right,
            // bottom.
            if (anyFrameType == AnyFrameType.Rectangle)
            {
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }

            if (anyFrameType == AnyFrameType.Rhombus)
            {
                // Rhombus: the midpoints of the four box sides.
                ptVectorGroup.Add(new Vector3(0.5f, 0));
                ptVectorGroup.Add(new Vector3(0, 0.5f));
                ptVectorGroup.Add(new Vector3(0.5f, 1f));
                ptVectorGroup.Add(new Vector3(1, 0.5f));
            }

            // Pentagons with one corner cut. Here the top-left corner is cut H1 down the left side
            // and L1 along the top.
            if (anyFrameType == AnyFrameType.RightPentagonLeftUp)
            {
                AnyFrameParameter_RightPentagonLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftUp;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightUp)
            {

                AnyFrameParameter_RightPentagonRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightUp;
                // The top-right corner is cut L1 along the top and H1 down the right side.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.RightPentagonLeftDown)
            {
                AnyFrameParameter_RightPentagonLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftDown;

                // The bottom-left corner is cut L1 along the bottom and H1 up the left side; the
                // vertex list starts on the bottom edge.
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightDown)
            {
                AnyFrameParameter_RightPentagonRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightDown;
                // The bottom-right corner is cut H1 up the right side and L1 along the bottom.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - (tempAnyFramePara.L1 / tempAnyFramePara.WidthM), 0, 0));
            }
            else if (anyFrameType == AnyFrameType.Pentagon)
            {
                // General pentagon: left shoulder at H1, apex on the top line L1 from the left,
                // right shoulder at H2.
                AnyFrameParameter_Pentagon tempAnyFramePara = _framePara as AnyFrameParameter_Pentagon;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.PentagonCC)
            {
                // Symmetric pentagon: both shoulders at H1, with the apex centred.
                AnyFrameParameter_PentagonCC tempAnyFramePara = _framePara as AnyFrameParameter_PentagonCC;
                // Reassigns heightM from the same parameter field that was read at the top of the
                // method.
                heightM = tempAnyFramePara.HeightM;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(0.5f, 1));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnLeft)
            {
                // The left side rises to H1 + H2 below the top, a slanted step reaches (1 -
                // L1/WidthM, 1 - H2/HeightM), and a last edge climbs to the top-right corner. With
                // HeightM 3, H1 1, H2 0.5, WidthM 2 and L1 0.5, the vertices are (0, 0.5), (0.75,
                // 0.833) and (1, 1).
                AnyFrameParameter_PentagonWithStairsOnLeft tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnLeft;
                ptVectorGroup.Add(new Vector3(0, 0));

                ptVectorGroup.Add(new Vector3d(0, 1 - (tempAnyFramePara.H1 + tempAnyFramePara.H2) / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));

                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnRight)
            {
                // Mirror of the left-stair pentagon: the step runs down from the top-left corner
                // toward the right side.
                AnyFrameParameter_PentagonWithStairsOnRight tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnRight;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1, 1 - (tempAnyFramePara.H1 + tempAnyFramePara.H2) / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }


            //点
            if (anyFrameType == AnyFrameType.Hexagon)
            {
                // Hexagon: the bottom edge is inset L1 and L2, the top edge is inset L4 and L3,
                // and the single left and right vertices sit at heights H1 and H2.
                AnyFrameParameter_Hexagon tempAnyFramePara = _framePara as AnyFrameParameter_Hexagon;
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L4 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0));
            }
            else if (anyFrameType == AnyFrameType.RightHexagon)
            {
                AnyFrameParameter_RightHexagon tempAnyFramePara = _framePara as AnyFrameParameter_RightHexagon;
                // Only the top corners are slanted: the sides rise to H1 and H2, and the top edge
                // is inset L1 and L2.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftUp)
            {
                AnyFrameParameter_HexagonGapLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftUp;
                // Hexagons with a rectangular notch L1 wide and H1 deep; here the notch is at the
                // top-left corner.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightUp)
            {
                AnyFrameParameter_HexagonGapRightUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightUp;
                // The notch is at the top-right corner.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftDown)
            {
                AnyFrameParameter_HexagonGapLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftDown;
                // The notch is at the bottom-left corner; the vertex list starts on the bottom
                // edge at x L1.
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightDown)
            {
                AnyFrameParameter_HexagonGapRightDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightDown;
                // The notch is at the bottom-right corner.
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
            }

            // Quadrant shapes: three box corners plus one curved bar whose height is R minus R
            // times 0.7071067812; for example, R 2 gives about 0.586. This branch reads
            // anyFrameParameter, which is the same object as _framePara. Here the curved bar is
            // bar 1, from (0, 1) to (1, 0), and the branch returns before the straight-bar loop.
            if (anyFrameType == AnyFrameType.QuadrantOnRightUp)
            {
                AnyFrameParameter_QuadrantOnRightUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightUp;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1f));
                ptVectorGroup.Add(new Vector3(1, 0f));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, (double)tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnRightDown)
            {
                // The curved bar is bar 2, closing from (1, 1) back to (0, 0).
                AnyFrameParameter_QuadrantOnRightDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightDown;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 0, (double)tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftUp)
            {
                // The curved bar is bar 0, from (0, 0) to (1, 1).
                AnyFrameParameter_QuadrantOnLeftUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftUp;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, (double)tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftDown)
            {
                AnyFrameParameter_QuadrantOnLeftDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftDown;
                // The curved bar is bar 2, closing from (1, 0) back to (0, 1).
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 0, (double)tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812, FrameWidthM));
                return;
            }

            // Rectangle whose top edge, bar 1, is an arc of height ArcHeightM. SemiOval, tested
            // next, adds no vertices or bars in this method.
            if (anyFrameType == AnyFrameType.RectangleTopArc)
            {
                AnyFrameParameter_RectangleTopArc tempAnyFramePara = _framePara as AnyFrameParameter_RectangleTopArc;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, tempAnyFramePara.ArcHeightM, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 3, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 3, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.SemiOval)
            {

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
            {
                // Right trapezium with an arched top. The vertices are those of
                // RightTrapeziumOnTopLeft, with H1 setting the right side; the top bar takes H2 as
                // its height.
                AnyFrameParameter_RightTrapeziumOnTopLeftArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3(0, 1));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, tempAnyFramePara.H2, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 3, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 3, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRightArc)
            {
                // Arched version of RightTrapeziumOnTopRight: H1 sets the left side, and H2 the
                // height of the top bar.
                AnyFrameParameter_RightTrapeziumOnTopRightArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRightArc;
                ptVectorGroup.Add(new Vector3(0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3(1, 1));
                ptVectorGroup.Add(new Vector3(1, 0));

                frameBarGroup.Add(new FrameBar(this, 0, 1, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 1, 2, tempAnyFramePara.H2, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 2, 3, 0, FrameWidthM));
                frameBarGroup.Add(new FrameBar(this, 3, 0, 0, FrameWidthM));
                return;
            }
            else if (anyFrameType == AnyFrameType.Heptagon)
            {
                // Heptagon: the bottom-left and bottom-right corners are cut (L1, H1 and L2, H2).
                // The top-left is cut as one long slant from H4 below the top to L3 short of the
                // right end, and the top-right is cut H3 deep.
                AnyFrameParameter_Heptagon tempAnyFramePara = _framePara as AnyFrameParameter_Heptagon;

                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(0, 1 - tempAnyFramePara.H4 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, 1 - tempAnyFramePara.H3 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0));
            }
            if (anyFrameType == AnyFrameType.Octagon)
            {
                // Octagon: every corner is cut, with L1/H1 at the bottom-left, L4/H4 at the
                // top-left, L3/H3 at the top-right and L2/H2 at the bottom-right.
                AnyFrameParameter_Octagon tempAnyFramePara = _framePara as AnyFrameParameter_Octagon;
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0));
                ptVectorGroup.Add(new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(0, 1 - tempAnyFramePara.H4 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(tempAnyFramePara.L4 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0));
                ptVectorGroup.Add(new Vector3d(1, 1 - tempAnyFramePara.H3 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0));
                ptVectorGroup.Add(new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0));
            }


            // Shapes that did not return earlier get straight bars (height 0) joining vertex i to
            // vertex i+1, with the last bar closing to vertex 0. For example, four vertices give
            // bars (0,1), (1,2), (2,3) and (3,0).
            for (int i = 0; i < PointCount; i++)
            {
                if (i == PointCount - 1)
                {
                    frameBarGroup.Add(new FrameBar(this, i, 0, 0, FrameWidthM));
                }
                else
                {
                    frameBarGroup.Add(new FrameBar(this, i, i + 1, 0, FrameWidthM));
                }
            }

            //外延点实际长度
            p2M = new Vector2d(p1M.x + widthM, p1M.y + heightM);
        }

        /// <summary>
        /// Rescales the stored shape lengths in proportion to the new size, in place on the
        /// parameter object. Each width-wise length is multiplied by the new width over the old
        /// width, and each height-wise length by the new height over the old height. Because
        /// LoadFrame stores vertices as these lengths divided by the frame size, the ratios, and so
        /// ptVectorGroup, stay valid without being touched. With width going from 2 to 3, a
        /// Trapezium L1 of 0.4 becomes 0.6 and its vertex x stays 0.2.
        /// </summary>
        private void ReLoadFrameSize()
        {
            // p1M is refreshed, and the old size is captured before widthM and heightM are
            // overwritten. Every ratio below divides by these old values, so an old size of 0
            // gives infinity or NaN.
            p1M = anyFrameParameter.P1M;
            //原始宽度和高度。
            double originalWidthM = widthM;
            double originalHeightM = heightM;
            //新的长度
            widthM = anyFrameParameter.WidthM;
            heightM = anyFrameParameter.HeightM;

            AnyFrameParameter _framePara = anyFrameParameter;

            AnyFrameType anyFrameType = _framePara.FrameType;

            // Each typed branch writes straight into the parameter fields, so the caller that
            // passed the object sees the rescaled values.
            if (anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
            {
                AnyFrameParameter_MiscellaneousTriangle tempAnyFramePara = anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftUp)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightUp)
            {
            }

            // Both Trapezium top insets scale with the width, keeping the slopes of the sides in
            // proportion.
            if (anyFrameType == AnyFrameType.Trapezium)
            {
                AnyFrameParameter_Trapezium tempAnyFramePara = _framePara as AnyFrameParameter_Trapezium;
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.L2 = widthM * tempAnyFramePara.L2 / originalWidthM;

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightUp)
            {
                AnyFrameParameter_RightTrapeziumOnRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightUp;
                // 更新 L1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightDown)
            {
                AnyFrameParameter_RightTrapeziumOnRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightDown;
                // 更新 L1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftUp)
            {
                AnyFrameParameter_RightTrapeziumOnLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftUp;
                // 更新 L1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftDown)
            {
                AnyFrameParameter_RightTrapeziumOnLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftDown;
                // 更新 L1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeft)
            {
                // Height-wise lengths scale with heightM only.
                AnyFrameParameter_RightTrapeziumOnTopLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeft;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRight)
            {
                AnyFrameParameter_RightTrapeziumOnTopRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRight;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomLeft)
            {
                AnyFrameParameter_RightTrapeziumOnBottomLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomLeft;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomRight)
            {
                AnyFrameParameter_RightTrapeziumOnBottomRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomRight;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }

            if (anyFrameType == AnyFrameType.Rectangle)
            {
            }

            if (anyFrameType == AnyFrameType.Rhombus)
            {
            }

            // Corner-cut pentagons scale the horizontal cut with the width and the vertical cut
            // with the height.
            if (anyFrameType == AnyFrameType.RightPentagonLeftUp)
            {
                AnyFrameParameter_RightPentagonLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftUp;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightUp)
            {
                AnyFrameParameter_RightPentagonRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightUp; // 更新 L1 和 H1 
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightPentagonLeftDown)
            {
                AnyFrameParameter_RightPentagonLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftDown;
                // 更新 L1 和 H1 
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightDown)
            {
                AnyFrameParameter_RightPentagonRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightDown;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.Pentagon)
            {
                AnyFrameParameter_Pentagon tempAnyFramePara = _framePara as AnyFrameParameter_Pentagon;
                // 更新 L1, H1 和 H2
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.PentagonCC)
            {
                // Only H1 is scaled; the apex stays centred because its x is fixed at 0.5.
                AnyFrameParameter_PentagonCC tempAnyFramePara = _framePara as AnyFrameParameter_PentagonCC;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnLeft)
            {
                AnyFrameParameter_PentagonWithStairsOnLeft tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnLeft;
                // 更新 L1, H1 和 H2
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnRight)
            {
                AnyFrameParameter_PentagonWithStairsOnRight tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnRight;
                // 更新 L1, H1 和 H2
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
            }

            // All six hexagon lengths are scaled, each along the axis it is measured on.
            if (anyFrameType == AnyFrameType.Hexagon)
            {
                AnyFrameParameter_Hexagon tempAnyFramePara = _framePara as AnyFrameParameter_Hexagon;
                // 更新 L1, H1, L2, H2, L3 和 L4
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.L2 = widthM * tempAnyFramePara.L2 / originalWidthM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
                tempAnyFramePara.L3 = widthM * tempAnyFramePara.L3 / originalWidthM;
                tempAnyFramePara.L4 = widthM * tempAnyFramePara.L4 / originalWidthM;
            }
            else if (anyFrameType == AnyFrameType.RightHexagon)
            {
                AnyFrameParameter_RightHexagon tempAnyFramePara = _framePara as AnyFrameParameter_RightHexagon;
                // 更新 L1, H1, L2 和 H2
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.L2 = widthM * tempAnyFramePara.L2 / originalWidthM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftUp)
            {
                AnyFrameParameter_HexagonGapLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftUp;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightUp)
            {
                AnyFrameParameter_HexagonGapRightUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightUp;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftDown)
            {
                AnyFrameParameter_HexagonGapLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftDown;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightDown)
            {
                AnyFrameParameter_HexagonGapRightDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightDown;
                // 更新 L1 和 H1
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }

            // Quadrant bar heights are set directly on the bar that LoadFrame created at the
            // matching index (1, 2, 0 and 2 for the four quadrants). The value is computed from R
            // as in LoadFrame; R itself is not rescaled here.
            if (anyFrameType == AnyFrameType.QuadrantOnRightUp)
            {
                AnyFrameParameter_QuadrantOnRightUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightUp;
                // 更新第二个框架的高度
                frameBarGroup[1].HeightM = tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnRightDown)
            {
                AnyFrameParameter_QuadrantOnRightDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightDown;
                // 更新第三个框架的高度
                frameBarGroup[2].HeightM = tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftUp)
            {
                AnyFrameParameter_QuadrantOnLeftUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftUp;
                // 更新第一个框架的高度
                frameBarGroup[0].HeightM = tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812;
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftDown)
            {
                AnyFrameParameter_QuadrantOnLeftDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftDown;
                // 更新第三个框架的高度
                frameBarGroup[2].HeightM = tempAnyFramePara.R - tempAnyFramePara.R * 0.7071067812;
            }

            if (anyFrameType == AnyFrameType.RectangleTopArc)
            {
            }

            if (anyFrameType == AnyFrameType.SemiOval)
            {
            }

            // For the arched right trapeziums only H1 is scaled; the arc height H2 keeps its
            // value.
            if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopLeftArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRightArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopRightArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRightArc;
                // 更新 H1
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
            }

            // The seven lengths the heptagon reads in LoadFrame are the ones scaled here; it uses
            // no L4.
            if (anyFrameType == AnyFrameType.Heptagon)
            {
                AnyFrameParameter_Heptagon tempAnyFramePara = _framePara as AnyFrameParameter_Heptagon;
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.L2 = widthM * tempAnyFramePara.L2 / originalWidthM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
                tempAnyFramePara.L3 = widthM * tempAnyFramePara.L3 / originalWidthM;
                tempAnyFramePara.H3 = heightM * tempAnyFramePara.H3 / originalHeightM;
                tempAnyFramePara.H4 = heightM * tempAnyFramePara.H4 / originalHeightM;
            }
            if (anyFrameType == AnyFrameType.Octagon)
            {
                AnyFrameParameter_Octagon tempAnyFramePara = _framePara as AnyFrameParameter_Octagon;
                tempAnyFramePara.L1 = widthM * tempAnyFramePara.L1 / originalWidthM;
                tempAnyFramePara.H1 = heightM * tempAnyFramePara.H1 / originalHeightM;
                tempAnyFramePara.L2 = widthM * tempAnyFramePara.L2 / originalWidthM;
                tempAnyFramePara.H2 = heightM * tempAnyFramePara.H2 / originalHeightM;
                tempAnyFramePara.L3 = widthM * tempAnyFramePara.L3 / originalWidthM;
                tempAnyFramePara.H3 = heightM * tempAnyFramePara.H3 / originalHeightM;
                tempAnyFramePara.L4 = widthM * tempAnyFramePara.L4 / originalWidthM;
                tempAnyFramePara.H4 = heightM * tempAnyFramePara.H4 / originalHeightM;
            }
        }


        /// <summary>
        /// Rewrites ptVectorGroup entries in place from the current parameter, for the types whose
        /// vertices depend on lengths. It assumes ptVectorGroup already has the count that
        /// LoadFrame gave this type. It leaves widthM, p1M and frameBarGroup as they are, and types
        /// with no block here keep their loaded vertices.
        /// </summary>
        private void ReLoadFrame()
        {
            AnyFrameParameter _framePara = anyFrameParameter;

            AnyFrameType anyFrameType = _framePara.FrameType;

            if (anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
            {
                AnyFrameParameter_MiscellaneousTriangle tempAnyFramePara = anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;

                // Assignment by index, not Add: the list must already hold three entries.
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftUp)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightUp)
            {
            }

            // Four-vertex types overwrite indices 0 to 3 with the same formulas that LoadFrame
            // uses.
            if (anyFrameType == AnyFrameType.Trapezium)
            {
                AnyFrameParameter_Trapezium tempAnyFramePara = _framePara as AnyFrameParameter_Trapezium;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[2] = new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightUp)
            {
                AnyFrameParameter_RightTrapeziumOnRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightUp;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightDown)
            {
                AnyFrameParameter_RightTrapeziumOnRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightDown;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);

            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftUp)
            {
                AnyFrameParameter_RightTrapeziumOnLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftUp;
                ptVectorGroup[0] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftDown)
            {
                AnyFrameParameter_RightTrapeziumOnLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftDown;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeft)
            {
                AnyFrameParameter_RightTrapeziumOnTopLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeft;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRight)
            {
                AnyFrameParameter_RightTrapeziumOnTopRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRight;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomLeft)
            {
                AnyFrameParameter_RightTrapeziumOnBottomLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomLeft;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomRight)
            {
                AnyFrameParameter_RightTrapeziumOnBottomRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomRight;
                ptVectorGroup[0] = new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }

            if (anyFrameType == AnyFrameType.Rectangle)
            {
            }

            if (anyFrameType == AnyFrameType.Rhombus)
            {
            }

            // Five-vertex types overwrite indices 0 to 4.
            if (anyFrameType == AnyFrameType.RightPentagonLeftUp)
            {
                AnyFrameParameter_RightPentagonLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftUp;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightUp)
            {
                AnyFrameParameter_RightPentagonRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightUp;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightPentagonLeftDown)
            {
                AnyFrameParameter_RightPentagonLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftDown;
                ptVectorGroup[0] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(0, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightDown)
            {
                AnyFrameParameter_RightPentagonRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightDown;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.Pentagon)
            {
                AnyFrameParameter_Pentagon tempAnyFramePara = _framePara as AnyFrameParameter_Pentagon;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.PentagonCC)
            {
                AnyFrameParameter_PentagonCC tempAnyFramePara = _framePara as AnyFrameParameter_PentagonCC;
                // heightM is reassigned from the new parameter; this is the only size field this
                // method updates.
                heightM = tempAnyFramePara.HeightM;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(0.5, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnLeft)
            {
                AnyFrameParameter_PentagonWithStairsOnLeft tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnLeft;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1 - (tempAnyFramePara.H1 + tempAnyFramePara.H2) / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(1, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnRight)
            {
                AnyFrameParameter_PentagonWithStairsOnRight tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnRight;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(1, 1 - (tempAnyFramePara.H1 + tempAnyFramePara.H2) / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1, 0, 0);
            }

            // Six-vertex types overwrite indices 0 to 5.
            if (anyFrameType == AnyFrameType.Hexagon)
            {
                AnyFrameParameter_Hexagon tempAnyFramePara = _framePara as AnyFrameParameter_Hexagon;
                ptVectorGroup[0] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L4 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[5] = new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightHexagon)
            {
                AnyFrameParameter_RightHexagon tempAnyFramePara = _framePara as AnyFrameParameter_RightHexagon;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[5] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftUp)
            {
                AnyFrameParameter_HexagonGapLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftUp;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 1, 0);
                ptVectorGroup[5] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightUp)
            {
                AnyFrameParameter_HexagonGapRightUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightUp;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[3] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1, 1 - tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[5] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftDown)
            {
                AnyFrameParameter_HexagonGapLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftDown;
                ptVectorGroup[0] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(0, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 1, 0);
                ptVectorGroup[5] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightDown)
            {
                AnyFrameParameter_HexagonGapRightDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightDown;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[4] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[5] = new Vector3d(1 - tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
            }

            // The quadrant, RectangleTopArc and SemiOval blocks are empty, so their vertices and
            // bar heights stay as loaded.
            if (anyFrameType == AnyFrameType.QuadrantOnRightUp)
            {
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnRightDown)
            {
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftUp)
            {
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftDown)
            {
            }

            if (anyFrameType == AnyFrameType.RectangleTopArc)
            {
            }

            if (anyFrameType == AnyFrameType.SemiOval)
            {
            }

            // Arched right trapeziums: the vertices follow H1, and the arc height of bar 1 is not
            // changed here.
            if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopLeftArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, 1, 0);
                ptVectorGroup[2] = new Vector3d(1, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRightArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopRightArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRightArc;
                ptVectorGroup[0] = new Vector3d(0, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(1, 1, 0);
                ptVectorGroup[3] = new Vector3d(1, 0, 0);
            }

            // Heptagon and octagon overwrite indices 0 to 6 and 0 to 7.
            if (anyFrameType == AnyFrameType.Heptagon)
            {
                AnyFrameParameter_Heptagon tempAnyFramePara = _framePara as AnyFrameParameter_Heptagon;

                ptVectorGroup[0] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(0, 1 - tempAnyFramePara.H4 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[4] = new Vector3d(1, 1 - tempAnyFramePara.H3 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[5] = new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[6] = new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0);
            }
            if (anyFrameType == AnyFrameType.Octagon)
            {
                AnyFrameParameter_Octagon tempAnyFramePara = _framePara as AnyFrameParameter_Octagon;
                ptVectorGroup[0] = new Vector3d(tempAnyFramePara.L1 / tempAnyFramePara.WidthM, 0, 0);
                ptVectorGroup[1] = new Vector3d(0, tempAnyFramePara.H1 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[2] = new Vector3d(0, 1 - tempAnyFramePara.H4 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[3] = new Vector3d(tempAnyFramePara.L4 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[4] = new Vector3d(1 - tempAnyFramePara.L3 / tempAnyFramePara.WidthM, 1, 0);
                ptVectorGroup[5] = new Vector3d(1, 1 - tempAnyFramePara.H3 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[6] = new Vector3d(1, tempAnyFramePara.H2 / tempAnyFramePara.HeightM, 0);
                ptVectorGroup[7] = new Vector3d(1 - tempAnyFramePara.L2 / tempAnyFramePara.WidthM, 0, 0);
            }
        }

        /// <summary>
        /// Empties the six point lists and refills each with PointCount copies of the outer vertex
        /// positions, so later steps can assign by index. ptOutGroup is overwritten with the same
        /// values by CalPtGroupOut, and the inner and lap lists are overwritten by CalPtGroupIn and
        /// CalPtLapGroup.
        /// </summary>
        private void CalListCount()
        {
            ptOutGroup.Clear();
            ptInGroup.Clear();
            ptOutLapStartGroup.Clear();
            ptInLapStartGroup.Clear();
            ptOutLapEndGroup.Clear();
            ptInLapEndGroup.Clear();

            for (int i = 0; i < PointCount; i++)
            {
                Vector3d vector3d = new Vector3d(ptVectorGroup[i].x * widthM, ptVectorGroup[i].y * heightM, 0) + new Vector3d(p1M.x, p1M.y, 0);

                // The same Vector3d is added to all six lists, so each list starts with the outer
                // outline as a placeholder.
                ptOutGroup.Add(vector3d);
                ptInGroup.Add(vector3d);
                ptOutLapStartGroup.Add(vector3d);
                ptInLapStartGroup.Add(vector3d);
                ptOutLapEndGroup.Add(vector3d);
                ptInLapEndGroup.Add(vector3d);

            }
        }

        /// <summary>
        /// Identical to CalListCount; serves as the entry point used by ReCal.
        /// </summary>
        private void ReCalListCount()
        {
            CalListCount();
        }

        private void CalFrameBar()
        {
            // First-time calculation of every frame bar.
            frameBarGroup.ForEach(item => { item.Cal(); });
        }

        private void ReCalFrameBar()
        {
            // Bars that already exist are updated with ReCal instead of Cal.
            frameBarGroup.ForEach(item => { item.ReCal(); });
        }

        /// <summary>
        /// Moves every position marker to the matching outer point. posPointList must hold at least
        /// PointCount entries, which are created by InitPosPoint.
        /// </summary>
        private void ReCalPosPoint()
        {
            for (int i = 0; i < PointCount; i++)
            {
                posPointList[i].AttachObject.transform.position = ptOutGroup[i];
            }
        }

        /// <summary>
        /// Seeds holeInfoGroup with one hole bounded by every frame bar, in frame-bar order, then
        /// recalculates all holes. It is called only from Cal; ReCal updates existing holes
        /// instead.
        /// </summary>
        private void CalHole()
        {
            // Copies the frame bar references into a separate list typed as BarBase for the
            // HoleInfo constructor.
            List<BarBase> frameBar = new List<BarBase>();
            frameBarGroup.ForEach(item => { frameBar.Add(item); });
            holeInfoGroup.Add(new HoleInfo(frameBar, false));

            holeInfoGroup.ForEach(item => { item.ReCal(); });
        }

        /// <summary>
        /// For every vertex, computes the four points where the incoming and outgoing bars meet:
        /// outer and inner start points, and outer and inner end points. They start as the plain
        /// outer or inner vertex. They are replaced only when the incoming bar (alpha, from the
        /// previous vertex) is straight and the vertex's join type is StraightH or StraightV; other
        /// joins keep the plain points.
        /// </summary>
        private void CalPtLapGroup()
        {
            for (int i = 0; i < PointCount; i++)
            {
                /*  pt1,pt2---p1,p2
                 *  |     |    |  |
                 *  |     | <<-O->>|
                 *  |     |    |  |
                 *  pt4,pt3---p4,p3
                 * 
                 */
                int index = i;
                // alpha is the previous vertex and gamma the next, wrapping at both ends: with
                // four vertices, vertex 0 has alpha 3 and gamma 1.
                int alphaIndex = index - 1 < 0 ? PointCount - 1 : index - 1;
                int betaIndex = index;
                int gammaIndex = index + 1 >= PointCount ? 0 : index + 1;


                Vector3d pt1Out = PtOutGroup[betaIndex];
                Vector3d pt2In = PtInGroup[betaIndex];
                Vector3d pt3Out = PtOutGroup[betaIndex];
                Vector3d pt4In = PtInGroup[betaIndex];


                // FrameBarGroup[alphaIndex] is the bar from the previous vertex to this one,
                // because bar i runs from vertex i to vertex i+1.
                bool alphaSideIsArc = FrameBarGroup[alphaIndex].IsArcBar();
                bool gammaSideIsArc = FrameBarGroup[gammaIndex].IsArcBar();

                List<Vector3d> pt5Out = PtOutGroup;
                List<Vector3d> pt6In = PtInGroup;

                PosPointItem alphaPosPoint = PosPointList[alphaIndex];
                PosPointItem betaPosPoint = PosPointList[betaIndex];
                PosPointItem gammaPosPoint = PosPointList[gammaIndex];


                // The outgoing edge from this vertex to the next is tested first for vertical
                // (same x within 1e-5), then for horizontal (same y). The vertical case pairs the
                // join types with the intersection patterns the opposite way from the horizontal
                // and slanted cases.
                if (Math.Abs(pt5Out[betaIndex].x - pt5Out[gammaIndex].x) < 1e-5f)
                {
                    if (alphaSideIsArc == false)
                    {
                        // StraightH on a vertical outgoing edge: the outer start and inner end are
                        // where the outer line of the outgoing edge meets the inner line of the
                        // incoming edge. The inner start is where the two inner lines meet.
                        if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightH)
                        {
                            pt1Out = pt4In = VirtualSunHouseHelper.GetIntersection(pt5Out[betaIndex], pt5Out[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                            pt2In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                        }
                        else if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightV)
                        {

                            // StraightV on a vertical outgoing edge: the inner start and outer end
                            // are where the inner line of the outgoing edge meets the outer line
                            // of the incoming edge. The inner end is where the two inner lines
                            // meet.
                            pt2In = pt3Out = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt5Out[alphaIndex], pt5Out[betaIndex]);
                            pt4In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                        }
                    }
                }
                else if (Math.Abs(pt5Out[betaIndex].y - pt5Out[gammaIndex].y) < 1e-5f)
                {
                    // Horizontal outgoing edge: StraightH uses the pattern that the vertical case
                    // gives StraightV, and StraightV uses the one the vertical case gives
                    // StraightH.
                    if (alphaSideIsArc == false)
                    {
                        if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightH)
                        {
                            pt2In = pt3Out = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt5Out[alphaIndex], pt5Out[betaIndex]);
                            pt4In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);

                        }
                        else if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightV)
                        {
                            pt1Out = pt4In = VirtualSunHouseHelper.GetIntersection(pt5Out[betaIndex], pt5Out[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                            pt2In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                        }
                    }

                }
                else
                {
                    // Slanted outgoing edges use the same pairing as horizontal ones.
                    if (alphaSideIsArc == false)
                    {
                        if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightH)
                        {
                            pt2In = pt3Out = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt5Out[alphaIndex], pt5Out[betaIndex]);
                            pt4In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                        }
                        else if (betaPosPoint.AnyBarJoinType == AnyBarJoinType.StraightV)
                        {
                            pt1Out = pt4In = VirtualSunHouseHelper.GetIntersection(pt5Out[betaIndex], pt5Out[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                            pt2In = VirtualSunHouseHelper.GetIntersection(pt6In[betaIndex], pt6In[gammaIndex], pt6In[alphaIndex], pt6In[betaIndex]);
                        }
                    }



                }
                // Results are written by index into the lists sized by CalListCount.
                ptOutLapStartGroup[i] = pt1Out;
                ptInLapStartGroup[i] = pt2In;
                ptOutLapEndGroup[i] = pt3Out;
                ptInLapEndGroup[i] = pt4In;
            }
        }

        private void ReCalPtLapGroup()
        {
            CalPtLapGroup();
        }

        //计算内延下的特殊圆角处理
        private Vector2d CalPtIn(int _index)
        {
            // Inner corner of the frame at vertex _index, FrameWidthM inside the outline. Both
            // adjacent edges are offset by FrameWidthM with GetLineDownPt, and two straight edges
            // meet at the intersection of the offset lines. An edge whose bar is an arc is
            // replaced by a circle about its arc centre, with the radius reduced by FrameWidthM;
            // the line-circle or circle-circle crossing nearest the outer vertex is then used.
            Vector2 p5In = Vector2.zero;

            //索引
            int _alphaIndex = _index - 1;
            // Neighbour indices wrap using PtOutGroup's count.
            if (_alphaIndex < 0)
            {
                _alphaIndex = PtOutGroup.Count - 1;
            }
            int _gammaIndex = _index + 1;
            if (_gammaIndex >= PtOutGroup.Count)
            {
                _gammaIndex = 0;
            }
            // Pt1, Pt2 and Pt3 are the previous, current and next outer points. The alpha edge is
            // Pt1 to Pt2 and the beta edge Pt2 to Pt3, matching bars _alphaIndex and _index.
            Vector2d Pt1 = PtOutGroup[_alphaIndex];
            Vector2d Pt2 = PtOutGroup[_index];
            Vector2d Pt3 = PtOutGroup[_gammaIndex];

            //计算各点点数据
            Vector2d IPt1 = VirtualSunHouseHelper.GetLineDownPt(Pt1, Pt2, Pt1, FrameWidthM);
            // IPt1 to IPt2 is the alpha edge shifted by FrameWidthM, and IPt3 to IPt4 the beta
            // edge shifted the same way.
            Vector2d IPt2 = VirtualSunHouseHelper.GetLineDownPt(Pt1, Pt2, Pt2, FrameWidthM);
            Vector2d IPt3 = VirtualSunHouseHelper.GetLineDownPt(Pt2, Pt3, Pt2, FrameWidthM);
            Vector2d IPt4 = VirtualSunHouseHelper.GetLineDownPt(Pt2, Pt3, Pt3, FrameWidthM);


            //计算是否使用拱形
            bool alphaIsArc = FrameBarGroup[_alphaIndex].IsArcBar();
            // Arc data for both edges is computed below whether or not they are arcs. It is used
            // only in the branches where IsArcBar is true.
            bool betaIsArc = FrameBarGroup[_index].IsArcBar();




            //计算弧形的圆心位置。
            double alphaHeight = FrameBarGroup[_alphaIndex].HeightM;

            // Alpha arc: the chord midpoint is raised by the bar height to get a point on the arc,
            // and the centre is found from that point and the two chord ends.
            Vector2d alphaCenterPt1 = 0.5f * (Pt1 + Pt2);

            Vector2d alphaMidPt = VirtualSunHouseHelper.GetLineUpPt(Pt1, Pt2, alphaCenterPt1, alphaHeight);

            Vector2d alphaCenterPt = VirtualSunHouseHelper.GetArcCenterPt(Pt1, alphaMidPt, Pt2);

            // Vector2.Distance returns float, so this radius is computed in single precision
            // before FrameWidthM is subtracted.
            float rr = Vector2.Distance(alphaCenterPt, alphaMidPt);

            double alphaRadiusR = rr - FrameWidthM;




            // The beta arc uses the same steps, but the names are swapped: betaCenterPt is the
            // raised point on the arc, and betaMidPt is the arc centre.
            double betaHeight = FrameBarGroup[_index].HeightM;

            Vector2d betaCenterPt1 = 0.5f * (Pt2 + Pt3);

            Vector2d betaCenterPt = VirtualSunHouseHelper.GetLineUpPt(Pt2, Pt3, betaCenterPt1, betaHeight);

            Vector2d betaMidPt = VirtualSunHouseHelper.GetArcCenterPt(Pt2, betaCenterPt, Pt3);

            float r1 = Vector2.Distance(betaMidPt, betaCenterPt);

            double betaRadiusR = r1 - FrameWidthM;


            // Four cases, depending on which of the two adjacent bars are arcs.
            if (alphaIsArc)
            {
                if (betaIsArc)
                {
                    Circle circle1 = new Circle(betaMidPt, betaRadiusR);
                    Circle circle2 = new Circle(alphaCenterPt, alphaRadiusR);
                    // Two arc edges. When the Circle == operator reports the circles equal, the
                    // line from the vertex through the circle's centre is intersected with the
                    // alpha circle, instead of intersecting the two circles.
                    if (circle1 == circle2)
                    {
                        Vector2d m = Vector2d.zero;
                        Vector2d m1 = Vector2d.zero;
                        // StraightLineInterCircle takes the squared radius and returns both
                        // crossings through m and m1.
                        VirtualSunHouseHelper.StraightLineInterCircle(Pt2, circle1.Pt, alphaCenterPt, alphaRadiusR * alphaRadiusR, ref m, ref m1);
                        // Of the two crossings, the one nearer the outer vertex is kept; the same
                        // choice is made in every line-circle case below.
                        p5In = ((Vector2d.Distance(m, PtOutGroup[_index]) < Vector2d.Distance(m1, PtOutGroup[_index])) ? m : m1);
                    }
                    else
                    {
                        // CircleIntersectCircle is passed the outer vertex as its reference point.
                        p5In = VirtualSunHouseHelper.CircleIntersectCircle(circle1, circle2, PtOutGroup[_index]);
                    }
                }
                else
                {
                    Vector2d m = Vector2d.zero;
                    Vector2d m1 = Vector2d.zero;
                    // Arc before, straight after: the offset beta line meets the shrunken alpha
                    // circle.
                    VirtualSunHouseHelper.StraightLineInterCircle(IPt4, IPt3, alphaCenterPt, alphaRadiusR * alphaRadiusR, ref m, ref m1);
                    p5In = ((Vector2d.Distance(m, PtOutGroup[_index]) < Vector2d.Distance(m1, PtOutGroup[_index])) ? m : m1);
                }
            }
            else
            {
                if (betaIsArc)
                {
                    Vector2d m = Vector2d.zero;
                    Vector2d m1 = Vector2d.zero;
                    // Straight before, arc after: the offset alpha line meets the shrunken beta
                    // circle, centred at betaMidPt.
                    VirtualSunHouseHelper.StraightLineInterCircle(IPt1, IPt2, betaMidPt, betaRadiusR * betaRadiusR, ref m, ref m1);

                    p5In = ((Vector2d.Distance(m, PtOutGroup[_index]) < Vector2d.Distance(m1, PtOutGroup[_index])) ? m : m1);
                }
                else
                {
                    // Two straight edges: the plain intersection of the two offset lines.
                    p5In = VirtualSunHouseHelper.GetIntersection(IPt1, IPt2, IPt3, IPt4);
                }
            }
            return p5In;
        }

        /// <summary>
        /// Finds the two bars a new mullion through worldPos runs between, and the world points
        /// where it meets them. For a horizontal mullion, each side uses the nearest vertical
        /// mullion whose y span strictly contains worldPos.y, or else the frame bar crossed by a
        /// ray toward x -100 or x 100. A vertical mullion does the same with horizontal mullions
        /// below and above and rays toward y -100 and y 100. Because the rays end at the fixed
        /// coordinates ±100, the search expects the frame to lie inside that range.
        /// </summary>
        private void GrowBar(ref Vector2d p1, ref Vector2d p2, out BarBase minBar, out BarBase maxBar, LineBarType _barType, Vector3d worldPos)
        {
            minBar = null;
            maxBar = null;
            if (_barType == LineBarType.Horizental)
            {
                BarBase p1B = null;
                // Left candidates are vertical mullions left of the point (by centre) whose span
                // covers its height; ordering by descending centre x picks the nearest.
                List<MullionBar> p1BList = vBarList.Where(item => { return item.CenterPt.x < worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y; }).OrderByDescending(item => item.CenterPt.x).ToList();
                if (p1BList.Count > 0)
                {
                    p1B = p1BList.First();
                }
                else
                {
                    // With no mullion on the left, the frame bar with the smallest centre x among
                    // those crossing the ray from the point to x -100 is used. First throws
                    // InvalidOperationException if no bar crosses.
                    p1B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y))).OrderBy(item => item.CenterPt.x).ToList().First();
                }



                BarBase p2B = null;
                // The right side mirrors the left: the nearest vertical mullion to the right, or
                // else the frame bar with the largest centre x crossing the ray toward x 100.
                List<MullionBar> p2BList = vBarList.Where(item => { return item.CenterPt.x > worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y; }).OrderBy(item => item.CenterPt.x).ToList();
                if (p2BList.Count > 0)
                {
                    p2B = p2BList.First();
                }
                else
                {
                    p2B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100, worldPos.y))).OrderByDescending(item => item.CenterPt.x).ToList().First();
                }

                // The end points are the crossings of the horizontal ray with the chosen bars, so
                // the mullion spans exactly between them.
                Vector2d _p1 = p1B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y));


                Vector2d _p2 = p2B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100, worldPos.y));

                //吸附模式
                if (VirtualSunHouseHelper.AutoAdsorptive)
                {
                    // Snapping: the horizontal mullion nearest in y within BarAdsorptiveValue is
                    // taken, but only one lying beyond the new segment (starting at or right of
                    // its right end, or ending at or left of its left end), and both ends take its
                    // y. Example: a new line at y 1.02, a mullion in the next bay at y 1.00 and
                    // BarAdsorptiveValue 0.05 move both ends to y 1.00.
                    MullionBar HBarAutoAdsorptive = HBarList.Where(x => Math.Abs(x.P1M.y - worldPos.y) < VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.x - _p2.x > -VirtualSunHouseHelper.FloatEpsilon || -VirtualSunHouseHelper.FloatEpsilon < _p1.x - x.P2M.x)).OrderBy(x => Math.Abs(x.P1M.y - worldPos.y)).ToList().FirstOrDefault();
                    if (HBarAutoAdsorptive != null)
                    {
                        _p1.y = _p2.y = HBarAutoAdsorptive.P1M.y;
                    }
                }

                // The bounding bars can also set the y. When their check applies it overrides the
                // mullion snap, and the right bar's check runs last, so its value wins.
                if (p1B.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y)))
                {
                    var temp2 = p1B.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y));
                    _p1.y = temp2.y;
                    _p2.y = temp2.y;
                }

                if (p2B.IsAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y)))
                {
                    var temp2 = p2B.AutoUpdateAdsorptiveRange(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y));
                    _p1.y = temp2.y;
                    _p2.y = temp2.y;
                }

                p1 = _p1;
                p2 = _p2;

                minBar = p1B;
                maxBar = p2B;
            }
            else if (_barType == LineBarType.Vertical)
            {
                BarBase p1B = null;
                // Vertical search: the lower bound is the nearest horizontal mullion below the
                // point whose x span covers worldPos.x.
                List<MullionBar> p1Blist = hBarList.Where(item => { return item.CenterPt.y < worldPos.y && item.P1M.x < worldPos.x && worldPos.x < item.P2M.x; }).OrderByDescending(item => item.CenterPt.y).ToList();
                if (p1Blist.Count > 0)
                {
                    p1B = p1Blist.First();
                }
                else
                {
                    // The frame-bar fallback here uses FirstOrDefault, so with no crossing bar p1B
                    // is null and the GetIntersection call below throws NullReferenceException.
                    p1B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100))).OrderBy(item => item.CenterPt.y).ToList().FirstOrDefault();
                }



                BarBase p2B = null;
                List<MullionBar> p2BList = hBarList.Where(item => { return item.CenterPt.y > worldPos.y && item.P1M.x < worldPos.x && worldPos.x < item.P2M.x; }).OrderBy(item => item.CenterPt.y).ToList();
                if (p2BList.Count > 0)
                {
                    p2B = p2BList.First();
                }
                else
                {
                    p2B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, 100))).OrderByDescending(item => item.CenterPt.y).ToList().FirstOrDefault();
                }


                // The end points are where the vertical ray meets the lower and upper bounding
                // bars.
                Vector2d _p1 = p1B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, -100));


                Vector2d _p2 = p2B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(worldPos.x, 100));

                //吸附模式
                if (VirtualSunHouseHelper.AutoAdsorptive)
                {
                    // The vertical snap mirrors the horizontal one on x; the vertical branch has
                    // no bounding-bar snap step.
                    MullionBar VBarAutoAdsorptive = VBarList.Where(x => Math.Abs(x.P1M.x - worldPos.x) < VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.y - _p2.y > -VirtualSunHouseHelper.FloatEpsilon || _p1.y - x.P2M.y > -VirtualSunHouseHelper.FloatEpsilon)).OrderBy(x => Math.Abs(x.P1M.x - worldPos.x)).ToList().FirstOrDefault();
                    if (VBarAutoAdsorptive != null)
                    {
                        _p1.x = _p2.x = VBarAutoAdsorptive.P1M.x;
                    }
                }

                p1 = _p1;
                p2 = _p2;

                minBar = p1B;
                maxBar = p2B;
            }
            else
            {
                return;
            }
        }

        private void GrowGlass(ref Vector2d p1, ref Vector2d p2, Vector3d worldPos)
        {
            BarBase p1B = null;
            List<MullionBar> p1BList = vBarList.Where(item => { return item.CenterPt.x < worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y; }).OrderByDescending(item => item.CenterPt.x).ToList();
            if (p1BList.Count > 0)
            {
                p1B = p1BList.First();
            }
            else
            {
                p1B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y))).OrderBy(item => item.CenterPt.x).ToList().First();
            }



            BarBase p2B = null;
            List<MullionBar> p2BList = vBarList.Where(item => { return item.CenterPt.x > worldPos.x && item.P1M.y < worldPos.y && worldPos.y < item.P2M.y; }).OrderBy(item => item.CenterPt.x).ToList();
            if (p2BList.Count > 0)
            {
                p2B = p2BList.First();
            }
            else
            {
                p2B = frameBarGroup.Where(item => item.IsIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100, worldPos.y))).OrderByDescending(item => item.CenterPt.x).ToList().First();
            }

            Vector2d _p1 = p1B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(-100, worldPos.y));


            Vector2d _p2 = p2B.GetIntersection(new Vector2d(worldPos.x, worldPos.y), new Vector2d(100, worldPos.y));

            //吸附模式
            if (VirtualSunHouseHelper.AutoAdsorptive)
            {
                MullionBar HBarAutoAdsorptive = HBarList.Where(x => Math.Abs(x.P1M.y - worldPos.y) < VirtualSunHouseHelper.ParaConfig.BarAdsorptiveValue && (x.P1M.x - _p2.x > -VirtualSunHouseHelper.FloatEpsilon || -VirtualSunHouseHelper.FloatEpsilon < _p1.x - x.P2M.x)).OrderBy(x => Math.Abs(x.P1M.y - worldPos.y)).ToList().FirstOrDefault();
                if (HBarAutoAdsorptive != null)
                {
                    _p1.y = _p2.y = HBarAutoAdsorptive.P1M.y;
                }
            }
        }

        /// <summary>
        /// Places the two lines that dimension labels are projected onto, using the bounding box of
        /// the outer points. The vertical line goes at the left edge unless the mode is
        /// VerticalRight, and the horizontal line at the bottom edge unless it is HorizentalUp. An
        /// empty ptOutGroup makes Min throw InvalidOperationException.
        /// </summary>
        private void CalLabelInfoLine()
        {
            double xMin = ptOutGroup.Min(item => item.x);
            double xMax = ptOutGroup.Max(item => item.x);
            double yMin = ptOutGroup.Min(item => item.y);
            double yMax = ptOutGroup.Max(item => item.y);

            // Defaults are set first; the mode checks below replace them, and their else branches
            // repeat the defaults.
            vLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMin, yMax));
            hLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMax, yMin));

            if (anyInfoVShowMode == AnyInfoLabelDirection.VerticalLeft)
            {
                vLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMin, yMax));
            }
            else if (anyInfoVShowMode == AnyInfoLabelDirection.VerticalRight)
            {
                vLine = new Line(new UnitPoint(xMax, yMin), new UnitPoint(xMax, yMax));

            }
            else
            {
                vLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMin, yMax));
            }

            if (anyInfoHShowMode == AnyInfoLabelDirection.HorizentalDown)
            {
                hLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMax, yMin));

            }
            else if (anyInfoHShowMode == AnyInfoLabelDirection.HorizentalUp)
            {
                hLine = new Line(new UnitPoint(xMin, yMax), new UnitPoint(xMax, yMax));

            }
            else
            {
                hLine = new Line(new UnitPoint(xMin, yMin), new UnitPoint(xMax, yMin));
            }
        }

        /// <summary>
        /// Builds Level3 labels for the overall width and height, plus Level2 labels for each shape
        /// length of the current frame type. Label end points go through TransAbsoluteToVector, so
        /// they are stored in frame-relative form. Horizontal lengths go to
        /// frameHProjectionInfoLabelList and vertical ones to frameVProjectionInfoLabelList, each
        /// only when the matching show mode is not None. ValueName holds the name that
        /// CCMathHelper.GetVarName takes from a lambda selecting the dimensioned field.
        /// </summary>
        private void CalInfoLabelFrameBar()
        {
            //#######################投影方向尺寸标注##########################
            //#########外延整体长度#######
            AnyInfoLabel hinfolabel = new AnyInfoLabel(this, TransAbsoluteToVector(anyFrameParameter.P1M), TransAbsoluteToVector(anyFrameParameter.P1M + new Vector2d(anyFrameParameter.WidthM, 0)), AnyInfoLabelType.Level3, anyInfoHShowMode);
            hinfolabel.ValueName = CCMathHelper.GetVarName<double>(p => anyFrameParameter.WidthM);
            // The label is built even when the mode is None; it just is not added to the list.
            if (anyInfoHShowMode != AnyInfoLabelDirection.None)
            {
                frameHProjectionInfoLabelList.Add(hinfolabel);

            }


            // The overall height label runs up the left of P1M and follows the vertical show mode.
            AnyInfoLabel vinfolabel = new AnyInfoLabel(this, TransAbsoluteToVector(anyFrameParameter.P1M), TransAbsoluteToVector(anyFrameParameter.P1M + new Vector2d(0, anyFrameParameter.HeightM)), AnyInfoLabelType.Level3, anyInfoVShowMode);
            vinfolabel.ValueName = CCMathHelper.GetVarName<double>(p => anyFrameParameter.HeightM);
            if (anyInfoVShowMode != AnyInfoLabelDirection.None)
            {
                frameVProjectionInfoLabelList.Add(vinfolabel);
            }



            //#########个性化数据#######
            AnyFrameParameter _framePara = anyFrameParameter;

            AnyFrameType anyFrameType = _framePara.FrameType;
            // Per-type labels mostly fix their own side (HorizentalUp, VerticalRight and so on)
            // instead of following the show modes, which only decide whether each label is added.
            if (anyFrameParameter.FrameType == AnyFrameType.MiscellaneousTriangle)
            {
                AnyFrameParameter_MiscellaneousTriangle tempAnyFramePara = anyFrameParameter as AnyFrameParameter_MiscellaneousTriangle;
                // MiscellaneousTriangle dimensions the apex offset L1 along the bottom and, unlike
                // most branches, uses anyInfoHShowMode as its direction.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, anyInfoHShowMode);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);

                }
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightDown)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnLeftUp)
            {
            }
            else if (anyFrameParameter.FrameType == AnyFrameType.RightTriangleOnRightUp)
            {
            }
            if (anyFrameType == AnyFrameType.Trapezium)
            {
                AnyFrameParameter_Trapezium tempAnyFramePara = _framePara as AnyFrameParameter_Trapezium;

                // Trapezium: L1 is measured along the top edge from the top-left corner.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                // L2 is measured back from the top-right corner. With WidthM 3, HeightM 2, P1M (0,
                // 0) and L2 1, it runs from (2, 2) to (3, 2), stored as (0.667, 1) to (1, 1).
                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(new Vector2d(tempAnyFramePara.P1M.x + (tempAnyFramePara.WidthM - tempAnyFramePara.L2), tempAnyFramePara.HeightM)), TransAbsoluteToVector(new Vector2d(tempAnyFramePara.P1M.x + tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L2);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightUp)
            {
                // The bottom length L1 is measured from the bottom-left corner.
                AnyFrameParameter_RightTrapeziumOnRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightUp;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnRightDown)
            {
                AnyFrameParameter_RightTrapeziumOnRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnRightDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftUp)
            {
                // L1 is measured back from the bottom-right corner.
                AnyFrameParameter_RightTrapeziumOnLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftUp;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnLeftDown)
            {
                AnyFrameParameter_RightTrapeziumOnLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnLeftDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeft)
            {
                AnyFrameParameter_RightTrapeziumOnTopLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeft;
                // The right-side height H1 is dimensioned on the right, measured from the bottom.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRight)
            {
                AnyFrameParameter_RightTrapeziumOnTopRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRight;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomLeft)
            {
                AnyFrameParameter_RightTrapeziumOnBottomLeft tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomLeft;
                // H1 is measured down from the top, on the right side.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnBottomRight)
            {
                AnyFrameParameter_RightTrapeziumOnBottomRight tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnBottomRight;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }

            if (anyFrameType == AnyFrameType.Rectangle)
            {
            }

            if (anyFrameType == AnyFrameType.Rhombus)
            {
            }

            // Corner-cut pentagons label both cut lengths: L1 along the top or bottom edge, and H1
            // on the side that is cut.
            if (anyFrameType == AnyFrameType.RightPentagonLeftUp)
            {
                AnyFrameParameter_RightPentagonLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftUp;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                // H1 is measured down from the top-left corner.
                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightUp)
            {
                AnyFrameParameter_RightPentagonRightUp tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightUp;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.RightPentagonLeftDown)
            {
                AnyFrameParameter_RightPentagonLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonLeftDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.RightPentagonRightDown)
            {
                AnyFrameParameter_RightPentagonRightDown tempAnyFramePara = _framePara as AnyFrameParameter_RightPentagonRightDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.Pentagon)
            {
                // Pentagon labels both shoulder heights from the bottom, each on its own side, and
                // the apex offset along the bottom.
                AnyFrameParameter_Pentagon tempAnyFramePara = _framePara as AnyFrameParameter_Pentagon;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel1 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel1.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel1);
                }


                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, anyInfoHShowMode);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.PentagonCC)
            {
                // Only the shoulder height H1 is labelled, on the left.
                AnyFrameParameter_PentagonCC tempAnyFramePara = _framePara as AnyFrameParameter_PentagonCC;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnLeft)
            {
                // Stair pentagon: L1 along the top from the right end, then H1 and H2 stacked down
                // the left side, with H2 at the top.
                AnyFrameParameter_PentagonWithStairsOnLeft tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnLeft;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }


                // H1 runs from HeightM - H1 - H2 up to HeightM - H2, directly below the H2
                // segment.
                AnyInfoLabel infolabel1 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H1 - tempAnyFramePara.H2)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel1.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel1);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H2)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.PentagonWithStairsOnRight)
            {
                AnyFrameParameter_PentagonWithStairsOnRight tempAnyFramePara = _framePara as AnyFrameParameter_PentagonWithStairsOnRight;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }


                AnyInfoLabel infolabel1 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H1 - tempAnyFramePara.H2)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel1.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel1);
                }


                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H2)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }

            // Hexagon labels all six lengths: bottom insets L1 and L2, top insets L4 and L3, and
            // side heights H1 and H2.
            if (anyFrameType == AnyFrameType.Hexagon)
            {
                AnyFrameParameter_Hexagon tempAnyFramePara = _framePara as AnyFrameParameter_Hexagon;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L2, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L2);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);
                }


                AnyInfoLabel infolabel3 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L4, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel3.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L4);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel3);
                }

                AnyInfoLabel infolabel4 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L3, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel4.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L3);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel4);
                }


                AnyInfoLabel infolabel5 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel5.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel5);
                }

                AnyInfoLabel infolabel6 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel6.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel6);
                }
            }
            else if (anyFrameType == AnyFrameType.RightHexagon)
            {
                // The top insets are labelled on the top edge and the side heights from the
                // bottom.
                AnyFrameParameter_RightHexagon tempAnyFramePara = _framePara as AnyFrameParameter_RightHexagon;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);

                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L2, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L2);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);

                }



                AnyInfoLabel infolabel3 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel3.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel3);
                }


                AnyInfoLabel infolabel4 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel4.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel4);
                }
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftUp)
            {
                // Notched hexagons label the notch width and depth at the corner where the notch
                // is.
                AnyFrameParameter_HexagonGapLeftUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftUp;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }


                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightUp)
            {
                AnyFrameParameter_HexagonGapRightUp tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightUp;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel1 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H1)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel1.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel1);
                }
            }
            else if (anyFrameType == AnyFrameType.HexagonGapLeftDown)
            {
                AnyFrameParameter_HexagonGapLeftDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapLeftDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel2);
                }
            }
            else if (anyFrameType == AnyFrameType.HexagonGapRightDown)
            {
                AnyFrameParameter_HexagonGapRightDown tempAnyFramePara = _framePara as AnyFrameParameter_HexagonGapRightDown;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L1, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);

                }

                AnyInfoLabel infolabel1 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel1.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel1);
                }
            }

            // Quadrant frames discard every label added so far to both projection lists, including
            // the overall width and height labels above, and keep a single R label.
            if (anyFrameType == AnyFrameType.QuadrantOnRightUp)
            {
                frameHProjectionInfoLabelList.Clear();
                frameVProjectionInfoLabelList.Clear();

                AnyFrameParameter_QuadrantOnRightUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightUp;

                // R is measured along the bottom from P1M.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.R, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.R);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnRightDown)
            {
                frameHProjectionInfoLabelList.Clear();
                frameVProjectionInfoLabelList.Clear();

                AnyFrameParameter_QuadrantOnRightDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnRightDown;

                // Here R is measured along the top edge.
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.R, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.R);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftUp)
            {
                frameHProjectionInfoLabelList.Clear();
                frameVProjectionInfoLabelList.Clear();

                AnyFrameParameter_QuadrantOnLeftUp tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftUp;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.R, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.R);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }

            }
            else if (anyFrameType == AnyFrameType.QuadrantOnLeftDown)
            {
                frameHProjectionInfoLabelList.Clear();
                frameVProjectionInfoLabelList.Clear();

                AnyFrameParameter_QuadrantOnLeftDown tempAnyFramePara = anyFrameParameter as AnyFrameParameter_QuadrantOnLeftDown;

                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.R, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.R);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }
            }

            // RectangleTopArc and SemiOval get no shape labels beyond the overall size.
            if (anyFrameType == AnyFrameType.RectangleTopArc)
            {

            }

            if (anyFrameType == AnyFrameType.SemiOval)
            {

            }

            // Arched right trapeziums label only H1; the arc height H2 is not labelled here.
            if (anyFrameType == AnyFrameType.RightTrapeziumOnTopLeftArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopLeftArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopLeftArc;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }
            else if (anyFrameType == AnyFrameType.RightTrapeziumOnTopRightArc)
            {
                AnyFrameParameter_RightTrapeziumOnTopRightArc tempAnyFramePara = _framePara as AnyFrameParameter_RightTrapeziumOnTopRightArc;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);

                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel);
                }
            }

            // Heptagon labels its seven lengths: L1 and L2 along the bottom, L3 along the top, H1
            // and H4 on the left, and H2 and H3 on the right.
            if (anyFrameType == AnyFrameType.Heptagon)
            {
                AnyFrameParameter_Heptagon tempAnyFramePara = _framePara as AnyFrameParameter_Heptagon;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }



                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L2, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L2);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);
                }


                AnyInfoLabel infolabel3 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L3, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel3.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L3);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel3);
                }


                AnyInfoLabel infolabel4 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel4.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel4);
                }

                AnyInfoLabel infolabel5 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel5.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel5);
                }

                AnyInfoLabel infolabel6 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H3)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel6.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H3);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel6);
                }

                AnyInfoLabel infolabel7 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H4)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel7.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H4);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel7);
                }
            }
            // Octagon labels all eight cut lengths, with L4 along the top from the left.
            if (anyFrameType == AnyFrameType.Octagon)
            {
                AnyFrameParameter_Octagon tempAnyFramePara = _framePara as AnyFrameParameter_Octagon;
                AnyInfoLabel infolabel = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L1, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L1);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel);
                }



                AnyInfoLabel infolabel2 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L2, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalDown);
                infolabel2.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L2);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel2);
                }



                AnyInfoLabel infolabel3 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM - tempAnyFramePara.L3, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel3.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L3);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel3);
                }

                AnyInfoLabel infolabel4 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.L4, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.HorizentalUp);
                infolabel4.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.L4);
                if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                {
                    frameHProjectionInfoLabelList.Add(infolabel4);
                }


                AnyInfoLabel infolabel5 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.H1)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel5.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H1);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel5);

                }



                AnyInfoLabel infolabel6 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, 0)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.H2)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel6.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H2);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel6);
                }


                AnyInfoLabel infolabel7 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM - tempAnyFramePara.H3)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(tempAnyFramePara.WidthM, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalRight);
                infolabel7.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H3);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel7);
                }


                AnyInfoLabel infolabel8 = new AnyInfoLabel(this, TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM - tempAnyFramePara.H4)), TransAbsoluteToVector(tempAnyFramePara.P1M + new Vector2d(0, tempAnyFramePara.HeightM)), AnyInfoLabelType.Level2, AnyInfoLabelDirection.VerticalLeft);
                infolabel8.ValueName = CCMathHelper.GetVarName<double>(p => tempAnyFramePara.H4);
                if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                {
                    frameVProjectionInfoLabelList.Add(infolabel8);
                }
            }
        }

        /// <summary>
        /// Adds one arc label for each frame bar that reports IsArcBar. Each label uses that bar's
        /// label start and end points, converted to frame-relative form, and is linked back to its
        /// bar.
        /// </summary>
        private void CalInfoLabelArcBar()
        {
            frameBarGroup.ForEach(item =>
            {
                if (item.IsArcBar())
                {
                    AnyInfoLabelArcBar temp = new AnyInfoLabelArcBar(this, TransAbsoluteToVector(item.OutAnyInfoLabelPtStart), TransAbsoluteToVector(item.OutAnyInfoLabelPtEnd));
                    temp.FrameBar = item;
                    arcBarInfoLabelList.Add(temp);
                }
            });
        }

        /// <summary>
        /// 给出竖条投射的坐标基。
        /// </summary>
        private void CalInfoLabelMullionBar()
        {
            // Bounding box of the outer points again; the lines chosen below match the ones
            // CalLabelInfoLine stored in vLine and hLine.
            double xMin = ptOutGroup.Min(item => item.x);
            double xMax = ptOutGroup.Max(item => item.x);
            double yMin = ptOutGroup.Min(item => item.y);
            double yMax = ptOutGroup.Max(item => item.y);

            UnitPoint u1 = new UnitPoint(xMin, yMin);
            UnitPoint u2 = new UnitPoint(xMax, yMin);

            UnitPoint v1 = new UnitPoint(xMin, yMin);
            UnitPoint v2 = new UnitPoint(xMin, yMax);

            // Same side rules as CalLabelInfoLine; any other mode keeps the left and bottom
            // defaults.
            if (anyInfoVShowMode == AnyInfoLabelDirection.VerticalLeft)
            {
                v1 = new UnitPoint(xMin, yMin);
                v2 = new UnitPoint(xMin, yMax);
            }
            else if (anyInfoVShowMode == AnyInfoLabelDirection.VerticalRight)
            {
                v1 = new UnitPoint(xMax, yMin);
                v2 = new UnitPoint(xMax, yMax);
            }

            if (anyInfoHShowMode == AnyInfoLabelDirection.HorizentalDown)
            {
                u1 = new UnitPoint(xMin, yMin);
                u2 = new UnitPoint(xMax, yMin);
            }
            else if (anyInfoHShowMode == AnyInfoLabelDirection.HorizentalUp)
            {
                u1 = new UnitPoint(xMin, yMax);
                u2 = new UnitPoint(xMax, yMax);
            }

            //垂直投影投射线上的点.
            List<InfoLabelMullionItem> vProjectctionList = new List<InfoLabelMullionItem>();

            //水平投影投射线上的点.
            List<InfoLabelMullionItem> hProjectctionList = new List<InfoLabelMullionItem>();

            // The vertical projection list is bracketed by the two box ends, which carry no bar.
            // Between them it holds each horizontal mullion's P2M projected onto vLine, tagged
            // with that mullion.
            CCMathHelper.AddPoint(ref vProjectctionList, v1, null);
            hBarList.ForEach(item =>
            {
                // Uses vLine from CalLabelInfoLine, which must already have run.
                UnitPoint u = vLine.GetProjectction(new UnitPoint(item.P2M));

                CCMathHelper.AddPoint(ref vProjectctionList, u, item);
            });

            CCMathHelper.AddPoint(ref vProjectctionList, v2, null);

            // The horizontal projection list holds the box ends plus each vertical mullion's P2M
            // projected onto hLine.
            CCMathHelper.AddPoint(ref hProjectctionList, u1, null);
            vBarList.ForEach(item =>
            {
                UnitPoint u = hLine.GetProjectction(new UnitPoint(item.P2M));

                CCMathHelper.AddPoint(ref hProjectctionList, u, item);
            });

            CCMathHelper.AddPoint(ref hProjectctionList, u2, null);


            // Sorting by Y and by X puts the projections in order along each line, so each pair of
            // consecutive entries bounds one segment.
            vProjectctionList = vProjectctionList.OrderBy(item => item.ProjectPt.Y).ToList();
            hProjectctionList = hProjectctionList.OrderBy(item => item.ProjectPt.X).ToList();

            // Segments are built only when at least one entry lies between the two box ends.
            // Example: a box from x 0 to 3 with vertical mullions at x 1 and 2 gives projections
            // 0, 1, 2, 3 and three Level1 labels, 0–1, 1–2 and 2–3. Their attached bars are (none,
            // bar at 1), (bar at 1, bar at 2) and (bar at 2, none).
            if (hProjectctionList.Count > 2)
            {
                for (int i = 0; i < hProjectctionList.Count - 1; i++)
                {

                    Vector2d PathPos1 = new Vector2d(hProjectctionList[i].ProjectPt);
                    Vector2d PathPos2 = new Vector2d(hProjectctionList[i + 1].ProjectPt);

                    AnyInfoLabel tempHeight = new AnyInfoLabel(this, TransAbsoluteToVector(PathPos1), TransAbsoluteToVector(PathPos2), AnyInfoLabelType.Level1, anyInfoHShowMode);
                    // AttachMinBar and AttachMaxBar are null for the box ends, so each outermost
                    // segment has only one attached mullion.
                    tempHeight.AttachMinBar = hProjectctionList[i].MullionBar;
                    tempHeight.AttachMaxBar = hProjectctionList[i + 1].MullionBar;
                    if (anyInfoHShowMode != AnyInfoLabelDirection.None)
                    {
                        // Labels from vertical mullions go into vBarInfoLabelList.
                        vBarInfoLabelList.Add(tempHeight);
                    }
                }
            }
            // The vertical chain is built from the horizontal mullions in the same way.
            if (vProjectctionList.Count > 2)
            {
                for (int i = 0; i < vProjectctionList.Count - 1; i++)
                {
                    Vector2d PathPos1 = new Vector2d(vProjectctionList[i].ProjectPt);
                    Vector2d PathPos2 = new Vector2d(vProjectctionList[i + 1].ProjectPt);
                    AnyInfoLabel tempHeight = new AnyInfoLabel(this, TransAbsoluteToVector(PathPos1), TransAbsoluteToVector(PathPos2), AnyInfoLabelType.Level1, anyInfoVShowMode);
                    tempHeight.AttachMinBar = vProjectctionList[i].MullionBar;
                    tempHeight.AttachMaxBar = vProjectctionList[i + 1].MullionBar;
                    if (anyInfoVShowMode != AnyInfoLabelDirection.None)
                    {
                        // Labels from horizontal mullions go into hBarInfoLabelList.
                        hBarInfoLabelList.Add(tempHeight);
                    }
                }
            }
        }

        #endregion

    }

}
