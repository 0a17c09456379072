/*
 * Builds the mesh data for a mullion bar whose outline is any quadrilateral given by four corner
 * points. The constructor only stores the frame, the neighbouring bars and the corners. Cal then
 * derives the centre and calls ReCalVertices_Rectangle to fill the vertices, outline, normals,
 * triangles and uvs fields in coordinates relative to that centre. In 3D show mode the flat quad
 * is replaced by a six-faced solid of 24 vertices.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意竖梃类（四个角点围成的四边形）
    /// </summary>
    public class AnyMullionBar : BarBase
    {
        #region 私有字段
        //z方向坐标
        private double zPos;
        /// <summary>
        /// Half the bar depth in 3D mode: front and back faces sit 2 * 0.03 = 0.06 apart in z.
        /// </summary>
        private double halfZLength = 0.03;
        //四个角点
        private Vector2d pt0, pt1, pt2, pt3;

        #endregion

        #region 构造函数
        /// <summary>
        /// Copies the four corners from the parameter object; no geometry exists until Cal runs.
        /// </summary>
        public AnyMullionBar(AnyMullionBarPara _mullionBarPara)
            : base(0, _mullionBarPara.FrameBase.MullionWidthM)
        {
            typeName = this.GetType().Name;
            ownFrame = _mullionBarPara.FrameBase;
            minBar = _mullionBarPara.MinBar;
            maxBar = _mullionBarPara.MaxBar;
            pt0 = _mullionBarPara.Pt0;
            pt1 = _mullionBarPara.Pt1;
            pt2 = _mullionBarPara.Pt2;
            pt3 = _mullionBarPara.Pt3;
        }
        #endregion

        #region 重写方法
        public override void Cal()
        {
            // centerPt is the mean of the four corners, e.g. corners (0,0),(0,2),(1,2),(1,0) give
            // p1M (0,1), p2M (1,1) and centerPt (0.5,1).
            p1M = 0.5 * (pt0 + pt1);
            p2M = 0.5 * (pt2 + pt3);
            centerPt = 0.5 * (p1M + p2M);
            ReCalVertices_Rectangle();
        }
        #endregion

        #region 私有方法
        protected void ReCalVertices_Rectangle()
        {
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            // The quad is split along diagonal 0–2 into triangles (0,1,2) and (3,0,2).
            triangles = new int[6] { 0, 1, 2, 3, 0, 2 };
            // Vertices and outline are offsets from centerPt, so the mesh is centred on the bar's
            // middle.
            vertices[0] = outLineVertices[0] = (Vector3d)(pt0 - centerPt);
            vertices[1] = outLineVertices[1] = (Vector3d)(pt1 - centerPt);
            vertices[2] = outLineVertices[2] = (Vector3d)(pt2 - centerPt);
            vertices[3] = outLineVertices[3] = (Vector3d)(pt3 - centerPt);

            UnitPoint ptA = new UnitPoint(vertices[0].x, vertices[0].y);
            UnitPoint ptB = new UnitPoint(vertices[1].x, vertices[1].y);
            UnitPoint ptC = new UnitPoint(vertices[2].x, vertices[2].y);
            UnitPoint ptD = new UnitPoint(vertices[3].x, vertices[3].y);
            // Edge pt1–pt2 (B to C) is the reference edge for the texture v coordinate.
            Line lineBC = new Line(ptB, ptC);

            // Vertex 1 maps to (0,0) and vertex 2 to (0, length of edge 1–2), so edge BC lies on u
            // = 0. Vertices 0 and 3 lie on u = 1, and their v is the distance from vertex 1 to the
            // point GetProjectction returns for A or D on lineBC; being a distance, v is never
            // negative.
            uvs = new Vector2d[]
            {
                new Vector2d(1,Vector2d.Distance((Vector2d) vertices[1], new Vector2d(lineBC.GetProjectction(ptA).X, lineBC.GetProjectction(ptA).Y))),
                new Vector2d(0, 0),
                new Vector2d(0, Vector2d.Distance((Vector2d) vertices[1], (Vector2d)vertices[2])),
                new Vector2d(1, Vector2d.Distance((Vector2d) vertices[1], new Vector2d(lineBC.GetProjectction(ptD).X, lineBC.GetProjectction(ptD).Y)))
            };

            //三维模式
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                //三角形索引
                int trianglesCount = 36;
                vertices = new Vector3d[24];
                normals = new Vector3d[24];
                uvs = new Vector2d[24];
                triangles = new int[trianglesCount];
                // Each of the six faces owns four consecutive vertices and six indices with the
                // same split as the flat quad; face 2, for example, gets 8,9,10, 8+3,8,8+2.
                for (int i = 0, vertices_i = 0; i < trianglesCount; i += 6, vertices_i += 4)
                {
                    triangles[i] = vertices_i;
                    triangles[i + 1] = vertices_i + 1;
                    triangles[i + 2] = vertices_i + 2;
                    triangles[i + 3] = vertices_i + 3;
                    triangles[i + 4] = vertices_i;
                    triangles[i + 5] = vertices_i + 2;
                }
                //顶点
                Vector3d center0 = new Vector3d(centerPt.x, centerPt.y, zPos + halfZLength);
                Vector3d center1 = new Vector3d(centerPt.x, centerPt.y, zPos - halfZLength);
                // Front face: corners offset by center0.
                vertices[0] = (Vector3d)pt0 - center0;
                vertices[1] = (Vector3d)pt1 - center0;
                vertices[2] = (Vector3d)pt2 - center0;
                vertices[3] = (Vector3d)pt3 - center0;
                // Back face lists the corners as 1,0,3,2, reversing the winding so it faces away
                // from the front face.
                vertices[4] = (Vector3d)pt1 - center1;
                vertices[5] = (Vector3d)pt0 - center1;
                vertices[6] = (Vector3d)pt3 - center1;
                vertices[7] = (Vector3d)pt2 - center1;
                // Side faces reuse front and back corners: 8–11 span edge pt0–pt1, 12–15 edge
                // pt2–pt3, 16–19 edge pt1–pt2 and 20–23 edge pt0–pt3.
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
                    normals[i] = Vector3d.zero;
                // Each face gets one fixed axis direction as its normal, whatever the quad's
                // actual edge directions are.
                normals[0] = (Vector3d)UnityEngine.Vector3.back;
                normals[1] = (Vector3d)UnityEngine.Vector3.back;
                normals[2] = (Vector3d)UnityEngine.Vector3.back;
                normals[3] = (Vector3d)UnityEngine.Vector3.back;
                normals[4] = (Vector3d)UnityEngine.Vector3.forward;
                normals[5] = (Vector3d)UnityEngine.Vector3.forward;
                normals[6] = (Vector3d)UnityEngine.Vector3.forward;
                normals[7] = (Vector3d)UnityEngine.Vector3.forward;
                normals[8] = (Vector3d)UnityEngine.Vector3.left;
                normals[9] = (Vector3d)UnityEngine.Vector3.left;
                normals[10] = (Vector3d)UnityEngine.Vector3.left;
                normals[11] = (Vector3d)UnityEngine.Vector3.left;
                normals[12] = (Vector3d)UnityEngine.Vector3.right;
                normals[13] = (Vector3d)UnityEngine.Vector3.right;
                normals[14] = (Vector3d)UnityEngine.Vector3.right;
                normals[15] = (Vector3d)UnityEngine.Vector3.right;
                normals[16] = (Vector3d)UnityEngine.Vector3.up;
                normals[17] = (Vector3d)UnityEngine.Vector3.up;
                normals[18] = (Vector3d)UnityEngine.Vector3.up;
                normals[19] = (Vector3d)UnityEngine.Vector3.up;
                normals[20] = (Vector3d)UnityEngine.Vector3.down;
                normals[21] = (Vector3d)UnityEngine.Vector3.down;
                normals[22] = (Vector3d)UnityEngine.Vector3.down;
                normals[23] = (Vector3d)UnityEngine.Vector3.down;
                // Slot k of every face gets the flat quad's uv k. lineBC, ptA and ptD still come
                // from the centred planar vertices built before the 3D arrays replaced them.
                uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] =
                    new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1],
                        new Vector2d(lineBC.GetProjectction(ptA).X, lineBC.GetProjectction(ptA).Y)));
                uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] =
                    uvs[21] = new Vector2d(0, 0);
                uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] =
                    uvs[22] = new Vector2d(0, Vector2d.Distance((Vector2d)vertices[1], (Vector2d)vertices[2]));
                uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] =
                    uvs[23] = new Vector2d(1, Vector2d.Distance((Vector2d)vertices[1],
                        new Vector2d(lineBC.GetProjectction(ptD).X, lineBC.GetProjectction(ptD).Y)));
            }
        }
        #endregion
    }
}
