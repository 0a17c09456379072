/*
 * Turns a set of point paths into a flat polygon mesh for a roof panel, and owns an AnyLinePress
 * built from the same bars and points. Cal joins all paths into one outline and converts it to 3D
 * relative to the centre of ptList. It triangulates the outline with
 * CCMathHelper.WidelyTriangleIndex and fills the vertices, normals, UVs and triangles. In
 * ThreeDMode the single face becomes a front face and a back face, zPos - halfZLength and zPos +
 * halfZLength apart, in one combined buffer. ReCal defers to the base class and the line press; it
 * does not rebuild this mesh itself.
 */
namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class AnyTriRoof : GALSARENDrawBase
    {
        private double zPos;
        /// <summary>
        /// Pressing bars for this roof, created once in the constructor from the same bars and
        /// points as the mesh.
        /// </summary>
        protected AnyLinePress anyLinePressGroup;
        protected List<BarBase> barList;
        protected List<Vector2d> ptList;
        protected List<List<Vector2d>> ptPathListGroup;
        protected List<Vector2d> ptTotalPathList;
        /// <summary>
        /// Half the panel thickness in 3D mode, so the two faces are 0.06 apart.
        /// </summary>
        private double halfZLength = 0.03;

        public AnyTriRoof(List<BarBase> _barGroup, List<Vector2d> _ptGroup, List<List<Vector2d>> _ptPathGroup, FrameBase _frm)
        {
            this.barList = _barGroup;
            this.ptList = _ptGroup;
            this.ptPathListGroup = _ptPathGroup;
            this.ownFrame = _frm;
            this.ptTotalPathList = new List<Vector2d>();
            // The constructor already flattens the paths, but Cal clears and flattens again, so
            // this pass is repeated.
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            this.anyLinePressGroup = new AnyLinePress(this.barList, this.ptList, _frm);
            this.Cal();
        }

        public override void Cal()
        {
            // Clearing first keeps repeated Cal calls from appending the outline again and
            // doubling it.
            this.ptTotalPathList.Clear();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            List<Vector2d> ptOutPathList = this.ptTotalPathList;
            // The centre comes from ptList, not from the path points, and is passed as the origin
            // to TransVectorList2To3.
            this.centerPt = VirtualSunHouseHelper.GetHoleCenter(this.ptList);
            List<Vector3d> vertexList = VirtualSunHouseHelper.TransVectorList2To3(ptOutPathList, this.centerPt);
            this.vertices = vertexList.ToArray();
            // Every vertex of the single face gets the normal (0,0,-1).
            this.normals = new Vector3d[vertexList.Count];
            for (int i = 0; i < this.normals.Length; i++)
            {
                this.normals[i] = new Vector3d(0.0, 0.0, -1.0);
            }
            this.uvs = new Vector2d[vertexList.Count];
            List<Vector3d> pointList = this.vertices.ToList<Vector3d>();
            List<int> pointIndexList = new List<int>();
            List<Vector2d> uvList = new List<Vector2d>();
            for (int j = 0; j < this.vertices.Length; j++)
            {
                pointIndexList.Add(j);
                // UVs are the raw x and y of each vertex, so texture scale follows the model
                // units.
                uvList.Add(new Vector2d(this.vertices[j].x, this.vertices[j].y));
            }
            this.uvs = uvList.ToArray();
            // All vertex indices, in order, are handed to the triangulator as one polygon.
            this.triangles = CCMathHelper.WidelyTriangleIndex(pointList, pointIndexList).ToArray();
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Vector3d[] frontVertices = (Vector3d[]) this.vertices.Clone();
                int[] frontTriangles = (int[]) this.triangles.Clone();
                Vector3d[] frontNormals = new Vector3d[frontVertices.Length];
                Vector2d[] frontUvs = new Vector2d[frontVertices.Length];
                for (int k = 0; k < frontVertices.Length; k++)
                {
                    frontUvs[k] = new Vector2d(frontVertices[k].x, frontVertices[k].y);
                    frontNormals[k] = Vector3d.back;
                    // Front copies are pushed to zPos - halfZLength with Vector3d.back normals;
                    // their triangles are a copy of the single-face triangulation.
                    frontVertices[k] = new Vector3d(frontVertices[k].x, frontVertices[k].y, this.zPos - this.halfZLength);
                }
                List<Vector3d> backVertexList = this.vertices.ToList<Vector3d>();
                // The back face uses the vertices in reverse order and is triangulated separately
                // from that reversed list.
                backVertexList.Reverse();
                Vector3d[] backVertices = backVertexList.ToArray();
                List<int> backIndexList = new List<int>();
                for (int m = 0; m < backVertices.Length; m++)
                {
                    backIndexList.Add(m);
                }
                this.uvs = uvList.ToArray();
                int[] backTriangles = CCMathHelper.WidelyTriangleIndex(backVertices.ToList<Vector3d>(), backIndexList).ToArray();
                int length = frontVertices.Length;
                for (int n = 0; n < backTriangles.Length; n++)
                {
                    // Back indices are shifted past the front vertices because both halves share
                    // one array. With 4 front vertices, back index 0 becomes 4.
                    backTriangles[n] += length;
                }
                Vector3d[] backNormals = new Vector3d[backVertices.Length];
                Vector2d[] backUvs = new Vector2d[backVertices.Length];
                for (int i = 0; i < backVertices.Length; i++)
                {
                    backUvs[i] = new Vector2d(backVertices[i].x, backVertices[i].y);
                    backNormals[i] = Vector3d.forward;
                    backVertices[i] = new Vector3d(backVertices[i].x, backVertices[i].y, this.zPos + this.halfZLength);
                }
                // Front data is concatenated before back data, which matches the index offset
                // applied above.
                this.vertices = frontVertices.Concat<Vector3d>(backVertices).ToArray<Vector3d>();
                this.triangles = frontTriangles.Concat<int>(backTriangles).ToArray<int>();
                this.normals = frontNormals.Concat<Vector3d>(backNormals).ToArray<Vector3d>();
                this.uvs = frontUvs.Concat<Vector2d>(backUvs).ToArray<Vector2d>();
            }
        }

        public override void ReCal()
        {
            base.ReCal();
            this.anyLinePressGroup.ReCal();
        }

        public AnyLinePress AnyLinePressGroup
        {
            get
            {
                return this.anyLinePressGroup;
            }
            set
            {
                this.anyLinePressGroup = value;
            }
        }
    }
}
