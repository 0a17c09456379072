/*
 * Builds the mesh of one bar that spans between two neighbouring bars inside a frame. The
 * constructor stores the owning frame, the neighbours minBar and maxBar, and endpoints given
 * relative to the frame, then runs Cal. Cal turns those endpoints into world points and a center,
 * clips the bar's two long edges against the facing edges of the neighbours, and keeps the corners
 * relative to that center. In 3D show mode the quad is extruded along Z into a 24-vertex box with
 * per-face normals and an unwrapped UV strip. Hit testing and side-point queries turn the corners
 * back into world points by adding the center.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 竖梃
    /// </summary>
    public class MullionBar : BarBase
    {
        //对于3D的竖梃，Z方向的半厚度是3cm
        double halfZLength = 0.03;
        /// <summary>
        /// Z offset of the bar's middle plane, used only by the 3D extrusion together with
        /// halfZLength.
        /// </summary>
        double zPos = 0;
        /// <summary>
        /// The base gets height and width; Cal must run last because it reads ownFrame, minBar,
        /// maxBar and both endpoint vectors set here.
        /// </summary>
        public MullionBar(MullionBarPara _mullionBarPara) : base(_mullionBarPara.heightM, _mullionBarPara.barWidthM)
        {
            typeName = this.GetType().Name;
            DrawQuationType = QuationType.MullionBar;
            this.ownFrame = _mullionBarPara.frameBase;
            this.minBar = _mullionBarPara.minBar;
            this.maxBar = _mullionBarPara.maxBar;

            // Endpoints relative to ownFrame; Cal converts them to absolute p1M/p2M on each
            // recalculation.
            this.p1MVector = (Vector2d)_mullionBarPara.p1MVector;
            this.p2MVector = (Vector2d)_mullionBarPara.p2MVector;
            this.barType = _mullionBarPara.anyBarType;
            this.Cal();
        }
        public AnyBarType BarType
        {
            set
            {
                barType = value;
            }
            get
            {
                return barType;
            }
        }
        #region 新的拉伸算法获取横档的侧边点
        /// <summary>
        /// 获取当前竖梃在世界坐标下的一边的2个端点（由于新的算法是移动两条侧边线，因此需要新指定侧边，用来移动）
        /// </summary>
        /// <param name="_sidePt">指定的某一侧的端点</param>
        /// <returns></returns>
        public List<Vector2> GetSidePtGroup(Vector2 _sidePt)
        {
            List<Vector2> sidePtGroupTmp = new List<Vector2>();
            // Only Horizental and Vertical produce points; any other bar type returns an empty
            // list.
            if (barType == AnyBarType.Horizental)//横档
            {
                if (_sidePt.y > p1M.y) //指定的侧边点在横档的上侧
                {
                    // Corners 2 and 1 are the max and min ends of the edge built from side3/side4
                    // in ReCalVertices_Rectangle, returned max end first.
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[2]));
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[1]));
                }
                else //横档的下侧
                {
                    // Corners 0 and 3 are the min and max ends of the edge built from side1/side2.
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[0]));
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[3]));
                }
            }
            else if (barType == AnyBarType.Vertical) //竖档
            {
                // The side is chosen by comparing the given point with the bar's first endpoint
                // only, so a point exactly at p1M.x falls to the else branch.
                if (_sidePt.x > p1M.x) //指定的侧边点在竖档的右侧
                {
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[0]));
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[3]));
                }
                else //竖档的左侧
                {
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[2]));
                    sidePtGroupTmp.Add((Vector2)VirtualSunHouseHelper.TransVector3To2(CenterPt3 + vertices[1]));
                }
            }

            return sidePtGroupTmp;
        }
        #endregion

        /// <summary>
        /// 根据相关参数重新计算竖梃
        /// </summary>
        public override void Cal()
        {
            // Order matters: endpoints first, then the center every corner is stored against, then
            // the corners, then the lengths measured from them.
            p1M = ownFrame.TransVectorToAbsolute(p1MVector);
            p2M = ownFrame.TransVectorToAbsolute(p2MVector);
            centerPt = 0.5 * (p1M + p2M);
            if (IsArcBar())
            {
                ReCalVertices_Arc();
            }
            else
            {
                ReCalVertices_Rectangle();
            }

            //横档的最大长度和最小长度 
            //纵档的最大长度和最小长度 
            double dis1 = Vector2d.Distance((Vector2d)vertices[0], (Vector2d)vertices[3]);
            double dis2 = Vector2d.Distance((Vector2d)vertices[1], (Vector2d)vertices[2]);
            minLengthM = Math.Min(dis1, dis2);
            maxLengthM = Math.Max(dis1, dis2);
        }

        public override bool CheckIn(Vector3d _touchPt)
        {
            // The polygon is the four world corners, so _touchPt is tested in the same world
            // coordinates.
            List<Vector2d> vertices = this.GetBarDoubleSidePt();
            List<Vector2d> tempVertices = VirtualSunHouseHelper.WorldToScrren(vertices);
            bool b = VirtualSunHouseHelper.IsInPolygon(_touchPt, vertices);
            return b;
        }
        /// <summary>
        /// 计算竖梃的双边点
        /// </summary>
        /// <returns></returns>
        public override List<Vector2d> GetBarDoubleSidePt()
        {
            // Adds the center back to the local corners; in 3D mode indices 0 to 3 are the front
            // face corners.
            return new List<Vector2d>
            {
                (Vector2d)(vertices[0] + CenterPt3),
                (Vector2d)(vertices[1] + CenterPt3),
                (Vector2d)(vertices[2] + CenterPt3),
                (Vector2d)(vertices[3] + CenterPt3)
            };
        }
        /// <summary>
        /// 根据当前参数重新计算，绘制矩形竖梃
        /// </summary>
        protected void ReCalVertices_Rectangle()
        {
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            // Two triangles, 0-1-2 and 3-0-2, cover the quad.
            triangles = new int[6] { 0, 1, 2, 3, 0, 2 };
            // side1/side2 are p1M and p2M pushed half the bar width to one side of the centerline,
            // side3/side4 to the other; a 0.06 width gives 0.03 offsets.
            Vector2d side1 = VirtualSunHouseHelper.GetLineDownPt(p1M, p2M, p1M, barWidthM * 0.5);
            Vector2d side2 = VirtualSunHouseHelper.GetLineDownPt(p1M, p2M, p2M, barWidthM * 0.5);
            Vector2d side3 = VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p1M, barWidthM * 0.5);
            Vector2d side4 = VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p2M, barWidthM * 0.5);

            //将minBar向中心移动
            Vector2d minLine1 = VirtualSunHouseHelper.GetLineMoveTargetPt(minBar.P1M, minBar.P2M, 0.5 * (p1M + p2M), minBar.P1M, minBar.BarWidthM * 0.5);
            // Each neighbour's centerline is shifted half its own width toward this bar's
            // midpoint, giving the neighbour edge that faces this bar.
            Vector2d minLine2 = VirtualSunHouseHelper.GetLineMoveTargetPt(minBar.P1M, minBar.P2M, 0.5 * (p1M + p2M), minBar.P2M, minBar.BarWidthM * 0.5);
            Vector2d maxLine1 = VirtualSunHouseHelper.GetLineMoveTargetPt(maxBar.P1M, maxBar.P2M, 0.5 * (p1M + p2M), maxBar.P1M, maxBar.BarWidthM * 0.5);
            Vector2d maxLine2 = VirtualSunHouseHelper.GetLineMoveTargetPt(maxBar.P1M, maxBar.P2M, 0.5 * (p1M + p2M), maxBar.P2M, maxBar.BarWidthM * 0.5);

            // Each long edge is cut where it meets those facing edges, so the bar ends on the
            // neighbours' surfaces and not their centerlines.
            Vector2d minPt1 = VirtualSunHouseHelper.GetIntersection(side1, side2, minLine1, minLine2);
            Vector2d maxPt1 = VirtualSunHouseHelper.GetIntersection(side1, side2, maxLine1, maxLine2);
            Vector2d minPt2 = VirtualSunHouseHelper.GetIntersection(side3, side4, minLine1, minLine2);
            Vector2d maxPt2 = VirtualSunHouseHelper.GetIntersection(side3, side4, maxLine1, maxLine2);
            // If both cuts land on one point within FloatEpsilon, the max point is moved 0.2 along
            // X so the edge keeps a nonzero length.
            if (Vector2d.Distance(minPt1, maxPt1) < VirtualSunHouseHelper.FloatEpsilon)
            {
                maxPt1 = minPt1 + new Vector2d(0.2, 0);
            }
            if (Vector2d.Distance(minPt2, maxPt2) < VirtualSunHouseHelper.FloatEpsilon)
            {
                maxPt2 = minPt2 + new Vector2d(0.2, 0);
            }

            //如果横档是弧形横档，并且（考虑弧形横档的） 
            //则最大边和最小边要重新计算 
            if (minBar.IsArcBar())
            {
                Vector2d resultPt1 = new Vector2d();
                Vector2d resultPt2 = new Vector2d();
                // For an arc neighbour the facing edge is a circle of radius OutRadiusM minus
                // BarWidthM, passed squared; outer 1.5 and width 0.05 give 1.45, passed as 2.1025.
                VirtualSunHouseHelper.StraightLineInterCircle(side1, side2, minBar.ArcCenterPtWorld, (minBar.OutRadiusM - minBar.BarWidthM) * (minBar.OutRadiusM - minBar.BarWidthM), ref resultPt1, ref resultPt2);
                // The line meets the circle twice; the root nearer side1, the p1 end, is kept.
                minPt1 = Vector2d.Distance(resultPt1, side1) < Vector2d.Distance(resultPt2, side1) ? resultPt1 : resultPt2;
                VirtualSunHouseHelper.StraightLineInterCircle(side3, side4, minBar.ArcCenterPtWorld, (minBar.OutRadiusM - minBar.BarWidthM) * (minBar.OutRadiusM - minBar.BarWidthM), ref resultPt1, ref resultPt2);
                minPt2 = Vector2d.Distance(resultPt1, side3) < Vector2d.Distance(resultPt2, side3) ? resultPt1 : resultPt2;
            }

            //如果横档是弧形横档，并且（考虑弧形横档的） 
            //则最大边和最小边要重新计算 
            if (maxBar.IsArcBar())
            {
                Vector2d resultPt1 = new Vector2d();
                Vector2d resultPt2 = new Vector2d();
                VirtualSunHouseHelper.StraightLineInterCircle(side1, side2, maxBar.ArcCenterPtWorld, (maxBar.OutRadiusM - maxBar.BarWidthM) * (maxBar.OutRadiusM - maxBar.BarWidthM), ref resultPt1, ref resultPt2);
                // At the max end the roots nearer side2 and side4, the p2 end, are kept.
                maxPt1 = Vector2d.Distance(resultPt1, side2) < Vector2d.Distance(resultPt2, side2) ? resultPt1 : resultPt2;
                VirtualSunHouseHelper.StraightLineInterCircle(side3, side4, maxBar.ArcCenterPtWorld, (maxBar.OutRadiusM - maxBar.BarWidthM) * (maxBar.OutRadiusM - maxBar.BarWidthM), ref resultPt1, ref resultPt2);
                maxPt2 = Vector2d.Distance(resultPt1, side4) < Vector2d.Distance(resultPt2, side4) ? resultPt1 : resultPt2;
            }

            //为顶点赋值
            vertices[0] = outLineVertices[0] = (Vector3d)(minPt1 - centerPt);
            vertices[1] = outLineVertices[1] = (Vector3d)(minPt2 - centerPt);
            vertices[2] = outLineVertices[2] = (Vector3d)(maxPt2 - centerPt);
            vertices[3] = outLineVertices[3] = (Vector3d)(maxPt1 - centerPt);

            //2d贴图的问题,先算出直线在Barline上面的投影，然后计算实际的长度
            //返回的是一个点，然后转化未vectro2

            //1=vertices[0],v1--vertices[2]的直线
            //2=vertices[1],v1--vertices[2]的直线
            //3=vertices[3],v1--vertices[2]的直线
            //2--3为横档的宽度
            //1--2为纵档的长度

            UnitPoint v0 = new UnitPoint(vertices[0].x, vertices[0].y);
            UnitPoint v1 = new UnitPoint(vertices[1].x, vertices[1].y);
            UnitPoint v2 = new UnitPoint(vertices[2].x, vertices[2].y);
            UnitPoint v3 = new UnitPoint(vertices[3].x, vertices[3].y);
            Line verticalLine = new Line(v1, v2);
            uvs = new Vector2d[4]
            {
                //vertices[0]处的uv颜色
                new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1], new Vector2d(verticalLine.GetProjectction(v0).X, verticalLine.GetProjectction(v0).Y))),
                //vertices[1]处的uv颜色
                new Vector2d(0, 0),
                //vertices[2]处的uv颜色
                new Vector2d(0, Vector2d.Distance((Vector2d)vertices[1], (Vector2d)vertices[2])),
                //vertices[3]处的uv颜色
                new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1], new Vector2d(verticalLine.GetProjectction(v3).X, verticalLine.GetProjectction(v3).Y)))
            };
            // 3D mode replaces the 2D arrays, reusing the clipped points computed above.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                //3D形体，是以Z轴方向拉伸的
                int trianglesCount = 36;
                vertices = new Vector3d[24];
                normals = new Vector3d[24];
                uvs = new Vector2d[24];

                triangles = new int[trianglesCount];

                // Six quads of four vertices each, split into two triangles like the 2D quad; for
                // i 6 and j 4 the triangles are 4-5-6 and 7-4-6.
                for (int i = 0, j = 0; i < trianglesCount; i += 6, j += 4)
                {
                    //第一个矩形  
                    triangles[i] = j;
                    triangles[i + 1] = j + 1;
                    triangles[i + 2] = j + 2;
                    //第二个矩形  
                    triangles[i + 3] = j + 3;
                    triangles[i + 4] = j;
                    triangles[i + 5] = j + 2;
                }


                // Subtracting temp0 and temp1 also moves the caps by -(zPos+halfZLength) and
                // -(zPos-halfZLength) in Z, 0.06 apart when zPos is 0.
                Vector3d temp0 = new Vector3d(centerPt.x, centerPt.y, zPos + halfZLength);
                Vector3d temp1 = new Vector3d(centerPt.x, centerPt.y, zPos - halfZLength);
                vertices[0] = (Vector3d)minPt1 - temp0;
                vertices[1] = (Vector3d)minPt2 - temp0;
                vertices[2] = (Vector3d)maxPt2 - temp0;
                vertices[3] = (Vector3d)maxPt1 - temp0;

                // The back cap lists its corners in reverse so its triangles wind the other way.
                vertices[4] = (Vector3d)minPt2 - temp1;
                vertices[5] = (Vector3d)minPt1 - temp1;
                vertices[6] = (Vector3d)maxPt1 - temp1;
                vertices[7] = (Vector3d)maxPt2 - temp1;

                // The four side faces copy corners from the two caps so that each face gets its
                // own normals and UVs.
                vertices[8] = vertices[5];
                vertices[9] = vertices[4];
                vertices[10] = vertices[1];
                vertices[11] = vertices[0];
                vertices[12] = vertices[3];
                vertices[13] = vertices[2];
                vertices[14] = vertices[7];
                vertices[15] = vertices[6];
                vertices[16] = vertices[1];
                vertices[17] = vertices[4];
                vertices[18] = vertices[7];
                vertices[19] = vertices[2];
                vertices[20] = vertices[5];
                vertices[21] = vertices[0];
                vertices[22] = vertices[3];
                vertices[23] = vertices[6];

                for (int i = 0; i < normals.Length; i += 4)
                {
                    normals[i] = Vector3d.zero;
                }
                // Normals are fixed world axes chosen by index; 0 to 3 point back and 4 to 7
                // forward, matching the Z placement of the two caps.
                normals[0] = (Vector3d)Vector3.back;
                normals[1] = (Vector3d)Vector3.back;
                normals[2] = (Vector3d)Vector3.back;
                normals[3] = (Vector3d)Vector3.back;
                normals[4] = (Vector3d)Vector3.forward;
                normals[5] = (Vector3d)Vector3.forward;
                normals[6] = (Vector3d)Vector3.forward;
                normals[7] = (Vector3d)Vector3.forward;
                normals[8] = (Vector3d)Vector3.left;
                normals[9] = (Vector3d)Vector3.left;
                normals[10] = (Vector3d)Vector3.left;
                normals[11] = (Vector3d)Vector3.left;
                normals[12] = (Vector3d)Vector3.right;
                normals[13] = (Vector3d)Vector3.right;
                normals[14] = (Vector3d)Vector3.right;
                normals[15] = (Vector3d)Vector3.right;
                normals[16] = (Vector3d)Vector3.up;
                normals[17] = (Vector3d)Vector3.up;
                normals[18] = (Vector3d)Vector3.up;
                normals[19] = (Vector3d)Vector3.up;
                normals[20] = (Vector3d)Vector3.down;
                normals[21] = (Vector3d)Vector3.down;
                normals[22] = (Vector3d)Vector3.down;
                normals[23] = (Vector3d)Vector3.down;
                //1--2为纵档的长度 2--3为横档的宽度
                uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] = new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1], new Vector2d(verticalLine.GetProjectction(v0).X, verticalLine.GetProjectction(v0).Y)));
                uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] = uvs[21] = new Vector2d(0, 0);
                uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] = uvs[22] = new Vector2d(0, Vector2d.Distance((Vector2d)vertices[1], (Vector2d)vertices[2]));
                uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] = uvs[23] = new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1], new Vector2d(verticalLine.GetProjectction(v3).X, verticalLine.GetProjectction(v3).Y)));

                //uv应该按比例分  减去半个Z距离
                double barLengthMin = Vector2d.Distance((Vector2d)vertices[3], new Vector2d(verticalLine.GetProjectction(v3)));
                // The strip runs front cap, side face, back cap, side face; width 0.05 gives 0.16,
                // with 0.05 and 0.03 as the cap and side shares.
                double barLengthMinZ = barLengthMin * 2 + halfZLength * 2;
                uvs[1].x = uvs[2].x = 0;
                // With width 0.05 the u breaks are 0, 0.3125, 0.5, 0.8125 and 1.
                uvs[0].x = uvs[3].x = uvs[21].x = uvs[22].x = barLengthMin / barLengthMinZ;
                uvs[5].x = uvs[6].x = uvs[20].x = uvs[23].x = (barLengthMin + halfZLength) / barLengthMinZ;
                uvs[4].x = uvs[7].x = uvs[17].x = uvs[18].x = (barLengthMin * 2 + halfZLength) / barLengthMinZ;
                uvs[16].x = uvs[19].x = 1;
            }
        }
        protected void ReCalVertices_Arc()
        {
            return;
        }
    }
}
