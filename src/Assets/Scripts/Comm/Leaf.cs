/*
 * Builds one rectangular door or window leaf from two corner points, P1M and P2M, in metres. In 2D
 * mode the face mesh is one inset quad; in 3D mode it is a front and a back quad set apart by the
 * leaf thickness. The leaf also gets an open-way marker and a LeafFrame of bars. Constructors
 * store the settings, then run CalVertices and CalFrame in that order. UpdateLeaf only stores new
 * corners, and ReCal rebuilds and pushes everything onto the attached GameObject. The open way
 * picks the hinge corner, the vertex shift, the marker shape and where the lock goes.
 */
using UnityEngine;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// TypeName, P1M, P2M and AttachObject are inherited. WidthM, HeightM, P1M3, UpdateSize and
    /// ReCal override CCBase members.
    /// </summary>
    public class Leaf : CCBase
    {

        //////////////////////////////////////////////////
        private BarJoinType frameJoinType = BarJoinType.Straight45;
        /// <summary>
        /// Picks the hinge corner, the vertex shift, the marker shape and where the lock goes. It
        /// is read again at each CalVertices and ReCal.
        /// </summary>
        private LeafOpenWay _leafOpenWay;
        /// <summary>
        /// Leaf thickness in metres, 0.04 (40 mm). Only the 3D path uses it, through HalfZLength,
        /// to set the depth of the two faces.
        /// </summary>
        private float _zLength = 40e-3f;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1">矩形对角线起点</param>
        /// <param name="p2">矩形对角线终点</param>
        public Leaf(Vector2 p1, Vector2 p2)
        {
            // Every constructor follows the same order: store the corners and settings first, then
            // compute. CalVertices reads WidthM, HeightM, the open way and _leafWidthM, and
            // CalFrame reads the size in millimetres, BarJoinType and _leafWidthM.
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            // Without an open way from the caller, the global default from the configuration is
            // used.
            this._leafOpenWay = VirtualCCHelper.ParaConfig.LeafDefaultOpenWay;
            // Here _leafWidthM stays 0, so the 2D face quad is not inset and the frame gets a bar
            // width of 0.
            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1">矩形对角线起点</param>
        /// <param name="p2">矩形对角线终点</param>
        /// <param name="leafWidthM">梃子宽度</param>
        public Leaf(Vector2 p1, Vector2 p2, float leafWidthM)
        {
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafOpenWay = VirtualCCHelper.ParaConfig.LeafDefaultOpenWay;
            // The bar width insets the 2D face quad on every side and is also the bar width handed
            // to the LeafFrame.
            this._leafWidthM = leafWidthM;
            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1">矩形对角线起点</param>
        /// <param name="p2">矩形对角线终点</param>
        /// <param name="dXFPara">DXF配置信息类</param>
        public Leaf(Vector2 p1, Vector2 p2, DXFPara dXFPara)
        {
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafOpenWay = VirtualCCHelper.ParaConfig.LeafDefaultOpenWay;
            // PosOffset3M and P1M3 read _dxfPara for the hinge depth. Only this constructor sets
            // it, so with the others the public field must be assigned before those properties are
            // read.
            this._dxfPara = dXFPara;
            // Bar width comes from the DXF settings instead of a parameter.
            this._leafWidthM = _dxfPara.LeafWidthM;

            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1">矩形对角线起点</param>
        /// <param name="p2">矩形对角线终点</param>
        /// <param name="leafOpenWay">开启方向</param>
        /// <param name="leafWidthM">梃子宽度</param>
        public Leaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay, float leafWidthM)
        {
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafOpenWay = leafOpenWay;
            this._leafWidthM = leafWidthM;
            CalVertices();
            CalFrame();
        }
        public Leaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay,BarJoinType barJoinType, float leafWidthM)
        {
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafOpenWay = leafOpenWay;
            // Replaces the Straight45 default before CalFrame hands it to the LeafFrame.
            this.BarJoinType = barJoinType;
            this._leafWidthM = leafWidthM;
            CalVertices();
            CalFrame();
        }
        public Leaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay,BarJoinType barJoinType,int angle, float leafWidthM)
        {
            this.TypeName = "Leaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafOpenWay = leafOpenWay;
            this.BarJoinType = barJoinType;
            this._leafWidthM = leafWidthM;
            // The angle does not change any vertex. ReCal passes it to SetLeafRotation as its last
            // rotation step.
            this._angle = angle;
            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// 框体
        /// </summary>
        public LeafFrame _frame;

        /// <summary>
        /// Face-mesh vertices in the leaf's local space, already shifted by _leafSelfOffset. There
        /// are 4 in 2D mode and 8 in 3D mode.
        /// </summary>
        private Vector3[] _vertices;
        /// <summary>
        /// 三角面顶点数组
        /// </summary>
        public Vector3[] Vertices { get { return _vertices; } }
        /// <summary>
        /// Filled by CalVertices with copies of _vertices and handed to SelfManager in ReCal.
        /// Unlike _vertices4, it is not rewritten with screen points.
        /// </summary>
        public Vector3[] _vertices4World;
        /// <summary>
        /// 世界顶点
        /// </summary>
        public Vector3[] Vertices4World { get { return _vertices4World; } }
        /// <summary>
        /// Starts as a copy of _vertices, but the last loop of ReCal replaces each entry with that
        /// vertex's screen position.
        /// </summary>
        public Vector3[] _vertices4;
        /// <summary>
        /// 三角面顶点数组
        /// </summary>
        public Vector3[] Vertices4 { get { return _vertices4; } }
        /// <summary>
        /// Index triples into _vertices: 6 indices (one quad) in 2D, 12 (two quads) in 3D.
        /// </summary>
        private int[] _triangles;
        /// <summary>
        /// 三角形定义数组
        /// </summary>
        public int[] Triangles { get { return _triangles; } }
        /// <summary>
        /// UV range equals the leaf size in metres rounded to one decimal, so a texture repeats
        /// about once per metre.
        /// </summary>
        private Vector2[] _uvs;
        /// <summary>
        /// UV坐标数组
        /// </summary>
        public Vector2[] UVS { get { return _uvs; } }
        private Vector3[] _normals;
        /// <summary>
        /// 法线数组
        /// </summary>
        public Vector3[] Normals { get { return _normals; } }

        /// <summary>
        /// Shift added to every local vertex so the hinge corner chosen in GetOffset2M sits at the
        /// local origin. For InwardRight with width 0.8 it is (-0.8, 0, 0), so local x runs from
        /// -0.8 to 0. Added to the hinge x, P2M.x, that spans P1M.x to P2M.x again.
        /// </summary>
        private Vector3 _leafSelfOffset;

        /// <summary>
        /// 左右梃子宽度方向的坐标偏移
        /// </summary>
        public float _leafWidthM;
        /// <summary>
        /// Supplies LeafWidthM in the DXF constructor and HingeDepthOffsetM, the z used by
        /// PosOffset3M and P1M3.
        /// </summary>
        public DXFPara _dxfPara;
        /// <summary>
        /// 宽度,单位：米
        /// </summary>
        public override float WidthM { get { return P2M.x - P1M.x; } }
        /// <summary>
        /// 高度,单位：米
        /// </summary>
        public override float HeightM { get { return P2M.y - P1M.y; } }

        /// <summary>
        /// 宽度,单位：mm
        /// </summary>
        public float WidthMM { get { return WidthM * 1000f; } }
        /// <summary>
        /// 高度,单位：mm
        /// </summary>
        public float HeightMM { get { return HeightM * 1000f; } }
        /// <summary>
        /// Position of the hinge corner. PosOffset3M adds the hinge depth as z, and ReCal hands
        /// that to SelfManager.LocalPos.
        /// </summary>
        public Vector2 PosOffset2M { get { return GetOffset2M(); } }
        public Vector3 PosOffset3M { get { return new Vector3(PosOffset2M.x, PosOffset2M.y, this._dxfPara.HingeDepthOffsetM); } }
        /// <summary>
        /// Starts from the midpoint and replaces it with a corner picked by the open way; only
        /// values matched by no branch keep the midpoint. With P1M (1, 2) and P2M (1.8, 4.1):
        /// InwardRight gives (1.8, 2), OutwardUp gives (1, 4.1), OutwardRightUp gives (1.8, 4.1),
        /// Center gives (1, 2), and an unmatched value gives (1.4, 3.05). For the listed ways,
        /// _leafSelfOffset is this corner minus P1M, negated.
        /// </summary>
        private Vector2 GetOffset2M()
        {
            //先改成中线样式
            Vector2 heCu = (P2M + P1M) * 0.5f;
            // Left-hinged ways and InwardDown hinge at the lower-left corner.
            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown || _leafOpenWay == LeafOpenWay.InwardDown)
            {
                heCu = P1M;
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                // Right-hinged ways use the lower-right corner.
                heCu = new Vector2(P2M.x, P1M.y);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                // Upward-opening left variants use the upper-left corner.
                heCu = new Vector2(P1M.x, P2M.y);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                // Upper-right corner.
                heCu = P2M;
            }
            else if (_leafOpenWay == LeafOpenWay.Center)
            {
                // Center also uses P1M, so its vertices need no shift.
                heCu =P1M;
            }
            return heCu;
        }
        public override Vector3 P1M3
        {
            get
            {
                // P1M with the hinge depth as z. ReCal places the frame object at this point.
                return new Vector3(P1M.x, P1M.y, this._dxfPara.HingeDepthOffsetM);
            }
        }
        private int _angle;
        /// <summary>
        /// 门板方向角度
        /// </summary>
        public int Angle
        {
            // Used only by ReCal's final SetLeafRotation call.
            get { return _angle; }
            set { _angle = value; }
        }

        public LeafOpenWay LeafOpenWay
        {
            get { return _leafOpenWay; }
            // The setter only stores the value. Geometry, marker and lock follow at the next
            // ReCal.
            set { _leafOpenWay = value; }
        }

        /// <summary>
        /// 建立框体
        /// </summary>
        private void CalFrame()
        {
            // The frame origin is zero and its size is in millimetres, so 0.8 m by 2.0 m becomes
            // 800 by 2000. Join type, join position and door-window type are passed as Null.
            FrameParameter frameParameter = new FrameParameter(Vector2.zero, this.WidthMM, this.HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _frame = new LeafFrame(frameParameter, this.BarJoinType, _leafWidthM);
            // LeafFrame builds its bars only when CalFrame is called. ReCal later updates this
            // same frame instead of creating a new one.
            _frame.CalFrame();
        }

        /// <summary>
        /// 顶点位置重新计算
        /// </summary>
        public void CalVertices()
        {
            // Any show mode other than ThreeDMode falls through to the 2D path.
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                CalVertices2D();
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                CalVertices3D();
            }
            else
            {
                CalVertices2D();
            }
        }

        /// <summary>
        /// Full leaf outline, used as the open-way marker's mesh in ReCal, with OpenWayTriangles
        /// splitting it into two triangles.
        /// </summary>
        public Vector3[] OpenWayFrameVertices;
        /// <summary>
        /// Polyline of the open-way marker. Arrays hold 6 slots, but only the first OpenWayPtLength
        /// are set. It is null for Center.
        /// </summary>
        public Vector3[] OpenWayVertices;
        public Vector3[] OpenWayVertices4;
        public Vector3[] OpenWayVertices4World;
        public int[] OpenWayTriangles;
        public Vector2[] OpenWayUVS;
        /// <summary>
        /// Count of meaningful points in OpenWayVertices: 3 for one V, 5 for two joined Vs, 0 for
        /// Center. ReCal passes it as SelfManager.ptNumber.
        /// </summary>
        public int OpenWayPtLength;

        /// <summary>
        /// Fills the 2D face as one quad inset by the bar width, plus the marker outline and
        /// polyline. All points lie at z 0 apart from the shift.
        /// </summary>
        private void CalVertices2D()
        {

            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _normals = new Vector3[4];
            _vertices4World = new Vector3[4];
            // Triangles (0,1,2) and (3,2,1) share the diagonal between vertices 1 and 2 and
            // together cover the quad.
            _triangles = new int[] { 0, 1, 2, 3, 2, 1 };

            OpenWayFrameVertices = new Vector3[4];
            // Fan over the four outline corners: (0,1,2) and (0,2,3).
            OpenWayTriangles = new int[] { 0, 1, 2, 0, 2, 3 };
            #region 计算纹理
            // Rounds the size to one decimal through string formatting. A width of 0.86 becomes
            // "0.9" and then 0.9.
            float ww = float.Parse(WidthM.ToString("#0.0"));
            float hh = float.Parse(HeightM.ToString("#0.0"));

            // UV order matches the vertex order: 0 lower-left, 1 upper-left, 2 lower-right, 3
            // upper-right.
            _uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, hh), new Vector2(ww, 0f), new Vector2(ww, hh) };
            #endregion

            ///门的局部坐标差
            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown || _leafOpenWay == LeafOpenWay.InwardDown)
            {
                _leafSelfOffset = Vector3.zero;
                ///左边靠近P1，不需要修改
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                _leafSelfOffset = new Vector3(-WidthM, 0f, 0f);
                ///右边边靠近P1，X方向偏移-WidthM，否则物体会出现偏移
            }

            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                _leafSelfOffset = new Vector3(0f, -HeightM, 0f);
                ///上边边靠近P1，很明显Y向偏移-HeightM，否则物体会出现偏移
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0f);
                ///右上靠近P1，很明显YX向偏移-HeightM-WidthM，否则物体会出现偏移
            }
            else if (_leafOpenWay == LeafOpenWay.Center)
            {
                // Center needs no shift, matching GetOffset2M's P1M hinge for Center.
                _leafSelfOffset = Vector3.zero;
            }
            else
            {
                _leafSelfOffset = Vector3.zero;
            }

            // Each edge moves in by _leafWidthM before the shift. With W 0.8, H 2.0 and a bar
            // width of 0.06, the corners run from (0.06, 0.06) to (0.74, 1.94). A bar width over
            // half the width or height makes the quad turn inside out.
            _vertices[0] = new Vector3(_leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[1] = new Vector3(_leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM - _leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM - _leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;
            //in DXF
            _normals[0] = new Vector3(1, -1, 0f);
            _normals[1] = new Vector3(-1, -1, 0f);
            _normals[2] = new Vector3(-1, 1, 0f);
            _normals[3] = new Vector3(1, 1, 0f);
            // Both copies start equal to the local vertices. ReCal later turns _vertices4 into
            // screen points.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }

            float halfWidthM = WidthM * 0.5f;
            float halfHeightM = HeightM * 0.5f;
            // Marker outline is the full rectangle, not inset, and carries the same hinge shift as
            // the face.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
            // Default count; every branch below sets its own.
            OpenWayPtLength = 3;

            // Six slots leave room for the five-point variants. Slots beyond OpenWayPtLength stay
            // at (0,0,0) without the shift, and the copy loops still copy them.
            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];


            // One V from the right-hand corners to the middle of the left edge: (W,0), (0,H/2),
            // (W,H).
            if (_leafOpenWay == LeafOpenWay.InwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight)
            {
                // Mirror of InwardLeft, with the apex at the middle of the right edge.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    // The Vector4 is converted back to Vector3, dropping its w of 0, so these are
                    // plain copies as in the InwardLeft branch.
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardDown)
            {
                // Apex at the middle of the bottom edge, with ends at the top corners.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                // Left V followed by the down V. Their shared point (W,H) is listed once, so the
                // five points form one continuous polyline.
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                // Down V followed by the right V, joined at (0,H).
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.Center)
            {
                // Center has no marker: count 0 and null arrays, which ReCal forwards unchanged to
                // SelfManager.
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                // Same points as InwardLeft. In this class the two differ only through the enum
                // value itself, as used for FullLine, rotation and lock placement.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRight)
            {
                // Same points as InwardRight.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp)
            {
                // Apex at the middle of the top edge, with ends at the bottom corners.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                // Up V followed by the left V, joined at (W,0).
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                // Right V followed by the up V, joined at (0,0).
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else
            {
                // Any open way not listed above draws the InwardLeft V.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
        }


        /// <summary>
        /// 门板厚度的一半
        /// </summary>
        public float HalfZLength { get { return 0.5f * _zLength; } }
        /// <summary>
        /// Depth of the slab's mid-plane in 3D mode. It keeps its default of 0, since nothing in
        /// the class sets it.
        /// </summary>
        private float zPos;
        /// <summary>
        /// 门板厚度
        /// </summary>
        public float ZLength
        {
            // Changing the thickness affects the mesh only at the next CalVertices in 3D mode.
            get { return _zLength; }
            set { _zLength = value; }
        }

        /// <summary>
        /// Stores into frameJoinType. Set it before CalFrame in the constructor, or before ReCal,
        /// since both pass it to the LeafFrame.
        /// </summary>
        public BarJoinType BarJoinType { get => frameJoinType; set => frameJoinType = value; }

        /// <summary>
        /// 顶点位置
        /// </summary>
        private void CalVertices3D()
        {
            // Builds a two-sided slab: a back quad and a front quad, each the full leaf rectangle
            // with no bar-width inset. No side faces are generated. The open-way data below is the
            // same as in the 2D path.
            int i1 = 12;
            _vertices = new Vector3[8];
            _vertices4 = new Vector3[8];
            _vertices4World = new Vector3[8];
            _normals = new Vector3[8];
            _uvs = new Vector2[8];
            _triangles = new int[i1];
            // Writes one quad per pass, with j stepping over its four vertices. Pass 1 (i 0, j 0)
            // gives 0,1,2,3,2,1, and pass 2 (i 6, j 4) gives 4,5,6,7,6,5.
            for (int i = 0, j = 0; i < i1; i += 6, j += 4)
            {
                _triangles[i] = j;
                _triangles[i + 1] = j + 1;
                _triangles[i + 2] = j + 2;
                _triangles[i + 3] = j + 3;
                _triangles[i + 4] = j + 2;
                _triangles[i + 5] = j + 1;
            }

            OpenWayFrameVertices = new Vector3[4];
            OpenWayTriangles = new int[] { 0, 1, 2, 0, 2, 3 };
            #region 计算纹理
            float ww = float.Parse(WidthM.ToString("#0.0"));
            float hh = float.Parse(HeightM.ToString("#0.0"));

            // Both faces reuse the same rounded UV rectangle in the same vertex order.
            _uvs = new Vector2[8];
            _uvs[0] = new Vector2(0f, 0f);
            _uvs[1] = new Vector2(0f, hh);
            _uvs[2] = new Vector2(ww, 0f);
            _uvs[3] = new Vector2(ww, hh);
            _uvs[4] = new Vector2(0f, 0f);
            _uvs[5] = new Vector2(0f, hh);
            _uvs[6] = new Vector2(ww, 0f);
            _uvs[7] = new Vector2(ww, hh);
            #endregion

            ///门的局部坐标差
            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown || _leafOpenWay == LeafOpenWay.InwardDown)
            {
                // Same hinge shift rules as CalVertices2D.
                _leafSelfOffset = Vector3.zero;
                ///左边靠近P1，不需要修改
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                _leafSelfOffset = new Vector3(-WidthM, 0f, 0f);
                ///右边边靠近P1，X方向偏移-WidthM，否则物体会出现偏移
            }

            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                _leafSelfOffset = new Vector3(0f, -HeightM, 0f);
                ///上边边靠近P1，很明显Y向偏移-HeightM，否则物体会出现偏移
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0f);
                ///右上靠近P1，很明显YX向偏移-HeightM-WidthM，否则物体会出现偏移
            }
            else if (_leafOpenWay == LeafOpenWay.Center)
            {
                _leafSelfOffset = Vector3.zero;
            }
            else
            {
                _leafSelfOffset = Vector3.zero;
            }

            //in DXF

            float halfZ = HalfZLength;
            // With zPos 0 and the default thickness of 0.04 m, the back face sits at z -0.02 and
            // the front face at +0.02.
            _vertices[0] = new Vector3(0f, 0f, zPos - halfZ) + _leafSelfOffset;
            _vertices[1] = new Vector3(0f, HeightM, zPos - halfZ) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM, 0f, zPos - halfZ) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM, HeightM, this.zPos - halfZ) + _leafSelfOffset;
            // Front-face corners are listed mirrored in x: (W,0), (W,H), (0,0), (0,H). Their
            // triangles therefore wind the opposite way to the back face's, matching the opposite
            // normals.
            _vertices[4] = new Vector3(WidthM, 0f, this.zPos + halfZ) + _leafSelfOffset;
            _vertices[5] = new Vector3(WidthM, HeightM, this.zPos + halfZ) + _leafSelfOffset;
            _vertices[6] = new Vector3(0f, 0f, zPos + halfZ) + _leafSelfOffset;
            _vertices[7] = new Vector3(0f, HeightM, zPos + halfZ) + _leafSelfOffset;
            //in DXF
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;
            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;
            for (int i = 0; i < _vertices.Length; i++)
            {
                // The Vector4 is converted back to Vector3, so these are plain copies of the slab
                // vertices.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0f);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0f);
            }

            float halfWidthM = WidthM * 0.5f;
            float halfHeightM = HeightM * 0.5f;
            // Marker outline stays at z 0 on the hinge plane whatever the thickness.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
            OpenWayPtLength = 3;

            // Marker points for every open way below are identical to those in CalVertices2D.
            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];


            if (_leafOpenWay == LeafOpenWay.InwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardDown)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.Center)
            {
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRight)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, HeightM) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(halfWidthM, HeightM) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
            else
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, halfHeightM) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0f);
                }
            }
        }

        /// <summary>
        /// 刷新窗体属性数值
        /// </summary>
        /// <param name="_p1">P1点位置</param>
        /// <param name="_p2">P2点位置</param>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2)
        {
            // Corners are rounded by VirtualCCHelper.RoundM and only stored. Vertices, frame and
            // meshes change only at the next ReCal.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
        }

        /// <summary>
        /// 刷新窗体属性数值
        /// </summary>
        /// <param name="_p1">P1点位置</param>
        /// <param name="_p2">P2点位置</param>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2, LeafOpenWay leafOpenWay)
        {
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
            // The open way is also only stored. GetOffset2M, the marker and the lock placement
            // read it at the next ReCal.
            this._leafOpenWay = leafOpenWay;

        }
        /// <summary>
        /// P1,P2发生改变时，调用此函数
        /// </summary>
        /// <param name="_p1">P1</param>
        /// <param name="_p2">P2</param>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            // Keeps the current open way.
            UpdateLeaf(_p1, _p2);
        }

        /// <summary>
        /// 重新计算并更新物体
        /// </summary>
        public override void ReCal()
        {
            // Recomputes first so the arrays match the current corners, open way and show mode.
            // With no GameObject attached it stops here, leaving the frame and lock as they were.
            CalVertices();
            if (AttachObject == null) return;
            MeshFilter mesh = AttachObject.GetComponent<MeshFilter>();
            // Each call builds a new Mesh instead of editing the old one. Vertices are assigned
            // before triangles because Unity checks triangle indices against the current vertex
            // count.
            Mesh newMesh = new Mesh();
            newMesh.vertices = _vertices;
            newMesh.triangles = _triangles;
            newMesh.uv = _uvs;
            newMesh.normals = _normals;
            mesh.mesh = newMesh;

            // The leaf's SelfManager gets the hinge position and the local vertex copies. ptNumber
            // is 4 in 2D and 8 in 3D.
            var config = AttachObject.GetComponent<SelfManager>();
            config.LocalPos = PosOffset3M;
            config.Vertices4World = this.Vertices4World;
            config.ptNumber = this.Vertices4World.Length;
            config.Refresh();

            // The rotation is first set with angle 0. The stored Angle is applied near the end,
            // just before the screen projection that depends on it.
            VirtualCCHelper.SetLeafRotation(this.AttachObject, this.LeafOpenWay, 0);

            #region 开启方向标记的部分
            // Only direct children named exactly "OpenWay" are updated. Each gets its z from
            // GetZValue of that name, the full outline as its mesh, and the polyline points in its
            // SelfManager.
            for (int i = 0; i < AttachObject.transform.childCount; i++)
            {
                if (AttachObject.transform.GetChild(i).gameObject.name == "OpenWay")
                {
                    GameObject openWay = AttachObject.transform.GetChild(i).gameObject;

                    openWay.transform.localPosition = new Vector3(openWay.transform.localPosition.x, openWay.transform.localPosition.y, VirtualCCHelper.GetZValue(openWay.name));
                    MeshFilter openMesh = openWay.GetComponent<MeshFilter>();
                    Mesh newOpenMesh = new Mesh();
                    newOpenMesh.vertices = OpenWayFrameVertices;
                    newOpenMesh.triangles = OpenWayTriangles;
                    openMesh.mesh = newOpenMesh;

                    SelfManager openConf = openWay.GetComponent<SelfManager>();
                    openConf.Vertices4World = this.OpenWayVertices4World;
                    openConf.Vertices4 = this.OpenWayVertices4;
                    openConf.ptNumber = this.OpenWayPtLength;
                    // Open ways whose numeric enum value is below 6 give FullLine 0; the rest give
                    // 1.
                    openConf.FullLine = (int)LeafOpenWay < 6 ? 0 : 1;

                }
            }
            #endregion
            // Same parameters as CalFrame but with the current size. The frame is updated in place
            // and then moved to P1M3, the lower-left corner at hinge depth.
            FrameParameter frameParameter = new FrameParameter(Vector2.zero, this.WidthMM, this.HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _frame.UpdateFrame(frameParameter, this.BarJoinType, _leafWidthM);
            _frame.ReCal();
            _frame.AttachObject.transform.position = this.P1M3;
            // Runs only when locks are enabled and a lock object exists. The lock goes to the
            // centre of the bar opposite the marker's apex: InwardLeft puts it on the right bar,
            // mirrored in x. Center and any unlisted way leave its transform unchanged.
            if (VirtualCCHelper.ParaConfig.LoadLock && LockObj != null)
            {
                if (LeafOpenWay == LeafOpenWay.OutwardLeft || LeafOpenWay == LeafOpenWay.OutwardLeftUp
                    || LeafOpenWay == LeafOpenWay.InwardLeft || LeafOpenWay == LeafOpenWay.InwardLeftDown
                    )
                {
                    LockObj.transform.localPosition = this._frame.rightBar.CenterPtM3;
                    LockObj.transform.localRotation = Quaternion.identity;
                    LockObj.transform.localScale = new Vector3(-1, 1, 1);
                }

                else if (LeafOpenWay == LeafOpenWay.OutwardRight || LeafOpenWay == LeafOpenWay.OutwardRightUp
                    || LeafOpenWay == LeafOpenWay.InwardRight || LeafOpenWay == LeafOpenWay.InwardRightDown
                    )
                {
                    LockObj.transform.localPosition = this._frame.leftBar.CenterPtM3;
                    LockObj.transform.localRotation = Quaternion.identity;
                    LockObj.transform.localScale = new Vector3(1, 1, 1);
                }

                else if (LeafOpenWay == LeafOpenWay.OutwardUp)
                {
                    LockObj.transform.localPosition = this._frame.bottomBar.CenterPtM3;
                    // Turned 90 degrees about z so it lies along the horizontal bar.
                    LockObj.transform.localRotation = Quaternion.Euler(0, 0, 90f);
                    LockObj.transform.localScale = new Vector3(1, 1, 1);
                }

                else if (LeafOpenWay == LeafOpenWay.InwardDown)
                {
                    LockObj.transform.localPosition = this._frame.topBar.CenterPtM3;
                    LockObj.transform.localRotation = Quaternion.Euler(0, 0, 90f);
                    // Same turn as OutwardUp, plus a mirror in x.
                    LockObj.transform.localScale = new Vector3(-1, 1, 1);
                }
                // The lock is visible only in 2D mode and hidden in every other mode.
                if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
                {
                    LockObj.SetActive(true);
                }
                else
                {
                    LockObj.SetActive(false);
                }

            }
            // This is the stored Angle. It must come before the loop below, which reads the turned
            // transform.
            VirtualCCHelper.SetLeafRotation(this.AttachObject, this.LeafOpenWay, this.Angle);
            // Vertices4World keeps the local copies from CalVertices; only _vertices4 becomes
            // screen coordinates. This needs a camera tagged MainCamera for Camera.main to return.
            for (int i = 0; i < _vertices.Length; i++)
            {
                // After the object is placed and turned, _vertices4 is overwritten with
                // screen-space points from the main camera.
                _vertices4[i] = Camera.main.WorldToScreenPoint(AttachObject.transform.TransformPoint(_vertices[i]));
            }
        }

        /// <summary>
        /// Assigned from outside. ReCal positions it against the frame bars only when it is not
        /// null.
        /// </summary>
        public GameObject LockObj;


    }
}
