/*
 * Models a pane of glass and builds the Unity mesh data for it, either as a flat 2D shape or as a
 * 3D solid whose thickness is zLength. Each constructor stores the corner points (P1M low, P2M
 * high), picks a GlassTypeEnum and calls CalVertices. CalVertices picks a builder from the glass
 * type and VirtualCCHelper.GALSARENShowMode. Every builder refills the shared vertex, triangle, uv
 * and normal arrays with positions relative to CenterPtM. ReCal reruns that step, pushes the
 * arrays into the attached object's MeshFilter and SelfManager, and rebuilds every hole. The
 * Update methods only change inputs, so ReCal must follow them.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Glass element whose geometry is kept in parallel arrays; each builder replaces every array
    /// at once, so the arrays always describe the same mesh after a CalVertices call.
    /// </summary>
    public class Glass : CCBase
    {
        /// <summary>
        /// Thickness along z in metres; the 3D builders place the two faces at zPos minus and plus
        /// HalfZLength, which is ±0.02 with this default.
        /// </summary>
        protected float zLength = 0.04f;        //沿z的长度            

        /// <summary>
        /// Mesh vertices in local space, offset so that CenterPtM sits at the origin; ReCal hands
        /// this array to the MeshFilter.
        /// </summary>
        protected Vector3[] _vertices;
        /// <summary>
        /// Copy of the local vertices that ReCal hands to SelfManager as its world point set.
        /// </summary>
        public Vector3[] _vertices4World;
        /// <summary>
        /// Holds a copy of the local vertices after CalVertices, but ReCal overwrites each entry
        /// with its screen-space position for point picking.
        /// </summary>
        public Vector3[] _vertices4;
        /// <summary>
        /// Triangle index list into _vertices, three entries per triangle.
        /// </summary>
        protected int[] _triangles;
        /// <summary>
        /// Texture coordinates; several builders allocate this array but leave every entry at zero.
        /// </summary>
        protected Vector2[] _uvs;
        /// <summary>
        /// Per-vertex normals; some builders fill them explicitly and others leave the zeroed
        /// array.
        /// </summary>
        protected Vector3[] _normals; 

        /// <summary>
        /// Selects which CalVertices builder runs and whether CenterPtM comes from glassCenter or
        /// from the midpoint of P1M and P2M.
        /// </summary>
        private GlassTypeEnum glassType = GlassTypeEnum.Normal;
        /// <summary>
        /// Slope angle in degrees for the top edge; when its absolute value reaches FloatEpsilon,
        /// the Normal builders move the top-left corner onto a line through the top-right corner at
        /// this angle.
        /// </summary>
        public float _topslope = 0;


        /// <summary>
        /// Surrounding frame whose corners and notches shape the FrameUC builders; it is only read
        /// when glassType is FrameUC.
        /// </summary>
        protected FrameUC frameUC;

        /// <summary>
        /// z coordinate of the middle of the glass thickness used by the 3D builders.
        /// </summary>
        protected float zPos = 0;

        /// <summary>
        /// Centre used by CenterPtM for FrameUC and GlassTF glass; GlassTF sets it once in its
        /// constructor, FrameUC recomputes it in SetCenterPt on every rebuild.
        /// </summary>
        protected Vector2 glassCenter = Vector2.zero;

        /// <summary>
        /// Circular holes that ReCal repositions and re-meshes; each constructor sets it to a new
        /// empty list.
        /// </summary>
        private List<CircleHole> circleHoleList = null;
        /// <summary>
        /// Rectangular holes handled the same way as circleHoleList in ReCal.
        /// </summary>
        private List<RectangleHole> rectHoleList = null;

        /// <summary>
        /// Rectangle defined by two corners. A call with only two points binds here and not to the
        /// overload with the optional topslope, because C# prefers the candidate that needs no
        /// default argument.
        /// </summary>
        public Glass(Vector2 _p1, Vector2 _p2)
        {
            this.TypeName = "Glass";
            this.P1M = _p1;
            this.P2M = _p2;
            this.glassType = GlassTypeEnum.Normal;
            this.circleHoleList = new List<CircleHole>();
            this.rectHoleList = new List<RectangleHole>();

            // Must run last, because the builders read P1M, P2M and glassType set above.
            CalVertices();
        }

        //内嵌一个框
        public Glass(Vector2 _p1, Vector2 _p2, FrameUC _frameUC)
        {
            this.TypeName = "Glass";
            this.P1M = _p1;
            this.P2M = _p2;
            // Only the frame is stored here; glassCenter is filled by SetCenterPt inside the
            // FrameUC builders before they use CenterPtM.
            this.frameUC = _frameUC;
            this.glassType = GlassTypeEnum.FrameUC;
            this.circleHoleList = new List<CircleHole>();
            this.rectHoleList = new List<RectangleHole>();

            CalVertices();
        }

        /// <summary>
        /// Polygon glass built from a point list. P1M and P2M become the bounding box of the
        /// points; for example, (0,0),(2,0),(0,1),(2,1) gives P1M (0,0) and P2M (2,1). An empty
        /// list makes the LINQ Min call throw InvalidOperationException.
        /// </summary>
        public Glass(List<Vector2> ptList)
        {
            this.TypeName = "Glass";
            float _minX = ptList.Min(Pt => Pt.x);
            float _maxX = ptList.Max(Pt => Pt.x);
            float _minY = ptList.Min(Pt => Pt.y);
            float _maxY = ptList.Max(Pt => Pt.y);
            this.P1M = new Vector2(_minX, _minY);
            this.P2M = new Vector2(_maxX, _maxY);
            this.circleHoleList = new List<CircleHole>();
            this.rectHoleList = new List<RectangleHole>();
            this.glassType = GlassTypeEnum.Vertices;
            // VertexArray has to be set before CalVertices, because the Vertices builders read it
            // directly.
            this.VertexArray = ptList;

            CalVertices();
        }

        //一般玻璃采用两点构建
        public Glass(Vector2 _p1, Vector2 _p2, List<Vector2> ptList)
        {
            this.TypeName = "Glass";
            this.P1M = _p1;
            this.P2M = _p2;
            this.circleHoleList = new List<CircleHole>();
            this.rectHoleList = new List<RectangleHole>();
            this.glassType = GlassTypeEnum.GlassTF;
            // The centre is the plain average of the points; for example, (0,0),(3,0),(0,3) gives
            // (1,1). This is not the midpoint of P1M and P2M.
            this.glassCenter = new Vector2(ptList.Average(x => x.x), ptList.Average(x => x.y));
            this.VertexArray = ptList;

            CalVertices();
        }

        /// <summary>
        /// Same as the two-point constructor, but it also stores a top slope that
        /// CalVertices2D_Normal and CalVertices3D_Normal apply to the top-left corner.
        /// </summary>
        public Glass(Vector2 _p1, Vector2 _p2, float topslope = 0)
        {
            this.TypeName = "Glass";
            this.P1M = _p1;
            this.P2M = _p2;
            this._topslope = topslope;
            this.circleHoleList = new List<CircleHole>();
            this.rectHoleList = new List<RectangleHole>();
            this.glassType = GlassTypeEnum.Normal;

            CalVertices();
        }

        # region 属性
        public Vector3[] Vertices { get { return _vertices; } }

        public Vector3[] Vertices4World { get { return _vertices4World; } }

        public Vector3[] Vertices4 { get { return _vertices4; } }

        public int[] Triangles { get { return _triangles; } }

        public Vector2[] UVS { get { return _uvs; } }

        public Vector3[] Normals { get { return _normals; } }
        
        //玻璃的宽和高,单位：米
        public override float WidthM { get { return this.P2M.x - this.P1M.x; } }
        public override float HeightM { get { return this.P2M.y - this.P1M.y; } }
        
        //玻璃中心点相对于世界坐标的偏移量,单位：米 ，只有X、Y
        public Vector2 PosOffset2M
        {
            get
            {
                // Always the midpoint of the two corners; unlike CenterPtM it ignores glassCenter,
                // so it can differ for FrameUC and GlassTF glass.
                return (this.P2M + this.P1M) * 0.5f;
            }
        }

        //玻璃中心点相对于世界坐标的偏移量, z 固定为 0.001f
        public Vector3 PosOffset3M
        {
            // ReCal uses this as the local position of the attached object, so the mesh, whose
            // vertices are relative to CenterPtM, lands back at its real coordinates.
            get { return new Vector3(this.CenterPtM.x, this.CenterPtM.y, 0.001f); }
        }

        /// <summary>
        /// Setting this does not rebuild geometry; CalVertices or ReCal must run afterwards.
        /// </summary>
        public GlassTypeEnum GlassType
        {
            get { return this.glassType; }
            set { this.glassType = value; }
        }

        /// <summary>
        /// Half the thickness; the 3D builders offset each face by this amount from zPos.
        /// </summary>
        public float HalfZLength { get { return 0.5f * zLength; } }

        public float ZLength { get { return zLength; } set { zLength = value; } }

        /// <summary>
        /// Origin of the local vertex coordinates: glassCenter for FrameUC and GlassTF glass,
        /// otherwise the corner midpoint. For example, P1M (0,0) and P2M (2,1) give (1,0.5).
        /// </summary>
        public override Vector2 CenterPtM
        {
            get
            {
                if (this.glassType == GlassTypeEnum.FrameUC || this.glassType == GlassTypeEnum.GlassTF)
                {
                    return this.glassCenter;
                }
                else
                {
                    return 0.5f * (this.P1M + this.P2M);
                }
            }
        }

        /// <summary>
        /// Same choice as CenterPtM; the Vector2 result is widened to Vector3 with z equal to 0.
        /// </summary>
        public Vector3 CenterPtM3
        {
            get 
            {
                if (this.glassType == GlassTypeEnum.FrameUC || this.glassType == GlassTypeEnum.GlassTF)
                {
                    return this.glassCenter;
                }
                else
                {
                    return 0.5f * (this.P1M + this.P2M);
                }
            }
        }

        /// <summary>
        /// The setter replaces the list outright; ReCal skips the hole refresh when the list is
        /// null.
        /// </summary>
        public List<CircleHole> CircleHoleList
        {
            get { return circleHoleList; }
            set { circleHoleList = value; }
        }

        public List<RectangleHole> RectHoleList
        {
            get { return rectHoleList; }
            set { rectHoleList = value; }
        }

        #endregion

        //计算孔洞的坐标（米）
        public Vector2 GetHolePosM(BaseHole baseHole)
        {
            Vector2 _m = Vector2.zero;
            if (baseHole.AttachPt == 0) _m = this.P1M + baseHole.OffsetM;
            else if (baseHole.AttachPt == 1) _m = new Vector2(this.P1M.x + baseHole.OffsetM.x, this.P2M.y - baseHole.OffsetM.y);
            else if (baseHole.AttachPt == 2) _m = new Vector2(this.P2M.x - baseHole.OffsetM.x, this.P1M.y + baseHole.OffsetM.y);
            else if (baseHole.AttachPt == 3) _m = new Vector2(this.P2M.x - baseHole.OffsetM.x, this.P2M.y - baseHole.OffsetM.y);
            return _m;
        }

        /// <summary>
        /// Builds a flat mesh centred on the origin for one hole: HoleType 0 is read as a
        /// CircleHole and gives a 50-segment disc, HoleType 1 is read as a RectangleHole and gives
        /// a quad. Any other type returns an empty Mesh.
        /// </summary>
        public Mesh GetHoleMesh(BaseHole baseHole)
        {
            Mesh _mh = new Mesh();
            if (baseHole.HoleType == 0)         //圆孔
            {
                CircleHole _circleHole = (CircleHole)baseHole;
                float _radius = _circleHole.RadiusM;
                // Segment count of the disc; vertex 0 is the centre and vertices 1 to 50 lie on
                // the rim.
                int _n = 50;
                int _nn = 1 + _n;
                Vector3[] _vs = new Vector3[_nn];
                _vs[0] = Vector3.zero;
                float _angle = 360;
                float _radian = Mathf.Deg2Rad * _angle;
                // The rim starts at half of a full turn, the point (-r,0), and each step subtracts
                // 2π/50, which is 7.2 degrees, so the rim runs clockwise.
                float _curAngle = _radian / 2;
                float _onceAngle = _radian / _n;
                for (int i = 1; i < _nn; i++)
                {
                    float _cos = Mathf.Cos(_curAngle);
                    float _sin = Mathf.Sin(_curAngle);
                    _vs[i] = new Vector3(_cos * _radius, _sin * _radius, 0);
                    _curAngle -= _onceAngle;
                }
                int _ii = _n * 3;
                int[] _tris = new int[_ii];
                int p = 0;
                int index = 1;
                // Fan triangles (0,i,i+1) for i from 1 to 49; with _ii equal to 150 the loop stops
                // after 49 triangles so that the last slot can close the ring.
                while (p < _ii - 3)
                {
                    _tris[p] = 0;
                    _tris[p + 1] = index;
                    _tris[p + 2] = index + 1;
                    p += 3;
                    index++;
                }
                // The closing triangle joins the last rim vertex, 50, back to the first, 1.
                _tris[_ii - 3] = 0;
                _tris[_ii - 2] = _nn - 1;
                _tris[_ii - 1] = 1;

                Vector2[] _uvm = new Vector2[_nn];
                for (int i = 0; i < _nn; i++)
                {
                    _uvm[i] = new Vector2(_vs[i].x / _radius / 2 + 0.5f, _vs[i].z / _radius / 2 + 0.5f);     //直径为2个单位，所以除以2即为值所占的半径比
                }

                _mh.vertices = _vs;
                _mh.triangles = _tris;
                _mh.uv = _uvm;
            }
            else if (baseHole.HoleType == 1)    //矩形孔
            {
                RectangleHole _rectHole = (RectangleHole)baseHole;
                Vector3[] _vs = new Vector3[4];
                Vector3[] _vns = new Vector3[4];
                // Corner order is low-left, top-left, low-right, top-right, so the indices (0,1,2)
                // and (3,2,1) cover the quad and the uvs map each corner to the matching texture
                // corner.
                int[] _tris = new int[6] { 0, 1, 2, 3, 2, 1 };
                Vector2[] _uvs = new Vector2[4] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
                _vs[0] = new Vector3(-0.5f * _rectHole.WidthM, -0.5f * _rectHole.HeightM);
                _vs[1] = new Vector3(-0.5f * _rectHole.WidthM, 0.5f * _rectHole.HeightM);
                _vs[2] = new Vector3(0.5f * _rectHole.WidthM, -0.5f * _rectHole.HeightM);
                _vs[3] = new Vector3(0.5f * _rectHole.WidthM, 0.5f * _rectHole.HeightM);

                _mh.vertices = _vs;
                _mh.triangles = _tris;
                _mh.uv = _uvs;
                // Normals are assigned as the freshly allocated zero vectors.
                _mh.normals = _vns;

            }

            return _mh;
        }

        //计算顶点
        public void CalVertices()
        {
            if (this.glassType == GlassTypeEnum.Vertices)
            {
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    CalVertices2D_Vertices();
                }
                else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    CalVertices3D_Vertices();
                }
                else 
                {
                    CalVertices2D_Vertices();
                }

            }
            else if (this.glassType == GlassTypeEnum.Normal)
            {
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    CalVertices2D_Normal();
                }
                else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    CalVertices3D_Normal();
                }
                else
                {
                    CalVertices2D_Normal();
                }

            }
            else if (this.glassType == GlassTypeEnum.FrameUC)
            {
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    CalVertices2D_FrameUC();
                }
                else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    CalVertices3D_FrameUC();
                }
                else
                {
                    CalVertices2D_FrameUC();
                }

            }
            else if (this.glassType == GlassTypeEnum.GlassTF)
            {
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    CalVertices2D_GlassTF();
                }
                else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    CalVertices3D_GlassTF();
                }
                else
                {
                    CalVertices2D_GlassTF();
                }

            }
            else
            {
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    CalVertices2D_Normal();
                }
                else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    CalVertices3D_Normal();
                }
                else
                {
                    CalVertices2D_Normal();
                }

            }
        }

        //通过点集计算2D模式下的数据
        public void CalVertices2D_Vertices()
        {
            _vertices = new Vector3[VertexArray.Count];
            _vertices4 = new Vector3[VertexArray.Count];
            _vertices4World = new Vector3[VertexArray.Count];

            _normals = new Vector3[VertexArray.Count];

            // Four and eight points use fixed index lists that match the general loop below for
            // one and two quads.
            if (VertexArray.Count == 4)
            {
                _triangles = new int[6] { 0, 1, 2, 3, 2, 1 };
            }
            else if (VertexArray.Count == 8)
            {
                _triangles = new int[12] { 0, 1, 2, 3, 2, 1, 4, 5, 6, 7, 6, 5 };
            }
            else
            {
                // Count/4 quads times two triangles times three indices; for example, 12 points
                // give 18 indices. Integer division means that any points beyond the last full
                // group of four get no triangles.
                _triangles = new int[VertexArray.Count / 4 * 2 * 3];
                //两面，顺时针
                int p = 0;
                int offIndex = 0;
                while (p < _triangles.Length)
                {
                    _triangles[p] = offIndex;
                    _triangles[p + 1] = offIndex + 1;
                    _triangles[p + 2] = offIndex + 2;
                    _triangles[p + 3] = offIndex + 3;
                    _triangles[p + 4] = offIndex + 2;
                    _triangles[p + 5] = offIndex + 1;

                    p += 6;
                    offIndex += 4;
                }
            }

            _uvs = new Vector2[VertexArray.Count];

            float _halfWidth = this.WidthM * 0.5f;
            float _halfHeight = this.HeightM * 0.5f;

            for (int i = 0; i < VertexArray.Count; i++)
            {
                // With point-list glass CenterPtM is the bounding-box midpoint, so the vertices
                // come out centred on the box.
                _vertices[i] = VertexArray[i] - this.CenterPtM;
            }

            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }
           
        }

        //玻璃计算2D模式下的顶点
        public void CalVertices2D_Normal()
        {
            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];

            _normals = new Vector3[4];

            _triangles = new int[6] { 0, 1, 2, 3, 2, 1 };
            _uvs = new Vector2[4] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };

            float _halfWidth = this.WidthM * 0.5f;
            float _halfHeight = this.HeightM * 0.5f;
            _vertices[0] = new Vector3(-_halfWidth, -_halfHeight, 0);
            _vertices[1] = new Vector3(-_halfWidth, _halfHeight, 0);
            _vertices[2] = new Vector3(_halfWidth, -_halfHeight, 0);
            _vertices[3] = new Vector3(_halfWidth, _halfHeight, 0);

            //如果存在倾斜角度,重设顶点
            if (Math.Abs(_topslope) >= VirtualCCHelper.FloatEpsilon)
            {
                float _angle = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                // Pt1 is the top-right corner and Pt2 lies one unit from it along the slope
                // direction, for example (1,0.5) and 30 degrees give about (1.866,1.0). Pt3 and
                // Pt4 both lie on the left edge x = -halfWidth; GetIntersection receives these two
                // lines and its result becomes vertex 1.
                Vector2 Pt1 = new Vector2(_halfWidth, _halfHeight);
                Vector2 Pt2 = new Vector2((float)(Pt1.x + Math.Cos(_angle)), (float)(Pt1.y + Math.Sin(_angle)));
                Vector2 Pt3 = new Vector2(-_halfWidth, 1);
                Vector2 Pt4 = new Vector2(-_halfWidth, 0);

                Vector2 _newPt = VirtualCCHelper.GetIntersection(Pt1, Pt2, Pt3, Pt4);
                // Only vertex 1, the top-left corner, is replaced; the Vector2 result is widened
                // with z equal to 0.
                _vertices[1] = _newPt;
            }

            // The copies are made after the slope adjustment, so both extra arrays carry the moved
            // corner.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }

            _normals[0] = new Vector3(1, -1, 0);
            _normals[1] = new Vector3(-1, -1, 0);
            _normals[2] = new Vector3(-1, 1, 0);
            _normals[3] = new Vector3(1, 1, 0);
        }

        //2D FrameUC 内嵌
        public void CalVertices2D_FrameUC()
        {
            // Diagonal of a square whose side is the frame width, frameWidth·√2; for example, a
            // width of 0.05 gives about 0.0707. A frame corner farther than this from the glass
            // corner leaves that corner unnotched.
            float _unfilled = (float)Math.Sqrt(frameUC.FrameWidthM * frameUC.FrameWidthM + frameUC.FrameWidthM * frameUC.FrameWidthM);
            List<Vector3> _vertexList = new List<Vector3>();
            Vector2 _leftDown = this.P1M;
            Vector2 _leftUp = new Vector2(this.P1M.x, this.P2M.y);
            Vector2 _rightUp = this.P2M;
            Vector2 _rightDown = new Vector2(this.P2M.x, this.P1M.y);
            // Has to run before any CenterPtM read below, because it sets glassCenter, which
            // CenterPtM returns for FrameUC glass.
            SetCenterPt(_leftDown, _leftUp, _rightDown, _rightUp);
            if (Vector2.Distance(frameUC.uCorner0.Pos, _leftDown) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_leftDown - this.CenterPtM);
            }
            else
            {
                // A Rectangle notch replaces the single corner with three points: the corner plus
                // LeftPtOffsetM, the corner plus both offsets, and the corner plus RightPtOffsetM.
                // This adds two vertices to the outline.
                if (frameUC.uCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_leftDown + frameUC.uCorner0.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftDown + frameUC.uCorner0.LeftPtOffsetM + frameUC.uCorner0.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftDown + frameUC.uCorner0.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_leftDown - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner1.Pos, _leftUp) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_leftUp - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_leftUp + frameUC.uCorner1.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftUp + frameUC.uCorner1.LeftPtOffsetM + frameUC.uCorner1.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftUp + frameUC.uCorner1.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_leftUp - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner3.Pos, _rightUp) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_rightUp - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner3.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_rightUp + frameUC.uCorner3.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightUp + frameUC.uCorner3.LeftPtOffsetM + frameUC.uCorner3.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightUp + frameUC.uCorner3.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_rightUp - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner2.Pos, _rightDown) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_rightDown - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner2.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_rightDown + frameUC.uCorner2.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightDown + frameUC.uCorner2.LeftPtOffsetM + frameUC.uCorner2.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightDown + frameUC.uCorner2.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_rightDown - this.CenterPtM);
                }
            }

            // The hub is the glass centre, which is the origin in local coordinates; it must stay
            // the last vertex because the fan indices refer to it as _xin - 1.
            _vertexList.Add(Vector2.zero);

            int _xin = _vertexList.Count;
            _normals = new Vector3[_xin];
            _uvs = new Vector2[_xin];

            // One triangle per outline vertex, each one (hub, i, i+1). For four plain corners _xin
            // is 5 and the triangles are (4,0,1), (4,1,2), (4,2,3) and (4,3,0).
            _triangles = new int[(_xin - 1) * 3];
            int k = 0;
            int _offIndex = 0;
            while (k < _triangles.Length)
            {
                _triangles[k] = _xin - 1;
                _triangles[k + 1] = _offIndex;
                _triangles[k + 2] = _offIndex + 1;
                // The last outline vertex would point at the hub itself, so it wraps back to
                // vertex 0 to close the ring.
                if (_offIndex + 1 == _xin - 1)
                {
                    _triangles[k + 2] = 0;
                }
                k += 3;
                _offIndex++;
            }

            // Three separate arrays are taken from the list, so later writes to _vertices4 in
            // ReCal do not change _vertices.
            _vertices = _vertexList.ToArray<Vector3>();
            _vertices4 = _vertexList.ToArray<Vector3>();
            _vertices4World = _vertexList.ToArray<Vector3>();
        }

        //2D 一般玻璃(采用两点模式)
        public void CalVertices2D_GlassTF()
        {
            _vertices = new Vector3[3];
            _vertices4 = new Vector3[3];
            _vertices4World = new Vector3[3];

            _normals = new Vector3[3];

            _triangles = new int[3] { 0,1,2 };

            _uvs = new Vector2[3];

            float _halfWidth = this.WidthM * 0.5f;
            float _halfHeight = this.HeightM * 0.5f;

            for (int i = 0; i < VertexArray.Count; i++)
            {
                _vertices[i] = VertexArray[i] - this.CenterPtM;
            }

            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }
        }

        //根据四个角(考虑缺角)计算内嵌玻璃的中心点
        private void SetCenterPt(Vector2 leftDown, Vector2 leftUp, Vector2 rightDown, Vector2 rightUp)
        {
            Vector2 _leftDownPt = leftDown;
            if (frameUC.uCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                _leftDownPt = leftDown + frameUC.uCorner0.LeftPtOffsetM + frameUC.uCorner0.RightPtOffsetM;
            }
            Vector2 _leftUpPt = leftUp;
            if (frameUC.uCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                _leftUpPt = leftUp + frameUC.uCorner1.LeftPtOffsetM + frameUC.uCorner1.RightPtOffsetM;
            }
            Vector2 _rightDownPt = rightDown;
            if (frameUC.uCorner2.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                _rightDownPt = rightDown + frameUC.uCorner2.LeftPtOffsetM + frameUC.uCorner2.RightPtOffsetM;
            }
            Vector2 _rightUpPt = rightUp;
            if (frameUC.uCorner3.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                _rightUpPt = rightUp + frameUC.uCorner3.LeftPtOffsetM + frameUC.uCorner3.RightPtOffsetM;
            }

            List<float> _xList = new List<float>() { _leftDownPt.x, _rightUpPt.x, _leftUpPt.x, _rightDownPt.x };
            List<float> _sortedX = _xList.OrderBy(x => x).ToList();
            List<float> _yList = new List<float>() { _leftDownPt.y, _rightUpPt.y, _leftUpPt.y, _rightDownPt.y };
            List<float> _sortedY = _yList.OrderBy(x => x).ToList();

            // Averaging the middle two of four sorted values ignores the extremes; for example, x
            // values 0.05, 2, 0 and 2 sort to 0, 0.05, 2, 2 and give 1.025.
            float _centerX = 0.5f * (_sortedX[1] + _sortedX[2]);
            float _centerY = 0.5f * (_sortedY[1] + _sortedY[2]);
            this.glassCenter = new Vector2(_centerX, _centerY);
        }

        //通过点集计算3D模式下的数据
        public void CalVertices3D_Vertices()
        {
            int _onceCount = VertexArray.Count / 4;
            //矩形玻璃特殊处理
            if (VertexArray.Count == 4)
            {
                // Six faces times two triangles times three indices gives 36; every face owns four
                // vertices so that each can carry its own normal.
                int _triNumSelf = 12 * 3;
                _vertices = new Vector3[24];
                _vertices4 = new Vector3[24];
                _vertices4World = new Vector3[24];
                _normals = new Vector3[24];
                _uvs = new Vector2[24];
                _triangles = new int[_triNumSelf];

                int p = 0;
                int offIndex = 0;
                while (p < _triNumSelf)
                {
                    _triangles[p] = offIndex;
                    _triangles[p + 1] = offIndex + 1;
                    _triangles[p + 2] = offIndex + 2;
                    _triangles[p + 3] = offIndex + 3;
                    _triangles[p + 4] = offIndex + 2;
                    _triangles[p + 5] = offIndex + 1;

                    p += 6;
                    offIndex += 4;
                }

                float _halfWidth = this.WidthM * 0.5f;
                float _halfHeight = this.HeightM * 0.5f;
                float _halfZlen = this.HalfZLength;

                // Vertices 0 to 3 form the back face at zPos minus half the thickness and 4 to 7
                // the front face; for example, zPos 0 and zLength 0.04 put them at -0.02 and
                // +0.02.
                _vertices[0] = new Vector3(-_halfWidth, -_halfHeight, this.zPos - _halfZlen);
                _vertices[1] = new Vector3(-_halfWidth, _halfHeight, this.zPos - _halfZlen);
                _vertices[2] = new Vector3(_halfWidth, -_halfHeight, this.zPos - _halfZlen);
                _vertices[3] = new Vector3(_halfWidth, _halfHeight, this.zPos - _halfZlen);
                _vertices[4] = new Vector3(_halfWidth, -_halfHeight, this.zPos + _halfZlen);
                _vertices[5] = new Vector3(_halfWidth, _halfHeight, this.zPos + _halfZlen);
                _vertices[6] = new Vector3(-_halfWidth, -_halfHeight, this.zPos + _halfZlen);
                _vertices[7] = new Vector3(-_halfWidth, _halfHeight, this.zPos + _halfZlen);

                //如果存在倾斜角度,重设顶点
                if (Math.Abs(_topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    float _angle = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    Vector2 Pt1 = new Vector2(_halfWidth, _halfHeight);
                    Vector2 Pt2 = new Vector2((float)(Pt1.x + Math.Cos(_angle)), (float)(Pt1.y + Math.Sin(_angle)));
                    Vector2 Pt3 = new Vector2(-_halfWidth, 1);
                    Vector2 Pt4 = new Vector2(-_halfWidth, 0);

                    Vector2 _newPt = VirtualCCHelper.GetIntersection(Pt1, Pt2, Pt3, Pt4);

                    // The moved top-left corner is applied to both faces before the side faces
                    // copy them below, so the side walls follow the slope too.
                    _vertices[1] = new Vector3(_newPt.x, _newPt.y, this.zPos - _halfZlen);
                    _vertices[7] = new Vector3(_newPt.x, _newPt.y, this.zPos + _halfZlen);
                }

                // The side faces reuse copied corners: 8 to 11 form the left wall, 12 to 15 the
                // right, 16 to 19 the top and 20 to 23 the bottom, matching the normals set below.
                _vertices[8] = _vertices[6];
                _vertices[9] = _vertices[7];
                _vertices[10] = _vertices[0];
                _vertices[11] = _vertices[1];
                _vertices[12] = _vertices[2];
                _vertices[13] = _vertices[3];
                _vertices[14] = _vertices[4];
                _vertices[15] = _vertices[5];
                _vertices[16] = _vertices[1];
                _vertices[17] = _vertices[7];
                _vertices[18] = _vertices[3];
                _vertices[19] = _vertices[5];
                _vertices[20] = _vertices[2];
                _vertices[21] = _vertices[4];
                _vertices[22] = _vertices[0];
                _vertices[23] = _vertices[6];


                for (int i = 0; i < _vertices.Length; i++)
                {
                    // The Vector4 values are narrowed back to Vector3 on assignment, so only x, y
                    // and z are kept.
                    _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                    _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                }
                _normals[0] = Vector3.back; _normals[1] = Vector3.back; _normals[2] = Vector3.back; _normals[3] = Vector3.back;
                _normals[4] = Vector3.forward; _normals[5] = Vector3.forward; _normals[6] = Vector3.forward; _normals[7] = Vector3.forward;
                _normals[8] = Vector3.left; _normals[9] = Vector3.left; _normals[10] = Vector3.left; _normals[11] = Vector3.left;
                _normals[12] = Vector3.right; _normals[13] = Vector3.right; _normals[14] = Vector3.right; _normals[15] = Vector3.right;
                _normals[16] = Vector3.up; _normals[17] = Vector3.up; _normals[18] = Vector3.up; _normals[19] = Vector3.up;
                _normals[20] = Vector3.down; _normals[21] = Vector3.down; _normals[22] = Vector3.down; _normals[23] = Vector3.down;

            }
            else if (VertexArray.Count == 8)
            {
                // Eight points make 16 vertices and four quads: vertices 0 to 7 on the back face
                // and 8 to 15 on the front face.
                int _triNumSelf = 24;
                _vertices = new Vector3[16];
                _vertices4 = new Vector3[16];
                _vertices4World = new Vector3[16];
                _normals = new Vector3[16];
                _uvs = new Vector2[16];
                _triangles = new int[_triNumSelf];

                int p = 0;
                int offIndex = 0;
                while (p < _triNumSelf)
                {
                    _triangles[p] = offIndex;
                    _triangles[p + 1] = offIndex + 1;
                    _triangles[p + 2] = offIndex + 2;
                    _triangles[p + 3] = offIndex + 3;
                    _triangles[p + 4] = offIndex + 2;
                    _triangles[p + 5] = offIndex + 1;

                    p += 6;
                    offIndex += 4;
                }

                float _halfWidth = this.WidthM * 0.5f;
                float _halfHeight = this.HeightM * 0.5f;
                float _halfZlen = this.HalfZLength;

                _vertices[0] = new Vector3((VertexArray[0]-CenterPtM).x, (VertexArray[0]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[1] = new Vector3((VertexArray[1]-CenterPtM).x, (VertexArray[1]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[2] = new Vector3((VertexArray[2]-CenterPtM).x, (VertexArray[2]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[3] = new Vector3((VertexArray[3]-CenterPtM).x, (VertexArray[3]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[4] = new Vector3((VertexArray[4]-CenterPtM).x, (VertexArray[4]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[5] = new Vector3((VertexArray[5]-CenterPtM).x, (VertexArray[5]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[6] = new Vector3((VertexArray[6]-CenterPtM).x, (VertexArray[6]-CenterPtM).y, this.zPos - _halfZlen);
                _vertices[7] = new Vector3((VertexArray[7]-CenterPtM).x, (VertexArray[7]-CenterPtM).y, this.zPos - _halfZlen);
                // The front face reuses the points in the order 6,7,2,3,4,5,0,1, so each front
                // quad pairs different point groups than the back quads do.
                _vertices[8] = new Vector3((VertexArray[6]-CenterPtM).x, (VertexArray[6]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[9] = new Vector3((VertexArray[7]-CenterPtM).x, (VertexArray[7]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[10] = new Vector3((VertexArray[2]-CenterPtM).x, (VertexArray[2]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[11] = new Vector3((VertexArray[3]-CenterPtM).x, (VertexArray[3]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[12] = new Vector3((VertexArray[4]-CenterPtM).x,(VertexArray[4]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[13] = new Vector3((VertexArray[5]-CenterPtM).x, (VertexArray[5]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[14] = new Vector3((VertexArray[0]-CenterPtM).x, (VertexArray[0]-CenterPtM).y, this.zPos + _halfZlen);
                _vertices[15] = new Vector3((VertexArray[1]-CenterPtM).x, (VertexArray[1]-CenterPtM).y, this.zPos + _halfZlen);

                for (int i = 0; i < 8; i++)
                {
                    _normals[i] = Vector3.back;
                }
                for (int i = 8; i < 16; i++)
                {
                    _normals[i] = Vector3.forward;
                }

                for (int i = 0; i < _vertices.Length; i++)
                {
                    _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                    _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                }

            }
            else //非矩形玻璃
            {
                float _halfZlen = this.HalfZLength;

                _vertices = new Vector3[VertexArray.Count * 2];
                _vertices4 = new Vector3[VertexArray.Count * 2];
                _vertices4World = new Vector3[VertexArray.Count * 2];

                _normals = new Vector3[VertexArray.Count * 2];

                // Count/4 quads per face times two triangles times three indices times two faces;
                // for example, 12 points give 36 indices, the first 18 on vertices 0 to 11 and the
                // rest on 12 to 23.
                _triangles = new int[VertexArray.Count / 4 * 2 * 3 * 2];
                //两面，顺时针
                int p = 0;
                int offIndex = 0;

                p = 0;
                offIndex = 0;

                // Back-face quads use the same winding as the 2D builder.
                while (p < VertexArray.Count / 4 * 2 * 3)
                {
                    _triangles[p] = offIndex;
                    _triangles[p + 1] = offIndex + 1;
                    _triangles[p + 2] = offIndex + 2;
                    _triangles[p + 3] = offIndex + 3;
                    _triangles[p + 4] = offIndex + 2;
                    _triangles[p + 5] = offIndex + 1;

                    p += 6;
                    offIndex += 4;
                }

                // offIndex carries on from the back face, so when Count is a multiple of four
                // these quads index the front copies. The swapped order, (a+1,a,a+2) and
                // (a+2,a+3,a+1), turns the front triangles the opposite way to the back ones.
                while (p < _triangles.Length)
                {
                    _triangles[p] = offIndex + 1;
                    _triangles[p + 1] = offIndex;
                    _triangles[p + 2] = offIndex + 2;
                    _triangles[p + 3] = offIndex + 2;
                    _triangles[p + 4] = offIndex + 3;
                    _triangles[p + 5] = offIndex + 1;

                    p += 6;
                    offIndex += 4;
                }



                _uvs = new Vector2[VertexArray.Count * 2];

                float _halfWidth = this.WidthM * 0.5f;
                float _halfHeight = this.HeightM * 0.5f;



                // The first Count vertices sit on the back face and the next Count vertices repeat
                // the same points on the front face.
                for (int i = 0; i < VertexArray.Count; i++)
                {
                    _vertices[i] = new Vector3((VertexArray[i] - CenterPtM).x, (VertexArray[i] - CenterPtM).y, this.zPos - _halfZlen);
                }
                for (int i = 0; i < VertexArray.Count; i++)
                {
                    _vertices[VertexArray.Count + i] = new Vector3((VertexArray[i] - CenterPtM).x, (VertexArray[i] - CenterPtM).y, this.zPos + _halfZlen);
                }

                for (int i = 0; i < _vertices.Length; i++)
                {
                    _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                    _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                }
            }
        }

        //玻璃计算3D模式下的顶点
        public void CalVertices3D_Normal()
        {
            int _triNumSelf = 36;
            _vertices = new Vector3[24];
            _vertices4 = new Vector3[24];
            _vertices4World = new Vector3[24];
            _normals = new Vector3[24];
            _uvs = new Vector2[24];
            _triangles = new int[_triNumSelf];

            int p = 0;
            int offIndex = 0;
            // Six passes of the quad pattern produce the 12 triangles, one quad for each block of
            // four vertices.
            while (p < _triNumSelf)
            {
                _triangles[p] = offIndex;
                _triangles[p + 1] = offIndex + 1;
                _triangles[p + 2] = offIndex + 2;
                _triangles[p + 3] = offIndex + 3;
                _triangles[p + 4] = offIndex + 2;
                _triangles[p + 5] = offIndex + 1;

                p += 6;
                offIndex += 4;
            }

            float _halfWidth = this.WidthM * 0.5f;
            float _halfHeight = this.HeightM * 0.5f;
            float _halfZlen = this.HalfZLength;

            _vertices[0] = new Vector3(-_halfWidth, -_halfHeight, this.zPos - _halfZlen);
            _vertices[1] = new Vector3(-_halfWidth, _halfHeight, this.zPos - _halfZlen);
            _vertices[2] = new Vector3(_halfWidth, -_halfHeight, this.zPos - _halfZlen);
            _vertices[3] = new Vector3(_halfWidth, _halfHeight, this.zPos - _halfZlen);
            _vertices[4] = new Vector3(_halfWidth, -_halfHeight, this.zPos + _halfZlen);
            _vertices[5] = new Vector3(_halfWidth, _halfHeight, this.zPos + _halfZlen);
            _vertices[6] = new Vector3(-_halfWidth, -_halfHeight, this.zPos + _halfZlen);
            _vertices[7] = new Vector3(-_halfWidth, _halfHeight, this.zPos + _halfZlen);

            //如果存在倾斜角度,重设顶点
            if (Math.Abs(_topslope) >= VirtualCCHelper.FloatEpsilon)
            {
                float _angle = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                Vector2 Pt1 = new Vector2(_halfWidth, _halfHeight);
                Vector2 Pt2 = new Vector2((float)(Pt1.x + Math.Cos(_angle)), (float)(Pt1.y + Math.Sin(_angle)));
                Vector2 Pt3 = new Vector2(-_halfWidth, 1);
                Vector2 Pt4 = new Vector2(-_halfWidth, 0);

                Vector2 _newPt = VirtualCCHelper.GetIntersection(Pt1, Pt2, Pt3, Pt4);

                // Vertices 1 and 7 are the top-left corners of the back and front faces; both move
                // so that the top wall tilts evenly.
                _vertices[1] = new Vector3(_newPt.x, _newPt.y, this.zPos - _halfZlen);
                _vertices[7] = new Vector3(_newPt.x, _newPt.y, this.zPos + _halfZlen);
            }

            // These copies must come after the slope adjustment, or the left and top walls would
            // keep the unmoved corner.
            _vertices[8] = _vertices[6];
            _vertices[9] = _vertices[7];
            _vertices[10] = _vertices[0];
            _vertices[11] = _vertices[1];
            _vertices[12] = _vertices[2];
            _vertices[13] = _vertices[3];
            _vertices[14] = _vertices[4];
            _vertices[15] = _vertices[5];
            _vertices[16] = _vertices[1];
            _vertices[17] = _vertices[7];
            _vertices[18] = _vertices[3];
            _vertices[19] = _vertices[5];
            _vertices[20] = _vertices[2];
            _vertices[21] = _vertices[4];
            _vertices[22] = _vertices[0];
            _vertices[23] = _vertices[6];


            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }
            _normals[0] = Vector3.back; _normals[1] = Vector3.back; _normals[2] = Vector3.back; _normals[3] = Vector3.back;
            _normals[4] = Vector3.forward; _normals[5] = Vector3.forward; _normals[6] = Vector3.forward; _normals[7] = Vector3.forward;
            _normals[8] = Vector3.left; _normals[9] = Vector3.left; _normals[10] = Vector3.left; _normals[11] = Vector3.left;
            _normals[12] = Vector3.right; _normals[13] = Vector3.right; _normals[14] = Vector3.right; _normals[15] = Vector3.right;
            _normals[16] = Vector3.up; _normals[17] = Vector3.up; _normals[18] = Vector3.up; _normals[19] = Vector3.up;
            _normals[20] = Vector3.down; _normals[21] = Vector3.down; _normals[22] = Vector3.down; _normals[23] = Vector3.down;
        }

        //3D FrameUC 内嵌
        public void CalVertices3D_FrameUC()
        {
            float _unfilled = (float)Math.Sqrt(frameUC.FrameWidthM * frameUC.FrameWidthM + frameUC.FrameWidthM * frameUC.FrameWidthM);
            List<Vector3> _vertexList = new List<Vector3>();
            Vector2 _leftDown = this.P1M;
            Vector2 _leftUp = new Vector2(this.P1M.x, this.P2M.y);
            Vector2 _rightUp = this.P2M;
            Vector2 _rightDown = new Vector2(this.P2M.x, this.P1M.y);
            SetCenterPt(_leftDown, _leftUp, _rightDown, _rightUp);
            if (Vector2.Distance(frameUC.uCorner0.Pos, _leftDown) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_leftDown - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_leftDown + frameUC.uCorner0.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftDown + frameUC.uCorner0.LeftPtOffsetM + frameUC.uCorner0.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftDown + frameUC.uCorner0.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_leftDown - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner1.Pos, _leftUp) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_leftUp - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_leftUp + frameUC.uCorner1.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftUp + frameUC.uCorner1.LeftPtOffsetM + frameUC.uCorner1.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_leftUp + frameUC.uCorner1.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_leftUp - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner3.Pos, _rightUp) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_rightUp - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner3.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_rightUp + frameUC.uCorner3.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightUp + frameUC.uCorner3.LeftPtOffsetM + frameUC.uCorner3.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightUp + frameUC.uCorner3.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_rightUp - this.CenterPtM);
                }
            }

            if (Vector2.Distance(frameUC.uCorner2.Pos, _rightDown) - _unfilled > VirtualCCHelper.FloatEpsilon)
            {
                _vertexList.Add(_rightDown - this.CenterPtM);
            }
            else
            {
                if (frameUC.uCorner2.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    _vertexList.Add(_rightDown + frameUC.uCorner2.LeftPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightDown + frameUC.uCorner2.LeftPtOffsetM + frameUC.uCorner2.RightPtOffsetM - this.CenterPtM);
                    _vertexList.Add(_rightDown + frameUC.uCorner2.RightPtOffsetM - this.CenterPtM);
                }
                else
                {
                    _vertexList.Add(_rightDown - this.CenterPtM);
                }
            }

            _vertexList.Add(Vector2.zero);

            int _xin = _vertexList.Count;
            // Normals and uvs are sized for both faces and left at zero.
            _normals = new Vector3[_xin*2];
            _uvs = new Vector2[_xin*2];

            _triangles = new int[(_xin - 1) * 3 * 2];
            int k = 0;
            int _offIndex = 0;
            // The first half of the indices is the back-face fan around hub _xin - 1, wrapping its
            // last triangle to vertex 0, as in the 2D builder.
            while (k < _triangles.Length * 0.5f)
            {
                _triangles[k] = _xin - 1;
                _triangles[k + 1] = _offIndex;
                _triangles[k + 2] = _offIndex + 1;
                if (_offIndex + 1 == _xin - 1)
                {
                    _triangles[k + 2] = 0;
                }
                k += 3;
                _offIndex++;
            }
            // After the first loop _offIndex equals _xin - 1; this increment moves it to _xin, the
            // first front-face vertex.
            _offIndex++;
            while (k < _triangles.Length)
            {
                // The front-face fan uses hub 2·_xin - 1 with the two rim indices swapped, so
                // these triangles wind opposite to the back ones.
                _triangles[k] = _xin*2 - 1;
                _triangles[k + 1] = _offIndex + 1;
                _triangles[k + 2] = _offIndex;
                // On the last front triangle the rim index would hit the front hub, so it wraps to
                // _xin, the first front rim vertex.
                if (_offIndex + 1 == _xin * 2 - 1)
                {
                    _triangles[k + 1] = _xin;
                }
                k += 3;
                _offIndex++;
            }

            List<Vector3> _list = new List<Vector3>();
            float halfZLength = HalfZLength;
            // Back-face vertices come first and front-face vertices second, which matches the
            // index ranges used by the two fans.
            _vertexList.ForEach(x => { _list.Add(new Vector3(x.x, x.y, this.zPos - halfZLength)); });
            _vertexList.ForEach(x => { _list.Add(new Vector3(x.x, x.y, this.zPos + halfZLength)); });
            _vertices = _list.ToArray<Vector3>();
            _vertices4 = _list.ToArray<Vector3>();
            _vertices4World = _list.ToArray<Vector3>();
        }

        //3D 一般玻璃 
        public void CalVertices3D_GlassTF()
        {
            _vertices = new Vector3[6];
            _vertices4 = new Vector3[6];
            _vertices4World = new Vector3[6];

            _normals = new Vector3[6];

            _triangles = new int[6] { 0, 1, 2, 3, 5, 4 };

            _uvs = new Vector2[6];

            // The offset here is half of HalfZLength, so with the default thickness of 0.04 the
            // faces sit at zPos ±0.01.
            float _halfZlen = this.HalfZLength * 0.5f;

            _vertices[0] = new Vector3((VertexArray[0] - CenterPtM).x, (VertexArray[0] - CenterPtM).y, this.zPos - _halfZlen);
            _vertices[1] = new Vector3((VertexArray[1] - CenterPtM).x, (VertexArray[1] - CenterPtM).y, this.zPos - _halfZlen);
            _vertices[2] = new Vector3((VertexArray[2] - CenterPtM).x, (VertexArray[2] - CenterPtM).y, this.zPos - _halfZlen);
            _vertices[3] = new Vector3((VertexArray[0] - CenterPtM).x, (VertexArray[0] - CenterPtM).y, this.zPos + _halfZlen);
            _vertices[4] = new Vector3((VertexArray[1] - CenterPtM).x, (VertexArray[1] - CenterPtM).y, this.zPos + _halfZlen);
            _vertices[5] = new Vector3((VertexArray[2] - CenterPtM).x, (VertexArray[2] - CenterPtM).y, this.zPos + _halfZlen);
          

            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }
        }

        //由UI绘制获取起点和终点数据调用
        public void UpdateGlass(Vector2 _p1, Vector2 _p2)
        {
            //处理下精度
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
        }

        //在UI 移动 或者 改变大小的时候调用,由于玻璃属性改变后需要 额外的调用
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            // Only the corners change; the mesh stays as it was until ReCal runs.
            this.UpdateGlass(_p1, _p2);
        }
        /// <summary>
        /// The slope is stored but takes effect only on the next CalVertices, and only in the
        /// Normal builders.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2, float topslope)
        {
            this.UpdateGlass(_p1, _p2);
            this._topslope = topslope;
        }
        /// <summary>
        /// Replaces the point list without touching P1M and P2M, so WidthM, HeightM and the
        /// bounding-box centre keep their old values.
        /// </summary>
        public override void UpdateSize(List<Vector2> ptList)
        {
            this.VertexArray = ptList;
        }



        //重新计算与玻璃上所有的 数据与 MESH ，一般来说都用刷新操作
        public override void ReCal()
        {
            //计算顶点
            CalVertices();

            // Without an attached GameObject only the arrays are refreshed; the mesh, SelfManager
            // and holes are left untouched.
            if (this.AttachObject == null)
            {
                return;
            }

            //更新MESH
            MeshFilter _meshFilter = this.AttachObject.GetComponent<MeshFilter>();
            // A new Mesh is assigned on every call; vertices are set before triangles because
            // Unity checks triangle indices against the current vertex count.
            Mesh _mh = new Mesh();
            _mh.vertices = _vertices;
            _mh.triangles = _triangles;
            _mh.uv = _uvs;
            _mh.normals = _normals;
            _meshFilter.mesh = _mh;

            //更新位置量(Local)与自身带有的点集(World)
            SelfManager _selfManager = this.AttachObject.GetComponent<SelfManager>();
            // The local position is the glass centre at z 0.001, which puts the centre-relative
            // vertices back at their real position.
            _selfManager.LocalPos = this.PosOffset3M;
            _selfManager.Vertices4World = this.Vertices4World;
            _selfManager.ptNumber = this.Vertices4World.Length;
            _selfManager.Refresh();

            //对顶点进行变换，以用于点的选择
            for (int i = 0; i < _vertices.Length; i++)
            {
                // Each local vertex goes to world space through the attached transform and then to
                // screen space through Camera.main, so after ReCal _vertices4 holds screen
                // positions and no longer local ones.
                _vertices4[i] = Camera.main.WorldToScreenPoint(this.AttachObject.transform.TransformPoint(_vertices[i]));
            }

            //刷新孔
            if (circleHoleList != null)
            {
                // Each hole that has its own GameObject gets a fresh mesh, is parented to the
                // glass and is moved to its attach-point position relative to CenterPtM at z
                // -0.001. Holes without a GameObject are skipped.
                circleHoleList.ForEach((x) =>
                {
                    GameObject _holeObject = x.AttachObject;
                    if (_holeObject != null)
                    {
                        Vector2 _holePosM = this.GetHolePosM(x);
                        MeshFilter _holeMeshFilter = _holeObject.GetComponent<MeshFilter>();
                        _holeMeshFilter.mesh = this.GetHoleMesh(x);
                        _holeObject.transform.SetParent(this.AttachObject.transform);
                        _holeObject.transform.localPosition = new Vector3((_holePosM - this.CenterPtM).x, (_holePosM - this.CenterPtM).y, -0.001f);
                    }
                });
            }

            if (rectHoleList != null)
            {
                // Rectangular holes go through the same steps as circular ones, relying on
                // GetHoleMesh to build the quad from HoleType.
                rectHoleList.ForEach((x) =>
                {
                    GameObject _holeObject = x.AttachObject;
                    if (_holeObject != null)
                    {
                        Vector2 _holePosM = this.GetHolePosM(x);
                        MeshFilter _holeMeshFilter = _holeObject.GetComponent<MeshFilter>();
                        _holeMeshFilter.mesh = this.GetHoleMesh(x);
                        _holeObject.transform.SetParent(this.AttachObject.transform);
                        _holeObject.transform.localPosition = new Vector3((_holePosM - this.CenterPtM).x, (_holePosM - this.CenterPtM).y, -0.001f);
                    }
                });
            }
        }



    }
}
