/*
 * Holds a rectangular screen panel defined by two corner points and builds its mesh data. In 2D
 * mode this is a flat four-vertex quad, and in 3D mode a thin 24-vertex box, both centred on the
 * origin. UpdateSize only stores rounded corners. ReCal rebuilds the arrays and, when a game
 * object is attached, replaces that object's mesh, gives the vertices and centre offset to its
 * SelfManager, then projects the vertices to screen space.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 扇形组件数据类
    /// </summary>
    public class FlyScreen : CCBase
    {
        #region Attributes
        private Vector3[] _vertices;
        /// <summary>
        /// Holds the same positions as _vertices after each build; ReCal passes this array to
        /// SelfManager.
        /// </summary>
        public Vector3[] _vertices4World;
        /// <summary>
        /// Starts as a copy of _vertices; ReCal then replaces its entries with screen-space points.
        /// </summary>
        public Vector3[] _vertices4;

        private int[] _triangles;
        private Vector2[] _uvs;
        private Vector3[] _normals;        
        #endregion

        #region Accessor
        public Vector3[] Vertices { get { return _vertices; } }
        public Vector3[] Vertices4World { get { return _vertices4World; } }
        public Vector3[] Vertices4 { get { return _vertices4;} }
        public int[] Triangles { get { return _triangles; } }
        public Vector2[] UVS { get { return _uvs; } }
        public Vector3[] Normals { get { return _normals; } }
        #endregion

        #region Construct
        public FlyScreen(Vector2 _p1, Vector2 _p2)
        {
            TypeName = "FlyScreen";
            this.P1M = _p1;
            this.P2M = _p2;           
            CalVertices();     
        }
        #endregion

        #region Measure
        public override float WidthM
        {
            get
            {
                // If P2M lies left of P1M the width is negative, and the quad's x positions swap
                // sides.
                return P2M.x - P1M.x;
            }
        }

        public override float HeightM
        {
            get
            {
                return P2M.y - P1M.y;
            }
        }

        public Vector2 PosOffset2M
        {
            get
            {
                // Midpoint of the two corners; for example, (0,0) and (2,1) give (1,0.5). It
                // serves as the attached object's local position because the mesh itself is
                // centred on the origin.
                return (P2M + P1M) * 0.5f;
            }
        }

        public Vector2 PosOffset3M
        {
            get
            {
                return new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }

        /// <summary>
        /// 计算网格顶点
        /// 生成所需贴图的三角网
        /// </summary>
        public void CalVertices()
        {
            // Any mode other than TwoD or ThreeD falls back to the flat quad.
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

        public void CalVertices2D()
        {
            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];
            _normals = new Vector3[4];
            // The two triangles share edge 1-2: lower-left, upper-left, lower-right, then
            // upper-right, lower-right, upper-left.
            _triangles = new[] {               
                0,1,2,
                3,2,1
            };

           // UV extents are the width and height rounded to one decimal through a string round
           // trip, so a width of 1.26 becomes 1.3. The texture coordinates therefore grow with the
           // panel size instead of staying within 0..1.
           float Xmax = float.Parse(WidthM.ToString("#0.0"));
           float ymax = float.Parse(HeightM.ToString("#0.0"));
            _uvs = new Vector2[]{
                new Vector2(0, 0), // 左下
                new Vector2(0, ymax), // 左上
                new Vector2(Xmax, 0), // 右下
                new Vector2(Xmax, ymax) // 右上            
            };

            // Vertex order is lower-left, upper-left, lower-right, upper-right, matching the UV
            // list above and the triangle indices.
            float halfWidth = WidthM * 0.5f;
            float halfHeigh = HeightM * 0.5f;
            _vertices[0] = new Vector3(-halfWidth, -halfHeigh);
            _vertices[1] = new Vector3(-halfWidth, halfHeigh);
            _vertices[2] = new Vector3(halfWidth, - halfHeigh);
            _vertices[3] = new Vector3(halfWidth , halfHeigh);
            // These are separate arrays, so when ReCal overwrites _vertices4 the mesh vertices
            // stay unchanged.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }
        }

        /// <summary>
        /// Centre of the box along z; the 3D faces sit at zPos minus and plus HalfZLength.
        /// </summary>
        protected float zPos=0;
        //墙体Z比例值
        protected float zLength = 0.02f;
        public float HalfZLength { get { return 0.5f * zLength; } }

        /// <summary>
        /// A change here affects only the next 3D build.
        /// </summary>
        public float ZLength
        {
            get { return zLength; }
            set { this.zLength = value; }
        }

        public void CalVertices3D()
        {
            // Six faces, two triangles each, three indices per triangle: 36 indices.
            int triNum = 6 * 2 * 3;

            _vertices = new Vector3[24];
            _vertices4 = new Vector3[24];
            _vertices4World = new Vector3[24];
            _triangles  = new int[triNum];
            _normals = new Vector3[24];

            int m = 0;
            int n = 0;
            // Each pass writes one face's two triangles over the next four vertices, with the same
            // winding as the 2D quad. For example, the second pass gives 4,5,6 and 7,6,5.
            while ( m < triNum)
            {
                _triangles[m] = n;
                _triangles[m + 1] = n + 1;
                _triangles[m + 2] = n + 2;
                _triangles[m + 3] = n + 3;
                _triangles[m + 4] = n + 2;
                _triangles[m + 5] = n + 1;

                m = m + 6;
                n = n + 4;
            }            

            _uvs = new Vector2[24];
            
            float Xmax = float.Parse(WidthM.ToString("#0.0"));
            float ymax = float.Parse(HeightM.ToString("#0.0"));
            _uvs = new Vector2[24];

            float halfWidth = WidthM * 0.5f;
            float halfHeigh = HeightM * 0.5f;
            // With the default zLength of 0.02 and zPos 0, the back face sits at z -0.01 and the
            // front face at z 0.01.
            float zOffset = HalfZLength;
            _vertices[0] = new Vector3(-halfWidth, -halfHeigh, zPos - zOffset);//底部UV与外面的渲染顺序一致
            _vertices[1] = new Vector3(-halfWidth, halfHeigh, zPos - zOffset);
            _vertices[2] = new Vector3(halfWidth, -halfHeigh, zPos - zOffset);
            _vertices[3] = new Vector3(halfWidth, halfHeigh, zPos - zOffset);

            // Front-face vertices run from positive x to negative x, so seen from the front they
            // keep the back face's lower-left, upper-left order.
            _vertices[4] = new Vector3(halfWidth, -halfHeigh, zPos + zOffset);
            _vertices[5] = new Vector3(halfWidth, halfHeigh, zPos + zOffset);
            _vertices[6] = new Vector3(-halfWidth, -halfHeigh, zPos + zOffset);
            _vertices[7] = new Vector3(-halfWidth, halfHeigh, zPos + zOffset);
            // Vertices 8 to 23 reuse corner positions so each side face gets its own four
            // vertices: 8-11 at negative x, 12-15 at positive x, 16-19 on top and 20-23 at the
            // bottom.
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
                // The Vector4 values convert back to Vector3, dropping the zero w.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);                
            }

            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;
            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;

            // The front face repeats the back face's UV corners.
            _uvs[0] = new Vector2(0, 0); // 左下
            _uvs[1] = new Vector2(0, ymax); // 左上
            _uvs[2] = new Vector2(Xmax, 0); // 右下
            _uvs[3] = new Vector2(Xmax, ymax); // 右上 
            _uvs[4] = new Vector2(0, 0);
            _uvs[5] = new Vector2(0, ymax);
            _uvs[6] = new Vector2(Xmax, 0);
            _uvs[7] = new Vector2(Xmax, ymax);
        }
        #endregion
        #region UpdateSize

        public void UpdateFlyScreen(Vector2 _p1, Vector2 _p2)
        {
            // Only stores the rounded corners; the mesh arrays stay as they were until ReCal runs.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);           
        }       

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateFlyScreen(_p1, _p2);
        }
        #endregion                

        public override void ReCal()
        {
            CalVertices();
            // Without an attached object only the arrays are rebuilt; the mesh, the SelfManager
            // and the screen positions are left untouched.
            if (this.AttachObject == null)
            {
                return;
            }
            MeshFilter mf = this.AttachObject.GetComponent<MeshFilter>();
            // A new Mesh is built on each call. Vertices are assigned before triangles so that the
            // indices refer to the new vertex array.
            var mesh = new Mesh();
            mesh.vertices = _vertices;
            mesh.triangles = _triangles;
            mesh.uv = _uvs;
            mesh.normals = _normals;            
            mf.mesh = mesh;

            // ptNumber receives the vertex count, which is 4 in 2D mode and 24 in 3D mode.
            SelfManager sm = this.AttachObject.GetComponent<SelfManager>();
            sm.LocalPos = PosOffset3M;
            sm.Vertices4World = Vertices4World;
            sm.ptNumber = Vertices4World.Length;
            sm.Refresh();

            // Vertices4 is overwritten with screen positions of the vertices placed by the object's
            // transform, while Vertices4World keeps the local positions.
            for (int i = 0;i < _vertices.Length; i++)
            {                
                _vertices4[i] = Camera.main.WorldToScreenPoint(this.AttachObject.transform.TransformPoint(_vertices[i]));
            }
        }
    }
}
