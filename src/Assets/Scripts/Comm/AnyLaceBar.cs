/*
 * Builds the mesh for one lace bar from the two endpoints in its path. In 2D mode the bar is a
 * flat strip, and in 3D mode it is a rectangular box; the static show mode is read each time the
 * mesh is built. The constructor stores path, profile and bar type, then builds straight away. Cal
 * can be called again to rebuild for the current mode, and it reuses the same GameObject with its
 * MeshFilter and MeshRenderer. The geometry buffers are fields that every build clears and
 * refills.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 格条
    /// </summary>
    public class AnyLaceBar
    {
        #region 构造

        /// <summary>
        /// Stores the caller's lists by reference, not as copies, so later edits to them reach the
        /// next Cal; the mesh is built before the constructor returns.
        /// </summary>
        public AnyLaceBar( List<Vector2> profile, List<Vector3> path, GTType type)
        {
            m_profile = profile;
            m_path = path;
            m_type = type;
            Cal();
        }
        #endregion

        /// <summary>
        /// Carries the generated mesh; Cal creates it only while it is null and otherwise reuses
        /// it, so a rebuild keeps the same object and its place in the hierarchy.
        /// </summary>
        public GameObject attachObject;
        /// <summary>
        /// 格条截面
        /// </summary>
        protected List<Vector2> m_profile;
        /// <summary>
        /// 格条长轴，两个顶点
        /// </summary>
        protected List<Vector3> m_path;
        /// <summary>
        /// 格条类型，横还是竖
        /// </summary>
        protected GTType m_type;

        /// <summary>
        /// vers, nors and uvs grow together, four entries per quad, so index i in each list
        /// describes the same vertex; tris holds indices into them.
        /// </summary>
        private List<Vector3> vers = new List<Vector3>();
        private List<Vector3> nors = new List<Vector3>();
        private List<Vector2> uvs = new List<Vector2>();
        private List<Color> colors = new List<Color>();
        private List<int> tris = new List<int>();
        /// <summary>
        /// Fills the mesh for whichever mode VirtualSunHouseHelper.GALSARENShowMode is in when called.
        /// In any other mode the mesh comes out empty.
        /// </summary>
        public void Cal()
        {
            // The GUID suffix gives every bar object a distinct name in the scene hierarchy.
            if(attachObject == null)
            {
                attachObject = new GameObject("LaceBar-" + System.Guid.NewGuid().ToString());
            }

            // Clearing first keeps repeated calls from piling up geometry: the triangle indices
            // below are hard-coded from 0, so leftover vertices would never be drawn, and the
            // vertex count would stop matching the faces.
            vers.Clear();
            nors.Clear();
            uvs.Clear();
            colors.Clear();
            tris.Clear();

            if(VirtualSunHouseHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                // Horizontal strip: the path is widened by 0.01 up and down in Y, giving a band
                // 0.02 tall; e.g. path (0,1,0)-(2,1,0) gives corners at y = 1.01 and y = 0.99 at
                // both ends.
                if (m_type == GTType.Horizontal)
                {
                    vers.Add(m_path[0] + Vector3.up * 0.01f);
                    vers.Add(m_path[1] + Vector3.up * 0.01f);
                    vers.Add(m_path[1] - Vector3.up * 0.01f);
                    vers.Add(m_path[0] - Vector3.up * 0.01f);                 
                    // The corners run left-top, right-top, right-bottom, left-bottom, which is
                    // clockwise when seen from -Z, the side the quad faces.
                    tris.AddRange(new List<int>() { 0, 1, 2, 2, 3, 0 });
                }
                else if (m_type == GTType.Vertical)
                {
                    vers.Add(m_path[0] + Vector3.right * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f);
                    // With path[0] below path[1], as the group supplies, these corners run
                    // bottom-right, top-right, top-left, bottom-left. That is the opposite way
                    // round from the horizontal quad, so the index order is reversed to keep the
                    // same winding and face the same side.
                    tris.AddRange(new List<int>() { 3, 2, 1, 1, 0, 3 });
                }

                // All four normals point along -Z, matching the side the 2D quads are wound to
                // face.
                nors.Add(Vector3.back);
                nors.Add(Vector3.back);
                nors.Add(Vector3.back);
                nors.Add(Vector3.back);

                // Each corner maps to one corner of the unit square, so one copy of the texture is
                // stretched over the whole bar whatever its length.
                uvs.Add(new Vector2(0, 0));
                uvs.Add(new Vector2(0, 1));
                uvs.Add(new Vector2(1, 1));
                uvs.Add(new Vector2(1, 0));
            }
            else if(VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                // Horizontal box: a half-extent of 0.009 in Y and Z around the path makes it 0.018
                // tall and deep, spanning path[0] to path[1] lengthwise. Each of the six faces
                // gets its own four vertices so it can carry its own flat normal, giving 24
                // vertices and 36 indices in all.
                if (m_type == GTType.Horizontal)
                {
                    //前
                    vers.Add(m_path[0] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[0] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    // Face k uses vertices 4k to 4k+3, so the hard-coded indices in every face
                    // below depend on the order in which faces are appended; e.g. the fourth face,
                    // the bottom, uses 12 to 15.
                    tris.AddRange(new List<int>() { 0, 1, 2, 2, 3, 0 });

                    //后
                    vers.Add(m_path[0] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[0] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[1] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    // The back face repeats the front's corner order moved to -Z, so its indices
                    // run in reverse to turn it toward -Z.
                    tris.AddRange(new List<int>() { 6, 5, 4, 4, 7, 6 });

                    //上
                    vers.Add(m_path[0] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[0] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    tris.AddRange(new List<int>() { 8, 9, 10, 10, 11, 8 });

                    //下
                    vers.Add(m_path[0] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[0] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    // Same corner order as the top face moved down, so the indices are reversed to
                    // make it face -Y.
                    tris.AddRange(new List<int>() { 14, 13, 12, 12, 15, 14 });

                    //左
                    vers.Add(m_path[0] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[0] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[0] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[0] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    tris.AddRange(new List<int>() { 16, 17, 18, 18, 19, 16 });

                    //右
                    vers.Add(m_path[1] + Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    vers.Add(m_path[1] + Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f - Vector3.forward * 0.009f);
                    vers.Add(m_path[1] - Vector3.up * 0.009f + Vector3.forward * 0.009f);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    tris.AddRange(new List<int>() { 22, 21, 20, 20, 23, 22 });

                }
                // Vertical box: a half-extent of 0.01 in X and Z makes it 0.02 wide and deep,
                // against 0.018 for the horizontal box. Faces are appended front, back, right,
                // left, then a cap at path[0] and a cap at path[1].
                if (m_type == GTType.Vertical)
                {
                    vers.Add(m_path[0] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    nors.Add(Vector3.forward);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 0, 1, 2, 2, 3, 0 });

                    vers.Add(m_path[0] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    nors.Add(Vector3.back);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 6, 5, 4, 4, 7, 6 });

                    vers.Add(m_path[0] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[0] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    nors.Add(Vector3.right);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 8, 9, 10, 10, 11, 8 });

                    vers.Add(m_path[0] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    nors.Add(Vector3.left);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 14, 13, 12, 12, 15, 14 });

                    // The cap at path[0] gets Down normals and the cap at path[1] gets Up normals,
                    // which assumes path[0] is the lower end.
                    vers.Add(m_path[0] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[0] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[0] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    nors.Add(Vector3.down);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 18, 17, 16, 16, 19, 18 });

                    vers.Add(m_path[1] + Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f + Vector3.forward * 0.01f);
                    vers.Add(m_path[1] - Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    vers.Add(m_path[1] + Vector3.right * 0.01f - Vector3.forward * 0.01f);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    nors.Add(Vector3.up);
                    uvs.Add(new Vector2(0, 0));
                    uvs.Add(new Vector2(0, 1));
                    uvs.Add(new Vector2(1, 1));
                    uvs.Add(new Vector2(1, 0));
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    colors.Add(Color.white);
                    tris.AddRange(new List<int>() { 22, 21, 20, 20, 23, 22 });
                }
            }

            // Components are looked up before being added, so repeated Cal calls reuse one
            // MeshFilter and one MeshRenderer instead of stacking duplicates.
            MeshFilter meshFilter = attachObject.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                meshFilter = attachObject.AddComponent<MeshFilter>();
            }
            MeshRenderer renderer = attachObject.GetComponent<MeshRenderer>();
            if(renderer == null)
            {
                renderer = attachObject.AddComponent<MeshRenderer>();
            }
            // A new Mesh is built on every call from the lists filled above. 24 vertices per 3D bar
            // stay well inside 16-bit indices.
            Mesh mesh = new Mesh();
            // Vertices, normals and UVs are set with equal counts, since every face appended four
            // of each.
            mesh.SetVertices(vers);
            mesh.SetNormals(nors);
            mesh.SetUVs(0, uvs);
            // All triangles go into submesh 0, the only submesh, which is drawn with the single
            // material assigned below.
            mesh.SetTriangles(tris.ToArray(), 0);

            // The material is loaded from this Resources path on every build; Resources.Load
            // returns null if no asset exists there.
            renderer.material = Resources.Load<Material>("Materials/AnyFrame/Mat_Bar");
            meshFilter.mesh = mesh;
        }
    }
}
