/*
 * Builds the mesh for a beam whose top rises from both ends to a peak at the midpoint, in either a
 * flat 2D profile or an extruded 3D form. The profile is set by P1M, P2M, _barWidthM and
 * _triagnelHeightM, and is centred on the span midpoint with the P1-to-P2 direction as +X.
 * CalVertices2D and CalVertices3D allocate the vertex, normal and triangle arrays. They then call
 * a shared profile routine to fill vertex positions, and finally add UVs and normals. ReCal
 * recomputes the vertices, pushes a new Mesh and material onto AttachObject, and then re-snaps and
 * recalculates the bars in the attached neighbour lists.
 */
using UnityEngine;
using Assets.Scripts.Interface;
using Vectrosity;

using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折断梁
    /// </summary>
    public class FoldingBar : Bar
    {
        /// <summary>
        /// 两端截面高度距离（三角高度）
        /// </summary>
        private float _triagnelHeightM;

        /// <summary>
        /// Assigns every geometry input first, because the vertex routines read width, height and
        /// cut type; CalVertices is called last.
        /// </summary>
        public FoldingBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float barWidthM, float triagnelHeightM)
        {
            _barType = BarType.Triangle;
            _triagnelHeightM = triagnelHeightM;
            TypeName = "FoldingBar";
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            _barWidthM = barWidthM;

            // Order matters here: attachment and alignment are set up before CalVertices builds
            // the geometry.
            InitAttactBar();
            InitAlign();
            CalVertices();
        }

        /// <summary>
        /// Defaults to 2; nothing in this class reads or changes it.
        /// </summary>
        private int _foldingCount = 2;
        /// <summary>
        /// 折断次数
        /// </summary>
        public int FoldingCount
        {
            get { return _foldingCount; }
            set { _foldingCount = value; }
        }

        /// <summary>
        /// 两端截面高度距离（三角高度）
        /// </summary>
        public float TriagnelHeightM
        {
            get { return _triagnelHeightM; }
            set { _triagnelHeightM = value; }
        }
        /// <summary>
        /// 两端截面高度距离（三角高度）（单位：毫米）
        /// </summary>
        public float TriagnelHeightMM
        {
            // Converts between metres and millimetres with rounding on both sides; for example,
            // setting 250 stores RoundM(0.25) and reading it back gives RoundMM(250).
            get { return VirtualCCHelper.RoundMM(_triagnelHeightM * 1000); }
            set { _triagnelHeightM = VirtualCCHelper.RoundM(value * 0.001f); }
        }

        /// <summary>
        /// Centre of the left end section, set only by CalVerticesTopValue from a Vector2, so its z
        /// is always 0.
        /// </summary>
        private Vector3 leftProfileCenterPtM3;
        public Vector3 LeftProfileCenterPtM3
        {
            get { return leftProfileCenterPtM3; }
        }
        private Vector3 rightProfileCenterPtM3;
        public Vector3 RightProfileCenterPtM3
        {
            get { return rightProfileCenterPtM3; }
        }

        /// <summary>
        /// P1顶坡度
        /// </summary>
        float _leftTopslope;
        /// <summary>
        /// P1顶坡度
        /// </summary>
        public float LeftTopslope
        {
            // Angle of the left top edge in degrees from +X, as returned by AngleBetween; it is
            // written only by the 2D profile routine, and only when the peak height is non-zero.
            get { return _leftTopslope; }
            set { _leftTopslope = value; }
        }

        /// <summary>
        /// P2顶坡度
        /// </summary>
        float _rightTopslope;
        /// <summary>
        /// P2顶坡度
        /// </summary>
        public float RightTopslope
        {
            get { return _rightTopslope; }
            set { _rightTopslope = value; }
        }

        /// <summary>
        /// 高断面上坡侧，直线与高断面左上顶点的偏移量
        /// </summary>
        float _leftTopOffset;
        /// <summary>
        /// 高断面上坡侧，直线与高断面左上顶点的偏移量
        /// </summary>
        public float LeftTopOffset
        {
            // The setters for the four offsets below are not final: every run of
            // CalVerticesTopValue overwrites all four, and the 3D routine leaves them untouched.
            get { return _leftTopOffset; }
            set { _leftTopOffset = value; }
        }

        /// <summary>
        /// 高断面上坡侧，直线与高断面左下顶点的偏移量
        /// </summary>
        public float LeftBottomOffset { get => _leftBottomOffset; set => _leftBottomOffset = value; }

        /// <summary>
        /// 高断面上坡侧，直线与高断面左下顶点的偏移量
        /// </summary>
        float _leftBottomOffset;

        /// <summary>
        /// 高断面下坡侧，直线与高断面右上顶点的偏移量
        /// </summary>
        float _rightTopOffset;
        /// <summary>
        /// 高断面下坡侧，直线与高断面右上顶点的偏移量
        /// </summary>
        public float RightTopOffset { get => _rightTopOffset; set => _rightTopOffset = value; }

        /// <summary>
        /// 高断面下坡侧，直线与高断面左下顶点的偏移量
        /// </summary>
        public float RightBottomOffset { get => _rightBottomOffset; set => _rightBottomOffset = value; }
        /// <summary>
        /// 高断面下坡侧，直线与高断面左下顶点的偏移量
        /// </summary>
        float _rightBottomOffset;

        /// <summary>
        /// Flat profile of two quads: vertices 0-3 form the left half, up to the peak, and 4-7 form
        /// the right half. All arrays are reallocated to length 8, so uv and normal counts match
        /// the vertex count when ReCal builds the mesh.
        /// </summary>
        public override void CalVertices2D()
        {
            // CalVerticesTopValue throws if _vertices is null, so the arrays must be allocated
            // before it is called.
            _vertices = new Vector3[8];
            _normals = new Vector3[8];
            _vertices4 = new Vector3[8];
            _vertices4World = new Vector3[8];

            // Triangles (0,1,2) and (3,2,1) cover the left quad; (4,5,6) and (7,6,5) cover the
            // right quad.
            _triangles = new int[] { 0, 1, 2, 3, 2, 1, 4, 5, 6, 7, 6, 5 };
            //p1 p2所在方向为X轴正方向 左手坐标系
            CalVerticesTopValue();
            // The arrays hold Vector3, so the Vector4 converts back implicitly and the 0 w is
            // dropped; each entry ends up as a plain xyz copy of the vertex.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }

            // Every normal is -Z, so the flat profile faces a camera looking along +Z.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;
            _normals[4] = Vector3.back;
            _normals[5] = Vector3.back;
            _normals[6] = Vector3.back;
            _normals[7] = Vector3.back;
            // UV mapping
            
            //前断高，左上方法，法线算出来56，注意顺序
            Vector2 _verticesBetween1 = _vertices[1];
            // Reference point for UVs: vertex 1 shifted by barWidthM along the negated Line.Normal
            // of edge 1-3.
            Line _line1 = new Line(_vertices[1], _vertices[3]);
            UnitPoint _u1 = new UnitPoint(_verticesBetween1.x, _verticesBetween1.y);
            UnitPoint _u2 = _u1.Move(-_line1.Normal * _barWidthM);
            Vector2 _p2 = new Vector2((float)_u2.X, (float)_u2.Y);
            //后断高，右下方法，法线算出来78，注意顺序
            Line _line2 = new Line(_vertices[5], _vertices[7]);
            // The same shift is applied to vertex 7 against edge 5-7 to get the right half's
            // reference point.
            _u1 = new UnitPoint(_vertices[7].x, _vertices[7].y);
            _u2 = _u1.Move(-_line2.Normal * _barWidthM);
            Vector2 _p4 = new Vector2((float)_u2.X, (float)_u2.Y);
            // U alternates between 1 and 0 across the beam depth; V is the distance in metres from
            // each vertex to its half's reference point, or along the top edge. The texture
            // therefore repeats per metre instead of stretching with the span.
            _uvs = new Vector2[]
            {
             new Vector2(1f, Vector2.Distance(_vertices[0],_p2)),
             new Vector2(0f, 0),
             new Vector2(1f, Vector2.Distance(_vertices[2],_p2)),
             new Vector2(0f, Vector2.Distance(_vertices[1],_vertices[3])),
             new Vector2(0f, Vector2.Distance(_vertices[4],_p4)),
             new Vector2(1f, Vector2.Distance(_vertices[5],_vertices[7])),
             new Vector2(0f, Vector2.Distance(_vertices[6],_p4)),
             new Vector2(1f, 0f)
            };
        }

        /// <summary>
        /// 3D form: each of the two halves becomes a closed box of six quads, giving 12 quads, 48
        /// vertices and 72 triangle indices.
        /// </summary>
        public override void CalVertices3D()
        {
            // 72 = 12 quads × 6 indices (two triangles per quad).
            int length = 12 * 6;
            _vertices = new Vector3[12 * 4];
            _normals = new Vector3[12 * 4];
            _vertices4 = new Vector3[12 * 4];
            _triangles = new int[length];

            int tIndex = 0;
            int vIndex = 0;
            //设置顶点顺序及颜色
            while (tIndex < length)
            {
                // Each quad of four consecutive vertices v..v+3 is split into (v, v+1, v+2) and
                // (v+3, v+2, v+1); for example, tIndex 6 and vIndex 4 give 4,5,6,7,6,5.
                _triangles[tIndex] = vIndex;
                _triangles[tIndex + 1] = vIndex + 1;
                _triangles[tIndex + 2] = vIndex + 2;
                _triangles[tIndex + 3] = vIndex + 3;
                _triangles[tIndex + 4] = vIndex + 2;
                _triangles[tIndex + 5] = vIndex + 1;
                tIndex += 6;
                vIndex += 4;
            }
            //p1 p2所在方向为X轴正方向 左手坐标系
            CalVerticesTop3DValue();

            // UVs are filled after CalVerticesTop3DValue because V is taken from the x offsets of
            // vertices 1-3 relative to vertex 0 on the left back face.
            _uvs = new Vector2[12 * 4];
            // All six faces of the left box share the same four UVs, by position within each quad.
            _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1, 0);
            _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0, _vertices[1].x - _vertices[0].x);
            _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1, _vertices[2].x - _vertices[0].x);
            _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0, _vertices[3].x - _vertices[0].x);

            // The right box, indices 24-47, reuses exactly the same UV set as the left box.
            _uvs[24] = _uvs[28] = _uvs[32] = _uvs[36] = _uvs[40] = _uvs[44] = new Vector2(1, 0);
            _uvs[25] = _uvs[29] = _uvs[33] = _uvs[37] = _uvs[41] = _uvs[45] = new Vector2(0, _vertices[1].x - _vertices[0].x);
            _uvs[26] = _uvs[30] = _uvs[34] = _uvs[38] = _uvs[42] = _uvs[46] = new Vector2(1, _vertices[2].x - _vertices[0].x);
            _uvs[27] = _uvs[31] = _uvs[35] = _uvs[39] = _uvs[43] = _uvs[47] = new Vector2(0, _vertices[3].x - _vertices[0].x);


            // As in 2D, the Vector4 converts back into the Vector3 array. _vertices4World is not
            // reallocated in this path.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }
            // These set the left box's normals again, with the same values CalVerticesTop3DValue
            // already wrote.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;

            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;

            _normals[8] = Vector3.left;
            _normals[9] = Vector3.left;
            _normals[10] = Vector3.left;
            _normals[11] = Vector3.left;

            _normals[12] = Vector3.right;
            _normals[13] = Vector3.right;
            _normals[14] = Vector3.right;
            _normals[15] = Vector3.right;

            _normals[16] = Vector3.up;
            _normals[17] = Vector3.up;
            _normals[18] = Vector3.up;
            _normals[19] = Vector3.up;

            _normals[20] = Vector3.down;
            _normals[21] = Vector3.down;
            _normals[22] = Vector3.down;
            _normals[23] = Vector3.down;
        }

        /// <summary>
        /// 计算折断梁顶点数据（2d）
        /// </summary>
        void CalVerticesTopValue()
        {
            // Precondition: the caller must already have allocated an array of at least 8 entries.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            // The beam depth perpendicular to its top is barWidthM; halfWidth places the top ends
            // at +halfWidth and the lower corners near -halfWidth.
            float barWidthM = _barWidthM;
            float halfWidth = barWidthM * 0.5f;
            //参考P1P2梁跨中心
            float length2 = this.HalfLengthM;
            //因参考P1、P2，梁的起始点从XZ平面开始
            //计算折点，斜截面的前后深度分别为barWidthM,斜面是左右对称的
            if (this._barCutType == BarCutType.Cut45)
            {
                // Base layout for Cut45 ends: left end corners at 0 and 1, peak bottom at 2 and
                // peak top at 3; 4 and 5 repeat 2 and 3 for the right half, whose end corners are
                // 6 and 7. For any other cut type, these slots keep whatever the array already
                // held.
                _vertices[0] = new Vector3(-length2 + barWidthM, -halfWidth);
                _vertices[1] = new Vector3(-length2, halfWidth);
                _vertices[2] = new Vector3(0, 0);//折断中心（左）
                _vertices[3] = new Vector3(0, halfWidth + _triagnelHeightM);//左折断点
                _vertices[4] = _vertices[2]; //折断中心（右）
                _vertices[5] = _vertices[3];//右折断点
                _vertices[6] = new Vector3(length2 - barWidthM, -halfWidth);
                _vertices[7] = new Vector3(length2, halfWidth);
            }
            // When the peak height is within FloatEpsilon of zero the top is flat and the sine of
            // its slope is zero, so the slope-based corners are skipped and the Cut45 layout
            // stands.
            if (Math.Abs(_triagnelHeightM) >= VirtualCCHelper.FloatEpsilon)
            {
                //左侧
                Vector2 _Cradle1 = new Vector2(0f, _triagnelHeightM + halfWidth) - new Vector2(-length2, halfWidth);// 以从左向右的方向为参考方向
                                                                                                                    //人架在P1点后断截面高度线（XZ平面至顶部为X轴方向）
                Vector2 _relative = new Vector2(1, 0f);
                //参考X轴方向的夹角
                _leftTopslope = VirtualCCHelper.AngleBetween(_relative, _Cradle1);
                // _leftTopslope is the angle of the edge from (-L, halfWidth) to the peak (0,
                // halfWidth + h), in degrees, converted here for Math.Sin and Math.Cos.
                float roadTopslopeRadians = VirtualCCHelper.ConvertDegreesToRadians(_leftTopslope);
                //左折断点左上顶点
                Vector2 p1 = new Vector2((float)(-length2 + barWidthM / Math.Sin(roadTopslopeRadians)), halfWidth);
                // p1 sits on y = halfWidth, shifted right by barWidthM / sin θ. A line through p1
                // at angle θ is therefore parallel to the top edge at a perpendicular distance of
                // barWidthM. Example: L = 2, w = 0.2, h = 0.5 gives θ ≈ 14.04°, sin ≈ 0.2425 and
                // p1.x ≈ -1.175.
                Vector2 p2 = new Vector2((float)(p1.x + Math.Cos(roadTopslopeRadians)), (float)(p1.y + Math.Sin(roadTopslopeRadians)));

                Vector2 p3 = new Vector2(0, 0f); //捊架线与X0线的交点
                Vector2 p4 = new Vector2(0, 1);
                //左折断点与捊架中心
                Vector2 p5 = VirtualCCHelper.GetIntersection(p1, p2, p3, p4);
                // The inner line meets x = 0 at the peak bottom, shared by both halves. In the
                // example, y = 0.1 + 0.25 × 1.175 ≈ 0.394.
                _vertices[2] = p5;//左折断点
                _vertices[4] = p5;//右折断点
                // The vertical x = -L + w gives the left lower corner. In the example, x = -1.8
                // and y ≈ 0.1 - 0.25 × 0.625 ≈ -0.056.
                Vector2 p6 = new Vector2(-length2 + barWidthM, 0); //左上垂直线与X0线的交点
                Vector2 p7 = new Vector2(-length2 + barWidthM, 1);
                //左折断点左下顶点
                Vector2 p8 = VirtualCCHelper.GetIntersection(p1, p2, p6, p7);
                _vertices[0] = p8;
                //右侧
                Vector2 _Cradle2 = new Vector2(length2, halfWidth) - new Vector2(0, _triagnelHeightM + halfWidth);// 以从右向左的方向为参考方向
                //参考X轴方向的夹角
                _rightTopslope = VirtualCCHelper.AngleBetween(_relative, _Cradle2);
                // Right slope: the angle from (1, 0) to the vector from the peak top down to (L,
                // halfWidth), as AngleBetween returns it. It is stored in _rightTopslope.
                float roadTopslopeRadians2 = VirtualCCHelper.ConvertDegreesToRadians(_rightTopslope);
                //左折断点左上顶点
                Vector2 p9 = p5;
                // The line runs from the shared peak bottom p5 in that direction. Its crossing
                // with x = L - w becomes the right lower corner, vertex 6.
                Vector2 p10 = new Vector2((float)(p9.x + Math.Cos(roadTopslopeRadians2)), (float)(p9.y + Math.Sin(roadTopslopeRadians2)));
                Vector2 p11 = new Vector2(length2 - barWidthM, 0); //右上垂直线与X0线的交点
                Vector2 p12 = new Vector2(length2 - barWidthM, 1);

                //右折断点左下顶点
                Vector2 p13 = VirtualCCHelper.GetIntersection(p9, p10, p11, p12);
                _vertices[6] = p13;
            }
            //设置梁上物体的位置
            Vector2 _pIn1 = ((_vertices[1] + _vertices[3]) * 0.5f);
            // Centre of the left end section: the midpoint of the top edge 1-3, moved half the
            // beam depth along the negated edge normal.
            Line _line1 = new Line(_vertices[1], _vertices[3]);
            UnitPoint _u1 = new UnitPoint(_pIn1.x, _pIn1.y);
            UnitPoint _u2 = _u1.Move(-_line1.Normal * _barWidthM * 0.5);
            Vector2 _p2 = new Vector2((float)_u2.X, (float)_u2.Y);
            // Implicit Vector2-to-Vector3 conversion, so z is 0.
            leftProfileCenterPtM3 = _p2;

            _pIn1 = ((_vertices[5] + _vertices[7]) * 0.5f);
            Line _line2 = new Line(_vertices[5], _vertices[7]);
            _u1 = new UnitPoint(_pIn1.x, _pIn1.y);
            _u2 = _u1.Move(-_line2.Normal * _barWidthM * 0.5);
            Vector2 _p4 = new Vector2((float)_u2.X, (float)_u2.Y);
            rightProfileCenterPtM3 = _p4;

            //计算实际的折顶点数据
            Vector2 p11n = _vertices[1];
            // The top corners 1, 3, 5 and 7 are each shifted a full barWidthM along their edge's
            // negated normal, onto the inner parallel line. This measures how far the computed
            // inner corners 0, 2, 4 and 6 lie from those projected points.
            Vector2 p12n = _vertices[3];
            Vector2 p13n = _vertices[5];
            Vector2 p14n = _vertices[7];

            UnitPoint up11n = new UnitPoint(p11n.x, p11n.y);
            UnitPoint up12n = new UnitPoint(p12n.x, p12n.y);
            UnitPoint up13n = new UnitPoint(p13n.x, p13n.y);
            UnitPoint up14n = new UnitPoint(p14n.x, p14n.y);

            // Each edge's own Line normal is used, so the left and right halves are offset
            // independently even when their slopes differ.
            up12n = up12n.Move(-_line1.Normal * _barWidthM);
            up11n = up11n.Move(-_line1.Normal * _barWidthM);

            up14n = up14n.Move(-_line2.Normal * _barWidthM);
            up13n = up13n.Move(-_line2.Normal * _barWidthM);

            p11n = new Vector2((float)up11n.X, (float)up11n.Y);
            p12n = new Vector2((float)up12n.X, (float)up12n.Y);
            p13n = new Vector2((float)up13n.X, (float)up13n.Y);
            p14n = new Vector2((float)up14n.X, (float)up14n.Y);
            // Top offsets are stored negated and bottom offsets positive, as plain distances with
            // a sign fixed by which corner they belong to.
            _leftTopOffset = -Vector2.Distance(p12n, _vertices[2]);
            _leftBottomOffset = Vector2.Distance(p11n, _vertices[0]);
            _rightTopOffset = -Vector2.Distance(p14n, _vertices[6]);
            _rightBottomOffset = Vector2.Distance(p13n, _vertices[4]);
            // profileLengthLeft is the sloped length of the left top edge, from end corner 1 to
            // the peak top 3.
            profileLengthLeft = Vector2.Distance(_vertices[1], _vertices[3]);
        }

        /// <summary>
        /// 计算折断梁顶点数据（3d）
        /// </summary>
        void CalVerticesTop3DValue()
        {
            // Precondition: the caller must already have allocated an array of at least 48
            // entries.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            float barWidthM = _barWidthM;
            float halfWidth = barWidthM * 0.5f;

            // HalfLengthM spans X; HalfZLength is the extrusion half-depth around zPos.
            float length2 = HalfLengthM;
            float depth2 = this.HalfZLength;

            // Same 2D profile as CalVerticesTopValue, computed into a local array. Slopes, offsets
            // and profile centres are not stored here, so the public slope, offset and centre
            // values only change in 2D mode. With a cut type other than Cut45 these points stay at
            // (0,0).
            Vector2[] p = new Vector2[8];

            if (_barCutType == BarCutType.Cut45)
            {
                p[0] = new Vector2(-length2 + barWidthM, -halfWidth);
                p[1] = new Vector2(-length2, halfWidth);
                p[2] = new Vector2(0, 0);//折断中心（左）
                p[3] = new Vector2(0, halfWidth + _triagnelHeightM);//左折断点
                p[4] = p[2]; //折断中心（右）
                p[5] = p[3];//右折断点
                p[6] = new Vector2(length2 - barWidthM, -halfWidth);
                p[7] = new Vector2(length2, halfWidth);
            }

            // Same geometry and FloatEpsilon guard as the 2D routine: the inner line runs parallel
            // to each top edge at a perpendicular distance of barWidthM.
            if (Math.Abs(_triagnelHeightM) >= VirtualCCHelper.FloatEpsilon)
            {
                //左侧
                Vector2 _Cradle1 = new Vector2(0f, _triagnelHeightM + halfWidth) - new Vector2(-length2, halfWidth);// 以从左向右的方向为参考方向
                                                                                                                    //人架在P1点后断截面高度线（XZ平面至顶部为X轴方向）
                Vector2 _relative = new Vector2(1, 0f);
                //参考X轴方向的夹角
                float roadTopslope = VirtualCCHelper.AngleBetween(_relative, _Cradle1);
                float roadTopslopeRadians = VirtualCCHelper.ConvertDegreesToRadians(roadTopslope);
                //左折断点左上顶点
                Vector2 p1 = new Vector2((float)(-length2 + barWidthM / Math.Sin(roadTopslopeRadians)), halfWidth);
                Vector2 p2 = new Vector2((float)(p1.x + Math.Cos(roadTopslopeRadians)), (float)(p1.y + Math.Sin(roadTopslopeRadians)));

                Vector2 p3 = new Vector2(0, 0f); //捊架线与X0线的交点
                Vector2 p4 = new Vector2(0, 1);
                //左折断点与捊架中心
                Vector2 p5 = VirtualCCHelper.GetIntersection(p1, p2, p3, p4);
                p[2] = p5;//左折断点
                p[4] = p5;//右折断点
                Vector2 p6 = new Vector2(-length2 + barWidthM, 0); //左上垂直线与X0线的交点
                Vector2 p7 = new Vector2(-length2 + barWidthM, 1);
                //左折断点左下顶点
                Vector2 p8 = VirtualCCHelper.GetIntersection(p1, p2, p6, p7);
                p[0] = p8;
                //右侧
                Vector2 _Cradle2 = new Vector2(length2, halfWidth) - new Vector2(0, _triagnelHeightM + halfWidth);// 以从右向左的方向为参考方向
                //参考X轴方向的夹角
                float roadTopslope2 = VirtualCCHelper.AngleBetween(_relative, _Cradle2);
                float roadTopslopeRadians2 = VirtualCCHelper.ConvertDegreesToRadians(roadTopslope2);
                //左折断点左上顶点
                Vector2 p9 = p5;
                Vector2 p10 = new Vector2((float)(p9.x + Math.Cos(roadTopslopeRadians2)), (float)(p9.y + Math.Sin(roadTopslopeRadians2)));
                Vector2 p11 = new Vector2(length2 - barWidthM, 0); //右上垂直线与X0线的交点
                Vector2 p12 = new Vector2(length2 - barWidthM, 1);

                //右折断点左下顶点
                Vector2 p13 = VirtualCCHelper.GetIntersection(p9, p10, p11, p12);
                p[6] = p13;
            }
            // Left box back face (z = zPos - depth2) uses profile points 0-3.
            _vertices[0] = new Vector3(p[0].x, p[0].y, zPos - depth2);
            _vertices[1] = new Vector3(p[1].x, p[1].y, zPos - depth2);
            _vertices[2] = new Vector3(p[2].x, p[2].y, zPos - depth2);
            _vertices[3] = new Vector3(p[3].x, p[3].y, zPos - depth2);
            // Front face (z = zPos + depth2) lists the profile points in the order 2, 3, 0, 1.
            _vertices[4] = new Vector3(p[2].x, p[2].y, zPos + depth2);
            _vertices[5] = new Vector3(p[3].x, p[3].y, zPos + depth2);
            _vertices[6] = new Vector3(p[0].x, p[0].y, zPos + depth2);
            _vertices[7] = new Vector3(p[1].x, p[1].y, zPos + depth2);

            // Faces 8-23 repeat the corner positions instead of sharing indices, because a Unity
            // vertex holds one normal and each flat face needs its own.
            _vertices[8] = _vertices[6];
            _vertices[9] = _vertices[7];
            _vertices[10] = _vertices[0];
            _vertices[11] = _vertices[1];

            _vertices[12] = _vertices[2];
            _vertices[13] = _vertices[3];
            _vertices[14] = _vertices[4];
            _vertices[15] = _vertices[5];

            // Top face is built from the four top corners (1, 7, 3, 5); the bottom face, below,
            // uses the inner corners.
            _vertices[16] = _vertices[1];
            _vertices[17] = _vertices[7];
            _vertices[18] = _vertices[3];
            _vertices[19] = _vertices[5];

            _vertices[20] = _vertices[2];
            _vertices[21] = _vertices[4];
            _vertices[22] = _vertices[0];
            _vertices[23] = _vertices[6];

            // Normals follow the face order: back, forward, left, right, up, down, four vertices
            // each.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;

            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;

            _normals[8] = Vector3.left;
            _normals[9] = Vector3.left;
            _normals[10] = Vector3.left;
            _normals[11] = Vector3.left;

            _normals[12] = Vector3.right;
            _normals[13] = Vector3.right;
            _normals[14] = Vector3.right;
            _normals[15] = Vector3.right;

            _normals[16] = Vector3.up;
            _normals[17] = Vector3.up;
            _normals[18] = Vector3.up;
            _normals[19] = Vector3.up;

            _normals[20] = Vector3.down;
            _normals[21] = Vector3.down;
            _normals[22] = Vector3.down;
            _normals[23] = Vector3.down;



            // Right box: the same construction with profile points 4-7, filling indices 24-47 with
            // the same face order and normals.
            _vertices[24] = new Vector3(p[4].x, p[4].y, zPos - depth2);
            _vertices[25] = new Vector3(p[5].x, p[5].y, zPos - depth2);
            _vertices[26] = new Vector3(p[6].x, p[6].y, zPos - depth2);
            _vertices[27] = new Vector3(p[7].x, p[7].y, zPos - depth2);
            _vertices[28] = new Vector3(p[6].x, p[6].y, zPos + depth2);
            _vertices[29] = new Vector3(p[7].x, p[7].y, zPos + depth2);
            _vertices[30] = new Vector3(p[4].x, p[4].y, zPos + depth2);
            _vertices[31] = new Vector3(p[5].x, p[5].y, zPos + depth2);


            // The right box's side, top and bottom faces again duplicate its corner positions so
            // each face keeps its own normal.
            _vertices[32] = _vertices[30];
            _vertices[33] = _vertices[31];
            _vertices[34] = _vertices[24];
            _vertices[35] = _vertices[25];

            _vertices[36] = _vertices[26];
            _vertices[37] = _vertices[27];
            _vertices[38] = _vertices[28];
            _vertices[39] = _vertices[29];

            _vertices[40] = _vertices[25];
            _vertices[41] = _vertices[31];
            _vertices[42] = _vertices[27];
            _vertices[43] = _vertices[29];

            _vertices[44] = _vertices[26];
            _vertices[45] = _vertices[28];
            _vertices[46] = _vertices[24];
            _vertices[47] = _vertices[30];

            _normals[24] = Vector3.back;
            _normals[25] = Vector3.back;
            _normals[26] = Vector3.back;
            _normals[27] = Vector3.back;

            _normals[28] = Vector3.forward;
            _normals[29] = Vector3.forward;
            _normals[30] = Vector3.forward;
            _normals[31] = Vector3.forward;

            _normals[32] = Vector3.left;
            _normals[33] = Vector3.left;
            _normals[34] = Vector3.left;
            _normals[35] = Vector3.left;

            _normals[36] = Vector3.right;
            _normals[37] = Vector3.right;
            _normals[38] = Vector3.right;
            _normals[39] = Vector3.right;

            _normals[40] = Vector3.up;
            _normals[41] = Vector3.up;
            _normals[42] = Vector3.up;
            _normals[43] = Vector3.up;

            _normals[44] = Vector3.down;
            _normals[45] = Vector3.down;
            _normals[46] = Vector3.down;
            _normals[47] = Vector3.down;


        }
        /// <summary>
        /// To update bar base, using P1, P2 as data resource
        /// </summary>
        public override void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2)
        {
            // Only stores the inputs; geometry is rebuilt on the next ReCal.
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;

            // Resetting _topslope to 0 also makes ReCal use PosOffset3M for LocalPos instead of
            // the P1-P2 midpoint.
            _topslope = 0;
        }
        /// <summary>
        /// To update bar base, using P1, P2 as data resource
        /// </summary>
        public override void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float triagnelHeightM, QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined)
        {
            // Also stores the join type and peak height; _topslope is left as it was, and no
            // geometry is rebuilt until ReCal.
            P1M = _p1;
            P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            _quaDrangleBarJoinType = quaDrangleBarJoinType;
            _triagnelHeightM = triagnelHeightM;
        }

        /// <summary>
        /// Update Bar data
        /// </summary>
        public override void UpdateBar(Vector2 _p1, Vector2 _p2)
        {
            // Points are rounded through RoundM before being stored, unlike the overloads above.
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }
        /// <summary>
        /// Update Bar data
        /// </summary>
        public override void UpdateBar(Vector2 _p1, Vector2 _p2, float topslope)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
            _topslope = topslope;
        }
        /// <summary>
        /// Update Bar data
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            // Resizing only moves the end points, with rounding; width and peak height are kept.
            UpdateBar(_p1, _p2);
        }
        /// <summary>
        /// 更新模型，重新渲染（根据Mesh 顶点三角，法线和紫外线）
        /// </summary>
        public override void ReCal()
        {
            // Vertices are recomputed even when AttachObject is null, so the arrays and derived
            // values stay current without a scene object.
            CalVertices();
            // Without an attached object there is nothing to render and no neighbours to update,
            // so the method logs and returns.
            if (AttachObject == null)
            {
                Debug.Log("FROM Bar:AttactObject is null");
                return;
            }

            // 2D mode and any mode other than 3D load "Materials/Bar"; 3D mode loads
            // "Materials/BarThree". A failed load keeps the renderer's current material.
            MeshRenderer _meshRenderer = AttachObject.GetComponent<MeshRenderer>();
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                Material _material = Resources.Load<Material>("Materials/Bar");
                if (_material != null)
                    _meshRenderer.material = _material;
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Material _material = Resources.Load<Material>("Materials/BarThree");
                if (_material != null)
                    _meshRenderer.material = _material;
            }
            else
            {
                Material _material = Resources.Load<Material>("Materials/Bar");
                if (_material != null)
                    _meshRenderer.material = _material;
            }
            // A fresh Mesh is built from the arrays each call. The initializer assigns vertices
            // before triangles, so every triangle index refers to an existing vertex; uv and
            // normals match the vertex count (8 in 2D, 48 in 3D).
            MeshFilter _meshFilter = AttachObject.GetComponent<MeshFilter>();

            //三角展开法决定，根据预订展开方式绘制
            Mesh _mesh = new Mesh
            {
                vertices = _vertices,
                triangles = _triangles,
                uv = _uvs,
                normals = _normals
            };

            _meshFilter.mesh = _mesh;

            // The SelfManager on the same object receives the local position and world points and
            // is then refreshed.
            SelfManager _arrowselfManager = AttachObject.GetComponent<SelfManager>();
            //设置本地坐标，确保平面和展开方向的正确性
            _arrowselfManager.LocalPos = PosOffset3M;
            // A top-position bar with a non-zero slope is placed at the midpoint of P1M and P2M
            // instead of PosOffset3M.
            if (_barPosition == BarPosition.Top && Math.Abs(_topslope) >= VirtualCCHelper.FloatEpsilon)
            {
                _arrowselfManager.LocalPos = (P1M + P2M) * 0.5f;
            }
            // ptNumber is kept equal to the length of the array just assigned.
            _arrowselfManager.Vertices4World = Vertices4World;
            _arrowselfManager.ptNumber = Vertices4World.Length;
            _arrowselfManager.Refresh();

            // Neighbours are re-snapped and each ReCal runs in turn, so changes can spread along
            // chains of attached bars.
            if (IsHorizontal())
            {
                // A horizontal bar pulls each bar below so that its P2 y equals this P1M.y, and
                // each bar above so that its P1 y equals this P2M.y. For example, with P1M = (0,
                // 3), a down-list bar (1, 0)-(1, 2.9) becomes (1, 0)-(1, 3).
                DownList.ForEach(x => { x.UpdateSize(x.P1M, new Vector2(x.P2M.x, P1M.y)); x.ReCal(); });
                UpList.ForEach(x => { x.UpdateSize(new Vector2(x.P1M.x, P2M.y), x.P2M); x.ReCal(); });

            }
            else if (IsVertical())
            {
                // A vertical bar snaps the x of left-list bars' P2 to P1M.x and the x of
                // right-list bars' P1 to P2M.x.
                LeftList.ForEach(x => { x.UpdateSize(x.P1M, new Vector2(P1M.x, x.P2M.y)); x.ReCal(); });
                RightList.ForEach(x => { x.UpdateSize(new Vector2(P2M.x, x.P1M.y), x.P2M); x.ReCal(); });
            }
        }
    }
}
