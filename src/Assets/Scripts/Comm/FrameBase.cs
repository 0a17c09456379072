/*
 * Base for editable sunroom frames. It turns corner vectors into outer and inner outlines, frame
 * bars, holes split by mullions, and the parts placed in those holes. Subclasses compute the
 * outlines, add bars and parts, and convert coordinates. The shared code finds the hole under a
 * world or screen point, hit-tests the outline, and keeps holes and parts consistent when a part
 * or mullion is removed. After such changes it recomputes every hole before every part.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 阳光房任意外框(AnyFrame/AnyFastQuickFrame)的抽象基类。外框由单位化的顶点向量
    /// ptVectorGroup 按宽高放大得到外圈点，再由外框梃 frameBarGroup 围成最初的一个洞口；
    /// 中梃把洞口切分，洞口里再放玻璃、开启扇、推拉扇等绘出构件(galsarenDrawList)。
    /// </summary>
    public abstract class FrameBase : GALSARENDrawBase
    {
        #region 成员
        /// <summary>外框参数(类型、原点、宽高及各形状的边长)</summary>
        protected AnyFrameParameter anyFrameParameter;

        /// <summary>顶点的单位向量(0~1 为宽高的比例，越界部分为米)</summary>
        protected List<Vector3d> ptVectorGroup = new List<Vector3d>();
        /// <summary>外圈点(m)</summary>
        protected List<Vector3d> ptOutGroup = new List<Vector3d>();
        /// <summary>内圈点(m)，外圈向内偏移一个框宽</summary>
        protected List<Vector3d> ptInGroup = new List<Vector3d>();
        /// <summary>各角搭接的外圈起点</summary>
        protected List<Vector3d> ptOutLapStartGroup = new List<Vector3d>();
        /// <summary>各角搭接的外圈终点</summary>
        protected List<Vector3d> ptOutLapEndGroup = new List<Vector3d>();
        /// <summary>各角搭接的内圈起点</summary>
        protected List<Vector3d> ptInLapStartGroup = new List<Vector3d>();
        /// <summary>各角搭接的内圈终点</summary>
        protected List<Vector3d> ptInLapEndGroup = new List<Vector3d>();

        /// <summary>外框梃，第 i 根连接顶点 i 与 i+1</summary>
        protected List<FrameBar> frameBarGroup = new List<FrameBar>();
        /// <summary>洞口</summary>
        protected List<HoleInfo> holeInfoGroup = new List<HoleInfo>();
        /// <summary>放在洞口里的绘出构件(玻璃、扇、墙板...)</summary>
        protected List<GALSARENDrawBase> galsarenDrawList = new List<GALSARENDrawBase>();
        /// <summary>横中梃</summary>
        protected List<MullionBar> hBarList = new List<MullionBar>();
        /// <summary>竖中梃</summary>
        protected List<MullionBar> vBarList = new List<MullionBar>();
        /// <summary>全部中梃</summary>
        protected List<MullionBar> hvBarList = new List<MullionBar>();
        /// <summary>顶点(可拖动的定位点)</summary>
        protected List<PosPointItem> posPointList = new List<PosPointItem>();

        /// <summary>外框水平投影尺寸标注</summary>
        protected List<AnyInfoLabel> frameHProjectionInfoLabelList = new List<AnyInfoLabel>();
        /// <summary>外框竖直投影尺寸标注</summary>
        protected List<AnyInfoLabel> frameVProjectionInfoLabelList = new List<AnyInfoLabel>();
        /// <summary>横中梃尺寸标注</summary>
        protected List<AnyInfoLabel> hBarInfoLabelList = new List<AnyInfoLabel>();
        /// <summary>竖中梃尺寸标注</summary>
        protected List<AnyInfoLabel> vBarInfoLabelList = new List<AnyInfoLabel>();
        /// <summary>弧形梃尺寸标注</summary>
        protected List<AnyInfoLabelArcBar> arcBarInfoLabelList = new List<AnyInfoLabelArcBar>();

        /// <summary>外框型材宽(m)</summary>
        protected double frameWidthM;
        /// <summary>扇型材宽(m)</summary>
        protected double leafWidthM;
        /// <summary>中梃型材宽(m)</summary>
        protected double mullionWidthM;
        /// <summary>是否显示顶点</summary>
        protected bool posPointShowFlag;
        #endregion

        /// <summary>型材宽度取 VirtualSunHouseHelper 的当前设定</summary>
        protected FrameBase()
        {
            // Profile widths are copied once here. Later changes to the VirtualSunHouseHelper
            // settings reach this frame only through the setters below.
            frameWidthM = VirtualSunHouseHelper.FrameWidthM;
            leafWidthM = VirtualSunHouseHelper.LeafWidthM;
            mullionWidthM = VirtualSunHouseHelper.MullionWidthM;
        }

        #region 属性
        /// <summary>外框参数；设置时子类按参数重算外框</summary>
        public abstract AnyFrameParameter AnyFrameParameter { get; set; }

        public double FrameWidthM
        {
            get { return frameWidthM; }
            set { frameWidthM = value; }
        }

        public double LeafWidthM
        {
            get { return leafWidthM; }
            set { leafWidthM = value; }
        }

        public double MullionWidthM
        {
            get { return mullionWidthM; }
            set { mullionWidthM = value; }
        }

        /// <summary>顶点数</summary>
        public int PointCount
        {
            // Counts the unit vectors rather than the computed outer points, so it is available
            // before CalPtGroupOut has filled ptOutGroup.
            get { return ptVectorGroup.Count; }
        }

        public List<Vector3d> PtOutGroup
        {
            // These properties hand out the live lists, not copies, so adding or removing through
            // them changes the frame's own state.
            get { return ptOutGroup; }
        }

        public List<Vector3d> PtInGroup
        {
            get { return ptInGroup; }
        }

        public List<Vector3d> PtOutLapStartGroup
        {
            get { return ptOutLapStartGroup; }
        }

        public List<Vector3d> PtOutLapEndGroup
        {
            get { return ptOutLapEndGroup; }
        }

        public List<Vector3d> PtInLapStartGroup
        {
            get { return ptInLapStartGroup; }
        }

        public List<Vector3d> PtInLapEndGroup
        {
            get { return ptInLapEndGroup; }
        }

        public List<FrameBar> FrameBarGroup
        {
            get { return frameBarGroup; }
        }

        public List<HoleInfo> HoleInfoGroup
        {
            get { return holeInfoGroup; }
        }

        public List<GALSARENDrawBase> GALSARENDrawList
        {
            get { return galsarenDrawList; }
        }

        public List<MullionBar> HBarList
        {
            get { return hBarList; }
        }

        public List<MullionBar> VBarList
        {
            get { return vBarList; }
        }

        public List<MullionBar> HVBarList
        {
            get { return hvBarList; }
        }

        public List<PosPointItem> PosPointList
        {
            get { return posPointList; }
        }

        public List<AnyInfoLabel> FrameHProjectionInfoLabelList
        {
            get { return frameHProjectionInfoLabelList; }
        }

        public List<AnyInfoLabel> FrameVProjectionInfoLabelList
        {
            get { return frameVProjectionInfoLabelList; }
        }

        public List<AnyInfoLabel> HBarInfoLabelList
        {
            get { return hBarInfoLabelList; }
        }

        public List<AnyInfoLabel> VBarInfoLabelList
        {
            get { return vBarInfoLabelList; }
        }

        public List<AnyInfoLabelArcBar> ArcBarInfoLabelList
        {
            get { return arcBarInfoLabelList; }
        }

        public bool PosPointShowFlag
        {
            get { return posPointShowFlag; }
            set { posPointShowFlag = value; }
        }
        #endregion

        #region 子类实现
        /// <summary>重算尺寸标注</summary>
        public abstract void ReCalInfoLabel();

        /// <summary>由单位向量求外圈点</summary>
        public abstract void CalPtGroupOut();

        /// <summary>由外圈点求内圈点</summary>
        public abstract void CalPtGroupIn();

        /// <summary>与目标中梃同一条线上的全部中梃</summary>
        public abstract List<MullionBar> GetMullionBarList(MullionBar _targetMullionBar);

        /// <summary>在点击处加中梃</summary>
        public abstract GALSARENBaseStruct AddBar(Vector3d _worldPosVector, AnyBarType _barPosition);

        /// <summary>在点击处的洞口放玻璃(或纱网、隔热板)</summary>
        public abstract GALSARENBaseStruct AddGlass(Vector3d _worldPosVector, SHCommandType _cmdType);

        /// <summary>在点击处的洞口放开启扇</summary>
        public abstract GALSARENBaseStruct AddLeaf(Vector3d _worldPosVector, SHCommandType _commandType);

        /// <summary>在点击处的洞口放双开扇</summary>
        public abstract GALSARENBaseStruct AddDoubleLeaf(Vector3d _worldPosVector, SHCommandType _commandType);

        /// <summary>在点击处的洞口放墙体</summary>
        public abstract GALSARENBaseStruct AddWall(Vector3d _worldPosVector);

        /// <summary>在点击处的洞口放三角顶</summary>
        public abstract GALSARENBaseStruct AddTriRoof(Vector3d _worldPosVector);

        /// <summary>在点击处的洞口放推拉扇，_sashInfo 为各扇的内外轨与开启</summary>
        public abstract GALSARENBaseStruct AddGlassSashs(Vector3d _worldPosVector, SHCommandType _commandType, string _sashInfo = "00-11");

        /// <summary>在点击处的洞口放护墙板</summary>
        public abstract GALSARENBaseStruct AddHQB(Vector3d _worldPosVector);

        /// <summary>相对向量转绝对坐标(m)</summary>
        public abstract Vector2d TransVectorToAbsolute(Vector2d _value);

        /// <summary>绝对坐标(m)转相对向量</summary>
        public abstract Vector2d TransAbsoluteToVector(Vector2d _value);

        /// <summary>在点击处的洞口放折叠扇组；不支持的外框返回 null</summary>
        public virtual GALSARENBaseStruct AddFoldableLeafGroup(Vector3d _worldPosVector, SHCommandType _commandType, int[] _foldableOptions)
        {
            return null;
        }

        /// <summary>在点击处的弧形洞口等分；不支持的外框返回 null</summary>
        public virtual GALSARENBaseStruct AddArcUniform(Vector3d _worldPosVector, SHCommandType _commandType)
        {
            return null;
        }
        #endregion

        #region 洞口与构件
        /// <summary>每个顶点一个定位点(渲染对象由画布另行创建)</summary>
        public void InitPosPoint()
        {
            // Rebuilt from scratch so the list matches PointCount; point i is created with index i
            // and a reference back to this frame.
            posPointList.Clear();
            for (int i = 0; i < PointCount; i++)
            {
                posPointList.Add(new PosPointItem(i, this));
            }
        }

        /// <summary>世界坐标(m)所在洞口的 Guid；不在任何洞口内时为 string.Empty</summary>
        public string GetHoleIndexByWorldPos(Vector2d _worldPos)
        {
            // Holes whose outline is null or has fewer than three points are skipped because they
            // form no polygon. If outlines overlap, the first hole in list order wins.
            HoleInfo hole = holeInfoGroup.FirstOrDefault(item => item.PtList != null && item.PtList.Count > 2
                && VirtualSunHouseHelper.IsInPolygon(_worldPos, item.PtList));
            return hole == null ? string.Empty : hole.Guid;
        }

        /// <summary>屏幕坐标所在洞口的序号；不在任何洞口内时为 -1</summary>
        public int GetHoleIndexByMousePos(Vector2d _mousePos)
        {
            // Runs the same test in screen space. Each hole's world outline is converted with
            // WorldToScrren on every call, so _mousePos must already be in screen coordinates.
            return holeInfoGroup.FindIndex(item => item.PtList != null && item.PtList.Count > 2
                && VirtualSunHouseHelper.IsInPolygon(_mousePos, VirtualSunHouseHelper.WorldToScrren(item.PtList)));
        }

        /// <summary>屏幕坐标(鼠标位置)是否落在外框外圈以内</summary>
        public override bool CheckIn(Vector3d mousePt)
        {
            // Fewer than three outline points enclose nothing, so no point is inside.
            if (ptOutGroup.Count < 3)
            {
                return false;
            }
            // Drops z by casting to Vector2d, then converts to screen coordinates to compare with
            // the mouse position.
            List<Vector2d> outLine = ptOutGroup.Select(item => (Vector2d)item).ToList();
            return VirtualSunHouseHelper.IsInPolygon((Vector2d)mousePt, VirtualSunHouseHelper.WorldToScrren(outLine));
        }

        /// <summary>放构件的命令：屏幕坐标(鼠标位置)须落在某个洞口内</summary>
        public override bool CheckIn(Vector3d mousePt, SHCommandType commandType)
        {
            // commandType is not used. Any placing command passes once the point lies in some
            // hole, whether or not that hole already holds a part.
            return GetHoleIndexByMousePos((Vector2d)mousePt) >= 0;
        }

        /// <summary>中梃移动后：先重算洞口，再按新洞口重算洞口里的构件</summary>
        public void ReCalHoleAndGalsarenDraw()
        {
            // Holes come first because the parts are recomputed from their holes; reversing the
            // order would fit the parts to stale outlines.
            holeInfoGroup.ForEach(item => item.ReCal());
            galsarenDrawList.ForEach(item => item.ReCal());
        }

        /// <summary>删除洞口里的构件：洞口腾空(构件由调用方移出 GALSARENDrawList)</summary>
        public void DelGALSARENDrawBase(GALSARENDrawBase _drawBase)
        {
            // Every hole that references the part is cleared, not only the first one found.
            holeInfoGroup.Where(item => item.GalsarenDrawBase == _drawBase).ToList().ForEach(item =>
            {
                item.GalsarenDrawBase = null;
                item.IsUse = false;
            });
        }

        /// <summary>
        /// 删除中梃：中梃两侧的洞口合并为一个(两侧已放的构件随洞口一起移出)，
        /// 中梃从所搭的两根梃上摘下；还有别的中梃搭在它上面时不删。
        /// </summary>
        public bool DelBar(MullionBar _mullionBar)
        {
            // Checked before any list is touched, so a refused delete leaves the frame unchanged.
            if (_mullionBar.SubMinList.Count > 0 || _mullionBar.SubMaxList.Count > 0)
            {
                Debug.LogError("DelBar: other mullions end on this bar");
                return false;
            }
            // Remove does nothing on a list that lacks the bar, so all three lists can be called
            // without knowing the bar's direction.
            hBarList.Remove(_mullionBar);
            vBarList.Remove(_mullionBar);
            hvBarList.Remove(_mullionBar);
            if (_mullionBar.MinBar != null)
            {
                // The bar may be registered in either sub-list of each support, so both are
                // cleared.
                _mullionBar.MinBar.SubMinList.Remove(_mullionBar);
                _mullionBar.MinBar.SubMaxList.Remove(_mullionBar);
            }
            if (_mullionBar.MaxBar != null)
            {
                _mullionBar.MaxBar.SubMinList.Remove(_mullionBar);
                _mullionBar.MaxBar.SubMaxList.Remove(_mullionBar);
            }

            // Only when exactly two holes contain the bar are they merged. With any other count
            // the holes stay as they are, but the bar is still removed and true is returned.
            List<HoleInfo> sideHoles = holeInfoGroup.Where(item => item.BarList.Contains(_mullionBar)).ToList();
            if (sideHoles.Count == 2)
            {
                // The helper combines both holes' bar lists around the deleted bar; any entry of
                // that bar left in the result is removed next.
                List<BarBase> mergedBarList = CCMathHelper.GetEndMergeCuttingPolygonBarBase(sideHoles[0].BarList, sideHoles[1].BarList, _mullionBar);
                mergedBarList.RemoveAll(item => item == _mullionBar);
                // Both old holes leave holeInfoGroup before the merged one is appended. The merged
                // hole therefore ends up last, which matters for first-match lookups such as
                // GetHoleIndexByWorldPos.
                sideHoles.ForEach(item =>
                {
                    if (item.GalsarenDrawBase != null)
                    {
                        galsarenDrawList.Remove(item.GalsarenDrawBase);
                    }
                    holeInfoGroup.Remove(item);
                });
                holeInfoGroup.Add(new HoleInfo(mergedBarList, false));
            }
            // Runs even when no merge happened, recomputing every hole and then every part.
            ReCalHoleAndGalsarenDraw();
            return true;
        }
        #endregion
    }
}
