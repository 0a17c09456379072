/*
 * Builds the mesh of one bar lying between a start and an end index on two parallel point lists,
 * an outer and an inner outline. Cal sets centerPt, then builds either a straight quad or a
 * 32-segment arc strip into inherited vertex, triangle, uv, normal and outline arrays. In
 * three-dimensional show mode every quad becomes a six-faced box. ReCal reruns Cal and loads the
 * result into the attached object's mesh, collider and AnyBarSelfMgr. The arc helpers read the
 * centerPt that Cal sets, so Cal must run before the side-point methods are used on an arc.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class SashLinePressBar : BarBase
    {
        /// <summary>
        /// Indexes into both point lists: the same index in ptOutList and ptInList gives the outer
        /// and inner corner of one end of the bar.
        /// </summary>
        protected int startIndex;
        protected int endIndex;

        /// <summary>
        /// 起点前的线条
        /// </summary>
        protected int preIndex;

        /// <summary>
        /// 终点后的线条
        /// </summary>
        protected int nextIndex;

        /// <summary>
        /// 外沿点众
        /// </summary>
        protected List<Vector2d> ptOutList;

        /// <summary>
        /// 内部点众
        /// </summary>
        protected List<Vector2d> ptInList;

        /// <summary>
        /// Depth of the bar. It is added, with VirtualSunHouseHelper.LineBarOffset, to the z of the
        /// draw centre and of the attached object's position. The constructor replaces the initial
        /// value.
        /// </summary>
        double zPos = 0.0f;

        /// <summary>
        /// Half the depth of the box built in three-dimensional show mode. The box faces sit at z =
        /// -halfZLength and z = +halfZLength around the bar's local origin. The constructor
        /// replaces the initial value.
        /// </summary>
        double halfZLength = 0.035;

        public SashLinePressBar(FrameBase _frameBase, List<Vector2d> _ptOutList, List<Vector2d> _ptInList, int _startIndex, int _endIndex, double _heightM, double _barWidthM, double _zPos, double _halfZLength)
            : base(_heightM, _barWidthM)
        {
            typeName = GetType().Name;
            ownFrame = _frameBase;

            // Only the list references are stored, so later changes to the caller's lists change
            // what this bar builds on its next Cal.
            ptOutList = _ptOutList;
            ptInList = _ptInList;

            startIndex = _startIndex;
            endIndex = _endIndex;
            zPos = _zPos;
            halfZLength = _halfZLength;

            // PtCount reads ptOutList, so the lists must be assigned above before this
            // wrap-around. The neighbours wrap as on a closed ring: with 6 points, start 0 gives
            // preIndex 5 and end 5 gives nextIndex 0.
            preIndex = _startIndex - 1;
            if (preIndex < 0) { preIndex = PtCount - 1; }
            nextIndex = _endIndex + 1;
            if (nextIndex >= PtCount) { nextIndex = 0; }
        }

        /// <summary>
        /// 点集数量
        /// </summary>
        public int PtCount { get { return ptOutList.Count; } }

        /// <summary>
        /// Compares the chord between the outer start and end points with twice heightM. For
        /// example, a chord of 0.5 with heightM 0.3 gives 0.5 &lt; 0.6, so the result is true.
        /// </summary>
        public bool IsBigArc
        {
            get
            {
                var distance = Vector2d.Distance(GetOutPosition(startIndex), GetOutPosition(endIndex));
                return distance < heightM * 2 ? true : false;
            }
        }

        /// <summary>
        /// 获取绘制中心点
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            // The flat centre is lifted to the bar's depth plus the shared line-bar offset, the
            // same offset ReCal uses for the object position.
            get { return new Vector3d(centerPt.x, centerPt.y, 0) + new Vector3d(0, 0, zPos + VirtualSunHouseHelper.LineBarOffset); }
        }

        public double ZPos
        {
            get
            {
                return zPos;
            }
            set
            {
                zPos = value;
            }
        }

        /// <summary>
        /// 获取指定下标的点
        /// </summary>
        /// <param name="_index"></param>
        /// <returns></returns>
        public override Vector2d GetOutPosition(int _index)
        {
            // An out-of-range index returns zero instead of throwing, so a bad startIndex or
            // endIndex yields geometry built from the origin point.
            if (_index < 0 || _index >= PtCount) { return Vector2d.zero; }
            return ptOutList[_index];
        }

        /// <summary>
        /// 取得内点
        /// </summary>
        /// <param name="_index"></param>
        /// <returns></returns>
        public override Vector2d GetInPosition(int _index)
        {
            // Bounds are checked against the outer list's count, so ptInList needs at least as
            // many entries as ptOutList or the indexer below throws.
            if (_index < 0 || _index >= PtCount) { return Vector2d.zero; }
            return ptInList[_index];
        }

        /// <summary>
        /// 计算自身绘制的多边形
        /// </summary>
        public override void Cal()
        {
            Vector2d startPt = GetOutPosition(startIndex);
            Vector2d endPt = GetOutPosition(endIndex);
            //线条的中点 
            centerPt = 0.5 * (startPt + endPt);

            // centerPt must be set first. Both vertex builders subtract it to make the vertices
            // local, and the arc builder also passes it to GetLineUpPt.
            if (IsArcBar())
                ReCalVertices_Arc();
            else
                ReCalVertices_Rectangle();

            // p1M and p2M are the midpoints across the bar's width at its start and end. For
            // example, outer (0,0) and inner (0,0.1) give (0,0.05).
            p1M = 0.5f * (GetOutPosition(startIndex) + GetInPosition(startIndex));
            p2M = 0.5f * (GetOutPosition(endIndex) + GetInPosition(endIndex));
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        public override void ReCal()
        {
            // Geometry is rebuilt even when no object is attached; the mesh upload below runs only
            // when one exists.
            Cal();
            if (AttachObject != null)
            {
                MeshFilter mf = AttachObject.GetComponent<MeshFilter>();
                // A new Mesh is made each time from the double-precision arrays Cal filled.
                // Vertices are assigned before triangles because Unity checks triangle indexes
                // against the current vertex count.
                Mesh mesh = new Mesh();
                mesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                mesh.triangles = triangles;
                mesh.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                mesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                mf.mesh = mesh;
                MeshCollider meshc = AttachObject.GetComponent<MeshCollider>();
                if (meshc != null)
                {
                    // The collider gets the same mesh, so its shape follows the drawn bar.
                    meshc.sharedMesh = mesh;
                }
                // Vertices are relative to centerPt, so the object is moved to the centre and
                // pushed to the bar's depth.
                AttachObject.transform.position = CenterPt3 + new Vector3d(0, 0, zPos + VirtualSunHouseHelper.LineBarOffset);
                AnyBarSelfMgr script = AttachObject.GetComponentInChildren<AnyBarSelfMgr>();
                // The outline, 4 points for a straight bar and 66 for an arc, is handed to the
                // child AnyBarSelfMgr.
                script.Vertices = OutLineVertices;
            }
        }

        /// <summary>
        /// 获取barOut外点
        /// </summary>
        /// <returns></returns>
        public override List<Vector2d> GetBarOutSidePt()
        {
            List<Vector2d> rs = new List<Vector2d>();
            if (IsArcBar())
            {
                // For an arc the outer side is the sampled arc from the start point to the end
                // point, begun with the start point itself.
                var bbb = GetArcBarOutPt();
                rs.AddRange(bbb);
            }
            else
            {
                // For a straight bar the outer edge runs from the start point to the end point.
                rs.Add(GetOutPosition(startIndex));
                rs.Add(GetOutPosition(endIndex));
            }
            return rs;
        }

        /// <summary>
        /// 获取barIn内点
        /// </summary>
        /// <returns></returns>
        public override List<Vector2d> GetBarInSidePt()
        {
            List<Vector2d> rs = new List<Vector2d>();
            if (IsArcBar())
            {
                // Reversed so the inner edge runs from the end back to the start. Appended after
                // GetBarOutSidePt's list, it closes the bar's outline as one loop.
                List<Vector2d> ptList = GetArcBarInPt();
                ptList.Reverse();
                rs.AddRange(ptList);
            }
            else
            {
                // End first, for the same closing order as the arc case.
                rs.Add(GetInPosition(endIndex));
                rs.Add(GetInPosition(startIndex));
            }
            return rs;
        }

        #region Help

        /// <summary>
        /// 计算bar外点
        /// </summary>
        protected List<Vector2d> GetArcBarOutPt()
        {
            // Returns null rather than an empty list for a straight bar.
            if (!IsArcBar()) { return null; }
            List<Vector2d> rs = new List<Vector2d>();
            // Four parts give five arc samples, from the end angle plus 4 parts down to the end
            // angle, the first one set to the start point itself.
            int partCount = 4;
            Vector2d pointA = GetOutPosition(startIndex);
            Vector2d pointB = GetOutPosition(endIndex);
            Vector2d pointA_In = GetInPosition(startIndex);
            Vector2d pointB_In = GetInPosition(endIndex);
            // Unlike GetArcBarInPt, this writes the shared fields topPtWorld, arcCenterPtWorld and
            // outRadiusM, which ReCalVertices_Arc also sets. The arc centre is derived from the
            // start, top and end points, and the radius is the distance from the centre to the top
            // point.
            topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pointA, pointB, centerPt, heightM);
            //计算外弧的半径
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pointA, topPtWorld, pointB);
            outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            double inRadius = outRadiusM - barWidthM;
            Vector2 baseline = new Vector2(1, 0);

            Vector2 vA_Out = pointA - arcCenterPtWorld;
            Vector2 vB_Out = pointB - arcCenterPtWorld;
            float angleA_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_Out));
            float angleB_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_Out));
            // Angles are in degrees. Adding 360 to A when it is below B makes A the larger angle,
            // so the samples can step down from A to B. For example, A at 30 and B at 330 become
            // 390 and 330, a 60-degree span cut into 15-degree parts and sampled at 390, 375, 360,
            // 345 and 330.
            if (angleA_Out < angleB_Out) { angleA_Out = angleA_Out + 360.0f; }
            float differAngle_Out = Mathf.Abs(angleA_Out - angleB_Out);
            var partAngle_Out = differAngle_Out / partCount;


            Vector2 vA_In = pointA_In - arcCenterPtWorld;
            Vector2 vB_In = pointB_In - arcCenterPtWorld;
            float angleA_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_In));
            float angleB_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_In));
            if (angleA_In < angleB_In) { angleA_In = angleA_In + 360.0f; }
            float differAngle_In = Mathf.Abs(angleA_In - angleB_In);
            var partAngle_In = differAngle_In / partCount;


            // i counts down from 4, so the list runs from the start side to the end side. Each
            // sample is placed on the outer radius and shifted back to world coordinates by adding
            // the arc centre.
            for (int i = partCount; i >= 0; i--)
            {
                var oneRad = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_Out + i * partAngle_Out);
                var outSidePt = new Vector2d(outRadiusM * System.Math.Cos(oneRad), outRadiusM * System.Math.Sin(oneRad));
                rs.Add(outSidePt + arcCenterPtWorld);
            }
            rs[0] = pointA;
            return rs;
        }

        /// <summary>
        /// 计算bar内点
        /// </summary>
        protected List<Vector2d> GetArcBarInPt()
        {
            // Returns null for a straight bar.
            if (!IsArcBar()) { return null; }
            List<Vector2d> rs = new List<Vector2d>();
            int partCount = 4;
            Vector2d pointA = GetOutPosition(startIndex);
            Vector2d pointB = GetOutPosition(endIndex);
            Vector2d pointA_In = GetInPosition(startIndex);
            Vector2d pointB_In = GetInPosition(endIndex);
            // Recomputes the same top point, centre and radius as GetArcBarOutPt, but into locals,
            // leaving the shared fields untouched.
            Vector2d topPtWorld_1 = VirtualSunHouseHelper.GetLineUpPt(pointA, pointB, centerPt, heightM);
            //计算外弧的半径
            Vector2d arcCenterPtWorld_1 = VirtualSunHouseHelper.GetArcCenterPt(pointA, topPtWorld_1, pointB);
            float outRadiusM_1 = Vector2.Distance(arcCenterPtWorld_1, topPtWorld_1);
            // The inner arc radius is the outer radius minus the bar width; radius 2.0 and width
            // 0.06 give 1.94.
            double inRadius = outRadiusM_1 - barWidthM;
            Vector2 baseline = new Vector2(1, 0);

            Vector2 vA_Out = pointA - arcCenterPtWorld_1;
            Vector2 vB_Out = pointB - arcCenterPtWorld_1;
            float angleA_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_Out));
            float angleB_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_Out));
            if (angleA_Out < angleB_Out) { angleA_Out = angleA_Out + 360.0f; }
            float differAngle_Out = Mathf.Abs(angleA_Out - angleB_Out);
            var partAngle_Out = differAngle_Out / partCount;


            Vector2 vA_In = pointA_In - arcCenterPtWorld_1;
            Vector2 vB_In = pointB_In - arcCenterPtWorld_1;
            float angleA_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_In));
            float angleB_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_In));
            // Inner angles are measured to the inner corner points, so the inner samples start at
            // the inner start point's angle rather than the outer one.
            if (angleA_In < angleB_In) { angleA_In = angleA_In + 360.0f; }
            float differAngle_In = Mathf.Abs(angleA_In - angleB_In);
            var partAngle_In = differAngle_In / partCount;
            // Five samples run from the start side to the end side on the inner radius. The first
            // is then replaced by the inner start point itself.
            for (int i = partCount; i >= 0; i--)
            {
                var oneRad = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_In + i * partAngle_In);
                var inSidePt = new Vector2d(inRadius * System.Math.Cos(oneRad), inRadius * System.Math.Sin(oneRad));
                rs.Add(inSidePt + arcCenterPtWorld_1);
            }
            rs[0] = pointA_In;
            return rs;
        }

        /// <summary>
        /// 重新计算直线Bar的顶点和三角形
        /// </summary>
        protected void ReCalVertices_Rectangle()
        {
            // The flat straight bar is one quad of outer start, outer end, inner end and inner
            // start, each relative to centerPt. Triangles (0,1,2) and (3,0,2) cover it.
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            uvs = new Vector2d[4];
            vertices[0] = outLineVertices[0] = GetOutPosition(startIndex) - centerPt;
            vertices[1] = outLineVertices[1] = GetOutPosition(endIndex) - centerPt;
            vertices[2] = outLineVertices[2] = GetInPosition(endIndex) - centerPt;
            vertices[3] = outLineVertices[3] = GetInPosition(startIndex) - centerPt;

            /**
             * 这个是竖条  ,如果想往横向的立面上贴纹理
             * 需要根据这条线条与横坐标正方向的夹角来确定
             */
            var unitPtA = new UnitPoint(vertices[0].x, vertices[0].y);
            var unitPtB = new UnitPoint(vertices[1].x, vertices[1].y);
            var unitPtC = new UnitPoint(vertices[2].x, vertices[2].y);
            var unitPtD = new UnitPoint(vertices[3].x, vertices[3].y);
            Line line_AB = new Line(unitPtA, unitPtB);
            // u is 0 on the outer edge and 1 on the inner edge. v is the distance from A measured
            // along line AB, so the texture scales with length. For example, A (-1,0), B (1,0) and
            // C (0.9,-0.05) give v 2 at B and 1.9 at C, since C projects to (0.9,0).
            uvs = new Vector2d[]
            {
            new Vector2d(0,0), //A
            new Vector2d(0,Vector2d.Distance(vertices[0],vertices[1])), //B
            new Vector2d(1,Vector2d.Distance(vertices[0],new Vector2d( line_AB.GetProjectction(unitPtC).X,line_AB.GetProjectction(unitPtC).Y))), //C
            new Vector2d(1,Vector2d.Distance(vertices[0],new Vector2d( line_AB.GetProjectction(unitPtD).X,line_AB.GetProjectction(unitPtD).Y))) //D
            };

            #region 先构造成立体的状态
            // Three-dimensional mode replaces the flat arrays with a box of six faces of four
            // vertices each. The flat outLineVertices stay as they are.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                int triangle_num = 12 * 3;
                vertices = new Vector3d[24];
                normals = new Vector3d[24];
                uvs = new Vector2d[24];
                triangles = new int[triangle_num];
                // Each face uses the flat quad's pattern, triangles (0,1,2) and (3,0,2), shifted
                // by 4 per face. Six faces give 36 indexes.
                for (int i = 0, idx = 0; i < triangle_num; i += 6, idx += 4)
                {
                    triangles[i] = idx + 0;
                    triangles[i + 1] = idx + 1;
                    triangles[i + 2] = idx + 2;
                    triangles[i + 3] = idx + 3;
                    triangles[i + 4] = idx + 0;
                    triangles[i + 5] = idx + 2;
                }
                // Subtracting buttomJK places vertices at z = -halfZLength, and subtracting topJK
                // places them at z = +halfZLength, both around the bar centre.
                var buttomJK = new Vector3d(centerPt.x, centerPt.y, halfZLength);
                var topJK = new Vector3d(centerPt.x, centerPt.y, -halfZLength);

                vertices[0] = GetOutPosition(startIndex) - buttomJK;
                vertices[1] = GetOutPosition(endIndex) - buttomJK;
                vertices[2] = GetInPosition(endIndex) - buttomJK;
                vertices[3] = GetInPosition(startIndex) - buttomJK;

                // The far face lists its corners in the opposite order, so its triangles wind the
                // other way and face forward.
                vertices[4] = GetOutPosition(endIndex) - topJK;
                vertices[5] = GetOutPosition(startIndex) - topJK;
                vertices[6] = GetInPosition(startIndex) - topJK;
                vertices[7] = GetInPosition(endIndex) - topJK;

                // Vertices 8 to 23 reuse the eight corners above to form the four side faces. Each
                // face gets its own copies so it can carry its own normal and uv.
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
                // Each block of four gets one fixed axis normal: back, forward, left, right, up,
                // down in that order, matching the face blocks above.
                normals[0] = Vector3.back;
                normals[1] = Vector3.back;
                normals[2] = Vector3.back;
                normals[3] = Vector3.back;
                normals[4] = Vector3.forward;
                normals[5] = Vector3.forward;
                normals[6] = Vector3.forward;
                normals[7] = Vector3.forward;
                normals[8] = Vector3.left;
                normals[9] = Vector3.left;
                normals[10] = Vector3.left;
                normals[11] = Vector3.left;
                normals[12] = Vector3.right;
                normals[13] = Vector3.right;
                normals[14] = Vector3.right;
                normals[15] = Vector3.right;
                normals[16] = Vector3.up;
                normals[17] = Vector3.up;
                normals[18] = Vector3.up;
                normals[19] = Vector3.up;
                normals[20] = Vector3.down;
                normals[21] = Vector3.down;
                normals[22] = Vector3.down;
                normals[23] = Vector3.down;
                // A
                //正面
                var pointA = new Vector2d(0, 0);
                // All six faces start from the flat quad's uv corners. The u values of the faces
                // at indexes 0 to 15 are rewritten below.
                uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] = pointA;
                //B
                var pointB = new Vector2d(0, Vector2d.Distance(vertices[0], vertices[1]));
                uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] = uvs[21] = pointB;
                //C
                var pointC = new Vector2d(1, Vector2d.Distance(vertices[0], new Vector2d(line_AB.GetProjectction(unitPtC).X, line_AB.GetProjectction(unitPtC).Y)));
                uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] = uvs[22] = pointC;
                //D
                var pointD = new Vector2d(1, Vector2d.Distance(vertices[0], new Vector2d(line_AB.GetProjectction(unitPtD).X, line_AB.GetProjectction(unitPtD).Y)));
                uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] = uvs[23] = pointD;
                // horDis is the bar's width across AB, measured from the inner start point to its
                // projection on AB. whole adds two widths and two halfZLength values.
                double horDis = Vector2d.Distance(vertices[3], new Vector2d(line_AB.GetProjectction(unitPtD)));
                double whole = horDis * 2 + halfZLength * 2;
                uvs[0].x = uvs[1].x = 0;
                // The four faces at indexes 0 to 15 are laid side by side in u, with breakpoints
                // at 0, horDis/whole, (horDis+halfZLength)/whole, (2·horDis+halfZLength)/whole and
                // 1. For example, horDis 0.05 and halfZLength 0.035 give whole 0.17 and
                // breakpoints 0, 0.294, 0.5, 0.794 and 1. The up and down faces keep u values of 0
                // and 1.
                uvs[2].x = uvs[3].x = uvs[12].x = uvs[13].x = (horDis) / whole;
                uvs[6].x = uvs[7].x = uvs[14].x = uvs[15].x = (horDis + halfZLength) / whole;
                uvs[4].x = uvs[5].x = uvs[8].x = uvs[9].x = (horDis * 2 + halfZLength) / whole;
                uvs[10].x = uvs[11].x = 1;
            }
            #endregion
        }

        /// <summary>
        /// 重新计算Arc的顶点和三角形
        /// </summary>
        protected void ReCalVertices_Arc()
        {
            // 32 segments of 4 vertices give 128 vertices, and 6 indexes per segment give 192
            // triangle indexes.
            int vertexCount = 32 * 4;
            int triangle_num = 48 * 4;
            int partCount = 32;
            normals = new Vector3d[vertexCount];
            triangles = new int[triangle_num];
            Vector3d[] _vertices = new Vector3d[vertexCount];
            Vector2d[] _uvs = new Vector2d[vertexCount];

            Vector2d pointA = GetOutPosition(startIndex);
            Vector2d pointB = GetOutPosition(endIndex);
            Vector2d pointA_In = GetInPosition(startIndex);
            Vector2d pointB_In = GetInPosition(endIndex);
            // Writes the shared fields topPtWorld, arcCenterPtWorld and outRadiusM, which stay set
            // after Cal.
            topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pointA, pointB, centerPt, heightM);
            //计算外弧的半径
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pointA, topPtWorld, pointB);
            outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            double inRadius = outRadiusM - barWidthM;
            Vector2 baseline = new Vector2(1, 0);

            //要分成32份
            Vector2 vA_Out = pointA - arcCenterPtWorld;
            Vector2 vB_Out = pointB - arcCenterPtWorld;
            float angleA_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_Out));
            float angleB_Out = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_Out));
            // The angles are lifted as in GetArcBarOutPt, but the span is cut into 32 parts; a
            // 60-degree span gives 1.875 degrees per part.
            if (angleA_Out < angleB_Out) { angleA_Out = angleA_Out + 360.0f; }
            float differAngle_Out = Mathf.Abs(angleA_Out - angleB_Out);
            var partAngle_Out = differAngle_Out / partCount;

            Vector2 vA_In = pointA_In - arcCenterPtWorld;
            Vector2 vB_In = pointB_In - arcCenterPtWorld;
            float angleA_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vA_In));
            float angleB_In = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(baseline, vB_In));
            if (angleA_In < angleB_In) { angleA_In = angleA_In + 360.0f; }
            float differAngle_In = Mathf.Abs(angleA_In - angleB_In);
            var partAngle_In = differAngle_In / partCount;

            // Segment i runs from i parts down to i-1 parts above B's angle, so the first segment
            // starts at A's side and the last ends at B's. Each quad is inner begin, outer begin,
            // outer end, inner end, relative to centerPt.
            int j = 0;
            //数组赋值
            for (int i = partCount; i > 0; i--)
            {
                var oneRad_Begin = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_Out + i * partAngle_Out);
                var oneRad_End = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_Out + (i - 1) * partAngle_Out);

                var oneRad_Begin_In = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_In + i * partAngle_In);
                var oneRad_End_In = VirtualSunHouseHelper.ConvertDegreesToRadians(angleB_In + (i - 1) * partAngle_In);
                Vector2d itemPoint_Begin_In = new Vector2d(inRadius * System.Math.Cos(oneRad_Begin_In), inRadius * System.Math.Sin(oneRad_Begin_In));
                Vector2d itemPoint_Begin_Out = new Vector2d(outRadiusM * System.Math.Cos(oneRad_Begin), outRadiusM * System.Math.Sin(oneRad_Begin));
                Vector2d itemPoint_End_In = new Vector2d(inRadius * System.Math.Cos(oneRad_End_In), inRadius * System.Math.Sin(oneRad_End_In));
                Vector2d itemPoint_End_Out = new Vector2d(outRadiusM * System.Math.Cos(oneRad_End), outRadiusM * System.Math.Sin(oneRad_End));

                _vertices[j] = (itemPoint_Begin_In + arcCenterPtWorld - centerPt);
                _vertices[j + 1] = (itemPoint_Begin_Out + arcCenterPtWorld - centerPt);
                _vertices[j + 2] = (itemPoint_End_Out + arcCenterPtWorld - centerPt);
                _vertices[j + 3] = (itemPoint_End_In + arcCenterPtWorld - centerPt);

                // v is the arc length from A: the angle between the vertex's direction and the
                // direction to A, converted to radians and multiplied by that vertex's radius. For
                // example, an outer vertex 45 degrees from A on radius 2 gets v = 2 × 0.785 =
                // 1.571. u is 1 on the inner edge and 0 on the outer edge.
                Vector2 ok = pointA - arcCenterPtWorld;
                var localRadians = VirtualSunHouseHelper.AngleBetween((Vector2)(new Vector2d(_vertices[j].x, _vertices[j].y) + centerPt - arcCenterPtWorld), ok);
                var aa = inRadius * VirtualSunHouseHelper.ConvertDegreesToRadians(localRadians);
                var localRadians_1 = VirtualSunHouseHelper.AngleBetween((Vector2)(new Vector2d(_vertices[j + 1].x, _vertices[j + 1].y) + centerPt - arcCenterPtWorld), ok);
                var aa_1 = outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(localRadians_1);
                var localRadians_2 = VirtualSunHouseHelper.AngleBetween((Vector2)(new Vector2d(_vertices[j + 2].x, _vertices[j + 2].y) + centerPt - arcCenterPtWorld), ok);
                var aa_2 = outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(localRadians_2);
                var localRadians_3 = VirtualSunHouseHelper.AngleBetween((Vector2)(new Vector2d(_vertices[j + 3].x, _vertices[j + 3].y) + centerPt - arcCenterPtWorld), ok);
                var aa_3 = inRadius * VirtualSunHouseHelper.ConvertDegreesToRadians(localRadians_3);

                _uvs[j] = new Vector2(1, (float)aa);
                _uvs[j + 1] = new Vector2(0, (float)aa_1);
                _uvs[j + 2] = new Vector2(0, (float)aa_2);
                _uvs[j + 3] = new Vector2(1, (float)aa_3);
                j += 4;
            }
            //数组赋值
            List<Vector3d> _outLineVertices = new List<Vector3d>();
            for (int i = 0, _index = 0; i < 32; i += 1, _index += 4)
            {
                _outLineVertices.Add(_vertices[_index + 1]);
                if (i == 31)
                {
                    _outLineVertices.Add(_vertices[_index + 2]);
                }
            }

            for (int i = 31, _index = _vertices.Length - 4; i >= 0; i -= 1, _index -= 4)
            {
                _outLineVertices.Add(_vertices[_index + 3]);
                if (i == 0)
                {
                    _outLineVertices.Add(_vertices[_index + 0]);
                }
            }
            outLineVertices = _outLineVertices.ToArray();
            // In three-dimensional mode this array is replaced by a larger one below.
            for (int i = 0; i < 32 * 4; ++i)
            {
                normals[i] = Vector3.back;
            }

            #region 构造立体形状
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                // Each of the 32 segments becomes its own six-faced box, giving 768 vertices and
                // 1152 triangle indexes.
                vertexCount = 32 * 4 * 6;
                triangle_num = 48 * 4 * 6;
                vertices = new Vector3d[vertexCount];
                normals = new Vector3d[vertexCount];
                triangles = new int[triangle_num];
                uvs = new Vector2d[vertexCount];
                // As with the straight bar, the box is centred on z = 0 locally and the depth
                // comes from the object position set in ReCal.
                var backCenterPt = new Vector3d(0, 0, -halfZLength);
                var frontCenterPt = new Vector3d(0, 0, halfZLength);
                // For each segment the 24 vertices follow the straight bar's box layout: the back
                // face, the reversed front face, then four side faces built from copies of those
                // corners.
                for (int i = 0, idx = 0; i < _vertices.Length; i += 4, idx += 24)
                {
                    vertices[idx] = _vertices[i] + backCenterPt;
                    vertices[idx + 1] = _vertices[i + 1] + backCenterPt;
                    vertices[idx + 2] = _vertices[i + 2] + backCenterPt;
                    vertices[idx + 3] = _vertices[i + 3] + backCenterPt;

                    vertices[idx + 4] = _vertices[i + 1] + frontCenterPt;
                    vertices[idx + 5] = _vertices[i] + frontCenterPt;
                    vertices[idx + 6] = _vertices[i + 3] + frontCenterPt;
                    vertices[idx + 7] = _vertices[i + 2] + frontCenterPt;

                    vertices[idx + 8] = vertices[idx + 5];
                    vertices[idx + 9] = vertices[idx + 4];
                    vertices[idx + 10] = vertices[idx + 1];
                    vertices[idx + 11] = vertices[idx];
                    vertices[idx + 12] = vertices[idx + 3];
                    vertices[idx + 13] = vertices[idx + 2];
                    vertices[idx + 14] = vertices[idx + 7];
                    vertices[idx + 15] = vertices[idx + 6];
                    vertices[idx + 16] = vertices[idx + 1];
                    vertices[idx + 17] = vertices[idx + 4];
                    vertices[idx + 18] = vertices[idx + 7];
                    vertices[idx + 19] = vertices[idx + 2];
                    vertices[idx + 20] = vertices[idx + 5];
                    vertices[idx + 21] = vertices[idx];
                    vertices[idx + 22] = vertices[idx + 3];
                    vertices[idx + 23] = vertices[idx + 6];

                    // The front and back faces take the segment's flat uvs, with the front
                    // reordered like its corners. The side faces copy the back face's four uvs
                    // instead of getting their own.
                    uvs[idx] = _uvs[i];
                    uvs[idx + 1] = _uvs[i + 1];
                    uvs[idx + 2] = _uvs[i + 2];
                    uvs[idx + 3] = _uvs[i + 3];
                    uvs[idx + 4] = _uvs[i + 1];
                    uvs[idx + 5] = _uvs[i];
                    uvs[idx + 6] = _uvs[i + 3];
                    uvs[idx + 7] = _uvs[i + 2];
                    uvs[idx + 8] = uvs[idx];
                    uvs[idx + 9] = uvs[idx + 1];
                    uvs[idx + 10] = uvs[idx + 2];
                    uvs[idx + 11] = uvs[idx + 3];
                    uvs[idx + 12] = uvs[idx];
                    uvs[idx + 13] = uvs[idx + 1];
                    uvs[idx + 14] = uvs[idx + 2];
                    uvs[idx + 15] = uvs[idx + 3];
                    uvs[idx + 16] = uvs[idx];
                    uvs[idx + 17] = uvs[idx + 1];
                    uvs[idx + 18] = uvs[idx + 2];
                    uvs[idx + 19] = uvs[idx + 3];
                    uvs[idx + 20] = uvs[idx];
                    uvs[idx + 21] = uvs[idx + 1];
                    uvs[idx + 22] = uvs[idx + 2];
                    uvs[idx + 23] = uvs[idx + 3];
                }
                // Every block of four gets the same fixed-axis normals as the straight bar's box.
                for (int i = 0; i < vertices.Length; i += 24)
                {
                    normals[i] = Vector3.back;
                    normals[i + 1] = Vector3.back;
                    normals[i + 2] = Vector3.back;
                    normals[i + 3] = Vector3.back;
                    normals[i + 4] = Vector3.forward;
                    normals[i + 5] = Vector3.forward;
                    normals[i + 6] = Vector3.forward;
                    normals[i + 7] = Vector3.forward;
                    normals[i + 8] = Vector3.left;
                    normals[i + 9] = Vector3.left;
                    normals[i + 10] = Vector3.left;
                    normals[i + 11] = Vector3.left;
                    normals[i + 12] = Vector3.right;
                    normals[i + 13] = Vector3.right;
                    normals[i + 14] = Vector3.right;
                    normals[i + 15] = Vector3.right;
                    normals[i + 16] = Vector3.up;
                    normals[i + 17] = Vector3.up;
                    normals[i + 18] = Vector3.up;
                    normals[i + 19] = Vector3.up;
                    normals[i + 20] = Vector3.down;
                    normals[i + 21] = Vector3.down;
                    normals[i + 22] = Vector3.down;
                    normals[i + 23] = Vector3.down;
                }

            }
            #endregion
            else
            {
                // Flat mode uses the 128-vertex strip from above, with all normals pointing back.
                vertices = _vertices.Clone() as Vector3d[];
                uvs = _uvs.Clone() as Vector2d[];
                for (int i = 0; i < 32 * 4; ++i)
                {
                    normals[i] = Vector3.back;
                }
            }
            //三角面的索引
            for (int i = 0, _index = 0; i < triangle_num; i += 6, _index += 4)
            {
                triangles[i] = _index + 0;
                triangles[i + 1] = _index + 1;
                triangles[i + 2] = _index + 2;
                triangles[i + 3] = _index + 2;
                triangles[i + 4] = _index + 3;
                triangles[i + 5] = _index + 0;
            }
        }
        #endregion
    }
}
