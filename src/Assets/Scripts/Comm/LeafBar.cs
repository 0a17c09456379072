/*
 * Builds the geometry of one ring segment lying between two boundary polylines: an outer list and
 * an inner list that share indices. The segment covers the stretch from startIndex to endIndex.
 * Cal sets centerPt to the midpoint of the two outer end points. It then lets the base class's
 * IsArcBar choose between a straight quad and a 32-slice arch, filling vertices, triangles,
 * normals, uvs and outLineVertices relative to that centre. Arch shapes come from a top point that
 * the helper derives from the outer chord and heightM, plus the helper's arc centre for the outer
 * ends and that top point. GetBarOutSidePt and GetBarInSidePt return world-space points whose
 * concatenation runs from outer start to outer end, then from inner end back to inner start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 环型结构的扇形
    /// </summary>
    public class LeafBar : BarBase
    {
        /// <summary>
        /// Indices into both point lists. preIndex and nextIndex are the neighbours just outside
        /// startIndex..endIndex, wrapping around the ends of the list.
        /// </summary>
        protected int startIndex;
        protected int endIndex;
        protected int preIndex;
        protected int nextIndex;

        /// <summary>
        /// Outer boundary points. Its Count is PtCount, the bound that both GetOutPosition and
        /// GetInPosition check.
        /// </summary>
        private List<Vector2d> ptOutList;

        /// <summary>
        /// Keeps references to the given lists rather than copies, so later edits to those lists
        /// show up in this bar. Neighbour indices wrap: with 10 points, startIndex 0 gives preIndex
        /// 9 and endIndex 9 gives nextIndex 0. zPos and halfZLength keep their field defaults here.
        /// </summary>
        public LeafBar(FrameBase _frameBase, List<Vector2d> _ptOutList, List<Vector2d> _ptInList, int _startIndex, int _endIndex, double _heightM, double _barWidthM)
            : base(_heightM, _barWidthM)
        {
            this.typeName = this.GetType().Name;
            ownFrame = _frameBase;
            ptOutList = _ptOutList;
            ptInList = _ptInList;
            startIndex = _startIndex;
            endIndex = _endIndex;
            preIndex = _startIndex - 1;
            if (preIndex < 0)
            {
                preIndex = PtCount - 1;
            }
            nextIndex = _endIndex + 1;
            if (nextIndex >= PtCount)
            {
                nextIndex = 0;
            }
        }

        /// <summary>
        /// Same setup as the other constructor, plus zPos, which DrawCenterPt3 uses, and
        /// halfZLength, the half-thickness of the 3D rectangle slab.
        /// </summary>
        public LeafBar(FrameBase _frameBase, List<Vector2d> _ptOutList, List<Vector2d> _ptInList, int _startIndex, int _endIndex, double _heightM, double _barWidthM, double _zPos, double _halfZlength)
            : base(_heightM, _barWidthM)
        {
            this.typeName = this.GetType().Name;
            ownFrame = _frameBase;
            ptOutList = _ptOutList;
            ptInList = _ptInList;
            startIndex = _startIndex;
            endIndex = _endIndex;
            preIndex = _startIndex - 1;
            if (preIndex < 0)
            {
                preIndex = PtCount - 1;
            }
            nextIndex = _endIndex + 1;
            if (nextIndex >= PtCount)
            {
                nextIndex = 0;
            }
            zPos = _zPos;
            halfZLength = _halfZlength;
        }

        /// <summary>
        /// Inner boundary points, paired by index with ptOutList. GetInPosition bounds-checks
        /// against the outer count, so this list needs at least as many entries as the outer one.
        /// </summary>
        private List<Vector2d> ptInList;
        //DryWall专用Z坐标点
        private double zPos = 0.0;
        //三维模式下的半厚度
        private double halfZLength = 0.04;

        /// <summary>
        /// Taken from the outer list. The constructors use it only once for the wrap, so replacing
        /// PtOutList later does not move preIndex or nextIndex.
        /// </summary>
        public int PtCount { get { return ptOutList.Count; } }
        /// <summary>
        /// 是否是高拱度弯曲结构
        /// </summary>
        public bool IsBigArc
        {
            get
            {
                // True when the outer chord is shorter than twice heightM; for example, a chord of
                // 1.0 with heightM 0.6 gives 1.0 < 1.2, which is true.
                return Vector2.Distance(GetOutPosition(startIndex), GetOutPosition(endIndex)) < heightM * 2 ? true : false;
            }
        }
        public List<Vector2d> PtOutList
        {
            get
            {
                return ptOutList;
            }

            // Replaces only the list reference; geometry built earlier stays as it is until Cal
            // runs again.
            set
            {
                ptOutList = value;
            }
        }

        public List<Vector2d> PtInList
        {
            get
            {
                return ptInList;
            }

            set
            {
                ptInList = value;
            }
        }

        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Lifts the 2D centre from the last Cal into 3D at zPos.
                return new Vector3d(centerPt.x, centerPt.y, zPos);
            }
        }

        /// <summary>
        /// Z坐标
        /// </summary>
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

        public override Vector2d GetOutPosition(int _index)
        {
            // Out-of-range indices yield Vector2d.zero instead of throwing, so a bad index places
            // its point at the origin.
            if (_index < 0 || _index >= PtCount)
            {
                return Vector2d.zero;
            }
            return ptOutList[_index];
        }

        public override Vector2d GetInPosition(int _index)
        {
            // Checks against PtCount, the outer list's count, not ptInList's own size.
            if (_index < 0 || _index >= PtCount)
            {
                return Vector2d.zero;
            }
            return ptInList[_index];
        }

        /// <summary>
        /// 计算具体参数
        /// </summary>
        public override void Cal()
        {
            // The centre is the midpoint of the outer chord. Every vertex built below is stored
            // relative to it, so it must be set before either builder runs.
            Vector2d p1OutM = GetOutPosition(startIndex);
            Vector2d p2OutM = GetOutPosition(endIndex);
            centerPt = 0.5 * (p1OutM + p2OutM);
            if (IsArcBar())
            {
                ReCalVertices_Arc();
            }
            else
            {
                ReCalVertices_Rectangle();
            }
            // p1M and p2M are the mid-width points at each end, halfway between the outer and
            // inner boundary points.
            p1M = 0.5 * (GetOutPosition(startIndex) + GetInPosition(startIndex));
            p2M = 0.5 * (GetOutPosition(endIndex) + GetInPosition(endIndex));
        }

        /// <summary>
        /// 获取拱型外边界点
        /// </summary>
        /// <returns></returns>
        public override List<Vector2d> GetBarOutSidePt()
        {
            // Returns world-space points, not centre-relative ones: the arch gives 33 points from
            // outer start to outer end, and the straight case gives just those two end points.
            List<Vector2d> listTmp = new List<Vector2d>();
            if (IsArcBar())
            {
                List<Vector2d> tmpList = GetArcBarOutPt();
                listTmp.AddRange(tmpList);
                return listTmp;
            }
            else
            {
                listTmp.Add(GetOutPosition(startIndex));
                listTmp.Add(GetOutPosition(endIndex));
                return listTmp;
            }
        }

        /// <summary>
        /// 获取拱型内边界点
        /// </summary>
        /// <returns></returns>
        public override List<Vector2d> GetBarInSidePt()
        {
            List<Vector2d> listTmp = new List<Vector2d>();
            if (IsArcBar())
            {
                List<Vector2d> tmpList = GetArcBarInPt();
                // Reversed so the inner side runs from end back to start; appended after the
                // outside points, this closes the outline in one direction.
                tmpList.Reverse();
                listTmp.AddRange(tmpList);
                return listTmp;
            }
            else
            {
                // End first, then start, mirroring the reversal in the arc branch.
                listTmp.Add(GetInPosition(endIndex));
                listTmp.Add(GetInPosition(startIndex));
                return listTmp;
            }
        }

        /// <summary>
        /// Returns null when the base does not treat this bar as an arch. Otherwise it samples the
        /// outer circle at 33 points, and as a side effect it overwrites the shared fields
        /// topPtWorld, arcCenterPtWorld and outRadiusM.
        /// </summary>
        protected List<Vector2d> GetArcBarOutPt()
        {
            if (!IsArcBar()) { return null; }

            List<Vector2d> returnList = new List<Vector2d>();

            Vector2d p1Out = GetOutPosition(startIndex);
            Vector2d p2Out = GetOutPosition(endIndex);
            Vector2d p1M = GetInPosition(startIndex);
            Vector2d p2M = GetInPosition(endIndex);

            Vector2d centerP = 0.5 * (p1Out + p2Out);
            topPtWorld = VirtualSunHouseHelper.GetLineUpPt(p1Out, p2Out, centerP, heightM);
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(p1Out, topPtWorld, p2Out);
            // The outer radius is the distance from the arc centre to the top point.
            outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            double inRadiusWorld = outRadiusM - barWidthM;
            //拱型外部结构
            Vector2 xMaxWorld = new Vector2(1, 0);
            Vector2 startWorld = p1Out - arcCenterPtWorld;
            Vector2 endWorld = p2Out - arcCenterPtWorld;
            float angleStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startWorld));
            float angleEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endWorld));
            // Polar angles are in degrees from the +x axis. If the start angle is smaller, 360 is
            // added so that start exceeds end and the sweep runs from start down to end. Example:
            // start 30 and end 150 become 390 and 150, a 240 degree sweep in steps of 7.5; start
            // 150 and end 30 give 120 degrees in steps of 3.75.
            if (angleStart < angleEnd)
            {
                angleStart = angleStart + 360;
            }
            float angleOutTotal = System.Math.Abs(angleStart - angleEnd); //极角差值
            // 32 equal steps give 33 sample angles, both ends included.
            float angleOut = angleOutTotal / 32;
            //拱型外部结构

            //拱型内部结构
            Vector2 startInWorld = p1M - arcCenterPtWorld;
            Vector2 endInWorld = p2M - arcCenterPtWorld;
            float angleInStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startInWorld));
            float angleInEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endInWorld));
            if (angleInStart < angleInEnd)
            {
                angleInStart = angleInStart + 360;
            }
            float angleInTotal = System.Math.Abs(angleInStart - angleInEnd); //极角差值
            float angleIn = angleInTotal / 32;
            //拱型内部结构

            //从起点到终点获取外边界点集
            for (int i = 32; i >= 0; i--)
            {
                // i runs from 32 down to 0, so the first angle is angleEnd plus the full sweep,
                // which is the start angle, and the points run from the start end to the end end.
                double radiansOut = VirtualSunHouseHelper.ConvertDegreesToRadians(angleEnd + i * angleOut);
                Vector2d pOut = new Vector2d(outRadiusM * System.Math.Cos(radiansOut), outRadiusM * System.Math.Sin(radiansOut));
                returnList.Add(pOut + arcCenterPtWorld);
            }

            return returnList;
        }

        /// <summary>
        /// Repeats the arch construction of GetArcBarOutPt but keeps the top point, centre and
        /// radius in locals, so it leaves the shared fields untouched. Returns null when the bar is
        /// not an arch.
        /// </summary>
        protected List<Vector2d> GetArcBarInPt()
        {
            if (!IsArcBar()) { return null; }

            List<Vector2d> returnList = new List<Vector2d>();

            Vector2d p1Out = GetOutPosition(startIndex);
            Vector2d p2Out = GetOutPosition(endIndex);
            Vector2d p1M = GetInPosition(startIndex);
            Vector2d p2M = GetInPosition(endIndex);

            Vector2d centerP = 0.5 * (p1Out + p2Out);
            Vector2d topPtWorld = VirtualSunHouseHelper.GetLineUpPt(p1Out, p2Out, centerP, heightM);
            Vector2d arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(p1Out, topPtWorld, p2Out);
            float inRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            // The local named outRadiusM holds the smaller radius, the centre-to-top distance
            // minus barWidthM, and it is the radius the loop below uses.
            double outRadiusM = inRadiusM - barWidthM;

            //拱型外部结构
            Vector2 xMaxWorld = new Vector2(1, 0);
            Vector2 startWorld = p1Out - arcCenterPtWorld;
            Vector2 endWorld = p2Out - arcCenterPtWorld;
            float angleStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startWorld));
            float angleEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endWorld));
            if (angleStart < angleEnd)
            {
                angleStart = angleStart + 360;
            }
            float angleOutTotal = System.Math.Abs(angleStart - angleEnd); //极角差值
            float angleOut = angleOutTotal / 32;
            //拱型外部结构

            //拱型内部结构
            Vector2 startInWorld = p1M - arcCenterPtWorld;
            Vector2 endInWorld = p2M - arcCenterPtWorld;
            float angleInStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startInWorld));
            float angleInEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endInWorld));
            if (angleInStart < angleInEnd)
            {
                angleInStart = angleInStart + 360;
            }
            float angleInTotal = System.Math.Abs(angleInStart - angleInEnd); //极角差值
            float angleIn = angleInTotal / 32;
            //拱型内部结构

            //从起点到终点获取内边界点集
            for (int i = 32; i >= 0; i--)
            {
                // Angles come from the inner end points' own polar angles, so the 33 points run
                // from the inner start to the inner end at the reduced radius.
                double radiansOut = VirtualSunHouseHelper.ConvertDegreesToRadians(angleInEnd + i * angleIn);
                Vector2d pOut = new Vector2d(outRadiusM * System.Math.Cos(radiansOut), outRadiusM * System.Math.Sin(radiansOut));
                returnList.Add(pOut + arcCenterPtWorld);
            }

            return returnList;
        }

        /// <summary>
        /// 矩形
        /// </summary>
        protected void ReCalVertices_Rectangle()
        {
            // Builds a flat quad from the four end points relative to centerPt, in the order outer
            // start, outer end, inner end, inner start, drawn as triangles 0-1-2 and 3-0-2. The
            // outline uses the same four points.
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[6] { 0, 1, 2, 3, 0, 2 };
            uvs = new Vector2d[4];

            vertices[0] = outLineVertices[0] = new Vector3d((GetOutPosition(startIndex) - centerPt).x, (GetOutPosition(startIndex) - centerPt).y, 0);
            vertices[1] = outLineVertices[1] = new Vector3d((GetOutPosition(endIndex) - centerPt).x, (GetOutPosition(endIndex) - centerPt).y, 0);
            vertices[2] = outLineVertices[2] = new Vector3d((GetInPosition(endIndex) - centerPt).x, (GetInPosition(endIndex) - centerPt).y, 0);
            vertices[3] = outLineVertices[3] = new Vector3d((GetInPosition(startIndex) - centerPt).x, (GetInPosition(startIndex) - centerPt).y, 0);
            var pointA = new UnitPoint(vertices[0].x, vertices[0].y);
            var pointB = new UnitPoint(vertices[1].x, vertices[1].y);
            var pointC = new UnitPoint(vertices[2].x, vertices[2].y);
            var pointD = new UnitPoint(vertices[3].x, vertices[3].y);
            // The line along the outer edge is used to project the inner corners, so their v
            // coordinate is a distance measured along that edge from vertex 0.
            var line = new Line(pointA, pointB);
            // u is 0 on the outer edge and 1 on the inner edge, and v is the distance along the
            // outer edge; for example, an outer edge 2.0 long gives v 2.0 at vertex 1.
            uvs = new Vector2d[4] {
                new Vector2d(0,0),
                new Vector2d(0,Vector2d.Distance((Vector2d)vertices[0], (Vector2d)vertices[1])),
                new Vector2d(1,Vector2d.Distance((Vector2d)vertices[0], new Vector2d(line.GetProjectction(pointC).X, line.GetProjectction(pointC).Y))),
                new Vector2d(1,Vector2d.Distance((Vector2d)vertices[0], new Vector2d(line.GetProjectction(pointD).X, line.GetProjectction(pointD).Y))) };

            // In 3D mode the flat arrays are replaced by a box of six faces, each with its own
            // four vertices, so every face can carry its own normals and uvs. outLineVertices
            // keeps the flat four points.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                //六个面
                int count = 36;
                vertices = new Vector3d[24];
                normals = new Vector3d[24];
                uvs = new Vector2d[24];
                triangles = new int[count];
                // Each face j..j+3 gets triangles j,j+1,j+2 and j+3,j,j+2, matching the flat
                // winding.
                for (int i = 0, j = 0; i < count; i += 6, j += 4)
                {
                    triangles[i] = j;
                    triangles[i + 1] = j + 1;
                    triangles[i + 2] = j + 2;
                    triangles[i + 3] = j + 3;
                    triangles[i + 4] = j;
                    triangles[i + 5] = j + 2;
                }

                // Two centres that differ only in the sign of z put the two caps of the slab
                // 2*halfZLength apart. Vertices 0-3 form one cap and vertices 4-7 the other, the
                // second listed in reversed order around the quad.
                Vector3d centerPtVector3d = new Vector3d(centerPt.x, centerPt.y, halfZLength); //中心点
                Vector3d centerPtVector3d2 = new Vector3d(centerPt.x, centerPt.y, -halfZLength); //中心点
                vertices[0] = GetOutPosition(startIndex) - centerPtVector3d; //上底面左上角
                vertices[1] = GetOutPosition(endIndex) - centerPtVector3d;  //上底面右上角
                vertices[2] = GetInPosition(endIndex) - centerPtVector3d;  //上底面右下角 
                vertices[3] = GetInPosition(startIndex) - centerPtVector3d;  //上底面左下角 
                vertices[4] = GetOutPosition(endIndex) - centerPtVector3d2;//下底面左上角
                vertices[5] = GetOutPosition(startIndex) - centerPtVector3d2;//下底面右上角
                vertices[6] = GetInPosition(startIndex) - centerPtVector3d2; //下底面右下角
                vertices[7] = GetInPosition(endIndex) - centerPtVector3d2; //下底面左下角
                // Faces 8-11, 12-15, 16-19 and 20-23 reuse cap corners to form the outer side, the
                // inner side, the endIndex end and the startIndex end.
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
                // All four vertices of a face share one fixed axis direction: back and forward for
                // the caps, left and right for the outer and inner sides, and up and down for the
                // end and start faces.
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

                // The v values repeat the flat quad's pattern on every face; the u values of the
                // caps and of the long sides are then rewritten below.
                uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] = new Vector2d(0, 0);
                uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] = uvs[21] = new Vector2d(0, Vector2d.Distance((Vector2d)vertices[0], (Vector2d)vertices[1]));
                uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] = uvs[22] = new Vector2d(1, Vector2d.Distance((Vector2d)vertices[0], new Vector2d(line.GetProjectction(pointC).X, line.GetProjectction(pointC).Y)));
                uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] = uvs[23] = new Vector2d(1, Vector2d.Distance((Vector2d)vertices[0], new Vector2d(line.GetProjectction(pointD).X, line.GetProjectction(pointD).Y)));

                // shortLength is the distance from the inner start corner to its projection on the
                // outer edge line, which is the bar's width there. longLength is the length of one
                // strip wrapping both caps and both long sides.
                double shortLength = Vector2d.Distance((Vector2d)vertices[3], new Vector2d(line.GetProjectction(pointD))); //短的长度
                double longLength = shortLength * 2 + halfZLength * 2; //长的长度

                // u is laid out as one strip: the cap of vertices 0-3, the inner side, the other
                // cap, then the outer side, with widths s, h, s, h. Example: s 0.1 and h 0.04 give
                // longLength 0.28, with breaks at 0.357, 0.5, 0.857 and 1. The end faces 16-23
                // keep u at 0 or 1.
                uvs[0].x = uvs[1].x = 0;
                uvs[2].x = uvs[3].x = uvs[12].x = uvs[13].x = shortLength / longLength;
                uvs[6].x = uvs[7].x = uvs[14].x = uvs[15].x = (shortLength + halfZLength) / longLength;
                uvs[4].x = uvs[5].x = uvs[8].x = uvs[9].x = (shortLength * 2 + halfZLength) / longLength;
                uvs[10].x = uvs[11].x = 1;
            }
        }

        /// <summary>
        /// 弓形
        /// </summary>
        protected void ReCalVertices_Arc()
        {
            // Builds the arch as 32 quads, with 4 vertices each (128) and 6 triangle indices each
            // (192), all relative to centerPt. Like GetArcBarOutPt, it overwrites topPtWorld,
            // arcCenterPtWorld and outRadiusM.
            int vertexCount = 128;
            int triangleCount = 192;

            vertices = new Vector3d[vertexCount];
            normals = new Vector3d[vertexCount];
            triangles = new int[triangleCount];
            uvs = new Vector2d[vertexCount];

            Vector2d p1Out = GetOutPosition(startIndex);
            Vector2d p2Out = GetOutPosition(endIndex);
            Vector2d p1M = GetInPosition(startIndex);
            Vector2d p2M = GetInPosition(endIndex);

            Vector2d centerP = 0.5 * (p1Out + p2Out);
            topPtWorld = VirtualSunHouseHelper.GetLineUpPt(p1Out, p2Out, centerP, heightM);
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(p1Out, topPtWorld, p2Out);
            outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            // The inner radius is the outer radius less barWidthM, so the quads are barWidthM
            // thick in the radial direction.
            double inRadiusM = outRadiusM - barWidthM;
            //拱型外部结构
            Vector2 xMaxWorld = new Vector2(1, 0);
            Vector2 startWorld = p1Out - arcCenterPtWorld;
            Vector2 endWorld = p2Out - arcCenterPtWorld;
            float angleStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startWorld));
            float angleEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endWorld));
            // Same wrap as in GetArcBarOutPt, so both sweeps run from the start end down to the
            // end end.
            if (angleStart < angleEnd)
            {
                angleStart = angleStart + 360;
            }
            float angleOutTotal = System.Math.Abs(angleStart - angleEnd); //极角差值
            float angleOut = angleOutTotal / 32;
            //拱型外部结构

            //拱型内部结构
            Vector2 startInWorld = p1M - arcCenterPtWorld;
            Vector2 endInWorld = p2M - arcCenterPtWorld;
            float angleInStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, startInWorld));
            float angleInEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xMaxWorld, endInWorld));
            if (angleInStart < angleInEnd)
            {
                angleInStart = angleInStart + 360;
            }
            float angleInTotal = System.Math.Abs(angleInStart - angleInEnd); //极角差值
            float angleIn = angleInTotal / 32;
            //拱型内部结构

            //共生成32段，每段4个点
            int iTmp = 0;
            // The quad for step i holds the inner and outer points at sample i, then the outer and
            // inner points at sample i-1. Because i starts at 32, quad 0 touches the start end and
            // quad 31 the end end. Outer and inner points use their own sweeps, so the two edges
            // need not share angles.
            for (int i = 32; i > 0; i--)
            {
                double radiansOut = VirtualSunHouseHelper.ConvertDegreesToRadians(angleEnd + i * angleOut);
                double radiansOut2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angleEnd + (i - 1) * angleOut);
                double radiansIn = VirtualSunHouseHelper.ConvertDegreesToRadians(angleInEnd + i * angleIn);
                double radiansIn2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angleInEnd + (i - 1) * angleIn);

                Vector2d p = new Vector2d(inRadiusM * System.Math.Cos(radiansIn),
                        inRadiusM * System.Math.Sin(radiansIn));
                vertices[iTmp++] = p + arcCenterPtWorld - centerPt;
                Vector2d p2 = new Vector2d(outRadiusM * System.Math.Cos(radiansOut),
                         outRadiusM * System.Math.Sin(radiansOut));
                vertices[iTmp++] = p2 + arcCenterPtWorld - centerPt;
                Vector2d p3 = new Vector2d(outRadiusM * System.Math.Cos(radiansOut2),
                        outRadiusM * System.Math.Sin(radiansOut2));
                vertices[iTmp++] = p3 + arcCenterPtWorld - centerPt;
                Vector2d p4 = new Vector2d(inRadiusM * System.Math.Cos(radiansIn2),
                    inRadiusM * System.Math.Sin(radiansIn2));
                vertices[iTmp++] = p4 + arcCenterPtWorld - centerPt;
            }

            // Outline: vertex 1 of every quad walks the outer edge from the start, and vertex 2 of
            // the last quad adds the end point, giving 33 points.
            List<Vector3d> vList = new List<Vector3d>();
            int index = 0;
            int index2 = 0;
            while (index < 32)
            {
                vList.Add(vertices[index2 + 1]);
                if (index == 31)
                {
                    vList.Add(vertices[index2 + 2]);
                }
                index++;
                index2 += 4;
            }

            // Then vertex 3 of each quad, from last to first, walks the inner edge back, and
            // vertex 0 of quad 0 adds the inner start, giving a closed loop of 66 points.
            int index3 = 31;
            int index4 = vertices.Length - 4;
            while (index3 >= 0)
            {
                vList.Add(vertices[index4 + 3]);
                if (index3 == 0)
                {
                    vList.Add(vertices[index4]);
                }
                index3--;
                index4 -= 4;
            }

            outLineVertices = vList.ToArray();

            int tri = 0;
            int vex = 0;

            // Each quad gets triangles v,v+1,v+2 and v+2,v+3,v, so 32 passes fill exactly 192
            // entries.
            while (tri < triangleCount)
            {
                triangles[tri] = vex;
                triangles[tri + 1] = vex + 1;
                triangles[tri + 2] = vex + 2;
                triangles[tri + 3] = vex + 2;
                triangles[tri + 4] = vex + 3;
                triangles[tri + 5] = vex;
                tri += 6;
                vex += 4;
            }

            // The arch is flat, so every one of the 128 vertices faces Vector3d.back; this builder
            // has no 3D mode branch.
            for (int i = 0; i < 128; i++)
            {
                normals[i] = Vector3d.back;
            }

        }

    }
}
