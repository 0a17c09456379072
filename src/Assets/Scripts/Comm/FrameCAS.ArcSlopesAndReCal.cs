/*
 * Rebuilds the geometry of a frame whose top bar is an arc, with an inner reversed-arc sash and a
 * narrow strip on each side of it. ReCal is the entry point. It records pre-update heights and
 * resizes the four outer bars by join type. It then intersects vertical lines with circles to find
 * the inner arc's y offsets and the slopes where bars meet the arcs, and places the fixed inner
 * bars. Finally it updates labels and the wall, then shifts and stretches every inner bar, glass
 * and component list. The helpers pass results through shared fields, so they must run in the
 * order ReCal calls them.
 */
using System;

using System.Collections.Generic;

using UnityEngine;
using Vectrosity;

using Assets.Scripts.Interface;
using DestMath;

namespace Assets.Scripts.Comm
{
	public partial class FrameCAS : Frame {

		/// <summary>
		/// Finds the slopes of the short bars that join the frame's inner arc edge to the inner
		/// sash arc, one per side, and stores them in leftTopTopslope and rightTopTopslope for
		/// UpdateArcFixedBar.
		/// </summary>
		private void GetLeftRightTopTopslope(ArcBar topBar) {
			//根据框宽度获取左右侧扇下部圆的圆心
			Vector2 p1, p2, p3, circlePt;
			//下部的两个点
			p1 = new Vector2(P1M.x, P2M.y);
			//上部的一个点，这里用最高点代替
			p2 = P2M;
			// Third point on the outer arc: the top midpoint, raised by the arc height above the
			// frame top.
			p3 = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _arcHeightM);
			// The centre of the circle through the three points; its radius is then measured to
			// the apex p3.
			circlePt = VirtualCCHelper.GetArcCenterPt(p1, p3, p2);
			//计算圆的半径
			var circleRadius = Vector2.Distance(circlePt, p3);
			// The frame's inner arc edge is a concentric circle one frame width smaller.
			var innerRadius = circleRadius - _frameWidthM;
			//计算与框距离为_frameWidth处的左右线
			Vector2 lp1, lp2, rp1, rp2;
			lp1 = lp2 = rp1 = rp2 = Vector2.zero;
			// Intersects the vertical line at the frame's inner left edge, given by two points at
			// y = 100 and y = -100, with the inner circle; lp1 and lp2 receive the hits.
			bool leftInterRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + _frameWidthM, 100),
				new Vector2(P1M.x + _frameWidthM, -100),
				circlePt,
				innerRadius * innerRadius,
				ref lp1,
				ref lp2);

			// Swapping keeps the higher intersection in the first point, because the arc edge lies
			// on the upper half of the circle. Every intersection below repeats this step.
			if (lp2.y > lp1.y) {
				var tempPt = lp1;
				lp1 = lp2;
				lp2 = tempPt;
			}

			bool rightInterRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + WidthM - _frameWidthM, 100),
				new Vector2(P1M.x + WidthM - _frameWidthM, -100),
				circlePt,
				innerRadius * innerRadius,
				ref rp1,
				ref rp2);

			if (rp2.y > rp1.y) {
				var tempPt = rp1;
				rp1 = rp2;
				rp2 = tempPt;
			}

			//下测扇上边带弧扇中间竖梃与框距离为arcInSFrameDis处的点
			Vector2 lTopp1, lTopp2, rTopp1, rTopp2;
			lTopp1 = lTopp2 = rTopp1 = rTopp2 = Vector2.zero;

			// The arc centre is stored relative to the bar, so CenterPtM is added to get frame
			// coordinates.
			var arcCenterPt = topBar.ArcCenterPt + topBar.CenterPtM;
			// The inner sash edge is the top bar's outer circle shrunk by arcInSDisM, cut at x =
			// arcInSFrameDis from each frame side.
			leftInterRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + arcInSFrameDis, 100),
				new Vector2(P1M.x + arcInSFrameDis, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref lTopp1,
				ref lTopp2);

			if (lTopp2.y > lTopp1.y) {
				var tempPt = lTopp1;
				lTopp1 = lTopp2;
				lTopp2 = tempPt;
			}

			rightInterRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + WidthM - arcInSFrameDis, 100),
				new Vector2(P1M.x + WidthM - arcInSFrameDis, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref rTopp1,
				ref rTopp2);

			if (rTopp2.y > rTopp1.y) {
				var tempPt = rTopp1;
				rTopp1 = rTopp2;
				rTopp2 = tempPt;
			}

			// Both vectors point rightwards. The left one runs from the frame edge point to the
			// sash point, and the right one from the sash point to the frame edge point, so both
			// angles are measured the same way.
			var leftTopV = lTopp1 - lp1;
			var rightTopV = rp1 - rTopp1;
			//计算X轴与顶部斜率的角度
			Vector2 YAxis = new Vector2(1f, 0);
			// The reference vector is the x axis (1, 0), whatever its name says.
			leftTopTopslope = VirtualCCHelper.AngleBetween(YAxis, leftTopV);
			rightTopTopslope = VirtualCCHelper.AngleBetween(YAxis, rightTopV);
		}

		/// <summary>
		/// Finds how far above the frame top the inner sash arc sits, on the outer face and the
		/// inner face of the left sash mullion. Both x positions are cut against the same circle.
		/// </summary>
		private void GetArcYOffset(ArcBar topBar) {
			//计算弧扇到框外的y向偏移
			var arcCenterPt = topBar.ArcCenterPt + topBar.CenterPtM;
			Vector2 lp1, lp2;
			lp1 = lp2 = Vector2.zero;
			bool interRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + arcInSFrameDis, 100),
				new Vector2(P1M.x + arcInSFrameDis, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref lp1,
				ref lp2);

			if (lp2.y > lp1.y) {
				var tempPt = lp1;
				lp1 = lp2;
				lp2 = tempPt;
			}

			Vector2 llp1, llp2;
			llp1 = llp2 = Vector2.zero;
			// This second line is one mullion width further right, on the mullion's inner face.
			var interRes2 = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, 100),
				new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref llp1,
				ref llp2);

			if (llp2.y > llp1.y) {
				var tempPt = llp1;
				llp1 = llp2;
				llp2 = tempPt;
			}

			// Offsets are relative to the frame top P1M.y + HeightM. For example, with the frame
			// top at 2.0 and the hit at y = 2.3, inArcOutYOffset is 0.3.
			inArcOutYOffset = lp1.y - (P1M.y + HeightM);
			inArcInYOffset = llp1.y - (P1M.y + HeightM);
		}

		/// <summary>
		/// Finds the slopes of the top ends of the inner sash's side mullions. Each slope comes
		/// from two arc points: one on the mullion's outer face, on the sash circle, and one on its
		/// inner face, on that circle shrunk by the mullion width.
		/// </summary>
		private void GetArcTopslope(ArcBar topBar) {
			var arcCenterPt = topBar.ArcCenterPt + topBar.CenterPtM;
			//计算左侧的顶部斜率
			Vector2 lp1, lp2;
			lp1 = lp2 = Vector2.zero;
			var interRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + arcInSFrameDis, 100),
				new Vector2(P1M.x + arcInSFrameDis, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref lp1,
				ref lp2);

			if (lp2.y > lp1.y) {
				var tempPt = lp1;
				lp1 = lp2;
				lp2 = tempPt;
			}

			Vector2 llp1, llp2;
			llp1 = llp2 = Vector2.zero;
			// The radius shrinks by the mullion width as well, so this point lies on the inner
			// face of the sash arc bar.
			var interRes2 = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, 100),
				new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM - _mullionWidthM) * (topBar.OutRadius - arcInSDisM - _mullionWidthM),
				ref llp1,
				ref llp2);

			if (llp2.y > llp1.y) {
				var tempPt = llp1;
				llp1 = llp2;
				llp2 = tempPt;
			}

			//计算右侧的顶部斜率
			Vector2 rp1, rp2;
			rp1 = rp2 = Vector2.zero;
			var rightInterRes = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + WidthM - arcInSFrameDis, 100),
				new Vector2(P1M.x + WidthM - arcInSFrameDis, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM) * (topBar.OutRadius - arcInSDisM),
				ref rp1,
				ref rp2);

			if (rp2.y > rp1.y) {
				var tempPt = rp1;
				rp1 = rp2;
				rp2 = tempPt;
			}

			Vector2 rRpt1, rRpt2;
			rRpt1 = rRpt2 = Vector2.zero;
			var interRes3 = VirtualCCHelper.LineInterCircle(
				new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, 100),
				new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, -100),
				arcCenterPt,
				(topBar.OutRadius - arcInSDisM - _mullionWidthM) * (topBar.OutRadius - arcInSDisM - _mullionWidthM),
				ref rRpt1,
				ref rRpt2);

			if (rRpt2.y > rRpt1.y) {
				var tempPt = rRpt1;
				rRpt1 = rRpt2;
				rRpt2 = tempPt;
			}

			// Left runs from the outer point to the inner point, and right runs from the inner
			// point to the outer point, so both point rightwards along the arc.
			var leftV = llp1 - lp1;
			var rightV = rp1 - rRpt1;
			Vector2 YAxis = new Vector2(1f, 0);
			inLeftTopslope = VirtualCCHelper.AngleBetween(YAxis, leftV);
			inRightTopslope = VirtualCCHelper.AngleBetween(YAxis, rightV);
			// If the outer intersection fails, the slope falls back to a fixed value: 0 on the
			// left and 180 on the right.
			if(!interRes) {
				inLeftTopslope = 0;
			}
			if(!rightInterRes) {
				inRightTopslope = 180;
			}
		}

		/// <summary>
		/// Places the inner sash arc bar, the sash's two side mullions and the two short bars
		/// between the frame edge and the sash. It uses the offsets and slopes computed earlier.
		/// The arc bar's height argument reduces to _arcHeightM - arcInSDisM - _inArcYOffset; for
		/// example, 0.5 - 0.1 - 0.2 gives 0.2.
		/// </summary>
		private void UpdateArcFixedBar(float _leftInOffset, float _inArcYOffset, float _inArcLeftTopslope, float _inArcRightTopslope) {
			//反弧扇
			arcInBar.UpdateBar(BarPosition.Top, BarCutType.Cut90,
								new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + _inArcYOffset),
								new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + _inArcYOffset),
								P1M.y + _arcHeightM + HeightM - arcInSDisM - (P1M.y + HeightM + _inArcYOffset),
								QuaDrangleBarJoinType.StraightInclined);

			//反弧扇左测竖边
			inLeftBar.UpdateBar(new Vector2(P1M.x + arcInSFrameDis, P1M.y + _frameWidthM),
								 new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, P1M.y + HeightM + _inArcYOffset),
								 _inArcLeftTopslope);
			//反弧扇右侧竖边
			inRightBar.UpdateBar(new Vector2(P1M.x + WidthM - _mullionWidthM - arcInSFrameDis, P1M.y + _frameWidthM),
								  new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + _inArcYOffset),
								  _inArcRightTopslope);

			//反弧扇左侧小竖边
			inLeftTopBar.UpdateBar(new Vector2(P1M.x + _frameWidthM, P1M.y + HeightM + _leftInOffset),
								   new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + _inArcYOffset),
								   leftTopTopslope);
			//反弧扇右侧小竖边
			inRightTopBar.UpdateBar(new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + _inArcYOffset),
									new Vector2(P1M.x + WidthM - _frameWidthM, P1M.y + HeightM + _leftInOffset),
									rightTopTopslope);

			// The fixed inner bars are recalculated only after all five have new endpoints.
			InFrameFixedBarList.ForEach(x => {
				x.ReCal();
			});
		}

		//重新计算几何
		public override void ReCal() {
			//前期准备
			InitPrePara();

			//一 重算框固定部分几何
			var barCutType = BarCutType.Cut45;
			// Straight45 maps to Cut45, StraightH and ExTightH map to Cut90, and any other join
			// type keeps the Cut45 default.
			if (BarJoinType == BarJoinType.Straight45) {
				barCutType = BarCutType.Cut45;
			} else if (BarJoinType == BarJoinType.StraightH) {
				barCutType = BarCutType.Cut90;
			} else if (BarJoinType == BarJoinType.ExTightH) {
				barCutType = BarCutType.Cut90;
			}
			// Every frame bar below uses this frame width as its thickness.
			var newFrameWidthM = _frameWidthM;
			float halfFrameWidthM = 0.5f * newFrameWidthM;
			float halfwidth = 0.5f * WidthM;
			float halfheight = 0.5f * HeightM;

			//更新框各个边
			//同时计算叠窗到框的y方向偏移，反弧扇到框外的y方向偏移，以及左侧下、中，右侧上部带边的顶部斜率

			//计算顶部的顶部斜率
			GetTopslope();
			// With 45-degree cuts the side bars run the full height and the bottom bar the full
			// width, so the bars overlap at the corners.
			if (barCutType == BarCutType.Cut45) {
				leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + newFrameWidthM, P1M.y + HeightM), outLeftTopslope, QuaDrangleBarJoinType.StraightInclined);
				rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - newFrameWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), outRightTopslope, QuaDrangleBarJoinType.StraightInclined);
				topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + HeightM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _arcHeightM, QuaDrangleBarJoinType.StraightInclined);
				bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + newFrameWidthM), 0, QuaDrangleBarJoinType.StraightInclined);
			} else if (barCutType == BarCutType.Cut90) {
				// ExTightH: the sides run the full height, and the bottom bar fits between them,
				// from one frame width in on each side. The arc top bar keeps a 45-degree cut in
				// every Cut90 case.
				if (BarJoinType == BarJoinType.ExTightH) {
					leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + newFrameWidthM, P1M.y + HeightM), outLeftTopslope, QuaDrangleBarJoinType.StraightInclined);
					rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - newFrameWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), outRightTopslope, QuaDrangleBarJoinType.StraightInclined);
					topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _arcHeightM, QuaDrangleBarJoinType.StraightInclined);
					bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + newFrameWidthM, P1M.y), new Vector2(P1M.x + WidthM - newFrameWidthM, P1M.y + newFrameWidthM), 0, QuaDrangleBarJoinType.StraightInclined);
				} else if (BarJoinType == BarJoinType.StraightH) {
					// StraightH: the bottom bar runs the full width, and the sides start one frame
					// width above it.
					leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + newFrameWidthM), new Vector2(P1M.x + newFrameWidthM, P1M.y + HeightM), outLeftTopslope, QuaDrangleBarJoinType.StraightInclined);
					rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - newFrameWidthM, P1M.y + newFrameWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), outRightTopslope, QuaDrangleBarJoinType.StraightInclined);
					topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _arcHeightM, QuaDrangleBarJoinType.StraightInclined);
					bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + newFrameWidthM), 0, QuaDrangleBarJoinType.StraightInclined);
				} else {
					leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + newFrameWidthM, P1M.y + HeightM), outLeftTopslope, QuaDrangleBarJoinType.StraightInclined);
					rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - newFrameWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), outRightTopslope, QuaDrangleBarJoinType.StraightInclined);
					topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _arcHeightM, QuaDrangleBarJoinType.StraightInclined);
					bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + newFrameWidthM), 0, QuaDrangleBarJoinType.StraightInclined);
				}

			}

			// Frame bars are recalculated before the arc helpers, which read the top bar's arc
			// centre and radius.
			FrameBarList.ForEach(x => {
				x.ReCal();
			});

			// topBar must be an ArcBar, because each helper dereferences the cast result. These
			// helpers fill the shared slope and offset fields that UpdateArcFixedBar consumes, so
			// their order matters.
			GetLeftRightTopTopslope(topBar as ArcBar);
			GetArcYOffset(topBar as ArcBar);

			GetArcTopslope(topBar as ArcBar);
			// The short side bars start at outLeftOffset above the frame top. The sash bars sit at
			// the outer-face offset from GetArcYOffset.
			UpdateArcFixedBar(outLeftOffset, inArcOutYOffset, inLeftTopslope, inRightTopslope);

			//二 重算框可变部分几何
			InitArcOutIn(outLeftOffset, inArcOutYOffset);

			//四、更新的标注信息
			hDownInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x + WidthM, P1M.y));
			// The horizontal label spans the bottom edge and the vertical label spans the right
			// edge.
			vRightInfoLabel.UpdateLabel(new Vector2(P1M.x + WidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM));

			hDownInfoLabel.ReCal();
			vRightInfoLabel.ReCal();

			//墙的显示
			if (wallShow) {
				// The Vector3-to-Vector2 conversion keeps only x and y. The wall therefore spans
				// from (P1M.x, 0) to the frame's bottom-right corner.
				brickWall.UpdateWall((Vector2)new Vector3(P1M.x, 0, 0.01f), 
									 (Vector2)new Vector3(P1M.x + WidthM, P1M.y, 0.01f));
				brickWall.ReCal();
			}

			//ReCalKid中会用到新的框的一些属性，需要先把框自身的属性ReCal一下
			UpdateJoinBar();

			// The wall-height shift runs before the width remap, and both run after every frame
			// bar is final.
			ReCalWallHeight();
			ReCalWidth();
			ReCalHeight();
		}

		/// <summary>
		/// Recalculates only the variable bars and glass inside the frame. Their endpoints are left
		/// unchanged.
		/// </summary>
		public void ReCalArcOutIn() {
			InFrameVariableBarList.ForEach(x => {
				x.ReCal();
			});
			InFrameVariableGlassList.ForEach(x => {
				x.ReCal();
			});
		}

		/// <summary>
		/// Captures the lowest y of the two short side bars and the sash arc bar, less the previous
		/// wall height. This runs before ReCal moves those bars, so the values describe the
		/// previous layout.
		/// </summary>
		private void InitPrePara() {
			leftTopMinYPre = inLeftTopBar.GetMinY() - WallHeightMPre;
			rightTopMinYPre = inRightTopBar.GetMinY() - WallHeightMPre;
			inTopMinYPre = arcInBar.GetMinY() - WallHeightMPre;
		}
		
		/// <summary>
		/// Moves every inner bar and component, in all nine lists, by WallHeightOffset. It updates
		/// all positions first and then recalculates each element.
		/// </summary>
		private void ReCalWallHeight() {
			//压线
			//前期的处理包括墙高的修正
			var wallHeightOffset = WallHeightOffset;
			//1 墙体扣件 00001
			VBarList.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			VBarListCASLeft.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			VBarListCASRight.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			HBarList.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			HBarListCASLeft.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			HBarListCASRight.ForEach(b => { b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset); });

			CCBaseList.ForEach(b => {
				// Glass with an explicit outline has each vertex shifted by the same offset. Its
				// bounding points are then shifted too.
				if(b.TypeName == "Glass") {
					if(b.VertexArray != null) {
						List<Vector2> listArray = new List<Vector2>();
						b.VertexArray.ForEach(x => {
							listArray.Add(x + wallHeightOffset);
						});
						b.UpdateSize(listArray);
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					} else {
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					}
				} else {
					b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
				}
			});

			// The side-strip component lists get the same treatment as CCBaseList.
			CCBaseListCASLeft.ForEach(b => {
				if (b.TypeName == "Glass") {
					if (b.VertexArray != null) {
						List<Vector2> listArray = new List<Vector2>();
						b.VertexArray.ForEach(x => {
							listArray.Add(x + wallHeightOffset);
						});
						b.UpdateSize(listArray);
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					} else {
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					}
				} else {
					b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
				}
			});

			CCBaseListCASRight.ForEach(b => {
				if (b.TypeName == "Glass") {
					if (b.VertexArray != null) {
						List<Vector2> listArray = new List<Vector2>();
						b.VertexArray.ForEach(x => {
							listArray.Add(x + wallHeightOffset);
						});
						b.UpdateSize(listArray);
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					} else {
						b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
					}
				} else {
					b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
				}
			});

			// Recalculation waits until every list has moved, so no element is rebuilt against a
			// partly shifted neighbour.
			VBarList.ForEach(b => { b.ReCal(); });
			VBarListCASLeft.ForEach(b => { b.ReCal(); });
			VBarListCASRight.ForEach(b => { b.ReCal(); });
			HBarList.ForEach(b => { b.ReCal(); });
			HBarListCASLeft.ForEach(b => { b.ReCal(); });
			HBarListCASRight.ForEach(b => { b.ReCal(); });
			CCBaseList.ForEach(b => { b.ReCal(); });
			CCBaseListCASLeft.ForEach(b => { b.ReCal(); });
			CCBaseListCASRight.ForEach(b => { b.ReCal(); });
		}
		/// <summary>
		/// Adapts inner bars, glass and components to the new width. Mullions keep their relative
		/// position inside their region. Horizontal bars and components that touched a region
		/// boundary in the previous layout are snapped to the new boundary.
		/// </summary>
		private void ReCalWidth() {
			//压线
			//上测扇组角
			VBarList.ForEach(b => {
				var curMidX = (b.P1M.x + b.P2M.x) * 0.5f;
				// This ratio places the mullion centre within the previous span between the sash
				// side mullions. For example, with P1MPre.x = 0, arcInSFrameDisPre = 0.2, mullion
				// width 0.05 and WidthMPre = 2, the span is 0.25 to 1.75, and a centre at 1.0
				// gives 0.5. At WidthM = 3 the new centre is 1.5, so the bar runs from 1.475 to
				// 1.525.
				var ratio = (curMidX - (P1MPre.x + arcInSFrameDisPre + _mullionWidthM))
								   / (WidthMPre - 2 * arcInSFrameDisPre - 2 * _mullionWidthM);
				b.UpdateBar(new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM + ratio * (WidthM - 2 * arcInSFrameDis - 2 * _mullionWidthM) - 0.5f * _mullionWidthM, b.P1M.y),
									new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM + ratio * (WidthM - 2 * arcInSFrameDis - 2 * _mullionWidthM) + 0.5f * _mullionWidthM, b.P2M.y));
			});
			//叠窗两侧未带
			VBarListCASLeft.ForEach(b => {
				var curMidX = (b.P1M.x + b.P2M.x) * 0.5f;
				// The left strip runs from the frame's inner edge to arcInSFrameDis. The mullion
				// centre is mapped by its fraction of that width.
				var ratio = (curMidX - (P1MPre.x + _frameWidthM)) / (arcInSFrameDisPre - _frameWidthM);
				b.UpdateBar(new Vector2(P1M.x + _frameWidthM + ratio * (arcInSFrameDis - _frameWidthM) - 0.5f * _mullionWidthM, b.P1M.y),
									new Vector2(P1M.x + _frameWidthM + ratio * (arcInSFrameDis - _frameWidthM) + 0.5f * _mullionWidthM, b.P2M.y));
			});
			VBarListCASRight.ForEach(b => {
				var curMidX = (b.P1M.x + b.P2M.x) * 0.5f;
				// The right strip is measured from its left end, the sash's right edge, towards
				// the frame's inner right edge.
				var ratio = (curMidX - (P1MPre.x + WidthMPre - arcInSFrameDisPre)) / (arcInSFrameDisPre - _frameWidthM);
				b.UpdateBar(new Vector2(P1M.x + WidthM - arcInSFrameDis + ratio * (arcInSFrameDis - _frameWidthM) - 0.5f * _mullionWidthM, b.P1M.y),
									new Vector2(P1M.x + WidthM - arcInSFrameDis + ratio * (arcInSFrameDis - _frameWidthM) + 0.5f * _mullionWidthM, b.P2M.y));
			});

			//卡档
			HBarList.ForEach(b => {
				// An end at or left of the old inner face of the left sash mullion, within
				// FloatEpsilon, moves to the new face. Ends inside the span keep their x.
				if (b.P1M.x - (_mullionWidthM + P1MPre.x + arcInSFrameDisPre) <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, b.P1M.y), b.P2M);
				}
				if (b.P2M.x - (P1MPre.x + WidthMPre - arcInSFrameDisPre - _mullionWidthM) >= -VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(b.P1M, new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, b.P2M.y));
				}
			});
			HBarListCASLeft.ForEach(b => {
				// Here the left-strip boundaries are the frame's inner edge and the sash edge at
				// arcInSFrameDis.
				if (b.P1M.x - _frameWidthM - P1MPre.x <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(new Vector2(P1M.x + _frameWidthM, b.P1M.y), b.P2M);
				}
				if (b.P2M.x - (P1MPre.x + arcInSFrameDisPre) >= -VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(b.P1M, new Vector2(P1M.x + arcInSFrameDis, b.P2M.y));
				}
			});
			HBarListCASRight.ForEach(b => {
				// Here the right-strip boundaries are the sash's right edge and the frame's inner
				// right edge.
				if (b.P1M.x - (P1MPre.x + WidthMPre - arcInSFrameDisPre) <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(new Vector2(P1M.x + WidthM - arcInSFrameDis, b.P1M.y), b.P2M);
				}
				if (b.P2M.x - (P1MPre.x + WidthMPre - _frameWidthM) >= -VirtualCCHelper.FloatEpsilon) {
					b.UpdateBar(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
				}
			});

			//玻璃与铝材
			CCBaseList.ForEach(b => {
				// Components whose left side touched the old left sash mullion snap to the new
				// one.
				if (b.P1M.x - (arcInSFrameDisPre + _mullionWidthM + P1MPre.x) <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateSize(new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, b.P1M.y), b.P2M);
				}
				// This is the same as P2M.x >= P2MPre.x - arcInSFrameDisPre - _mullionWidthM. It
				// catches components reaching the right sash mullion.
				if (b.P2M.x + arcInSFrameDisPre + _mullionWidthM - P2MPre.x >= -VirtualCCHelper.FloatEpsilon) {
					if (b.TypeName == "Glass") {
						if (b.VertexArray != null) {
							List<Vector2> listArray = new List<Vector2>();
							var maxX = b.P2M.x;
							b.VertexArray.ForEach(pt => {
								// Only outline vertices on the old right edge move; the rest keep
								// their positions, so sloped or arched sides stay intact.
								if (System.Math.Abs(pt.x - maxX) <= VirtualCCHelper.FloatEpsilon) {
									listArray.Add(new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, pt.y));
								} else {
									listArray.Add(pt);
								}
							});
							b.UpdateSize(listArray);
							b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, b.P2M.y));
						}
						else {
							b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, b.P2M.y));
						}
					} else {
						b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - arcInSFrameDis - _mullionWidthM, b.P2M.y));
					}
				}
			});
			CCBaseListCASLeft.ForEach(b => {
				// Components in the left strip snap to the frame edge on their left side and to
				// the sash edge on their right side.
				if (b.P1M.x - _frameWidthM - P1MPre.x <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateSize(new Vector2(P1M.x + _frameWidthM, b.P1M.y), b.P2M);
				}
				if (b.P2M.x - (p1MPre.x + arcInSFrameDisPre) >= -VirtualCCHelper.FloatEpsilon) {
					b.UpdateSize(b.P1M, new Vector2(P1M.x + arcInSFrameDis, b.P2M.y));
				}
			});
			CCBaseListCASRight.ForEach(b => {
				if (b.P1M.x - (P1MPre.x + WidthMPre - arcInSFrameDisPre) <= VirtualCCHelper.FloatEpsilon) {
					b.UpdateSize(new Vector2(P1M.x + WidthM - arcInSFrameDis, b.P1M.y), b.P2M);
				}
				if (b.P2M.x - (p1MPre.x + WidthMPre - _frameWidthM) >= -VirtualCCHelper.FloatEpsilon) {
					b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
				}
			});

			// Each element is recalculated once all endpoints in every list have been remapped.
			VBarList.ForEach(b => { b.ReCal(); });
			VBarListCASLeft.ForEach(b => { b.ReCal(); });
			VBarListCASRight.ForEach(b => { b.ReCal(); });
			HBarList.ForEach(b => { b.ReCal(); });
			HBarListCASLeft.ForEach(b => { b.ReCal(); });
			HBarListCASRight.ForEach(b => { b.ReCal(); });
			CCBaseList.ForEach(b => { b.ReCal(); });
			CCBaseListCASLeft.ForEach(b => { b.ReCal(); });
			CCBaseListCASRight.ForEach(b => { b.ReCal(); });
		}
	}
}
