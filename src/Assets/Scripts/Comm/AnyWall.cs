/*
 * Builds the polygon mesh of a wall from a set of point paths, extruded into a front face and a
 * back face in ThreeDMode. Cal joins the paths into one outline. In 3D mode it first pushes that
 * outline out around the frame: either by offsetting the path itself, or, when FastQuick is set,
 * by offsetting the frame bars through OutHoleInfo. The outline is triangulated with
 * CCMathHelper.WidelyTriangleIndex, using the origin rather than a computed centre. Area gives the
 * bounding-box size of the raw path points.
 */
namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class AnyWall : GALSARENDrawBase
    {
        /// <summary>
        /// 0.05 as widened from a float, so a wall is about 0.1 thick in 3D mode before the random
        /// extra.
        /// </summary>
        private double halfZLength = 0.05000000074505806;
        private double zPos;
        protected List<BarBase> barList;
        protected List<Vector2d> ptList;
        protected List<List<Vector2d>> ptPathListGroup;
        protected List<Vector2d> ptTotalPathList;
        /// <summary>
        /// When true in 3D mode, the outline is rebuilt from the frame bars through OutHoleInfo.
        /// </summary>
        private bool fastQuick;

        /// <summary>
        /// This constructor sets typeName and marks the drawing as QuationType.Wall. The second
        /// constructor does neither, but it does take the fastQuick flag.
        /// </summary>
        public AnyWall(List<BarBase> _barGroup, List<Vector2d> _ptGroup, List<List<Vector2d>> _ptPathGroup, FrameBase _frm)
        {
            this.typeName = base.GetType().Name;
            base.DrawQuationType = QuationType.Wall;
            this.barList = _barGroup;
            this.ptList = _ptGroup;
            this.ptPathListGroup = _ptPathGroup;
            this.ownFrame = _frm;
            this.ptTotalPathList = new List<Vector2d>();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            this.Cal();
        }

        public AnyWall(List<BarBase> _barGroup, List<Vector2d> _ptGroup, List<List<Vector2d>> _ptPathGroup, FrameBase _frm, bool bFastQuick)
        {
            this.barList = _barGroup;
            this.ptList = _ptGroup;
            this.ptPathListGroup = _ptPathGroup;
            this.ownFrame = _frm;
            this.ptTotalPathList = new List<Vector2d>();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            this.fastQuick = bFastQuick;
            this.Cal();
        }

        public override void Cal()
        {
            // Clearing first keeps repeated Cal calls from appending the outline again.
            this.ptTotalPathList.Clear();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            List<Vector2d> ptOutPathList = this.ptTotalPathList;
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                // The offset is twice FrameWidthM plus a random 0.001 to 0.009, because the
                // integer Random.Range excludes its upper bound 10. With FrameWidthM = 0.06 the
                // offset lies between 0.121 and 0.129, and it changes on every call.
                ptOutPathList = CCMathHelper.GetPtOutList(this.ptTotalPathList, (double) ((this.ownFrame.FrameWidthM * 2.0) + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                // The path is only replaced when at least one path holds more than one point and
                // FastQuick is on.
                if (this.ptPathListGroup.Exists(item => (item.Count > 1)) && this.FastQuick)
                {
                    List<BarBase> frameBar = new List<BarBase>();
                    this.OwnFrame.FrameBarGroup.ForEach(delegate (FrameBar item) {
                        frameBar.Add(item);
                    });
                    double outValue = this.ownFrame.FrameWidthM + ((0.001f * UnityEngine.Random.Range(1, 10)));
                    // OutValue and OwnFrame must be set before info.ReCal, and PtOutPathList is
                    // read only after it. Here the offset is a single FrameWidthM plus the same
                    // kind of random amount.
                    OutHoleInfo info = new OutHoleInfo(frameBar) { OutValue = outValue, OwnFrame = this.OwnFrame };
                    info.ReCal();
                    ptOutPathList = info.PtOutPathList;
                }
            }
            // With a zero centre, TransVectorList2To3 gets the origin, so the wall keeps frame
            // coordinates, unlike AnyTriRoof.
            this.centerPt = Vector2d.zero;
            UnityEngine.Debug.Log("centerPt: " + this.centerPt.ToString("F3"));
            List<Vector3d> vertexList = VirtualSunHouseHelper.TransVectorList2To3(ptOutPathList, this.centerPt);
            this.vertices = vertexList.ToArray();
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
                uvList.Add(new Vector2d(this.vertices[j].x, this.vertices[j].y));
            }
            this.uvs = uvList.ToArray();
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
                    // Each front vertex draws its own random extra depth, so vertices on one face
                    // can differ in z by up to 0.008.
                    frontVertices[k] = new Vector3d(frontVertices[k].x, frontVertices[k].y, this.zPos - (this.halfZLength + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                }
                List<Vector3d> backVertexList = this.vertices.ToList<Vector3d>();
                backVertexList.Reverse();
                Vector3d[] backVertices = backVertexList.ToArray();
                List<int> backIndexList = new List<int>();
                for (int m = 0; m < backVertices.Length; m++)
                {
                    backIndexList.Add(m);
                }
                this.uvs = uvList.ToArray();
                // The reversed back vertices are triangulated separately, then shifted by the
                // front count so both halves index one array.
                int[] backTriangles = CCMathHelper.WidelyTriangleIndex(backVertices.ToList<Vector3d>(), backIndexList).ToArray();
                int length = frontVertices.Length;
                for (int n = 0; n < backTriangles.Length; n++)
                {
                    backTriangles[n] += length;
                }
                Vector3d[] backNormals = new Vector3d[backVertices.Length];
                Vector2d[] backUvs = new Vector2d[backVertices.Length];
                for (int i = 0; i < backVertices.Length; i++)
                {
                    backUvs[i] = new Vector2d(backVertices[i].x, backVertices[i].y);
                    backNormals[i] = Vector3d.forward;
                    // Back vertices sit at zPos plus halfZLength and their own random extra, with
                    // Vector3d.forward normals.
                    backVertices[i] = new Vector3d(backVertices[i].x, backVertices[i].y, this.zPos + (this.halfZLength + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                }
                this.vertices = frontVertices.Concat<Vector3d>(backVertices).ToArray<Vector3d>();
                this.triangles = frontTriangles.Concat<int>(backTriangles).ToArray<int>();
                this.normals = frontNormals.Concat<Vector3d>(backNormals).ToArray<Vector3d>();
                this.uvs = frontUvs.Concat<Vector2d>(backUvs).ToArray<Vector2d>();
            }
        }

        /// <summary>
        /// Only the base recalculation runs; the wall mesh is rebuilt only when Cal is called.
        /// </summary>
        public override void ReCal()
        {
            base.ReCal();
        }

        public bool FastQuick
        {
            get
            {
                return this.fastQuick;
            }
            set
            {
                this.fastQuick = value;
            }
        }

        /// <summary>
        /// This is the area of the bounding box of the unexpanded path points, not of the polygon.
        /// For (0,0), (2,0), (2,1) it returns 2 × 1 = 2. An empty path list makes Min throw
        /// InvalidOperationException.
        /// </summary>
        public double Area
        {
            get
            {
                double minX = this.ptTotalPathList.Min<Vector2d>(item => item.x);
                double minY = this.ptTotalPathList.Min<Vector2d>(item => item.y);
                double maxX = this.ptTotalPathList.Max<Vector2d>(item => item.x);
                double maxY = this.ptTotalPathList.Max<Vector2d>(item => item.y);
                return ((maxX - minX) * (maxY - minY));
            }
        }
    }
}
