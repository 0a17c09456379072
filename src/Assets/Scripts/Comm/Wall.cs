/*
 * Builds the mesh for a rectangle between P1M and P2M: a flat quad in 2D mode or a box ZLength
 * deep in 3D mode, chosen from VirtualCCHelper.GALSARENShowMode whenever CalVertices runs.
 * Vertices are centred on the origin, and each attach flag pushes its side outward; the object is
 * placed at the centre through PosOffset3M. UpdateSize only stores rounded corners. ReCal then
 * rebuilds the vertices, gives the attached MeshFilter a new Mesh, projects the vertices to screen
 * space into Vertices4 and passes placement to a SelfManager when present.
 */
using UnityEngine;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Comm{
    public class Wall : Interface.CCBase
    {
        /// <summary>
        /// Local mesh positions centred on the rectangle's midpoint; 4 entries in 2D mode, 24 in 3D
        /// mode.
        /// </summary>
        private Vector3[] _vertices;

        /// <summary>
        /// Holds the same local coordinates as _vertices and is handed to SelfManager by ReCal.
        /// </summary>
        public Vector3[] _vertices4World;

        /// <summary>
        /// Starts as a copy of the local vertices; ReCal overwrites each entry with its
        /// screen-space position from Camera.main.
        /// </summary>
        public Vector3[] _vertices4;

        private int[] _triangles;

        private Vector2[] _uvs;

        private Vector3[] _normals;

        /// <summary>
        /// Each attach flag extends its side of the mesh by SunHouseSquareTubeWidthM, in both the
        /// vertices and the UVs, from the next CalVertices on.
        /// </summary>
        private bool upAttach;

        private bool downAttach;

        private bool leftAttach;

        private bool rightAttach;

        public Wall(Vector2 _p1, Vector2 _p2) {
            TypeName = "Wall";
            P1M = _p1;
            P2M = _p2;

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

        public Vector3[] Normals
        {
            get
            {
                return _normals;
            }
        }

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

        public Vector2 PosOffset2M
        {
            get
            {
                // Midpoint of the two corners, where the centred mesh is placed; (0,0) and (2,1)
                // give (1, 0.5).
                var c = (P2M + P1M) * 0.5f;
                return c;
            }
        }

        public Vector3 PosOffset3M
        {
            get
            {
                // Same centre, moved 0.002 along negative z relative to the parent.
                return new Vector3(PosOffset2M.x, PosOffset2M.y, -0.002f);
            }
        }

        protected float zPos = 0.0f;

        /// <summary>
        /// Box depth in metres for 3D mode; the two large faces sit at zPos plus or minus half of
        /// it, so 0.12 gives z = -0.06 and 0.06.
        /// </summary>
        protected float zLength = 0.12f;

        public float HalfZLength
        {
            get
            {
                return 0.5f * zLength;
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

        public bool UpAttach
        {
            get
            {
                return upAttach;
            }

            set
            {
                upAttach = value;
            }
        }

        public bool DownAttach
        {
            get
            {
                return downAttach;
            }

            set
            {
                downAttach = value;
            }
        }

        public bool LeftAttach
        {
            get
            {
                return leftAttach;
            }

            set
            {
                leftAttach = value;
            }
        }

        public bool RightAttach
        {
            get
            {
                return rightAttach;
            }

            set
            {
                rightAttach = value;
            }
        }

        /// <summary>
        /// 计算顶点
        /// </summary>

        public void CalVertices()
        {
            //顶点数据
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
                // Any show mode other than 2D or 3D also gets the flat quad.
                CalVertices2D();
            }
        }

        public void CalVertices2D()
        {

            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];
            _normals = new Vector3[4];

            // Corners are ordered bottom-left, top-left, bottom-right, top-right, so triangles
            // (0,1,2) and (3,2,1) are both wound clockwise when seen from negative z.
            _triangles = new int[6] { 0, 1, 2, 3, 2, 1 };

            var halfWidth = WidthM * 0.5f;

            var halfHeight = HeightM * 0.5f;

            // fx, tx, fz and tz extend the left, right, top and bottom sides respectively; each is
            // zero when its flag is off.
            var fx = leftAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0;

            var tx = rightAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0;

            var fz = upAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0;

            var tz = downAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0;

            // Example: a 2 by 1 wall with only leftAttach and a tube width of 0.05 puts this
            // corner at (-1.05, -0.5).
            _vertices[0] = new Vector3(-halfWidth - fx, -halfHeight - tz);

            _vertices[1] = new Vector3(-halfWidth - fx, halfHeight + fz);

            _vertices[2] = new Vector3(halfWidth + tx, -halfHeight - tz);

            _vertices[3] = new Vector3(halfWidth + tx, halfHeight + fz);

            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);

                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }

            // UVs use the wall's own coordinates in metres, extended by the same amounts, rather
            // than 0 to 1, so one texture unit spans one metre.
            _uvs = new Vector2[]{
                new Vector2(P1M.x - fx,P1M.y - tz),
                new Vector2(P1M.x - fx,P2M.y + fz),
                new Vector2(P2M.x + tx,P1M.y - tz),
                new Vector2(P2M.x + tx,P2M.y + fz)
            };
        }

        public void CalVertices3D()
        {
            // Six faces, each made of two triangles with three indices.
            int vertexCount = 36;

            // Four vertices per face, each face with its own copies so that it can carry its own
            // normals and UVs.
            _vertices = new Vector3[24];

            _vertices4 = new Vector3[24];

            _vertices4World = new Vector3[24];

            _normals = new Vector3[24];

            _triangles = new int[vertexCount];

            // Face f uses vertices 4f to 4f+3 with the same two-triangle pattern as the 2D quad.
            for (int i = 0, k = 0; i < vertexCount; i += 6, k += 4) {


                _triangles[i] = k;

                _triangles[i + 1] = k + 1;

                _triangles[i + 2] = k + 2;

                _triangles[i + 3] = k + 3;

                _triangles[i + 4] = k + 2;

                _triangles[i + 5] = k + 1;
            }

            _uvs = new Vector2[24];

            var halfWidth = WidthM * 0.5f;

            var halfHeight = HeightM * 0.5f;

            var halfZLength = HalfZLength;

            // Every side is pushed out an extra 0.001 even when it is not attached, so an
            // unattached wall 2 metres wide spans x from -1.001 to 1.001.
            var fx = (leftAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0) + 0.001f;

            var tx = (rightAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0) + 0.001f;

            var fz = (upAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0) + 0.001f;

            var tz = (downAttach ? VirtualCCHelper.SunHouseSquareTubeWidthM : 0) + 0.001f;

            // Vertices 0-3 form the face at negative z; 4-7 form the face at positive z, listed
            // from the +x side.
            _vertices[0] = new Vector3(-halfWidth - fx, -halfHeight - tz, zPos - halfZLength);

            _vertices[1] = new Vector3(-halfWidth - fx, +halfHeight + fz, zPos - halfZLength);

            _vertices[2] = new Vector3(+halfWidth + tx, -halfHeight - tz, zPos - halfZLength);

            _vertices[3] = new Vector3(+halfWidth + tx, +halfHeight + fz, zPos - halfZLength);

            _vertices[4] = new Vector3(+halfWidth + tx, -halfHeight - tz, zPos + halfZLength);

            _vertices[5] = new Vector3(+halfWidth + tx, +halfHeight + fz, zPos + halfZLength);

            _vertices[6] = new Vector3(-halfWidth - fx, -halfHeight - tz, zPos + halfZLength);

            _vertices[7] = new Vector3(-halfWidth - fx, +halfHeight + fz, zPos + halfZLength);

            // The remaining faces reuse the box corners: 8-11 the left side, 12-15 the right,
            // 16-19 the top and 20-23 the bottom.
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
                // The Vector4 converts back to Vector3 on assignment, so w is dropped.
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);

                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }

            // The negative-z face points along Vector3.back and the positive-z face along
            // Vector3.forward.
            _normals[0] = Vector3.back;

            _normals[1] = Vector3.back;

            _normals[2] = Vector3.back;

            _normals[3] = Vector3.back;

            _normals[4] = Vector3.forward;

            _normals[5] = Vector3.forward;

            _normals[6] = Vector3.forward;

            _normals[7] = Vector3.forward;


            // UVs of both large faces follow the same metre coordinates as the 2D quad.
            _uvs[0] = new Vector2(P1M.x - fx, P1M.y - tz);

            _uvs[1] = new Vector2(P1M.x - fx, P2M.y + fz);

            _uvs[2] = new Vector2(P2M.x + tx, P1M.y - tz);

            _uvs[3] = new Vector2(P2M.x + tx, P2M.y + fz);

            _uvs[4] = new Vector2(P1M.x - fx, P1M.y - tz);

            _uvs[5] = new Vector2(P1M.x - fx, P2M.y + fz);

            _uvs[6] = new Vector2(P2M.x + tx, P1M.y - tz);

            _uvs[7] = new Vector2(P2M.x + tx, P2M.y + fz);
        }

        /// <summary>
        /// 更新Flyscreen
        /// </summary>
        public void UpdateFlyScreen(Vector2 _p1, Vector2 _p2)
        {
            // Stores the rounded corners only; the mesh is unchanged until ReCal.
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateFlyScreen(_p1, _p2);
        }

        public override void ReCal()
        {

            // Vertices are rebuilt first, so the arrays follow the current size and show mode even
            // when no object is attached.
            CalVertices();

            if (AttachObject == null)
                return;

            //将顶点等信息负责到模型上
            MeshFilter _meshFilter = AttachObject.GetComponent<MeshFilter>();

            // A fresh Mesh is made on every call and replaces the filter's mesh; AttachObject is
            // expected to carry a MeshFilter.
            Mesh _mesh = new Mesh();

            _mesh.vertices = _vertices;

            _mesh.triangles = _triangles;

            _mesh.uv = _uvs;

            _mesh.normals = _normals;

            _meshFilter.mesh = _mesh;

            //转换到屏幕坐标系

            for (int i = 0; i < _vertices.Length; i++)
            {

                // Needs Camera.main; local vertices are placed at PosOffset3M under the parent before projection.
                Transform t = AttachObject.transform;
                // PosOffset3M stands in for the transform's localPosition because that position is
                // only written after this loop.
                Vector3 local = PosOffset3M + t.localRotation * Vector3.Scale(t.localScale, _vertices[i]);
                // Screen coordinates: x and y in pixels, z the distance from the camera.
                _vertices4[i] = Camera.main.WorldToScreenPoint(t.parent != null ? t.parent.TransformPoint(local) : local);

            }

            //将本地坐标直接设置到门窗整体对象It上，可以通过It进行合适的旋转与方向调整
            SelfManager tmp= AttachObject.GetComponent<SelfManager>();
            // With a SelfManager, placement and the local vertex list go through it and its
            // Refresh; otherwise localPosition is set directly.
            if (tmp != null)
            {
                tmp.LocalPos = PosOffset3M;
                tmp.Vertices4World = Vertices4World;
                // 4 in 2D mode, 24 in 3D mode.
                tmp.ptNumber = Vertices4World.Length;
                tmp.Refresh();
            }
            else
                AttachObject.transform.localPosition = PosOffset3M;

        }


    }
}
