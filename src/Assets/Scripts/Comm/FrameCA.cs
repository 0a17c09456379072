/*
 * Models an arched window frame: a rectangle of height HeightM whose top edge is replaced by a
 * circular arch of rise ArcHeightM, plus the mullions and infills placed inside it. CalFrame must
 * run first, because it creates the four frame bars, the size labels and the optional wall, and
 * ReCal only updates those existing objects. On a resize, ReCal rebuilds the frame and then moves
 * the children held in VBarList, HBarList and CCBaseList, mapping positions from the previous size
 * (P1MPre, WidthMPre, HeightMPre) onto the new one. AddBar and AddGlass use GrowBar and GrowGlass
 * to find the nearest enclosing bars around a click. Anything that reaches into the arch is
 * trimmed against the inner circle of the top bar.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 拱形窗框
    /// </summary>
    public class FrameCA : Frame
    {

        #region Attribute

        /// <summary>
        ///  拱高 m
        /// </summary>
        protected float _arcHeightM = 0.4f;

        /// <summary>
        /// 上一次拱高 m
        /// </summary>
        protected float _arcHeightMPre;

        /// <summary>
        /// 水平文字 信息标签
        /// </summary>
        public InfoLabel vTopHeightInfoLabel;

        #endregion

        /// <summary>
        /// 初始化 FrameCA
        /// </summary>
        /// <param name="frameParameter"></param>
        public FrameCA(FrameParameter frameParameter, BarJoinType _barJoinType)
            : base(frameParameter, _barJoinType)
        {
            // The default arch rise is one fifth of the frame width, converted from millimetres,
            // and it replaces the 0.4 field initialiser. For example, WidthMM 1200 gives 1200 ×
            // 0.001 × 0.2 = 0.24 m.
            TypeName = "FrameCA";

            //拱弧高度 默认为1/5 宽度 单位m
            _arcHeightM = frameParameter.WidthMM * 0.001f * 0.2f;
        }

        #region property
        /// <summary>
        /// 拱弧高度 单位 米
        /// </summary>
        public float ArcHeightM
        {
            get { return _arcHeightM; }
            set
            {
                // The value is stored without rounding and nothing is rebuilt here. Bars, labels
                // and clipped infills only pick up the new rise on the next CalFrame or ReCal.
                _arcHeightM = value;
            }
        }

        /// <summary>
        /// 拱弧高度 单位 毫米
        /// </summary>
        public float ArcHeightMM
        {
            // Reads the metre value times 1000 through RoundMM, so a rise of 0.24 m reads as 240.
            get { return VirtualCCHelper.RoundMM(_arcHeightM * 1000); }
            set
            {
                // Writes go through RoundM after the millimetre-to-metre conversion, while
                // ArcHeightM writes are stored unrounded.
                _arcHeightM = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        /// <summary>
        /// 拱 上一次高度 单位 米
        /// </summary>
        public float ArcHeightMPre
        {
            get { return _arcHeightMPre; }
            set { _arcHeightMPre = value; }
        }

        /// <summary>
        /// 展示在窗口 实际长度 单位 米
        /// </summary>
        public override float KShowWidth
        {
            get
            {
                // The arch adds height only, so the displayed width is just the rectangle width.
                return WidthM;
            }
        }

        /// <summary>
        /// 展示在窗口 实际高度 单位 米
        /// </summary>
        public override float KShowHeight
        {
            // The displayed height includes the arch rise, e.g. a rectangle 1.5 m high with a 0.24
            // m rise shows as 1.74 m.
            get { return HeightM + ArcHeightM; }
        }

        #region 非公开

        /// <summary>
        /// 拱 上一次高度 单位 毫米
        /// </summary>
        public float ArcHeightMMPre
        {
            get { return VirtualCCHelper.RoundMM(_arcHeightMPre * 1000); }
            set
            {
                _arcHeightMPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        #endregion

        #endregion

        #region 功能函数

        /// <summary>
        /// 计算框窗
        /// </summary>
        public override void CalFrame()
        {
            float _halfFrameHeight = 0.5f * HeightM;
            float _halfFrameWidth = 0.5f * WidthM;

            //梁连接方式
            BarCutType _barCutType = BarCutType.Cut45;
            // Maps the joint style onto the cut used by the frame bars: Straight45 gives Cut45,
            // while StraightH and Cut90 both give Cut90. Any other join value keeps the Cut45
            // default and takes the mitred branch below.
            if (BarJoinType == BarJoinType.Straight45)
                _barCutType = BarCutType.Cut45;
            else if (BarJoinType == BarJoinType.StraightH)
                _barCutType = BarCutType.Cut90;
            else if (BarJoinType == BarJoinType.Cut90)
                _barCutType = BarCutType.Cut90;


            // _frameWidthM is the profile thickness in metres. Every bar below is built as a strip
            // of this width along one edge of the rectangle P1M..P1M+(WidthM, HeightM).
            float _frameWidth = _frameWidthM;
            float _leftTopslope;
            float _rightTopslope;

            // Works out the tilt of the top ends of the two side bars so that they stop on the
            // inner edge of the arch instead of cutting straight across.
            GetTopslope(out _leftTopslope,out _rightTopslope);

            //45 切角
            if (_barCutType == BarCutType.Cut45)
            {

                // In the mitred case, both side bars and the bottom bar run the full length of
                // their edge and overlap at the corners, so the 45° cuts can meet. The left bar's
                // top is angled by _leftTopslope.
                leftBar = new Bar(BarPosition.Left, _barCutType, P1M,
                    new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                    _frameWidth, _leftTopslope, TopslopeArea.FrameCA);

                 
                rightBar = new Bar(BarPosition.Right, _barCutType,
                    new Vector2((P1M.x + WidthM - _frameWidth), P1M.y),
                    new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                    _frameWidth,_rightTopslope,TopslopeArea.FrameCA);


                // The top bar has the same chord in both branches: it spans the full width at y =
                // P1M.y + HeightM and rises by _arcHeightM. Its own cut is not tied to the joint
                // style.
                topBar = new ArcBar(BarPosition.Top, ArcBarType.Vertical,
                     new Vector2((P1M.x), P1M.y + HeightM),
                     new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                     _frameWidth, _arcHeightM);

                //Bottom Line
                bottomBar = new Bar(BarPosition.Bottom, _barCutType, P1M,
                    new Vector2((P1M.x + WidthM), P1M.y + _frameWidth), _frameWidth);
            }
            else
            {
                // Cut90: the bottom bar fits between the side bars. StraightH: the side bars sit on the bottom bar.
                float _sideBottomY = BarJoinType == BarJoinType.StraightH ? P1M.y + _frameWidth : P1M.y;
                // For Cut90, the bottom bar is shortened by one profile width at each end so it
                // fits between the full-height side bars. For example, with x from 0 to 1.2 and a
                // 0.06 profile, it spans x 0.06..1.14. For StraightH, the side bars instead start
                // one profile width up and sit on a full-width bottom bar.
                float _bottomInset = BarJoinType == BarJoinType.Cut90 ? _frameWidth : 0f;

                leftBar = new Bar(BarPosition.Left, _barCutType, new Vector2(P1M.x, _sideBottomY),
                    new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                    _frameWidth, _leftTopslope, TopslopeArea.FrameCA);

                rightBar = new Bar(BarPosition.Right, _barCutType,
                    new Vector2((P1M.x + WidthM - _frameWidth), _sideBottomY),
                    new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                    _frameWidth, _rightTopslope, TopslopeArea.FrameCA);

                topBar = new ArcBar(BarPosition.Top, ArcBarType.Vertical,
                     new Vector2((P1M.x), P1M.y + HeightM),
                     new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                     _frameWidth, _arcHeightM);

                //Bottom Line
                bottomBar = new Bar(BarPosition.Bottom, _barCutType,
                    new Vector2(P1M.x + _bottomInset, P1M.y),
                    new Vector2((P1M.x + WidthM - _bottomInset), P1M.y + _frameWidth), _frameWidth);
            }


            // The bars are appended, not replaced, and their order (left, right, top, bottom) is
            // the order in which ReCal later rebuilds them.
            FrameBarList.Add(leftBar);
            FrameBarList.Add(rightBar);
            FrameBarList.Add(topBar);
            FrameBarList.Add(bottomBar);

            //set Attach Object
            FrameBarList.ForEach(x => x.OwnElement = this);

            #region 显示标注线 为实际参数 默认显示

            //水平 信息标签 
            hDownInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            //垂直 信息标签
            vRightInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);

             //垂直 信息标签
            vTopHeightInfoLabel = new InfoLabel(
                new Vector2(P1M.x, P2M.y),
                new Vector2(P2M.x, P2M.y + _arcHeightM),
                InfoLabelType.Level3, InfoLabelDirection.VerticalRight);


            #endregion

            #region 绘制Wall
            // brickWall is only created when wallShow is set. It spans from the origin up to the
            // bottom of the frame, and ReCal touches it only under the same flag.
            if (wallShow)
            {
                //绘制Wall
                brickWall = new BrickWall(new Vector2(0, 0), new Vector2(P2M.x, P1M.y));
            }

            #endregion
        }

        /// <summary>
        /// 计算上侧斜切角
        /// </summary>
        /// <param name="leftTopslope"></param>
        /// <param name="rightTopslope"></param>
        private void GetTopslope(out float leftTopslope, out float rightTopslope)
        {
            // The arch starts at the top-left corner (P1M.x, P2M.y) and ends at P2M, with its apex
            // at mid-width, _arcHeightM above the rectangle top.
            Vector2 leftPt = new Vector2(P1M.x, P2M.y);
            Vector2 rightPt = P2M;
            Vector2 highCenterPt = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _arcHeightM);
            // The centre returned for the three arch points is used with the distance to the apex
            // as the outer radius.
            Vector2 centerP = VirtualCCHelper.GetArcCenterPt(leftPt, highCenterPt, rightPt);

            float centerRadiuss = Vector2.Distance(centerP, highCenterPt);
            // Subtracting the profile width gives the inner edge of the arch. For example, a 1.2 m
            // chord with a 0.24 m rise gives an outer radius of (0.6² + 0.24²) / (2 × 0.24) = 0.87
            // m, and an inner radius of 0.81 m with a 0.06 profile.
            float centerRadius = centerRadiuss - _frameWidthM;

            //圆心在Left Bar的内侧岔口
            Vector2 leftIntP1 = Vector2.zero;
            Vector2 leftIntP2 = Vector2.zero;
            // The inner face of the left bar is a vertical segment from y 100 down to y -100, long
            // enough to cross the circle for any frame within that range. The hit points are
            // returned through the two ref arguments.
            bool leftHit = VirtualCCHelper.LineInterCircle(new Vector2(P1M.x + _frameWidthM, 100),
                new Vector2(P1M.x + _frameWidthM, -100), centerP, centerRadius * centerRadius, ref leftIntP1, ref leftIntP2);
            // Swaps the two hits so leftIntP1 holds the higher one, which is the point on the
            // upper part of the circle where the bar actually meets the arch.
            if (leftIntP2.y > leftIntP1.y)
            {
                var tmp = leftIntP1;
                leftIntP1 = leftIntP2;
                leftIntP2 = tmp;
            }
                 


            //圆心在Right Bar的内侧岔口
            Vector2 rightIntP1 = Vector2.zero;
            Vector2 rightIntP2 = Vector2.zero;
            // This is the same intersection for the right bar's inner face, at WidthM minus one
            // profile width from the left edge.
            bool rightHit = VirtualCCHelper.LineInterCircle(new Vector2(P1M.x + WidthM - _frameWidthM, 100),
                new Vector2(P1M.x + WidthM - _frameWidthM, -100), centerP, centerRadius * centerRadius, ref rightIntP1, ref rightIntP2);
            if (rightIntP2.y > rightIntP1.y)
            {
                var tmp = rightIntP1;
                rightIntP1 = rightIntP2;
                rightIntP2 = tmp;
            }


            // Only the upper hit of each face is used to build the cut direction.
            Vector2 leftIntPt = leftIntP1;
            Vector2 rightIntPt = rightIntP1;

            //方向 力矩垂直向内侧
            Vector2 leftVec = leftIntPt - leftPt;
            // Each vector runs from the outer spring point of the arch to where the inner arc
            // meets that bar's inner face. In the 1.2 m / 0.24 m / 0.06 example, the left vector
            // is about (0.06, -0.026), so the cut dips slightly below the rectangle top.
            Vector2 rightVec = rightIntPt - rightPt;

            // Despite its name, this is the +x axis, and both slopes are measured from it in the
            // -180..180 range.
            Vector2 yvec = new Vector2(1, 0);

            //x轴正方向 向上为正方向
            //180 ~ -180
            leftTopslope = VirtualCCHelper.AngleBetween(yvec, leftVec);
            rightTopslope = VirtualCCHelper.AngleBetween(yvec, rightVec);


            // When a face does not reach the inner circle, the cut falls back to a flat top: 0°
            // for the left bar and 180° for the right bar, each pointing toward the inside of the
            // frame.
            if (!leftHit)
                leftTopslope = 0;
            if (!rightHit)
                rightTopslope = 180;
        }


        /// <summary>
        /// 重新计算边框
        /// </summary>
        public override void ReCal()
        {
            #region 计算 边框

            //梁连接方式
            BarCutType _barCutType = BarCutType.Cut45;
            // This is the same joint-to-cut mapping as in CalFrame, so ReCal and CalFrame agree on
            // which geometry each bar gets.
            if (BarJoinType == BarJoinType.Straight45)
                _barCutType = BarCutType.Cut45;
            else if (BarJoinType == BarJoinType.StraightH)
                _barCutType = BarCutType.Cut90;
            else if (BarJoinType == BarJoinType.Cut90)
                _barCutType = BarCutType.Cut90;

            var _frameWidth = _frameWidthM;
            var _vFrameWidthEdge = (float)(0.5 * _frameWidth);//垂直竖框的 垂直方向边
            var _halfFrameWidth = (float)(0.5 * WidthM);
            var _halfFrameHeight = (float)(0.5 * HeightM);

           
            float _leftTopslope;
            float _rightTopslope;
            // The slopes are recomputed from the current width, height and rise, so a resize or a
            // new arch height re-angles the side-bar tops.
            GetTopslope(out _leftTopslope, out _rightTopslope);

            // UpdateBar's fourth argument changes meaning by bar: it is the top slope for the side
            // bars, the arch rise for the top bar, and 0 for the bottom bar. The endpoints repeat
            // the mitred layout built in CalFrame.
            if (_barCutType == BarCutType.Cut45)
            {
                leftBar.UpdateBar(BarPosition.Left, _barCutType, P1M,
                   new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                    _leftTopslope, QuaDrangleBarJoinType.StraightInclined);

                rightBar.UpdateBar(BarPosition.Right, _barCutType,
                    new Vector2((P1M.x + WidthM - _frameWidth), P1M.y),
                    new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                    _rightTopslope, QuaDrangleBarJoinType.StraightInclined);

                topBar.UpdateBar(BarPosition.Top, _barCutType,
                    new Vector2((P1M.x), P1M.y + HeightM),
                    new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                    _arcHeightM, QuaDrangleBarJoinType.StraightInclined);

                //Bottom Line
                bottomBar.UpdateBar(BarPosition.Bottom, _barCutType, P1M,
                    new Vector2((P1M.x + WidthM), P1M.y + _frameWidth),
                    0f, QuaDrangleBarJoinType.StraightInclined);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                // The Cut90 join keeps the bottom bar between the side bars, as CalFrame lays it
                // out. The top arc is always updated with a Cut45 cut in every Cut90 case.
                if (BarJoinType == BarJoinType.Cut90)
                {
                    leftBar.UpdateBar(BarPosition.Left, _barCutType, P1M,
                       new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                        _leftTopslope, QuaDrangleBarJoinType.StraightInclined);

                    rightBar.UpdateBar(BarPosition.Right, _barCutType,
                       new Vector2((P1M.x + WidthM - _frameWidth), P1M.y),
                       new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                       _rightTopslope, QuaDrangleBarJoinType.StraightInclined);

                    topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45,
                        new Vector2((P1M.x), P1M.y + HeightM),
                        new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                        _arcHeightM, QuaDrangleBarJoinType.StraightInclined);

                    //Bottom Line
                    bottomBar.UpdateBar(BarPosition.Bottom, _barCutType,
                        new Vector2((P1M.x + _frameWidth), P1M.y),
                        new Vector2((P1M.x + WidthM - _frameWidth), P1M.y + _frameWidth),
                        0f, QuaDrangleBarJoinType.StraightInclined);
                }
                else if (BarJoinType == BarJoinType.StraightH)
                {
                    // For StraightH, the side bars start one profile width above P1M.y because
                    // they stand on the full-width bottom bar, matching CalFrame.
                    leftBar.UpdateBar(BarPosition.Left, _barCutType,
                        new Vector2(P1M.x, P1M.y + _frameWidth),
                       new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                        _leftTopslope, QuaDrangleBarJoinType.StraightInclined);

                    rightBar.UpdateBar(BarPosition.Right, _barCutType,
                       new Vector2((P1M.x + WidthM - _frameWidth), P1M.y + _frameWidth),
                       new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                       _rightTopslope, QuaDrangleBarJoinType.StraightInclined);

                    topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45,
                        new Vector2((P1M.x), P1M.y + HeightM),
                        new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                        _arcHeightM, QuaDrangleBarJoinType.StraightInclined);

                    //Bottom Line
                    bottomBar.UpdateBar(BarPosition.Bottom, _barCutType, P1M,
                        new Vector2((P1M.x + WidthM), P1M.y + _frameWidth),
                        0f, QuaDrangleBarJoinType.StraightInclined);
                }
                else
                {
                    leftBar.UpdateBar(BarPosition.Left, _barCutType, P1M,
                       new Vector2((P1M.x + _frameWidth), P1M.y + HeightM),
                        _leftTopslope, QuaDrangleBarJoinType.StraightInclined);

                    rightBar.UpdateBar(BarPosition.Right, _barCutType,
                       new Vector2((P1M.x + WidthM - _frameWidth), P1M.y),
                       new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                       _rightTopslope, QuaDrangleBarJoinType.StraightInclined);

                    topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45,
                        new Vector2((P1M.x), P1M.y + HeightM),
                        new Vector2((P1M.x + WidthM), P1M.y + HeightM),
                         _arcHeightM, QuaDrangleBarJoinType.StraightInclined);

                    //Bottom Line
                    bottomBar.UpdateBar(BarPosition.Bottom, _barCutType, P1M,
                        new Vector2((P1M.x + WidthM), P1M.y + _frameWidth),
                        0f, QuaDrangleBarJoinType.StraightInclined);
                }
            }

            // Each frame bar rebuilds its own shape only after all four have new endpoints.
            FrameBarList.ForEach(x => { x.ReCal(); });

            #endregion

            #region hDown Info Label

            //top left
            hDownInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x + WidthM, P1M.y));

            //垂直 信息标签
            vRightInfoLabel.UpdateLabel(
                new Vector2(P1M.x + WidthM, P1M.y),
                new Vector2(P1M.x + WidthM, P1M.y + HeightM));


             //垂直 信息标签
            vTopHeightInfoLabel.UpdateLabel(
                new Vector2(P1M.x, P2M.y),
                new Vector2(P2M.x, P2M.y + _arcHeightM));


            // The labels are recomputed after their endpoints change. The right label covers only
            // the rectangle height, and the third label measures the arch rise from P2M.y up by
            // _arcHeightM.
            hDownInfoLabel.ReCal();
            vRightInfoLabel.ReCal();
            vTopHeightInfoLabel.ReCal();
            #endregion

            #region  绘制Wall
            // The wall is moved to z 0.01, under the full frame width from y 0 up to the frame
            // bottom. brickWall exists only when wallShow was also set in CalFrame.
            if (wallShow)
            {
                //绘制Wall
                brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P1M.x + WidthM, P1M.y, 0.01f));
                brickWall.ReCal();
            }

            #endregion



            #region 重新计算工程中所有元素 (为了再框体位置发生变化时,相应的mullion、shutter也会重新计算出来）

            //重新计算子元素
            UpdateJoinBar();

            // The order matters: the children are first shifted by the wall offset, then rescaled
            // horizontally, then vertically. ReCalHeight subtracts the same wall offset that this
            // first step has already applied.
            ReCalWallHeight();
            ReCalWidth();
            ReCalHeight();

            #endregion
        }


        /// <summary>
        /// 重新计算壁高
        /// </summary>
        private void ReCalWallHeight()
        {
            // Every mullion and infill is translated by the same WallHeightOffset vector, so the
            // whole interior moves with the frame.
            Vector2 _calWallOffset = WallHeightOffset;

            VBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + _calWallOffset, b.P2M + _calWallOffset);
            });

            HBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + _calWallOffset, b.P2M + _calWallOffset);
            });

            CCBaseList.ForEach(b =>
            {
                // A polygon-shaped glass (one clipped to the arch) has every vertex shifted, and
                // then its bounding corners as well. Rectangular glass and other infills only move
                // their two corners.
                if (b.TypeName == "Glass")
                {
                    if (b.VertexArray != null)
                    {
                        List<Vector2> listArray = new List<Vector2>();
                        b.VertexArray.ForEach(
                             x =>
                             {
                                 listArray.Add(x + _calWallOffset);
                             });

                        b.UpdateSize(listArray);
                        b.UpdateSize(b.P1M + _calWallOffset, b.P2M + _calWallOffset);
                    }
                    else
                    {
                        b.UpdateSize(b.P1M + _calWallOffset, b.P2M + _calWallOffset);
                    }
                }
                else
                {
                    b.UpdateSize(b.P1M + _calWallOffset, b.P2M + _calWallOffset);
                }
            });

            // Children rebuild only after all positions have been moved.
            VBarList.ForEach(x => { x.ReCal(); });
            HBarList.ForEach(x => { x.ReCal(); });
            CCBaseList.ForEach(x => { x.ReCal(); });
        }

        /// <summary>
        /// 重新计算左右距离
        /// </summary>
        private void ReCalWidth()
        {
            #region  重新计算位置　

            VBarList.ForEach(b =>
            {
                // Keeps each vertical mullion at the same fraction of the width. The fraction is
                // the old centre minus the old left edge, divided by the old width. For example, a
                // centre at 0.6 in an old 1.2 m frame starting at x 0 gives 0.5, and in a new 1.5
                // m frame the centre goes to 0.75, with the bar spanning half a mullion width
                // either side. The bar's y extent is kept.
                float _orginRatio = ((b.P1M.x + b.P2M.x) * 0.5f - P1MPre.x) / WidthMPre;
                b.UpdateBar(new Vector2(P1M.x + _orginRatio * WidthM - 0.5f * _mullionWidthM, b.P1M.y),
                    new Vector2(P1M.x + _orginRatio * WidthM + 0.5f * _mullionWidthM, b.P2M.y));
            });
            #endregion

            #region  水平方向U型TrimBar重新计算位置

            // A horizontal bar counts as touching the left frame if its left end was, within
            // FloatEpsilon, at the old inner face (old left edge + profile width + old left
            // offset). Only such ends are moved to the new inner face. Ends resting on a mullion
            // are left for that mullion's own move. The profile width is taken as unchanged
            // between the old and new size.
            HBarList.ForEach(b =>
            {
                //left trim
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }

                //right trim
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });

            // Infills use the same edge tests as horizontal bars, so only sides that touched the
            // frame are stretched.
            CCBaseList.ForEach(b =>
            {
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }

                //right trim   or Mullion
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    // For glass, the right edge goes to the new inner face without the right
                    // offset. Other infills subtract RightXOffsetM.
                    if (b.TypeName == "Glass")
                    {
                        if (b.VertexArray != null)
                        {
                            List<Vector2> listArray = new List<Vector2>();
                            // For a polygon glass, only vertices lying on its old right bound
                            // (within FloatEpsilon) are moved to the new inner face, so the arched
                            // outline keeps its other points.
                            var maxX = b.P2M.x;
                                b.VertexArray.ForEach(
                            delegate(Vector2 pt)
                                    {
                                        if (Math.Abs(pt.x - maxX) <= VirtualCCHelper.FloatEpsilon)
                                        {
                                            listArray.Add(new Vector2(P1M.x+WidthM-_frameWidthM, pt.y));
                                        }
                                        else
                                        {
                                            listArray.Add(pt);
                                        }
                                    });

                            // The polygon is updated first and the bounding corners afterwards.
                            b.UpdateSize(listArray);

                            b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
                        }
                        else
                        {
                            b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
                        }
                    }
                    else
                    {
                        b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                    }
                }
            });

            #endregion

            // Everything rebuilds once all horizontal positions are final.
            VBarList.ForEach(x => { x.ReCal(); });
            HBarList.ForEach(x => { x.ReCal(); });
            CCBaseList.ForEach(x => { x.ReCal(); });


        }

        /// <summary>
        /// 重新计算高度
        /// </summary>
        private void ReCalHeight()
        {
            //墙高偏移
            float _wallHeightOffset = WallHeightOffset.y;

            #region 水平重新计算位置
            // Horizontal mullions keep their fractional height. The wall offset is removed from
            // the centre first, because ReCalWallHeight has already added it. For example, with an
            // old base of 0, an old height of 1.0 and a centre at 0.4, the ratio is 0.4, so a new
            // height of 1.5 puts the centre at 0.6.
            HBarList.ForEach(b =>
            {
                float _orginRatio = ((b.P1M.y + b.P2M.y) * 0.5f - _wallHeightOffset - P1MPre.y) / HeightMPre;
                b.UpdateBar(new Vector2(b.P1M.x, P1M.y + _orginRatio * HeightM - 0.5f * _mullionWidthM),
                    new Vector2(b.P2M.x, P1M.y + _orginRatio * HeightM + 0.5f * _mullionWidthM));
            });

            #endregion

            #region 垂直direati元素重新计算位置

            VBarList.ForEach(b =>
            {
                // Vertical bars whose top reached the old rectangle top run into the arch. Their
                // top must be re-clipped to the arch that the top bar now describes.
                if(b.P2M.y >= HeightMPre + P1MPre.y)
                {

                    // The cast relies on topBar being the ArcBar created in CalFrame. The circle
                    // used is the bar's ArcCenterPt offset by its CenterPtM, with radius InRadius.
                    var _topBar = (ArcBar)topBar;
                    Vector2 _topIntP1 = Vector2.zero;
                    Vector2 _topIntP2 = Vector2.zero;
                    Vector2 _topIntPt = Vector2.zero;
                    Vector2 _topVertPt = Vector2.zero;

                    // The circle is intersected by two vertical lines through the bar's left and
                    // right faces.
                    bool _topIntOne = VirtualCCHelper.LineInterCircle(
                       new Vector2(b.P1M.x, -100),
                       new Vector2(b.P1M.x, 100),
                       _topBar.ArcCenterPt + _topBar.CenterPtM,
                       _topBar.InRadius * _topBar.InRadius,
                       ref _topIntP1,
                       ref _topIntP2);

                    bool _topIntSecond = VirtualCCHelper.LineInterCircle(
                         new Vector2(b.P2M.x, -100),
                         new Vector2(b.P2M.x, 100),
                         _topBar.ArcCenterPt + _topBar.CenterPtM,
                         _topBar.InRadius * _topBar.InRadius,
                         ref _topVertPt,
                         ref _topIntPt);

                    // The top cut follows the line between the hits on the two faces, measured
                    // from the +x axis like the frame slopes. The bar keeps its bottom point and
                    // takes the right-face hit as its new top.
                    Vector2 normalizeVec = _topIntPt - _topIntP2;
                    Vector2 yvec = new Vector2(1, 0);
                    //x轴正方向 向上为正方向
                    //180 ~ -180
                    var Topslope = VirtualCCHelper.AngleBetween(yvec, normalizeVec);//绕Z轴 右手螺旋正角度

                    b.UpdateBar(b.P1M, _topIntPt, Topslope);
                }
            });
            #endregion

            #region  垂直方向U型TrimBar重新计算位置

            // The arch points and inner circle are rebuilt from the current size. This mirrors
            // GetTopslope, with _topInPt being the apex lowered by one profile width.
            Vector2 _leftArcPt = new Vector2(P1M.x, P2M.y);
            Vector2 _rightArcPt = new Vector2(P2M.x, P2M.y);
            Vector2 _topArcPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM);

            // The inner ends of the arch are taken from the top bar, so the cast again relies on
            // topBar being an ArcBar.
            Vector2 _leftInPt = ((ArcBar)topBar).LeftInPt;
            Vector2 _rightInPt = ((ArcBar)topBar).RightInPt;
            Vector2 _topInPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - _frameWidthM);

            Vector2 _arcCenterPt = VirtualCCHelper.GetArcCenterPt(_leftArcPt, _topArcPt, _rightArcPt);
            float _inRadius = Vector2.Distance(_arcCenterPt, _topArcPt) - _frameWidthM;

            CCBaseList.ForEach(b =>
            {
                // Infills whose top plus one profile width reaches the old rectangle top are
                // treated as lying under the arch and rebuilt as stepped polygons.
                if (b.P2M.y + _frameWidthM >= HeightMPre + P1MPre.y)
                {
                    List<Vector2> glassList = new List<Vector2>();
                    //俄罗斯方块玻璃
                    // 实现 LineInterCircle  获取两个焦点 X1，X2
                    //合并已有bar X轴 与 X1 X2 X轴坐标 进行排序
                    //分割成4段
                    //截取 中间两段 


                    var xList = new List<float>();
                    // Builds the boundaries along x that can enclose a cell under the arch: the
                    // two inner arch ends, plus both faces of each vertical bar that reaches into
                    // the arch.
                    xList.Add(_leftInPt.x);

                    VBarList.ForEach(
                        delegate(Bar bar) {
                            if (bar.P2M.y >= HeightMPre + P1MPre.y)
                            {
                                xList.Add(bar.P1M.x);
                                xList.Add(bar.P2M.x);
                            }
                        });
                    xList.Add(_rightInPt.x);

                    // After sorting, the cell containing the infill's centre lies between the last
                    // boundary left of the centre and the first boundary right of it.
                    xList = xList.OrderBy(x => x).ToList();

                    // List Find and FindLast return 0 when nothing matches. The arch ends bracket
                    // the list, so a centre between them always finds both bounds.
                    var leftX = xList.FindLast(ptX => ptX < b.CenterPtM.x);
                    var rightX = xList.Find(ptX => ptX > b.CenterPtM.x);

                    Vector2 _leftIntPt0 = new Vector2(leftX, -100);
                    Vector2 _leftIntPt1 = new Vector2(leftX, 100);

                    Vector2 _rightIntPt0 = new Vector2(rightX, -100);
                    Vector2 _rightIntPt1 = new Vector2(rightX, 100);

                    

                    // Each end starts as an arch end and receives the second hit point of a
                    // vertical line through the cell's left or right bound.
                    Vector2 _leftIntPt = _leftInPt;
                    Vector2 _rightIntPt = _rightInPt;
                    Vector2 _intPt = Vector2.zero;
                    Vector2 _ffPt = Vector2.zero;

                    bool _leftIntOne = VirtualCCHelper.LineInterCircle(_leftIntPt0, _leftIntPt1, _arcCenterPt, _inRadius * _inRadius, ref _intPt, ref _leftIntPt);
                    bool _leftIntSecond = VirtualCCHelper.LineInterCircle(_rightIntPt0, _rightIntPt1, _arcCenterPt, _inRadius * _inRadius, ref _ffPt, ref _rightIntPt);

                    // Rebuilds the glass outline from the inner arch between the two cell ends,
                    // with its bottom held at the infill's current bottom y.
                    GetGlassPartList(ref glassList, _leftInPt, _topInPt, _rightInPt, _leftIntPt, _rightIntPt, b.P1M.y);
                    b.UpdateSize(glassList);
                }
            });

            #endregion

            // All children rebuild once the height pass is done.
            VBarList.ForEach(x => { x.ReCal(); });
            HBarList.ForEach(x => { x.ReCal(); });
            CCBaseList.ForEach(x => { x.ReCal(); });
        }

        /// <summary>
        /// 重新计算边框 水平方向偏移量
        /// </summary>
        public override void ReCalHorizontalOffset()
        {
            base.ReCalHorizontalOffset();
        }



        /// <summary>
        /// 命中测试
        /// </summary>
        /// <param name="touchPt"></param>
        /// <returns></returns>
        public override bool CheckIn(Vector3 touchPt)
        {
            // Hit testing works in screen space. The inner area is the frame rectangle shrunk by
            // 1.5 profile widths on each side, so a click near a frame bar does not count as
            // inside.
            Vector3 innerPt1 = Camera.main.WorldToScreenPoint(P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));
            Vector3 innerPt2 = Camera.main.WorldToScreenPoint(P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));

            float _mullionHalfWidthM = HalfMullionWidthM;

            //test inner Pt
            if (touchPt.x > innerPt1.x && touchPt.x < innerPt2.x)
                if (touchPt.y > innerPt1.y && touchPt.y < innerPt2.y)
                {

                    //test HBar
                    foreach (var bar in HBarList)
                    {
                        // A click on a horizontal mullion, widened by half a mullion width above
                        // and below, is rejected.
                        Vector3 _hInPt1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, _mullionHalfWidthM, 0));
                        Vector3 _hInPt2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, _mullionHalfWidthM, 0));
                        if (VirtualCCHelper.CheckPtIn(_hInPt1, _hInPt2, touchPt))
                            return false;
                    }

                    //test HBar
                    foreach (var bar in VBarList)
                    {
                        // Vertical mullions are widened sideways by half a mullion width in the
                        // same way.
                        Vector3 _vInPt1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(_mullionHalfWidthM, 0, 0));
                        Vector3 _vInPt2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(_mullionHalfWidthM, 0, 0));
                        if (VirtualCCHelper.CheckPtIn(_vInPt1, _vInPt2, touchPt))
                            return false;
                    }

                    //test Glass
                    foreach (var ccBase in CCBaseList)
                    {
                        Vector3 _gInPt1 = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        Vector3 _gInPt2 = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                        // Over an existing infill, a click is accepted only when the command adds
                        // a different kind of leaf. For example, creating a glass leaf is allowed
                        // over a screen leaf or security frame. Any other command over any infill
                        // returns false.
                        if (VirtualCCHelper.CheckPtIn(_gInPt1, _gInPt2, touchPt))
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf _screenLeaf = ccBase as ScreenLeaf;
                                SecurityFrame _securityFrameLeaf = ccBase as SecurityFrame;

                                if (!(_screenLeaf != null || _securityFrameLeaf != null))
                                    return false;
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf _glassLeaf = ccBase as GlassLeaf;
                                SecurityFrame _securityFrameLeaf = ccBase as SecurityFrame;

                                if (!(_glassLeaf != null || _securityFrameLeaf != null))
                                    return false;
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf _glassLeaf = ccBase as GlassLeaf;
                                ScreenLeaf _screenLeaf = ccBase as ScreenLeaf;

                                if (!(_glassLeaf != null || _screenLeaf != null))
                                    return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    // Reaching here means the click is in an empty cell or over an infill that the
                    // current leaf command may cover.
                    return true;
                }
                else
                {
                    // Outside the inner rectangle, only glass and bar creation are considered, and
                    // only when the click is above it, in the arch area.
                    if (VirtualCCHelper.CmdType == CommandType.Create_Glass
                        || VirtualCCHelper.CmdType == CommandType.Create_VBar
                        || VirtualCCHelper.CmdType == CommandType.Create_HBar)
                    {
                        //在框体 TopBar内 无法生成 Bar
                        if (touchPt.y > innerPt2.y)
                        {
                            ArcBar _dirTopBar = (ArcBar)topBar;
                            Vector3 _screenArcCenterPt = Camera.main.WorldToScreenPoint(
                                new Vector3((_dirTopBar.ArcCenterPt + _dirTopBar.CenterPtM).x, (_dirTopBar.ArcCenterPt + _dirTopBar.CenterPtM).y, 0));
                            Vector3 _screenP2M = Camera.main.WorldToScreenPoint(P2M);

                            // Rejects clicks farther from the arc centre on screen than the
                            // top-right corner P2M. This keeps picks inside the circle that the
                            // arch belongs to.
                            if (Vector2.Distance(touchPt, _screenArcCenterPt) > Vector2.Distance(_screenP2M, _screenArcCenterPt))
                                return false;

                            //test HBar
                            foreach (var bar in HBarList)
                            {
                                Vector3 _hInPt1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                                Vector3 _hInPt2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                                if (VirtualCCHelper.CheckPtIn(_hInPt1, _hInPt2, touchPt))
                                    return false;
                            }

                            //test HBar
                            foreach (var bar in VBarList)
                            {
                                Vector3 _vInPt1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                                Vector3 _vInPt2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                                if (VirtualCCHelper.CheckPtIn(_vInPt1, _vInPt2, touchPt))
                                    return false;
                            }

                            // With the command limited here to glass or bar creation, a click on
                            // any existing infill falls through to the final else and returns
                            // false.
                            foreach (var ccBase in CCBaseList)
                            {
                                Vector3 _gInPt1 = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                                Vector3 _gInPt2 = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                                if (VirtualCCHelper.CheckPtIn(_gInPt1, _gInPt2, touchPt))
                                {
                                    if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                                    {
                                        ScreenLeaf _screenLeaf = ccBase as ScreenLeaf;

                                        if (!(_screenLeaf != null))
                                            return false;
                                    }
                                    else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                                    {
                                        GlassLeaf _glassLeaf = ccBase as GlassLeaf;

                                        if (!(_glassLeaf != null))
                                            return false;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }

                            return true;
                        }
                    }
                }
            // Clicks on the frame bars, or beside and below the inner area, are never accepted.
            return false;
        }

        /// <summary>
        /// 增加横梁
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public override BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            Bar _newBar = null;
            Bar _outerBar1 = null;
            Bar _outerBar2 = null;

            Vector2 _barP1 = Vector2.zero;
            Vector2 _barP2 = Vector2.zero;

            // Horizontal mullions are refused at or above the inner top of the rectangle (HeightM
            // minus one profile width), so none are placed in the arch. Callers get null instead
            // of a BarStruct.
            if (barType == BarPosition.Horizental)
            {
                //判断是否在拱中
                if (mousePosition.y >= P1M.y + HeightM - _frameWidthM)
                {
                    return null;
                }
                // GrowBar stretches the new bar between the nearest vertical bars, or the frame
                // sides, that span the click height. It also returns those two neighbours.
                GrowBar(ref _barP1, ref _barP2, out _outerBar1, out _outerBar2, LineBarType.Horizental, mousePosition);

                _barP1 = VirtualCCHelper.RoundM(_barP1);
                _barP2 = VirtualCCHelper.RoundM(_barP2);

                _newBar = new Bar(BarPosition.Horizental, BarCutType.Cut90, _barP1, _barP2, _mullionWidthM);

                HBarList.Add(_newBar);

                HVBarList.Add(_newBar);

                // Neighbour links are stored only between mullions. The frame's side bars are not
                // linked to the new bar.
                if (!ReferenceEquals(_outerBar1, leftBar))
                {
                    _newBar.LeftList.Add(_outerBar1);
                    _outerBar1.RightList.Add(_newBar);
                }
                if (!ReferenceEquals(_outerBar2, rightBar))
                {
                    _newBar.RightList.Add(_outerBar2);
                    _outerBar2.LeftList.Add(_newBar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                GrowBar(ref _barP1, ref _barP2, out _outerBar1, out _outerBar2, LineBarType.Vertical, mousePosition);

                _barP1 = VirtualCCHelper.RoundM(_barP1);
                _barP2 = VirtualCCHelper.RoundM(_barP2);

                // The top bar is cast to reach its arc centre and inner radius. This relies on
                // CalFrame having created it as an ArcBar.
                var _topBar = (ArcBar)topBar;
               
                 //垂直Bar Ｙ坐标超出了拱高  则更新 拱顶点，及切角
                if (_barP2.y + _mullionWidthM - (P1M.y + HeightM) >=  -VirtualCCHelper.FloatEpsilon)
                {

                    Vector2 _topIntP1 = Vector2.zero;
                    Vector2 _topIntP2 = Vector2.zero;
                    Vector2 _topIntPt = Vector2.zero;
                    Vector2 _topVertPt = Vector2.zero;

                    // The lines start at the click height and go up to y 100, so the hits found
                    // lie above the click.
                    bool _topIntOne = VirtualCCHelper.LineInterCircle(
                       new Vector2(_barP1.x, mousePosition.y),
                       new Vector2(_barP1.x, 100),
                       _topBar.ArcCenterPt + _topBar.CenterPtM,
                       _topBar.InRadius * _topBar.InRadius,
                       ref _topIntP1,
                       ref _topIntP2);

                    bool _topIntSecond = VirtualCCHelper.LineInterCircle(
                         new Vector2(_barP2.x, mousePosition.y),
                         new Vector2(_barP2.x, 100),
                         _topBar.ArcCenterPt + _topBar.CenterPtM,
                         _topBar.InRadius * _topBar.InRadius,
                         ref _topVertPt,
                         ref _topIntPt);

                    // The top slope is taken from the second hits on the left and right faces,
                    // measured from +x. The right-face hit becomes the bar's rounded top end.
                    Vector2 normalizeVec = _topIntPt - _topIntP2;
                    Vector2 yvec = new Vector2(1, 0);
                    //x轴正方向 向上为正方向
                    //180 ~ -180
                    var Topslope = VirtualCCHelper.AngleBetween(yvec, normalizeVec);

                    _barP2 = _topIntPt;

                    _barP2 = VirtualCCHelper.RoundM(_barP2);

                    _newBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, _barP1, _barP2, _mullionWidthM, Topslope,TopslopeArea.FrameNormal);

                }
                else//创建常规bar
                {
                    _newBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, _barP1, _barP2, _mullionWidthM);
                }

                VBarList.Add(_newBar);

                HVBarList.Add(_newBar);

                // The bottom and top frame bars are not linked. When the bar is clipped into the
                // arch, GrowBar's upper neighbour is usually topBar, so no up-link is made.
                if (!ReferenceEquals(_outerBar1, bottomBar))
                {
                    _newBar.DownList.Add(_outerBar1);
                    _outerBar1.UpList.Add(_newBar);
                }
                if (!ReferenceEquals(_outerBar2, topBar))
                {
                    _newBar.UpList.Add(_outerBar2);
                    _outerBar2.DownList.Add(_newBar);
                }
            }


            //set Attach Object
            if (_newBar != null)
            {
                _newBar.OwnFrame = this;
                _newBar.OwnElement = _newBar;
            }

            // Both neighbours are returned even when they are frame bars. For a position other
            // than Horizental or Vertical, the new bar and both neighbours are null.
            var _outerx = new List<CCBase>();
            _outerx.Add(_outerBar1);
            _outerx.Add(_outerBar2);

            return new BarStruct(_newBar, _outerx);
        }

        /// <summary>
        /// 增加玻璃
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public override CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            Vector2 _barP1 = Vector2.zero;
            Vector2 _barP2 = Vector2.zero;

            Bar leftObj = null;
            Bar rightObj = null;

            Bar _outerBar1 = null;
            Bar _outerBar2 = null;
            Glass _newGlass = null;

            // GrowGlass's third and fourth bars are the upper and lower neighbours, so _outerBar1
            // is the bar above the new glass and _outerBar2 is the bar below it.
            GrowGlass(ref _barP1, ref _barP2, mousePosition, out leftObj, out rightObj, out _outerBar1, out _outerBar2);

            _barP1 = VirtualCCHelper.RoundM(_barP1);
            _barP2 = VirtualCCHelper.RoundM(_barP2);

            //检查是否在拱中 采用锯齿 法 创建玻璃
            //_barP2.y  窗框上 Bar 坐标
            //FrameHeight 窗框高度
            //HeightM 内框高度
            //_frameWidthM 窗框宽度



            if ((_barP2.y - P1M.y + _frameWidthM * 2) - this.HeightM >= -VirtualCCHelper.FloatEpsilon)
            {
                #region 计算交点坐标
                // This path is reached when the cell's upper limit plus two profile widths reaches
                // HeightM, which is the case when no horizontal bar lies above the click. For
                // example, with HeightM 1.5, a 0.06 profile and a bar above at 1.2: 1.2 + 0.12 −
                // 1.5 = −0.18, so a plain rectangle is made instead.
                List<Vector2> glassList = new List<Vector2>();
                //俄罗斯方块玻璃
                // 实现 LineInterCircle  获取两个焦点 X1，X2
                //合并已有bar X轴 与 X1 X2 X轴坐标 进行排序
                //分割成4段
                //截取 中间两段 

                Vector2 _leftArcPt = new Vector2(P1M.x, P2M.y);
                Vector2 _rightArcPt = new Vector2(P2M.x, P2M.y);
                Vector2 _topArcPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM);

                Vector2 _leftInPt = ((ArcBar)topBar).LeftInPt;
                Vector2 _rightInPt = ((ArcBar)topBar).RightInPt;
                Vector2 _topInPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - _frameWidthM);

                var xList = new List<float>();
                // Collects the arch ends and the faces of vertical bars reaching into the arch, as
                // ReCalHeight does, so a click can be placed between them. The reach test uses the
                // previous size (HeightMPre, P1MPre).
                xList.Add(_leftInPt.x);

                VBarList.ForEach(
                    delegate(Bar bar)
                    {
                        if (bar.P2M.y >= HeightMPre + P1MPre.y)
                        {
                            xList.Add(bar.P1M.x);
                            xList.Add(bar.P2M.x);
                        }
                    });
                xList.Add(_rightInPt.x);

                xList = xList.OrderBy(x => x).ToList();

                // The click's x picks the cell. Clicking exactly on a boundary matches neither
                // side of the strict comparisons.
                var leftX = xList.FindLast(ptX => ptX < mousePosition.x);
                var rightX = xList.Find(ptX => ptX > mousePosition.x);

                //相邻Bar
                VBarList.ForEach(
                    delegate(Bar bar)
                    {
                        // The side neighbours are replaced by exact x matches on the chosen
                        // bounds. A bar whose left face is the right bound becomes rightObj, and
                        // one whose right face is the left bound becomes leftObj. The
                        // float.Epsilon comparison is effectively equality.
                        if (Math.Abs(bar.P1M.x - rightX) < float.Epsilon)
                            rightObj = bar;
                        if (Math.Abs(bar.P2M.x - leftX) < float.Epsilon)
                            leftObj = bar;
                    });

                Vector2 _leftIntPt0 = new Vector2(leftX, -100);
                Vector2 _leftIntPt1 = new Vector2(leftX, 100);

                Vector2 _rightIntPt0 = new Vector2(rightX, -100);
                Vector2 _rightIntPt1 = new Vector2(rightX, 100);

                Vector2 _arcCenterPt = VirtualCCHelper.GetArcCenterPt(_leftArcPt, _topArcPt, _rightArcPt);
                // The inner radius is recomputed from the current arch, as in GetTopslope.
                float _inRadius = Vector2.Distance(_arcCenterPt, _topArcPt) - _frameWidthM;

                Vector2 _leftIntPt_ = _leftInPt;
                Vector2 _rightIntPt_ = _rightInPt;
                Vector2 _intPt = Vector2.zero;
                Vector2 _ffPt = Vector2.zero;


                // The second hit of each vertical line becomes the cell's end on the arch, and
                // both are passed to GetGlassPartList.
                bool _leftIntOne = VirtualCCHelper.LineInterCircle(_leftIntPt0, _leftIntPt1, _arcCenterPt, _inRadius * _inRadius, ref _intPt, ref _leftIntPt_);
                bool _leftIntSecond = VirtualCCHelper.LineInterCircle(_rightIntPt0, _rightIntPt1, _arcCenterPt, _inRadius * _inRadius, ref _ffPt, ref _rightIntPt_);
                #endregion
           

                // The stepped polygon is anchored at the cell's bottom y from GrowGlass.
                GetGlassPartList(ref glassList, _leftInPt, _topInPt, _rightInPt, _leftIntPt_, _rightIntPt_, _barP1.y);

                _newGlass = new Glass(glassList);
            }
            else //在顶框内
            {
                // Below the arch, the glass is a plain rectangle between the grown bounds.
                _newGlass = new Glass(_barP1, _barP2);   
            }

            // Links are stored only with mullions, never with the frame bars. The bar above lists
            // the glass below it, and the bar below lists it above.
            if (leftObj != null && !ReferenceEquals(leftObj, leftBar))
            {
                leftObj.RightList.Add(_newGlass);
            }
            if (rightObj != null && !ReferenceEquals(rightObj, rightBar))
            {
                rightObj.LeftList.Add(_newGlass);
            }
            if (!ReferenceEquals(_outerBar1, topBar))
            {
                _outerBar1.DownList.Add(_newGlass);
            }
            if (!ReferenceEquals(_outerBar2, bottomBar))
            {
                _outerBar2.UpList.Add(_newGlass);
            }
            if (_newGlass != null)
            {
                CCBaseList.Add(_newGlass); 
            }

            //set Attach Object
            if (_newGlass != null)
            {
                _newGlass.OwnFrame = this;
                _newGlass.OwnElement = _newGlass;
            }


            // Unlike AddBar, null neighbours are left out of the returned list, but frame bars are
            // included.
            var _outerx = new List<CCBase>();
            if (leftObj != null)
            {
                _outerx.Add(leftObj);
            }
            if (rightObj != null)
            {
                _outerx.Add(rightObj);
            }
            if (_outerBar1 != null)
            {
                _outerx.Add(_outerBar1);
            }
            if (_outerBar2 != null)
            {
                _outerx.Add(_outerBar2);
            }

            return new CCBaseStruct(_newGlass, _outerx);
        }



        /// <summary>
        /// 测试是否在Bar范围内 生成Glass点坐标 分段
        /// </summary>
        /// <param name="glassList"></param>
        /// <param name="arcPt1"></param>
        /// <param name="arcPt2"></param>
        /// <param name="arcPt3"></param>
        /// <param name="leftPt"></param>
        /// <param name="rightPt"></param>
        protected void GetGlassList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3, Vector2 leftPt, Vector2 rightPt)
        {
            //获取坐标序列
            int _length = 28;

            //获取圆心
            Vector2 edgeCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);


            // This is the midpoint of the rectangle's top edge, and every step below fans from it.
            Vector2 yCenterPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);


            //---------------------------------

            float _radius = Vector2.Distance(edgeCenterPt, arcPt2);
            Vector2 _leftVec = leftPt - edgeCenterPt;
            Vector2 _rightVec = rightPt - edgeCenterPt;
            Vector2 _yVec = new Vector2(1, 0);

            // Both ends are turned into angles about the arc centre, measured from +x.
            float _leftAngle = VirtualCCHelper.AngleBetween(_yVec, _leftVec);
            float _rightAngle = VirtualCCHelper.AngleBetween(_yVec, _rightVec);

            float _curveAngle = Math.Abs(_leftAngle - _rightAngle);
            // The arc between the two ends is split into 28 equal steps. For example, ends at 150°
            // and 30° give 120 / 28 ≈ 4.29° per step.
            float _stepAngle = _curveAngle / _length;


            //---------------------------------
            //玻璃 计算
            Vector2 _intPt = Vector2.zero;
            Vector2 _ffPt = Vector2.zero;

            // The chord between the two ends is intersected with the arc circle. The two hits
            // replace arc points that fall below HeightM.
            bool hit = VirtualCCHelper.LineInterCircle(leftPt, rightPt, edgeCenterPt, _radius * _radius, ref _intPt, ref _ffPt);
      

            // The loop starts from the end at the larger angle and walks step by step toward
            // _rightAngle.
            for (int i = _length; i > 0; i--)
            {
                float _old = VirtualCCHelper.ConvertDegreesToRadians(_rightAngle + i * _stepAngle);
                float _current = VirtualCCHelper.ConvertDegreesToRadians(_rightAngle + (i - 1) * _stepAngle);

                Vector2 _oldPt = new Vector2((float)(_radius * Math.Cos(_old)), (float)(_radius * Math.Sin(_old))) + edgeCenterPt;
                Vector2 _currentPt = new Vector2((float)(_radius * Math.Cos(_current)), (float)(_radius * Math.Sin(_current))) + edgeCenterPt;

                // Points in the first half of the steps fall back to the first chord hit, and
                // points in the second half fall back to the second. The y test compares against
                // HeightM itself, not P1M.y + HeightM.
                if (i > 0.5 * _length)
                {
                    if (_oldPt.y < HeightM)
                        _oldPt = _intPt;
                    if (_currentPt.y < HeightM)
                        _currentPt = _intPt;
                }
                else
                {
                    if (_oldPt.y < HeightM)
                        _oldPt = _ffPt;
                    if (_currentPt.y < HeightM)
                        _currentPt = _ffPt;
                }

                // Each step adds four vertices: a point 1 mm left of the top-edge midpoint, the
                // step's start on the arc, the midpoint, and the step's end. That gives 28 × 4 =
                // 112 points.
                glassList.Add(yCenterPt - new Vector2(0.001f,0));

                glassList.Add(_oldPt);
                glassList.Add(yCenterPt);
                glassList.Add(_currentPt);
            }
        }

        /// <summary>
        /// 测试是否在Bar范围内 生成Glass点坐标 分俄罗斯方块
        /// 与GetGlassList
        /// 
        /// yPos
        ///  <param name="glassList"></param>
        /// <param name="arcPt1"></param>
        /// <param name="arcPt2"></param>
        /// <param name="arcPt3"></param>
        /// <param name="leftPt"></param>
        /// <param name="rightPt"></param>
        /// <param name="yPos">Vertex 定点传入</param>
        /// </summary>
        protected void GetGlassPartList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3, Vector2 leftPt, Vector2 rightPt, float yPos)
        {
            //获取坐标序列
            int _length = 28;

            //获取圆心
            Vector2 edgeCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);


            // This midpoint is computed but not used in the stepped outline below.
            Vector2 yCenterPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);


            //---------------------------------

            float _radius = Vector2.Distance(edgeCenterPt, arcPt2);
            Vector2 _leftVec = leftPt - edgeCenterPt;
            Vector2 _rightVec = rightPt - edgeCenterPt;
            Vector2 _yVec = new Vector2(1, 0);

            float _leftAngle = VirtualCCHelper.AngleBetween(_yVec, _leftVec);
            float _rightAngle = VirtualCCHelper.AngleBetween(_yVec, _rightVec);

            float _curveAngle = Math.Abs(_leftAngle - _rightAngle);
            // The arc is split into the same 28 equal angular steps as in GetGlassList.
            float _stepAngle = _curveAngle / _length;


            //---------------------------------
            Vector2 _currentLeftPt = leftPt;
            Vector2 _currentRightPt = rightPt;

            for (int i = _length; i > 0; i--)
            {
                // The walk starts at the end with the larger angle. With angles from +x measured
                // counter-clockwise, that is the left end.
                float _old = VirtualCCHelper.ConvertDegreesToRadians(_rightAngle + i * _stepAngle);
                float _current = VirtualCCHelper.ConvertDegreesToRadians(_rightAngle + (i - 1) * _stepAngle);

                Vector2 _oldPt = new Vector2((float)(_radius * Math.Cos(_old)), (float)(_radius * Math.Sin(_old))) + edgeCenterPt;
                Vector2 _currentPt = new Vector2((float)(_radius * Math.Cos(_current)), (float)(_radius * Math.Sin(_current))) + edgeCenterPt;

                // Each step adds a vertical strip: the start point dropped to yPos, the start on
                // the arc, the end dropped to yPos, and the end on the arc. This gives 112
                // vertices whose top follows the arch in 28 flat-bottomed columns.
                glassList.Add(new Vector2(_oldPt.x, yPos));
                glassList.Add(_oldPt);

                glassList.Add(new Vector2(_currentPt.x, yPos));
                glassList.Add(_currentPt);
            }
        }

        #endregion

        #region 占位按钮 相关

        /// <summary>
        /// 增肌Bar 
        /// </summary>
        /// <param name="_barP1">bar开始点 世界坐标 m</param>
        /// <param name="_barP2">bar结束点 世界坐标 m</param>
        /// <param name="minBar"></param>
        /// <param name="maxBar"></param>
        public override void GrowBar(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            // The click is used directly as a world position, in metres.
            Vector3 worldPos = mousePosition;

            // A horizontal bar is bounded by the nearest vertical bars that span the click height,
            // or else by the frame's inner faces including the side offsets.
            if (_barType == LineBarType.Horizental)
            {
                //借用FrameHeights结构 来存储临近bar
                float x1Max = P1M.x + _frameWidthM + leftXOffsetM;
                float x2Min = P1M.x + WidthM - _frameWidthM - RightXOffsetM;

                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;

                //找到位置临近的左右bar
                VBarList.ForEach(x =>
                {
                    // The first test keeps only vertical bars crossing the click's y. Among those,
                    // the bar whose right face is nearest on the left, and the bar whose left face
                    // is nearest on the right, set the span.
                    if (x.P1M.y < worldPos.y)
                    {
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P2M.x < worldPos.x)
                            {
                                if (x.P2M.x > x1Max)
                                {
                                    x1Max = x.P2M.x;
                                    _attachLeftBar = x;
                                }
                            }
                            if (x.P2M.x > worldPos.x)
                            {
                                if (x.P1M.x < x2Min)
                                {
                                    x2Min = x.P1M.x;
                                    _attachRightBar = x;
                                }
                            }
                        }
                    }
                });

                _barP1.x = x1Max;
                _barP2.x = x2Min;

                // The bar's thickness is centred on the click.
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;

                //对 BAR 位置进行匹配 处理
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // With snapping on, the click's y is replaced by that of the closest existing
                    // horizontal bar within BarAdsorptiveValue, measured at each bar's scene
                    // object, so the new bar lines up with it.
                    var _matchBar = HBarList
                        .Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y))
                        .ToList().FirstOrDefault();

                    if (_matchBar != null)
                    {
                        _barP1.y = _matchBar.AttachObject.transform.position.y - _mullionWidthM * 0.5f;
                        _barP2.y = _matchBar.AttachObject.transform.position.y + _mullionWidthM * 0.5f;
                    }
                }

                // The returned neighbours default to the frame side bars when no mullion bounds
                // the span.
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                //借用FrameHeights结构 来存储临近bar
                float y1Max = P1M.y + _frameWidthM;
                // A vertical bar is bounded by the inner faces of the bottom bar and of the
                // rectangle top. AddBar then decides whether the bar extends into the arch.
                float y2Min = P1M.y + HeightM - _frameWidthM;

                Bar _attachBottomBar = bottomBar;
                Bar _attachTopBar = topBar;

                //找到位置临近的左右bar
                HBarList.ForEach(x =>
                {
                    // Only horizontal bars crossing the click's x can bound the vertical bar, and
                    // the nearest one below and above are chosen.
                    if (x.P1M.x < worldPos.x)
                    {
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P2M.y < worldPos.y)
                            {
                                if (x.P2M.y > y1Max)
                                {
                                    y1Max = x.P2M.y;
                                    _attachBottomBar = x;
                                }
                            }
                            if (x.P2M.y > worldPos.y)
                            {
                                if (x.P1M.y < y2Min)
                                {
                                    y2Min = x.P1M.y;
                                    _attachTopBar = x;
                                }
                            }
                        }
                    }
                });

                _barP1.y = y1Max;
                _barP2.y = y2Min;

                // The thickness is centred on the click's x, and it may be snapped to an existing
                // vertical bar as in the horizontal case.
                _barP1.x = worldPos.x - HalfMullionWidthM;
                _barP2.x = worldPos.x + HalfMullionWidthM;

                //对 BAR 位置进行匹配 处理
                if (VirtualCCHelper.AutoAdsorptive)
                {

                    var _matchBar = VBarList
                        .Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x))
                        .ToList().FirstOrDefault();

                    if (_matchBar != null)
                    {
                        _barP1.x = _matchBar.AttachObject.transform.position.x - _mullionWidthM * 0.5f;
                        _barP2.x = _matchBar.AttachObject.transform.position.x + _mullionWidthM * 0.5f;
                    }
                }

                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
                //借用FrameHeights结构 来存储临近bar
                float x1Max = P1M.x + _frameWidthM;
                // For any other bar type, the span ignores the side offsets and does not require
                // the vertical bars to cross the click height.
                float x2Min = P2M.x - _frameWidthM;

                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;

                //找到位置临近的左右bar
                VBarList.ForEach(x =>
                {
                    if (x.P2M.x < worldPos.x)
                    {
                        // The neighbour is chosen before the limit is updated. Swapping these two
                        // lines would compare the bar against its own x and never select it.
                        _attachLeftBar = (x.P2M.x > x1Max) ? x : _attachLeftBar;
                        x1Max = x.P2M.x > x1Max ? x.P2M.x : x1Max;
                    }
                    if (x.P2M.x > worldPos.x)
                    {
                        _attachRightBar = (x.P1M.x < x2Min) ? x : _attachRightBar;
                        x2Min = x.P1M.x < x2Min ? x.P1M.x : x2Min;
                    }
                });
                _barP1.x = x1Max;
                _barP2.x = x2Min;

                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
        }

        /// <summary>
        /// 增加Glass
        /// </summary>
        /// <param name="_barP1"></param>
        /// <param name="_barP2"></param>
        /// <param name="mousePosition"></param>
        public override void GrowGlass(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition,
            out Bar leftObj, out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            Vector3 worldPos = mousePosition;

            //借用FrameHeights结构 来存储临近bar
            float x1Max = P1M.x + _frameWidthM + leftXOffsetM;
            // The glass x limits start at the frame's inner faces including the side offsets, like
            // a horizontal bar.
            float x2Min = P2M.x - _frameWidthM - RightXOffsetM;

            Bar left = leftBar;
            Bar right = rightBar;
            Bar up = topBar;
            Bar down = bottomBar;

            //找到位置临近的左右bar
            VBarList.ForEach(x =>
            {
                // When the click is in the arch (at or above the rectangle top), any vertical bar
                // reaching the rectangle top bounds the cell, whatever its bottom. Below that, a
                // bar must cross the click's y.
                if (worldPos.y >= this.HeightM + P1M.y)
                {
                    if (x.P2M.y >= this.HeightM + P1M.y)
                    {
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }
                        }
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }
                        }
                    }
                }
                else if (x.P1M.y < worldPos.y)
                {
                    if (x.P2M.y > worldPos.y)
                    {
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }
                        }
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }
                        }
                    }
                }
            });

            _barP1.x = x1Max;
            _barP2.x = x2Min;

            // The y limits run from the bottom bar's inner face up to the rectangle top. No
            // profile width is subtracted at the top, because AddGlass reshapes cells that reach
            // the arch.
            float y1Max = P1M.y + _frameWidthM;
            float y2Min = P1M.y + HeightM;

            //找到位置临近的左右bar
            HBarList.ForEach(x =>
            {
                // The nearest horizontal bars crossing the click's x below and above become the
                // lower and upper bounds and neighbours.
                if (x.P1M.x < worldPos.x)
                {
                    if (x.P2M.x > worldPos.x)
                    {
                        if (x.P2M.y < worldPos.y)
                        {
                            if (x.P2M.y > y1Max)
                            {
                                y1Max = x.P2M.y;
                                down = x;
                            }
                        }
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P1M.y < y2Min)
                            {
                                y2Min = x.P1M.y;
                                up = x;
                            }
                        }
                    }
                }
            });

            _barP1.y = y1Max;
            _barP2.y = y2Min;

            // Neighbours default to the four frame bars when no mullion bounds that side.
            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        #endregion
    }
}
