/*
 * Turns two corner points into mesh arrays for a wall, centred on the origin. In 2D mode the wall
 * is a flat quad; in 3D mode it is a 24-vertex box whose depth is zLength.
 * VirtualCCHelper.GALSARENShowMode picks the mode. The constructor stores the points and fills the
 * arrays at once, so the getters return arrays right after construction. UpdateWall only stores
 * new, rounded points, and ReCal must follow: it rebuilds the arrays, gives AttachObject's
 * MeshFilter a new Mesh, places the object at the wall's centre through SelfManager and refills
 * _vertices4 with screen positions from Camera.main.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Interface;
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 墙，有宽度，不是像线那样
    /// </summary>
    public class BrickWall : CCBase
    {
        /// <summary>
        /// Local mesh positions centred on the wall's midpoint: 4 entries in 2D, 24 in 3D. Every
        /// CalVertices call replaces them with a new array.
        /// </summary>
        private Vector3[] _vertices;
        /// <summary>
        /// Per-vertex normals, the same length as _vertices; ReCal reads them when it builds the
        /// Mesh.
        /// </summary>
        private Vector3[] _normals;

        public Vector3[] _vertices4World;//世界坐标
        /// <summary>
        /// Starts as a copy of _vertices and holds screen-space points only after ReCal runs with
        /// an attached object.
        /// </summary>
        public Vector3[] _vertices4;//屏幕坐标
        private int[] _triangles;
        private Vector2[] _uvs;
        /// <summary>
        /// Centre of the 3D box along z; the 2D path uses its own local value of 0.01 instead.
        /// </summary>
        float zPos = .0f;
        /// <summary>
        /// CalVertices3D reads this through HalfZLength; with the default 0.1 the box spans z from
        /// -0.05 to 0.05 around zPos.
        /// </summary>
        float zLength = 0.1f;//墙厚度
         //            *p2
        //      *p3    |  *p1
        //       \     |  /
        //           *p(0,0)
        public BrickWall(Vector2 _p1, Vector2 _p2)
        {
            TypeName = "BrickWall";
            P1M = (_p1);//从左上开始构筑
            P2M = (_p2);
            // The arrays are computed right away. The points are stored as given here, while
            // UpdateWall rounds them through VirtualCCHelper.RoundM.
            CalVertices();
        }

        public Vector3[] Vertices
        {
            get
            {
                return _vertices;
            }
        }
        public Vector3[] Vertices4World
        {
            get
            {
                return _vertices4World;
            }
        }
        public Vector3[] Vertices4
        {
            get
            {
                return _vertices4;
            }
        }
        public int[] Triangles
        {
            get
            {
                return _triangles;
            }
        }
        public Vector2[] UVS
        {
            get
            {
                return _uvs;
            }
        }
        /// <summary>
        /// Signed: if P2M lies left of P1M the width is negative, and the ±half-width vertex x
        /// values swap sides in both layouts.
        /// </summary>
        public override float WidthM
        {
            get
            {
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

        //获取墙的中心点
        public Vector2 PosOffset2M
        {
            // Midpoint of the two corners, e.g. P1M (0,0) and P2M (4,3) give (2,1.5); ReCal uses
            // it as the object's local position.
            get
            {
                return (P2M + P1M) * 0.5f;
            }
        }
        public Vector2 PosOffset3M
        {
            get
            {
                return (Vector2)new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }
        /// <summary>
        /// Any mode other than ThreeDMode, including unknown ones, builds the flat quad.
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
        public void CalVertices2D()
        {
            _vertices = new Vector3[4];
            _normals = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];
            // Two triangles over the quad: bottom-right, bottom-left, top-left and bottom-right,
            // top-left, top-right, sharing the diagonal 0-2.
            _triangles = new int[6]
            {
                 0,1,2,
                 0,2,3
            };
            // The UV extents are the wall size rounded to one decimal through string formatting,
            // so the texture repeats once per metre; a width of 2.34 formats as "2.3" and parses
            // back to 2.3.
            float lx = float.Parse(WidthM.ToString("#0.0"));
            float ly = float.Parse(HeightM.ToString("#0.0"));
            // Each UV belongs to the vertex at the same index: vertex 0 at (+x,-y) gets (lx,0) and
            // vertex 2 at (-x,+y) gets (0,ly).
            _uvs = new Vector2[4]
            {
                new Vector2(lx,0),
                new Vector2(0,0),
                new Vector2(0,ly),
                new Vector2(lx,ly)
            };
            // Half extents centre the quad on the origin; width 4 and height 3 put the corners at
            // x ±2, y ±1.5.
            float lxHa = WidthM * 0.5f;
            float lyHa = HeightM * 0.5f;
            float zPos = 0.01f;
            // Vertex order is bottom-right, bottom-left, top-left, top-right; the triangle list
            // and UV list above both depend on it.
            _vertices[0] = new Vector3(lxHa, -lyHa, zPos);
            _vertices[1] = new Vector3(-lxHa, -lyHa, zPos);
            _vertices[2] = new Vector3(-lxHa, lyHa, zPos);
            _vertices[3] = new Vector3(lxHa, lyHa, zPos);
            // Both extra arrays start as plain copies of the local positions, and every normal
            // points toward -z.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);//相对于自己屏幕中心的坐标
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);//世界坐标下的相对于程序员自己设置的父物体中心的坐标
                _normals[i] = Vector3.back;
            }
        }
        
        /// <summary>
        /// Half the thickness, the distance of the front and back faces from zPos.
        /// </summary>
        public float HalfZLength
        {
            get { return 0.5f * zLength; }
        }
        /// <summary>
        /// Setting this rebuilds nothing; the new thickness appears on the next CalVertices3D,
        /// normally reached through ReCal.
        /// </summary>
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
        public void CalVertices3D()
        {
            _vertices = new Vector3[24];
            _normals = new Vector3[24];
            _vertices4 = new Vector3[24];
            _vertices4World = new Vector3[24];

            //画6个面的三角形索引，注意顺时针画法
            int trianglesNum = 36;
            _triangles = new int[trianglesNum];
            // Each face owns four consecutive vertices and gets two triangles, (v,v+1,v+2) and
            // (v+3,v+2,v+1). For the third face (i = 12, v = 8) that gives 8,9,10 and 11,10,9.
            for (int i = 0, vertextIndex = 0; i < trianglesNum; i += 6, vertextIndex += 4)
            {
                _triangles[i] = vertextIndex;
                _triangles[i + 1] = vertextIndex + 1;
                _triangles[i + 2] = vertextIndex + 2;
                _triangles[i + 3] = vertextIndex + 3;
                _triangles[i + 4] = vertextIndex + 2;
                _triangles[i + 5] = vertextIndex + 1;
            }

            //一次确定 01为x0平面 2为y0平面 3为z0平面 记输入的三个参数为x,y,z，那么具体分类为：
            //x0面包含：左，右
            //y0面包含：前，后
            //z0面包含：上，下

            float lx = float.Parse(WidthM.ToString("#0.0"));
            // Rounded to one decimal the same way as in the 2D path, and used only as UV extents.
            float ly = float.Parse(HeightM.ToString("#0.0"));
            _uvs = new Vector2[24];
            float lxHa = WidthM * 0.5f;
            float lyHa = HeightM * 0.5f;
            float zPos = 0.01f;
            float zHa = HalfZLength;

            // Vertices 0-3 form the back face at zPos - HalfZLength, and 4-7 form the front face
            // at zPos + HalfZLength.
            _vertices[0] = new Vector3(-lxHa, -lyHa, this.zPos - zHa);
            _vertices[1] = new Vector3(-lxHa, lyHa, this.zPos - zHa);
            _vertices[2] = new Vector3(lxHa, -lyHa, this.zPos - zHa);
            _vertices[3] = new Vector3(lxHa, lyHa, this.zPos - zHa);

            _vertices[4] = new Vector3(lxHa, -lyHa, this.zPos + zHa);
            _vertices[5] = new Vector3(lxHa, lyHa, this.zPos + zHa);
            _vertices[6] = new Vector3(-lxHa, -lyHa, this.zPos + zHa);
            _vertices[7] = new Vector3(-lxHa, lyHa, this.zPos + zHa);

            // The later faces copy corners of the first two by value, since Vector3 is a struct.
            // Each face needs its own four vertices to carry its own normal. Vertices 8-11 are the
            // x = -half side.
            _vertices[8] = _vertices[6];
            _vertices[9] = _vertices[7];
            _vertices[10] = _vertices[0];
            _vertices[11] = _vertices[1];

            // Vertices 12-15 are the x = +half side.
            _vertices[12] = _vertices[2];
            _vertices[13] = _vertices[3];
            _vertices[14] = _vertices[4];
            _vertices[15] = _vertices[5];

            // Vertices 16-19 are the y = +half top.
            _vertices[16] = _vertices[1];
            _vertices[17] = _vertices[7];
            _vertices[18] = _vertices[3];
            _vertices[19] = _vertices[5];

            // Vertices 20-23 are the y = -half bottom.
            _vertices[20] = _vertices[2];
            _vertices[21] = _vertices[4];
            _vertices[22] = _vertices[0];
            _vertices[23] = _vertices[6];

            // Vector4 values with w = 0 are narrowed back to Vector3 on assignment, so these
            // entries end up as plain copies of the local positions.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);//相对于自己屏幕中心的坐标
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);//世界坐标下的相对于程序员自己设置的父物体中心的坐标
            }

            // Normals follow the face blocks in order: back, forward, left, right, up, down, four
            // entries each.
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

            // Every face gets the same four UVs in the same order, spanning lx by ly.
            _uvs[0] = new Vector2(0, 0);
            _uvs[1] = new Vector2(0, ly);
            _uvs[2] = new Vector2(lx, 0);
            _uvs[3] = new Vector2(lx, ly);

            _uvs[4] = new Vector2(0, 0);
            _uvs[5] = new Vector2(0, ly);
            _uvs[6] = new Vector2(lx, 0);
            _uvs[7] = new Vector2(lx, ly);

            _uvs[8] = new Vector2(0, 0);
            _uvs[9] = new Vector2(0, ly);
            _uvs[10] = new Vector2(lx, 0);
            _uvs[11] = new Vector2(lx, ly);

            _uvs[12] = new Vector2(0, 0);
            _uvs[13] = new Vector2(0, ly);
            _uvs[14] = new Vector2(lx, 0);
            _uvs[15] = new Vector2(lx, ly);

            _uvs[16] = new Vector2(0, 0);
            _uvs[17] = new Vector2(0, ly);
            _uvs[18] = new Vector2(lx, 0);
            _uvs[19] = new Vector2(lx, ly);

            _uvs[20] = new Vector2(0, 0);
            _uvs[21] = new Vector2(0, ly);
            _uvs[22] = new Vector2(lx, 0);
            _uvs[23] = new Vector2(lx, ly);
        }
        /// <summary>
        /// Only stores the rounded points; the arrays and the mesh keep the old geometry until
        /// ReCal is called.
        /// </summary>
        public void UpdateWall(Vector2 _p1, Vector2 _p2)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }
        public override void ReCal()
        {
            // The arrays are rebuilt before the null check, so a wall without an attached object
            // still has current logical geometry.
            this.CalVertices();//重新计算正方体8个点坐标
            if (AttachObject == null)
                //重要，如果把逻辑数据改变刷新展示部分，1.数据未改变则无需作初始化操作2，逻辑数据允许为空，UI不允许为空
                return;
            MeshFilter attachMeshFilter = AttachObject.GetComponent<MeshFilter>();
            // A new Mesh is created on every call and assigned whole to the MeshFilter.
            Mesh mesh = new Mesh();
            mesh.vertices = _vertices;
            mesh.triangles = _triangles;
            mesh.uv = _uvs;
            mesh.normals = _normals;
            attachMeshFilter.mesh = mesh;
            SelfManager selfManager = AttachObject.GetComponent<SelfManager>();
            selfManager.LocalPos = PosOffset3M;
            // The transform is refreshed before the loop below, which reads AttachObject.transform
            // to place each vertex.
            selfManager.RefreshTransform();
            for (int i = 0; i < _vertices.Length; i++)
            {
                // The local vertex coordinates are converted to world points through the attached
                // object's transform. The result depends on the main camera at call time and
                // replaces the copies made in CalVertices.
                _vertices4[i] = Camera.main.WorldToScreenPoint(AttachObject.transform.TransformPoint(_vertices[i]));//参数_point为游戏物体的局部坐标点（vector3类型）        _point为点在屏幕放置的坐标点
            }
        }
    }
}
