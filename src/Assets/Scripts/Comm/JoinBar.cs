/*
 * Builds the mesh for a connecting bar laid along a frame edge, either vertical (Left or Right) or
 * horizontal (Up). Geometry is made in local coordinates whose origin is CenterPtM3: a flat quad
 * facing -z in 2D mode, or a 24-vertex box in 3D mode, as chosen by the global show mode.
 * UpdateBar and UpdateSize only store new endpoints. ReCal then rebuilds the vertices, picks the
 * mode's material and assigns a fresh Mesh to the attached object. It also hands the vertices and
 * local position to that object's SelfManager. ReCal skips bars joined as SeparationWithOutJoin
 * entirely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 连接码，可显示的不像角码显示的时候需要用颜色法加了，因为不连续，注意需要转换坐标
    /// </summary>
    public class JoinBar : CCBase
    {
        #region Constructor
        /// <summary>
        /// Vertices are built here only for a vertical bar whose ends differ in x, or an Up bar
        /// whose ends differ in y; otherwise the mesh arrays stay null until ReCal builds them.
        /// </summary>
        public JoinBar(Vector2 _p1, Vector2 _p2, JoinBarPosition joinBarPosition, float barWidthM, FrameJoinType _joinType = FrameJoinType.SeparationWithOutJoin)
        {
            TypeName = "JoinBar";
            P1M = _p1;
            P2M = _p2;
            joinType = _joinType;
            _joinBarPosition = joinBarPosition;
            _barWidthM = barWidthM;
            FrameList = new List<CCBase>();
            if (IsVertical())
            {
                if (Math.Abs(_p1.x - _p2.x) > VirtualCCHelper.FloatEpsilon) //fix bug line x相等 和一个bar 线段有交点
                {
                    CalVertices();
                }
            }
            else if (IsHorizontal())
            {
                if (Math.Abs(_p1.y - _p2.y) > VirtualCCHelper.FloatEpsilon) //fix bug line y相等 和一个bar 线段有交点
                {
                    CalVertices();
                }
            }
           
        }
        #endregion

        #region 属性
        protected Vector3[] _vertices;        //顶点数组
        protected int[] _triangles;           //顶点排序
        protected Vector2[] _uvs;             //UV数组
        protected Vector3[] _normals;         //法线
        protected float _barWidthM;           //码宽度

        /// <summary>
        /// Centre of the bar's depth in the 3D box; the two faces sit at zPos ± HalfZLength.
        /// </summary>
        protected float zPos;
        protected float zLength = 0.1f;      // 码长度
        public Frame ParentFrame;          //所属窗框
        public JoinBarPosition _joinBarPosition;
        public List<CCBase> FrameList;

        public override Vector2 CenterPtM
        {
            get
            {
                return (this.P1M + this.P2M) * 0.5f;
            }
        }

        /// <summary>
        /// Local origin of the mesh: centred across the bar's width and at P1M's end along its
        /// length, since the vertices run from 0 to LengthM; z = -0.001 sets it just off the z = 0
        /// plane. Other positions use the vertical form.
        /// </summary>
        public Vector3 CenterPtM3
        {
            get
            {
                if (IsVertical())
                {
                    return new Vector3(CenterPtM.x, P1M.y, -0.001f);
                }
                else if (IsHorizontal())
                {
                    return new Vector3(P1M.x, CenterPtM.y, -0.001f);
                }
                else
                {
                    return new Vector3(CenterPtM.x, P1M.y, -0.001f);
                }
            }
        }

        public float HalfZLength
        {
            get
            {
                return 0.5f * this.zLength;
            }
        }

        public float ZLength
        {
            get
            {
                return zLength;
            }
            set
            {
                zLength = value;
            }
        }

        /// <summary>
        /// Converts the signed y span to millimetres; P1M.y 0.2 and P2M.y 1.4 give 1200.
        /// </summary>
        public override float HeightMM
        {
            get
            {
                return 1000f * (P2M.y - P1M.y);
            }
        }

        public float LengthM
        {
            get { return GetBarlenghtM(); }
        }

        public float LengthMM
        {
            get { return GetBarlenghtM() * 1000f; }
        }

        public float HalfLengthM
        {
            get { return GetBarlenghtM() * 0.5f; }
        }

        public float HalfLengthMM
        {
            get { return GetBarlenghtM() * 1000f * 0.5f; }
        }

        public Vector3[] Vertices
        {
            get { return _vertices; }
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
        /// Lengths of the two long edges, written by CalVerticesValue in 2D mode;
        /// CalVerticesValue3D does not update them.
        /// </summary>
        protected float profileLengthLeft;
        protected float profileLengthRight;

        public float ProfileLengthLeft
        {
            get
            {
                return profileLengthLeft;
            }

            set
            {
                profileLengthLeft = value;
            }
        }

        public float ProfileLengthRight
        {
            get
            {
                return profileLengthRight;
            }

            set
            {
                profileLengthRight = value;
            }
        }

        public float ProfileLengthMax
        {
            get
            {
                return Mathf.Max(profileLengthLeft, profileLengthRight);
            }
        }

        private FrameJoinType joinType;

        public FrameJoinType JoinType
        {
            get
            {
                return joinType;
            }

            set
            {
                joinType = value;
            }
        }
        #endregion

        #region Pub
        /// <summary>
        /// Only Left and Right count as vertical, and only Up counts as horizontal; any other
        /// position is neither, and the length and vertex code then take their zero or no-op
        /// branches.
        /// </summary>
        public bool IsVertical()
        {
            if (_joinBarPosition == JoinBarPosition.Left || _joinBarPosition == JoinBarPosition.Right)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsHorizontal()
        {
            if (_joinBarPosition == JoinBarPosition.Up)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Signed span along the bar's axis: y for vertical, x for Up, 0 otherwise; a Left bar from
        /// (0,0.2) to (0,1.4) gives 1.2 m, so LengthMM is 1200 and HalfLengthM is 0.6.
        /// </summary>
        public float GetBarlenghtM()
        {
            if (IsVertical())
            {
                return this.P2M.y - this.P1M.y;
            }
            else if (IsHorizontal())
            {
                return this.P2M.x - this.P1M.x;
            }
            else
            {
                return 0f;
            }
        }
        #endregion

        /// <summary>
        /// The global show mode is read on each call, and any mode other than 3D builds the 2D
        /// quad.
        /// </summary>
        public void CalVertices()
        {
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


        #region 2D
        public virtual void CalVertices2D()
        {
            // The 2D mesh is one quad of two triangles, (0,1,2) and (3,2,1), wound so both face
            // the same way.
            _vertices = new Vector3[4];
            _normals = new Vector3[4];
            _triangles = new int[6] { 
                0,1,2,
                3,2,1
            };
            CalVerticesValue();
            // V grows by 1 per metre along the bar from vertex 0, and U spans the width from 0 to
            // 1, so a 1.2 m bar gets V from 0 to 1.2; for a position that is neither vertical nor
            // Up, _uvs is left unchanged.
            if (IsVertical())
            {
                _uvs = new Vector2[]{
                    new Vector2(0, 0),
                    new Vector2(0, _vertices[1].y - _vertices[0].y),
                    new Vector2(1, _vertices[2].y - _vertices[0].y),
                    new Vector2(1, _vertices[3].y - _vertices[0].y)
            };
            }
            else if (IsHorizontal())
            {
                _uvs = new Vector2[]{
                new Vector2(1,0),
                new Vector2(0,0),
                new Vector2(1, _vertices[2].x - _vertices[0].x),
                new Vector2(0, _vertices[3].x - _vertices[1].x)
            };

            }

            // Every normal points toward -z, matching a quad that lies in the z = 0 plane.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back; ;
            _normals[2] = Vector3.back; ;
            _normals[3] = Vector3.back; ;
        }

        private void CalVerticesValue()
        {
            // Needs the arrays that CalVertices2D allocates; calling this before them throws.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }

            float width = _barWidthM;
            float halfWidth = width * 0.5f;
            float halfLength = HalfLengthM;
            if (IsVertical())
            {
                // The bar is centred on x = 0 across its width and runs from y = 0 to LengthM; a
                // 0.06 m width puts the edges at x = ±0.03, and both profile lengths equal the
                // magnitude of LengthM.
                _vertices[0] = new Vector3(-halfWidth, 0f);
                _vertices[1] = new Vector3(-halfWidth, LengthM);
                _vertices[2] = new Vector3(halfWidth, 0f);
                _vertices[3] = new Vector3(halfWidth, LengthM);

                profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
                profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
            }
            else if (IsHorizontal())
            {
                // A horizontal bar runs from x = 0 to LengthM, centred on y = 0.
                _vertices[0] = new Vector3(0f, -halfWidth);
                _vertices[1] = new Vector3(0f, halfWidth);
                _vertices[2] = new Vector3(LengthM, -halfWidth);
                _vertices[3] = new Vector3(LengthM, halfWidth);

                profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
                profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
            }
        }

        public virtual void ReCalHorizontalOffset()
        {
            if (this.AttachObject == null)
            {
                Debug.Log("FROM CornerBarGroup:AttactObject is null");
                return;
            }
            // Moves the object to its local origin so the locally built vertices line up with
            // P1M–P2M.
            this.AttachObject.transform.localPosition = this.CenterPtM3;
        }
        #endregion

        #region 3D
        public virtual void CalVertices3D()
        {
            // A box needs six faces of four vertices each (24) and two three-index triangles per
            // face (36).
            int vertices = 36;
            this._vertices = new Vector3[24];
            this._normals = new Vector3[24];
            this._triangles = new int[vertices];
            // Each face repeats the 2D quad winding, offset by 4 vertices; face 2 (d = 12, v = 8)
            // gets 8,9,10 and 11,10,9.
            for (int d = 0, v = 0; d < vertices; d += 6, v += 4)
            {
                this._triangles[d] = v;
                this._triangles[d + 1] = v + 1;
                this._triangles[d + 2] = v + 2;
                this._triangles[d + 3] = v + 3;
                this._triangles[d + 4] = v + 2;
                this._triangles[d + 5] = v + 1;
            }
            this.CalVerticesValue3D();
            // UVs stay all zero in 3D.
            this._uvs = new Vector2[24];
            for (int n = 0; n < this._normals.Length; n += 4)
            {
                this._normals[n] = this._vertices[n];
            }
            // Normals follow the face order built in CalVerticesValue3D: back, forward, left,
            // right, up, down; each face has its own four vertices, so every corner carries its
            // face's normal.
            this._normals[0] = Vector3.back;
            this._normals[1] = Vector3.back;
            this._normals[2] = Vector3.back;
            this._normals[3] = Vector3.back;
            this._normals[4] = Vector3.forward;
            this._normals[5] = Vector3.forward;
            this._normals[6] = Vector3.forward;
            this._normals[7] = Vector3.forward;
            this._normals[8] = Vector3.left;
            this._normals[9] = Vector3.left;
            this._normals[10] = Vector3.left;
            this._normals[11] = Vector3.left;
            this._normals[12] = Vector3.right;
            this._normals[13] = Vector3.right;
            this._normals[14] = Vector3.right;
            this._normals[15] = Vector3.right;
            this._normals[16] = Vector3.up;
            this._normals[17] = Vector3.up;
            this._normals[18] = Vector3.up;
            this._normals[19] = Vector3.up;
            this._normals[20] = Vector3.down;
            this._normals[21] = Vector3.down;
            this._normals[22] = Vector3.down;
            this._normals[23] = Vector3.down;
        }

        private void CalVerticesValue3D()
        {
            if (this._vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            float width = this._barWidthM;
            float halfWidth = width * 0.5f;
            float halfLength = this.HalfLengthM;
            float halfZLength = this.HalfZLength;
            // The first eight vertices form the back face at zPos - HalfZLength and the front face
            // at zPos + HalfZLength; with the default zLength of 0.1, these sit 0.05 either side
            // of zPos.
            if (IsVertical())
            {
                this._vertices[0] = new Vector3(-halfWidth, 0f, this.zPos - halfZLength);
                this._vertices[1] = new Vector3(-halfWidth, LengthM, this.zPos - halfZLength);
                this._vertices[2] = new Vector3(halfWidth, 0f, this.zPos - halfZLength);
                this._vertices[3] = new Vector3(halfWidth, LengthM, this.zPos - halfZLength);

                this._vertices[4] = new Vector3(halfWidth, 0f, this.zPos + halfZLength);
                this._vertices[5] = new Vector3(halfWidth, LengthM, this.zPos + halfZLength);
                this._vertices[6] = new Vector3(-halfWidth, 0f, this.zPos + halfZLength);
                this._vertices[7] = new Vector3(-halfWidth, LengthM, this.zPos + halfZLength);
            }
            else if (IsHorizontal())
            {
                this._vertices[0] = new Vector3(0f, -halfWidth, this.zPos - halfZLength);
                this._vertices[1] = new Vector3(0f, halfWidth, this.zPos - halfZLength);
                this._vertices[2] = new Vector3(LengthM, -halfWidth, this.zPos - halfZLength);
                this._vertices[3] = new Vector3(LengthM, halfWidth, this.zPos - halfZLength);

                this._vertices[4] = new Vector3(LengthM, -halfWidth, this.zPos + halfZLength);
                this._vertices[5] = new Vector3(LengthM, halfWidth, this.zPos + halfZLength);
                this._vertices[6] = new Vector3(0f, -halfWidth, this.zPos + halfZLength);
                this._vertices[7] = new Vector3(0f, halfWidth, this.zPos + halfZLength);
            }

            // The other four faces reuse those corners: 8–11 take vertices 6,7,0,1, 12–15 take
            // 2,3,4,5, 16–19 take 1,7,3,5, and 20–23 take 2,4,0,6, matching the left, right, up
            // and down normals for both orientations.
            this._vertices[8] = this._vertices[6];
            this._vertices[9] = this._vertices[7];
            this._vertices[10] = this._vertices[0];
            this._vertices[11] = this._vertices[1];
            this._vertices[12] = this._vertices[2];
            this._vertices[13] = this._vertices[3];
            this._vertices[14] = this._vertices[4];
            this._vertices[15] = this._vertices[5];
            this._vertices[16] = this._vertices[1];
            this._vertices[17] = this._vertices[7];
            this._vertices[18] = this._vertices[3];
            this._vertices[19] = this._vertices[5];
            this._vertices[20] = this._vertices[2];
            this._vertices[21] = this._vertices[4];
            this._vertices[22] = this._vertices[0];
            this._vertices[23] = this._vertices[6];

        }
        #endregion


        /// <summary>
        /// Stores the new ends and orientation only; ReCal must run to rebuild the mesh.
        /// </summary>
        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2, JoinBarPosition joinBarPosition)
        {
            P1M = _p1;
            P2M = _p2;
            _joinBarPosition = joinBarPosition;
        }
        /// <summary>
        /// Changes only the ends and keeps the current orientation.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            P1M = _p1;
            P2M = _p2;
        }
        public override void ReCal()
        {
            // Bars separated without a join get no geometry and no mesh update.
            if (joinType == FrameJoinType.SeparationWithOutJoin)
            {
                return;
            }
            CalVertices();
            // Vertices are rebuilt before the attachment check, so the arrays stay current even
            // without a scene object.
            if (this.AttachObject == null)
            {
                Debug.Log("FROM Bar:AttactObject is null    ");
                return;
            }

            // Material follows the show mode; if the resource fails to load, the renderer keeps
            // its current material.
            MeshRenderer barMeshRenderer = this.AttachObject.GetComponent<MeshRenderer>();
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                Material barMaterial2D = Resources.Load<Material>("Materials/Bar");
                if (barMaterial2D != null)
                {
                    barMeshRenderer.material = barMaterial2D;
                }
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Material barMaterial2D = Resources.Load<Material>("Materials/BarThree");
                if (barMaterial2D != null)
                {
                    barMeshRenderer.material = barMaterial2D;
                }
            }
            else
            {
                Material barMaterial2D = Resources.Load<Material>("Materials/Bar");
                if (barMaterial2D != null)
                {
                    barMeshRenderer.material = barMaterial2D;
                }
            }
            MeshFilter MeshFilter = (MeshFilter)this.AttachObject.GetComponent(typeof(MeshFilter));
            // A fresh Mesh is built on each call; vertices are assigned before triangles because
            // Unity rejects triangle indices past the current vertex count.
            Mesh Mesh = new Mesh();
            Mesh.vertices = this._vertices;
            Mesh.triangles = this._triangles;
            Mesh.uv = this._uvs;
            Mesh.normals = this._normals;

            MeshFilter.mesh = Mesh;

            // The attached object must carry a MeshFilter, a MeshRenderer and a SelfManager;
            // SelfManager gets the local origin, the local-space vertex array and its length
            // before Refresh.
            SelfManager sm = this.AttachObject.GetComponent<SelfManager>();
            sm.LocalPos = CenterPtM3;
            sm.Vertices4World = this.Vertices;
            sm.ptNumber = this.Vertices.Length;
            sm.Refresh();
        }

    }
}
