/*
 * Models one window or door leaf as a rectangle between corner points P1M and P2M in metres, and
 * turns it into Unity mesh data. In the 2D show mode that data is a flat quad inset by the frame
 * width; in the 3D mode it is a 24-vertex box; in both it adds line points for the opening-way
 * symbol and a separate arrow quad. The constructor and ReCal both run CalVertices, which picks a
 * builder from VirtualCCHelper.GALSARENShowMode, and both give the leaf's size in millimetres to a
 * LeafFrame. Local geometry is shifted by a per-open-way offset, so the anchor corner that
 * GetOffset2M returns sits at the local origin. UpdateLeaf and UpdateSize only store new corners,
 * so ReCal must follow to rebuild the vertices, frame, meshes and the attached object's
 * SelfManager data.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
	/// <summary>
	/// CalVertices allocates every mesh array anew on each call, so array references taken from the
	/// properties refer to the old arrays after the next CalVertices or ReCal.
	/// </summary>
	public class SashLeaf : CCBase
	{
        /// <summary>
        /// Chooses the anchor corner, the local self offset and the symbol layout. Changing it
        /// through the LeafOpenWay setter rebuilds nothing until ReCal runs.
        /// </summary>
        private LeafOpenWay _leafOpenWay;
        /// <summary>
        /// Local-space mesh vertices, all shifted by _leafSelfOffset: 4 in the 2D mode, 24 in the
        /// 3D mode.
        /// </summary>
        private Vector3[] _vertices;
        /// <summary>
        /// CalVertices fills this with the same local coordinates as _vertices, and ReCal hands it
        /// to SelfManager.
        /// </summary>
        public Vector3[] _vertices4World;
        /// <summary>
        /// Starts as a copy of _vertices. When an attached object exists, ReCal overwrites it with
        /// screen-space positions projected through Camera.main.
        /// </summary>
        public Vector3[] _vertices4;
        /// <summary>
        /// Indices into _vertices: 6 (two triangles) in 2D, 36 (twelve triangles) in 3D.
        /// </summary>
        private int[] _triangles;
        private Vector2[] _uvs;
        private Vector3[] _normals;
        /// <summary>
        /// Translation added to every local point so that the anchor corner lands at the origin. It
        /// is (0,0), (-W,0), (0,-H) or (-W,-H), where W and H are the leaf's width and height.
        /// </summary>
        private Vector3 _leafSelfOffset;
        /// <summary>
        /// Created once by CalFrame in the constructor. ReCal updates it in place and needs it to
        /// be non-null.
        /// </summary>
        public LeafFrame _frame;
        /// <summary>
        /// Integer depth index; PathWay converts it to a z offset in metres.
        /// </summary>
        public int _pathway;
        private int _glassPosId;
        private int _angle;
        public BarJoinType _frameJoinType;
      
        #region 开启方式几何数据

        //开启方式时轮廓线数据(不基于开启扇面的位置)
        public Vector3[] OpenWayFrameVertices;
        //开启方式时几何数据
        public Vector3[] OpenWayVertices;
        /// <summary>
        /// Copies of OpenWayVertices made alongside them, with the same length; null for FixNoOpen.
        /// </summary>
        public Vector3[] OpenWayVertices4;
        public Vector3[] OpenWayVertices4World;
        /// <summary>
        /// Fan over OpenWayFrameVertices: triangles (0,1,2) and (0,2,3) cover the full leaf
        /// outline.
        /// </summary>
        public int[] OpenWayTriangles;
        public Vector2[] OpenWayUVS;
        /// <summary>
        /// Number of meaningful entries in OpenWayVertices: 3 for one V-shaped symbol, 6 for two, 0
        /// when the leaf does not open.
        /// </summary>
        public int OpenWayPtLength;
        #endregion


        public GameObject AttachArrow;

        /// <summary>
        /// Stored by the constructor and by the three-argument UpdateSize without rounding. No
        /// geometry in this class reads it.
        /// </summary>
        private Vector2 endP1M;
        /// <summary>
        /// Frame profile width in metres. The 2D quad is inset by it on every side, and LeafFrame
        /// receives it too.
        /// </summary>
        public float _leafWidthM;
        /// <summary>
        /// Thickness of the 3D box. With the default 0.04 the faces lie at zPos ± 0.02.
        /// </summary>
        private float zLength = 0.04f;

        /// <summary>
        /// Centre depth of the 3D box. Nothing in this class changes it from 0.
        /// </summary>
        private float zPos = 0;
        
        /// <summary>
        /// All inputs are stored before CalVertices because the vertex builders read WidthM,
        /// HeightM, the open way and _leafWidthM. CalFrame runs last to create the _frame that
        /// ReCal later depends on. Unlike UpdateLeaf, the constructor stores the corners without
        /// rounding them.
        /// </summary>
        public SashLeaf(Vector2 _p1, Vector2 _p2, int pathway, int glassPosId, LeafOpenWay leafOpenWay, BarJoinType barJoinType, Vector2 _endP1,float leafWidthM)
		{
            TypeName = "SashLeaf";
            _frameJoinType = BarJoinType.Straight45;
            P1M = _p1;
            P2M = _p2;

            endP1M = _endP1;

            _pathway = pathway;
            _glassPosId = glassPosId;
            _leafOpenWay = leafOpenWay;
            _frameJoinType = barJoinType;
            _leafWidthM = leafWidthM;
            // The show mode is read at this moment; a later mode switch affects the geometry only
            // on the next ReCal.
            CalVertices();

            CalFrame();
        }

        public Vector3[] Vertices
        {
            get { return _vertices; }
        }
        public Vector3[] Vertices4World
        {
            get { return _vertices4World; }
        }

        public Vector3[] Vertices4
        {
            get { return _vertices4; }
        }

        public int[] Triangles
        {
            get { return _triangles; }
        }

        public Vector2[] UVS
        {
            get { return _uvs; }
        }

        public Vector3[] Normals
        {
            get { return _normals; }
        }
        /// <summary>
        /// Half the box thickness, for example 0.02 for the default 0.04. CalVertices3D uses it to
        /// place the back and front faces.
        /// </summary>
        public float HalfZLength
        {
            get { return 0.5f * zLength; }
        }

        /// <summary>
        /// A new value takes effect at the next CalVertices3D; the 2D builder ignores thickness.
        /// </summary>
        public float ZLength
        {
            get { return zLength; }
            set { zLength = value; }
        }

        public int GlassPosId
        {
            get { return _glassPosId; }
            set { _glassPosId = value; }
        }

        /// <summary>
        /// 扇面宽度(单位：米)
        /// </summary>
        public override float WidthM
        {
            get
            {
                // Positive only when P2M lies right of P1M. All geometry here assumes P1M is the
                // bottom-left corner and P2M the top-right; for example, P1M (0.5,0) and P2M
                // (1.7,1.5) give a width of 1.2.
                return (P2M.x - P1M.x);
            }
        }
        /// <summary>
        /// 扇面高度(单位：米)
        /// </summary>
        public override float HeightM
        {
            get
            {
                // Positive only when P2M lies above P1M; with the corners above this is 1.5.
                return (P2M.y - P1M.y);
            }
        }

        /// <summary>
        /// 扇面宽度(单位：毫米)
        /// </summary>
        public float WidthMM
        {
            get
            {
                // For example, 1.2 m gives 1200 mm. The frame parameters are built from this
                // value.
                return this.WidthM * 1000;
            }
        }
        /// <summary>
        /// 扇面高度(单位：毫米)
        /// </summary>
        public float HeightMM
        {
            get
            {
                return this.HeightM * 1000;
            }
        }

        /// <summary>
        /// 扇面偏移(单位：米)
        /// </summary>
        public Vector2 PosOffset2M
        {
            get
            {
                // Recomputed on every read from the current corners and open way, so it follows
                // UpdateLeaf immediately, even before ReCal.
                return GetOffset2M();
            }
        }

        /// <summary>
        ///  扇面偏移(单位：米)
        /// </summary>
        public Vector3 PosOffset3M
        {
            get
            {
                // Carries no depth; ReCal adds PathWay when it sets SelfManager.LocalPos.
                return new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }

        public LeafOpenWay LeafOpenWay
        {
            get { return _leafOpenWay; }
            set { _leafOpenWay = value; }
        }


        public float PathWay
        {
            // Each pathway step moves the leaf 0.02 m toward negative z; for example, pathway 2
            // gives -0.04 and pathway 0 gives 0.
            get { return -_pathway * 0.02f; }
        }

        public int Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        #region 扇面位置

        /// <summary>
        /// 计算扇面偏移
        /// </summary>
        private Vector2 GetOffset2M()
        {
            // Open ways not matched below keep the rectangle's midpoint. Each listed branch
            // returns the corner that the matching _leafSelfOffset in CalVertices moves to the
            // local origin.
            Vector2 posOffset = (P2M + P1M) * 0.5f;
            if (this._leafOpenWay == LeafOpenWay.InwardLeft || this._leafOpenWay == LeafOpenWay.OutwardLeft
                || this._leafOpenWay == LeafOpenWay.InwardLeftDown || this._leafOpenWay == LeafOpenWay.InwardDown) //面向外时:左侧开;底部朝外;左下角侧开
            {
                posOffset = P1M;
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRight || this._leafOpenWay == LeafOpenWay.OutwardRight
                || this._leafOpenWay == LeafOpenWay.InwardRightDown) //右侧开;右侧朝外;右下角侧开
            {
                // Right-hand open ways anchor at the bottom-right corner. With P1M (0.5,0) and P2M
                // (1.7,1.5) this is (1.7,0), and the local offset (-1.2,0) makes local x run from
                // -1.2 to 0, which lands back on 0.5 to 1.7.
                posOffset = new Vector2(P2M.x, P1M.y);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardUp || this._leafOpenWay == LeafOpenWay.OutwardLeftUp ) //顶部朝外;左上角侧开
            {
                // Top-anchored ways pair with the local offset (0,-H), so local y runs from -H to
                // 0 below this top-left corner.
                posOffset = new Vector2(P1M.x, P2M.y);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRightUp) //右上角侧开
            {
                // Top-right anchor, pairing with the local offset (-W,-H).
                posOffset = P2M;
            }
            else if (this._leafOpenWay == LeafOpenWay.FixNoOpen) //不开启
            {
                // Fixed leaves anchor at the bottom-left corner, like the left-opening ways, with
                // a zero local offset.
                posOffset = P1M;
            }
            else if (this._leafOpenWay == LeafOpenWay.LeftPush ||
                this._leafOpenWay == LeafOpenWay.RigthPush ||
                this._leafOpenWay == LeafOpenWay.LeftRigthPush) //塑钢推拉门窗
            {
                // Sliding open ways also anchor at the bottom-left corner with a zero local
                // offset.
                posOffset = P1M;
            }

            return posOffset;
        }

        public Vector2 EndP1M
        {
            get { return endP1M; }
            set { endP1M = value; }
        }


        #endregion

        #region 扇面框架
        private void CalFrame()
        {
            // The frame is laid out from the origin in millimetres, so it depends only on the
            // leaf's size and not on its position.
            FrameParameter frameParameter = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _frame = new LeafFrame(frameParameter, _frameJoinType,_leafWidthM);
            _frame.CalFrame();
        }
        #endregion
        /// <summary>
        /// 计算顶点信息
        /// </summary>
        public void CalVertices()
        {
            // The builder is chosen from the global show mode each time this runs.
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)//二维
            {
                CalVertices2D();
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)//三维
            {
                CalVertices3D();
            }
            else
            {
                // Any other show mode falls back to the flat 2D geometry.
                CalVertices2D();
            }
        }

        private void  CalVertices2D()
        {
            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _normals = new Vector3[4];
            _vertices4World = new Vector3[4];

            // Two triangles that share the diagonal between vertex 1 (top-left) and vertex 2
            // (bottom-right).
            _triangles = new[] { 0, 1, 2, 3, 2, 1 };

            OpenWayFrameVertices = new Vector3[4];
            // OpenWayFrameVertices are stored in the order bottom-right, bottom-left, top-left,
            // top-right, so this fan fills the whole outline.
            OpenWayTriangles = new[] { 0, 1, 2, 0, 2, 3 };

            // Each UV matches its vertex's corner, so the whole texture stretches once over the
            // inset quad.
            _uvs = new Vector2[]
            {
                new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1, 0), new Vector2(1, 1)
            };

            // This chain mirrors GetOffset2M, so adding the anchor corner to a local point
            // restores its position in the window.
            if (this._leafOpenWay == LeafOpenWay.InwardLeft || this._leafOpenWay == LeafOpenWay.OutwardLeft
                     || this._leafOpenWay == LeafOpenWay.InwardLeftDown || this._leafOpenWay == LeafOpenWay.InwardDown) //面向外时:左侧开;底部朝外;左下角侧开
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRight || this._leafOpenWay == LeafOpenWay.OutwardRight
                || this._leafOpenWay == LeafOpenWay.InwardRightDown) //右侧开;右侧朝外;右下角侧开
            {
                _leafSelfOffset = new Vector3(-WidthM, 0f, 0);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardUp || this._leafOpenWay == LeafOpenWay.OutwardLeftUp) //顶部朝外;左上角侧开
            {
                _leafSelfOffset = new Vector3(0, -HeightM, 0f);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRightUp) //右上角侧开
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0f);
            }
            else if (this._leafOpenWay == LeafOpenWay.FixNoOpen) //不开启
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (this._leafOpenWay == LeafOpenWay.LeftPush ||
                      this._leafOpenWay == LeafOpenWay.RigthPush ||
                      this._leafOpenWay == LeafOpenWay.LeftRigthPush) //塑钢推拉门窗
            {
                _leafSelfOffset = Vector3.zero;
            }
            else//默认
            {
                _leafSelfOffset = Vector3.zero;
            }

            // The quad is inset by _leafWidthM on every side, in the order bottom-left, top-left,
            // bottom-right, top-right. For example, W 1.2, H 1.5 and leaf width 0.06 give x from
            // 0.06 to 1.14 and y from 0.06 to 1.44. When twice _leafWidthM reaches the width or
            // height, that range is empty or reversed.
            _vertices[0] = new Vector3(_leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[1] = new Vector3(_leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM - _leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM - _leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;

            _normals[0] = new Vector3(1f, -1f, 0f);
            _normals[1] = new Vector3(-1f, -1f, 0f);
            _normals[2] = new Vector3(-1f, 1f, 0f);
            _normals[3] = new Vector3(1f, 1f, 0f);

            // New Vector3 values, so _vertices4 and _vertices4World can later be changed without
            // touching _vertices.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }

            #region 开启方式离散顶点集合Vertices

            float halfWidth = WidthM * 0.5f;
            float halfHeight = HeightM * 0.5f;

            // The full outline, not inset, that OpenWayTriangles fans over.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0f, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0f, 0f, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0f, HeightM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;


            // Sized for the largest (two-V) case. In 3-point layouts, entries 3 to 5 stay at zero
            // and are still copied by the loops below.
            OpenWayPtLength = 3;
            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];

            // One V shape: its open ends sit on the right-edge corners and its apex on the middle
            // of the left edge. For W 1.0 and H 1.5 this gives (1,0), (0,0.75) and (1,1.5).
            if (this._leafOpenWay == LeafOpenWay.InwardLeft) //向内左侧开
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3((0 + WidthM), 0 + _leafSelfOffset.y, 0 + _leafSelfOffset.z);
                OpenWayVertices[1] = new Vector3(0 + _leafSelfOffset.x, halfHeight + _leafSelfOffset.y, 0 + _leafSelfOffset.z);
                OpenWayVertices[2] = new Vector3((0 + WidthM), (HeightM) + _leafSelfOffset.y, 0 + _leafSelfOffset.z);
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRight) //向内右侧开
            {
                // A mirror of the left layout, with its apex on the middle of the right edge. With
                // the offset (-W,0), the points span x from -W to 0.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeight) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0 + 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardDown) //向下侧开
            {
                // The apex sits at the middle of the bottom edge, and the open ends at the two top
                // corners.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardLeftDown) //向内左下侧开
            {
                // Two V shapes in sequence: points 0 to 2 have their apex at the left-edge middle,
                // and points 3 to 5 have theirs at the bottom-edge middle.
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3((0 + WidthM - 0), 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0 + 0, halfHeight) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((0 + WidthM - 0), HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM - 0, HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(halfWidth, 0) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3(0, HeightM - 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRightDown) //向内右下侧开
            {
                // Points 0 to 2 have their apex at the bottom-edge middle, and points 3 to 5 have
                // theirs at the right-edge middle. All are shifted by (-W,0).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(WidthM - 0, HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM - 0, halfHeight) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.FixNoOpen) //不开启
            {
                // A fixed leaf has no symbol, so these arrays are null and OpenWayPtLength is 0;
                // readers have to check either one before indexing.
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardLeft) //外侧左侧开
            {
                // The same shape as InwardLeft; the local offset is zero here.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3((WidthM - 0) + _leafSelfOffset.x, (0) + _leafSelfOffset.y);
                OpenWayVertices[1] = new Vector3((0) + _leafSelfOffset.x, halfHeight + _leafSelfOffset.y);
                OpenWayVertices[2] = new Vector3((WidthM - 0) + _leafSelfOffset.x, (HeightM - 0) + _leafSelfOffset.y);
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRight) //外侧右侧开
            {
                // The same shape as InwardRight, shifted by (-W,0).
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0 + 0, HeightM - 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3((0 + WidthM) - 0, halfHeight) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0 + 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardUp) //外侧上侧开
            {
                // The apex sits at the top-edge middle, and the open ends at the bottom corners.
                // With the offset (0,-H), y runs from -H to 0.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0 + 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, (HeightM)) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((0 + WidthM), 0 + 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardLeftUp) //外侧左上角开
            {
                // Points 0 to 2 have their apex at the top-edge middle, and points 3 to 5 have
                // theirs at the left-edge middle. All are shifted by (0,-H).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(0 + 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, (HeightM)) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((0 + WidthM), 0 + 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3((0 + WidthM), 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0 + 0, halfHeight) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3((0 + WidthM), (HeightM)) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRightUp) //外侧右上角开
            {
                // Points 0 to 2 have their apex at the right-edge middle, and points 3 to 5 have
                // theirs at the top-edge middle. All are shifted by (-W,-H).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(0 + 0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3((0 + WidthM) - 0, halfHeight) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0 + 0, 0 + 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3((0 + 0), 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(halfWidth, (HeightM)) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3((0 + WidthM), (0 + 0)) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else
            {
                // Sliding and any unlisted open way get the InwardLeft-shaped symbol plus whatever
                // self offset was chosen above.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            #endregion
        }
        /// <summary>
        /// Builds a new arrow quad in the leaf's own P1M/P2M coordinates, not in the shifted local
        /// space; ReCal therefore places the Arrow child at x = y = 0.
        /// </summary>
        public Mesh GetArrowMesh()
        {
            Vector3[] _arrowMove_vertices = new Vector3[4];
            Vector3[] _arrowMove_normals = new Vector3[4];


            int[] _arrowMove_triangles = new[] { 0, 1, 2, 0, 2, 3 };

            Vector2 _centerPt = (this.P1M + this.P2M) * 0.5f;

            // Rounds the width to one decimal through string formatting; for example, 1.23 becomes
            // 1.2.
            float newX = float.Parse(WidthM.ToString("#0.0"));
            float newY = float.Parse(HeightM.ToString("#0.0"));

            // The size scales with the rounded width. For a width of 1.23: arrowLength 0.24 and
            // arrowWidth 0.12, so the quad is 0.48 wide and 0.24 tall.
            float arrowLength = 0.2f * newX;//M
            float arrowWidth = 0.5f * arrowLength;//M

            Vector2[] _arrowMove_uvs = new[]
            {
                new Vector2(1,0),
                new Vector2(0, 0), 
                new Vector2(0, 1),
                new Vector2(1, 1)
            };


            float halfWidth = WidthM * 0.5f;
            float halfHeight = HeightM * 0.5f;

            // The corners are bottom-right, bottom-left, top-left, top-right around the centre.
            // The UVs above follow the same order, so the texture's u and v run along x and y.
            _arrowMove_vertices[0] = new Vector3(_centerPt.x + arrowLength, _centerPt.y - arrowWidth);
            _arrowMove_vertices[1] = new Vector3(_centerPt.x - arrowLength, _centerPt.y - arrowWidth);
            _arrowMove_vertices[2] = new Vector3(_centerPt.x - arrowLength, _centerPt.y + arrowWidth);
            _arrowMove_vertices[3] = new Vector3(_centerPt.x + arrowLength, _centerPt.y + arrowWidth);

            _arrowMove_normals[0] = new Vector3(1f, -1f, 0f);
            _arrowMove_normals[1] = new Vector3(-1f, -1f, 0f);
            _arrowMove_normals[2] = new Vector3(-1f, 1f, 0f);
            _arrowMove_normals[3] = new Vector3(1f, 1f, 0f);
            return new Mesh { vertices = _arrowMove_vertices, triangles = _arrowMove_triangles, uv = _arrowMove_uvs, normals = _arrowMove_normals };
        }

        #region 逻辑方法
        /// <summary>
        /// Stores rounded corners only. Sizes, anchor and PosOffset reflect them at once, but the
        /// mesh arrays and frame change only at the next ReCal.
        /// </summary>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }
        /// <summary>
        /// Also replaces the open way, which changes the anchor corner immediately and the symbol
        /// layout at the next ReCal.
        /// </summary>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2,LeafOpenWay leafOpenWay)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
            _leafOpenWay = leafOpenWay;
        }
        #endregion

        

        #region 实现方法
        /// <summary>
        /// Both UpdateSize overloads reach the stored corners only through UpdateLeaf, so the
        /// corners are rounded here as well.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateLeaf(_p1, _p2);
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2, Vector2 _endPt)
        {
            UpdateLeaf(_p1, _p2);
            // The end point is stored as given, without the rounding applied to the corners.
            endP1M = _endPt;
        }

        /// <summary>
        /// Rebuilds everything from the current corners, open way and show mode. Call it after
        /// UpdateLeaf or UpdateSize, or after a show-mode switch.
        /// </summary>
        public override void ReCal()
        {
            CalVertices();

            // Rebuilds the frame parameters in the same way as CalFrame. The existing _frame is
            // reused, so the constructor must have created it.
            FrameParameter frameParameter = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _frame.UpdateFrame(frameParameter, _frameJoinType,_leafWidthM);

            _frame.ReCal();
            if (AttachObject != null)
            {
                // The attached object moves to P1M3, pushed to this leaf's pathway depth.
                AttachObject.transform.position = this.P1M3 + new Vector3(0f, 0f, PathWay);
                // Enumerating a Transform visits only its direct children; each child named
                // "Arrow" gets a fresh arrow mesh.
                foreach (Transform item in AttachObject.transform)
                {
                    if (item.gameObject.name == "Arrow")
                    {
                        MeshFilter meshFilter = item.gameObject.GetComponent<MeshFilter>();
                        meshFilter.mesh = GetArrowMesh();
                        // This sets the world position to x = y = 0 because the arrow vertices
                        // already carry the leaf's own coordinates. The extra -0.001 moves the
                        // arrow 1 mm toward negative z from the pathway depth.
                        item.transform.position = new Vector3(0, 0, this.PathWay) + new Vector3(0, 0, -0.001f);
                    }
                }
            }

            

            // Without an attached object the mesh and manager steps below have nowhere to go, so
            // ReCal ends here after updating the frame.
            if (AttachObject == null)
            {
                return;
            }
            MeshFilter currMeshFilter = AttachObject.GetComponent<MeshFilter>();

            // Assembled from the arrays that CalVertices just rebuilt: 4 vertices and 6 indices in
            // 2D, or 24 and 36 in 3D.
            Mesh newMesh = new Mesh();
            newMesh.vertices = _vertices;
            newMesh.triangles = _triangles;
            newMesh.uv = _uvs;
            newMesh.normals = _normals;

            currMeshFilter.mesh = newMesh;

            // The object is expected to carry a SelfManager. Its LocalPos is the anchor corner
            // plus the pathway depth, which matches the shift already applied to the local
            // vertices.
            SelfManager manager = AttachObject.GetComponent<SelfManager>();
            manager.LocalPos = PosOffset3M + new Vector3(0f, 0f, this.PathWay);
            manager.Vertices4World = this.Vertices4World;
            // 4 in the 2D mode and 24 in the 3D mode.
            manager.ptNumber = this.Vertices4World.Length;
            manager.Refresh();

            // Each local vertex goes through the object's transform to world space and then to
            // screen space with the main camera; the resulting z is the distance from the camera
            // in world units. This runs after the manager refresh, so it uses the transform as it
            // stands at that point.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = Camera.main.WorldToScreenPoint(AttachObject.transform.TransformPoint(_vertices[i]));
            }

        }
        #endregion

        /// <summary>
        /// A closed box the full size of the leaf (not inset by _leafWidthM), zLength thick and
        /// centred on zPos, with its own anchor offset and symbol points.
        /// </summary>
        private void CalVertices3D()
        {
            // Equals 6 faces times 6 indices, matching the 24 vertices allocated below.
            int indexCount = 36;

            _vertices = new Vector3[24];
            _vertices4 = new Vector3[24];
            _normals = new Vector3[24];
            _vertices4World = new Vector3[24];

            _triangles = new int[indexCount];

            int triIndex = 0, vertIndex = 0;
            // Each pass emits one quad as two triangles, (v, v+1, v+2) and (v+3, v+2, v+1). Six
            // passes of 4 vertices and 6 indices fill 24 vertices and 36 indices, so indexCount must
            // equal 24 / 4 * 6.
            while (triIndex < indexCount)
            {
                _triangles[triIndex] = vertIndex;
                _triangles[triIndex + 1] = vertIndex + 1;
                _triangles[triIndex + 2] = vertIndex + 2;
                _triangles[triIndex + 3] = vertIndex + 3;
                _triangles[triIndex + 4] = vertIndex + 2;
                _triangles[triIndex + 5] = vertIndex + 1;

                triIndex += 6;
                vertIndex += 4;
            }

            OpenWayFrameVertices = new Vector3[4];
            OpenWayTriangles = new[] { 0, 1, 2, 0, 2, 3 };

            // Only entries 0 to 7 are assigned below; entries 8 to 23 keep the default (0,0).
            _uvs = new Vector2[24];

            // Size rounded to one decimal through string formatting; for example, 1.23 × 2.0 gives
            // 1.2 and 2.0.
            float newX = float.Parse(WidthM.ToString("#0.0"));
            float newY = float.Parse(HeightM.ToString("#0.0"));

            // The back and front faces get texture coordinates from 0 up to the rounded size in
            // metres; for 1.2 × 2.0, u runs from 0 to 1.2 and v from 0 to 2.0.
            _uvs[0] = new Vector2(0f, 0f);
            _uvs[1] = new Vector2(0f, newY);
            _uvs[2] = new Vector2(newX, 0f);
            _uvs[3] = new Vector2(newX, newY);

            _uvs[4] = new Vector2(0f, 0f);
            _uvs[5] = new Vector2(0f, newY);
            _uvs[6] = new Vector2(newX, 0f);
            _uvs[7] = new Vector2(newX, newY);

            // The same selection as in the 2D builder, keeping the anchor corner at the local
            // origin.
            if (this._leafOpenWay == LeafOpenWay.InwardLeft || this._leafOpenWay == LeafOpenWay.OutwardLeft
                     || this._leafOpenWay == LeafOpenWay.InwardLeftDown || this._leafOpenWay == LeafOpenWay.InwardDown) //面向外时:左侧开;底部朝外;左下角侧开
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRight || this._leafOpenWay == LeafOpenWay.OutwardRight
                || this._leafOpenWay == LeafOpenWay.InwardRightDown) //右侧开;右侧朝外;右下角侧开
            {
                _leafSelfOffset = new Vector3(-WidthM, 0f, 0);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardUp || this._leafOpenWay == LeafOpenWay.OutwardLeftUp) //顶部朝外;左上角侧开
            {
                _leafSelfOffset = new Vector3(0, -HeightM, 0f);
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRightUp) //右上角侧开
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0f);
            }
            else if (this._leafOpenWay == LeafOpenWay.FixNoOpen) //不开启
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (this._leafOpenWay == LeafOpenWay.LeftPush ||
                      this._leafOpenWay == LeafOpenWay.RigthPush ||
                      this._leafOpenWay == LeafOpenWay.LeftRigthPush) //塑钢推拉门窗
            {
                _leafSelfOffset = Vector3.zero;
            }
            else//默认
            {
                _leafSelfOffset = Vector3.zero;
            }

            // With the default thickness, the back face sits at z = -0.02 and the front face at z
            // = +0.02.
            float halfZLength = this.HalfZLength;
            // Back face, in the order bottom-left, top-left, bottom-right, top-right at the
            // smaller z.
            _vertices[0] = new Vector3(0f, 0f, zPos - halfZLength) + _leafSelfOffset;
            _vertices[1] = new Vector3(0f, HeightM, zPos - halfZLength) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM, 0f, zPos - halfZLength) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM, HeightM, zPos - halfZLength) + _leafSelfOffset;

            // Front face: the same rectangle at the larger z, listed from x = W toward x = 0.
            _vertices[4] = new Vector3(WidthM, 0f, zPos + halfZLength) + _leafSelfOffset;
            _vertices[5] = new Vector3(WidthM, HeightM, zPos + halfZLength) + _leafSelfOffset;
            _vertices[6] = new Vector3(0f, 0f, zPos + halfZLength) + _leafSelfOffset;
            _vertices[7] = new Vector3(0f, HeightM, zPos + halfZLength) + _leafSelfOffset;

            // The side faces reuse corner positions but need their own vertex entries so that each
            // face can carry its own normal. Entries 8 to 11 lie at x = 0, 12 to 15 at x = W, 16
            // to 19 at y = H, and 20 to 23 at y = 0.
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

            // One normal per face in blocks of four, matching the face order above: back (-z),
            // forward (+z), left, right, up, down.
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

            for (int i = 0; i < _vertices.Length; i++)
            {
                // Vector4 converts implicitly to Vector3 by dropping w, so these are plain copies
                // of the box vertices.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }

            #region 开启方式离散顶点集合Vertices

            float halfWidth = WidthM * 0.5f;
            float halfHeight = HeightM * 0.5f;

            // The same full outline as in 2D, at z = 0, which is the box's middle plane while zPos
            // stays 0.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0f, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0f, 0f, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0f, HeightM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;


            // Sized for six points as in 2D. Three-point layouts leave entries 3 to 5 at zero.
            OpenWayPtLength = 3;
            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];

            // The apex sits at the left-edge middle, and the open ends at the right corners; it is
            // the same layout as in 2D.
            if (this._leafOpenWay == LeafOpenWay.InwardLeft) //向内左侧开
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), (HeightM), 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRight) //向内右侧开
            {
                // The apex sits at the right-edge middle, shifted by (-W,0).
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardDown) //向下侧开
            {
                // The apex sits at the bottom-edge middle, and the open ends at the top corners.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardLeftDown) //向内左下侧开
            {
                // The left-middle V followed by the bottom-middle V, read as two groups of three.
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), (HeightM), 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(halfWidth, 0, 0) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.InwardRightDown) //向内右下侧开
            {
                // The bottom-middle V followed by the right-middle V, shifted by (-W,0).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3(0, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.FixNoOpen) //不开启
            {
                // No symbol for a fixed leaf: the arrays are null and the count is 0.
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardLeft) //外侧左侧开
            {
                // The same shape as InwardLeft, with a zero offset.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), (HeightM), 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRight) //外侧右侧开
            {
                // The same shape as InwardRight, shifted by (-W,0).
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardUp) //外侧上侧开
            {
                // The apex sits at the top-edge middle and the ends at the bottom corners, shifted
                // by (0,-H).
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, (HeightM), 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardLeftUp) //外侧左上角开
            {
                // The top-middle V followed by the left-middle V, shifted by (0,-H).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidth, (HeightM), 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3((WidthM), (HeightM), 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (this._leafOpenWay == LeafOpenWay.OutwardRightUp) //外侧右上角开
            {
                // The right-middle V followed by the top-middle V, shifted by (-W,-H).
                OpenWayPtLength = 6;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(halfWidth, (HeightM), 0) + _leafSelfOffset;
                OpenWayVertices[5] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else
            {
                // Sliding and unlisted open ways use the InwardLeft-shaped symbol with the offset
                // selected above.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3((WidthM), 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeight, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3((WidthM), (HeightM), 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            #endregion
        }
    }
}
