namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A wall panel meshed from its outline paths, optionally grown outward by the frame width in
    /// 3D mode.
    /// </summary>
    public class AnyWall : GALSARENDrawBase
    {
        private double halfZLength = 0.05000000074505806;
        private double zPos;
        protected List<BarBase> barList;
        protected List<Vector2d> ptList;
        protected List<List<Vector2d>> ptPathListGroup;
        protected List<Vector2d> ptTotalPathList;
        /// <summary>
        /// When set and any path has more than one point, the 3D outline comes from the frame bars
        /// instead of the given paths.
        /// </summary>
        private bool fastQuick;

        /// <summary>
        /// Only this constructor sets typeName and the Wall quotation type; the fast variant leaves
        /// them unset.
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
            this.ptTotalPathList.Clear();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            List<Vector2d> ptOutPathList = this.ptTotalPathList;
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                // The offset is twice the frame width plus a random 1 to 9 mm, e.g. width 0.06
                // gives 0.121 to 0.129, so overlapping walls get slightly different sizes.
                ptOutPathList = CCMathHelper.GetPtOutList(this.ptTotalPathList, (double) ((this.ownFrame.FrameWidthM * 2.0) + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                bool flag = this.ptPathListGroup.Exists(item => (item.Count > 1));
                if (flag && this.FastQuick)
                {
                    List<BarBase> frameBar = new List<BarBase>();
                    this.OwnFrame.FrameBarGroup.ForEach(delegate (FrameBar item) {
                        frameBar.Add(item);
                    });
                    // Here the offset is a single frame width plus the same random 1 to 9 mm.
                    double outValue = this.ownFrame.FrameWidthM + ((0.001f * UnityEngine.Random.Range(1, 10)));
                    OutHoleInfo info = new OutHoleInfo(frameBar) { OutValue = outValue, OwnFrame = this.OwnFrame };
                    info.ReCal();
                    ptOutPathList = info.PtOutPathList;
                }
            }
            // Unlike the roof, the wall is placed around the origin, so vertices keep their
            // absolute coordinates.
            this.centerPt = Vector2d.zero;
            UnityEngine.Debug.Log("centerPt: " + this.centerPt.ToString("F3"));
            List<Vector3d> list5 = VirtualSunHouseHelper.TransVectorList2To3(ptOutPathList, this.centerPt);
            this.vertices = list5.ToArray();
            this.normals = new Vector3d[list5.Count];
            for (int i = 0; i < this.normals.Length; i++)
            {
                this.normals[i] = new Vector3d(0.0, 0.0, -1.0);
            }
            this.uvs = new Vector2d[list5.Count];
            List<Vector3d> pointList = this.vertices.ToList<Vector3d>();
            List<int> pointIndexList = new List<int>();
            List<Vector2d> list8 = new List<Vector2d>();
            for (int j = 0; j < this.vertices.Length; j++)
            {
                pointIndexList.Add(j);
                list8.Add(new Vector2d((double) this.vertices[j].x, (double) this.vertices[j].y));
            }
            this.uvs = list8.ToArray();
            this.triangles = CCMathHelper.WidelyTriangleIndex(pointList, pointIndexList).ToArray();
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Vector3d[] vectordArray = (Vector3d[]) this.vertices.Clone();
                int[] numArray2 = (int[]) this.triangles.Clone();
                Vector3d[] vectordArray3 = new Vector3d[vectordArray.Length];
                Vector2d[] vectordArray4 = new Vector2d[vectordArray.Length];
                for (int k = 0; k < vectordArray.Length; k++)
                {
                    vectordArray4[k] = new Vector2d((double) vectordArray[k].x, (double) vectordArray[k].y);
                    vectordArray3[k] = Vector3d.back;
                    // Each face depth gets its own random 1 to 9 mm on top of halfZLength, drawn
                    // per vertex, so vertices of one face need not share a z.
                    vectordArray[k] = new Vector3d((double) vectordArray[k].x, (double) vectordArray[k].y, this.zPos - (this.halfZLength + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                }
                List<Vector3d> list9 = this.vertices.ToList<Vector3d>();
                list9.Reverse();
                Vector3d[] vectordArray5 = list9.ToArray();
                List<int> list10 = new List<int>();
                for (int m = 0; m < vectordArray5.Length; m++)
                {
                    list10.Add(m);
                }
                this.uvs = list8.ToArray();
                int[] numArray3 = CCMathHelper.WidelyTriangleIndex(vectordArray5.ToList<Vector3d>(), list10).ToArray();
                // Back-face indices are offset by the front vertex count to address the second
                // half of the joined array.
                int length = vectordArray.Length;
                for (int n = 0; n < numArray3.Length; n++)
                {
                    numArray3[n] += length;
                }
                Vector3d[] vectordArray6 = new Vector3d[vectordArray5.Length];
                Vector2d[] vectordArray7 = new Vector2d[vectordArray5.Length];
                for (int num8 = 0; num8 < vectordArray5.Length; num8++)
                {
                    vectordArray7[num8] = new Vector2d((double) vectordArray5[num8].x, (double) vectordArray5[num8].y);
                    vectordArray6[num8] = Vector3d.forward;
                    vectordArray5[num8] = new Vector3d((double) vectordArray5[num8].x, (double) vectordArray5[num8].y, this.zPos + (this.halfZLength + ((0.001f * UnityEngine.Random.Range(1, 10)))));
                }
                this.vertices = vectordArray.Concat<Vector3d>(vectordArray5).ToArray<Vector3d>();
                this.triangles = numArray2.Concat<int>(numArray3).ToArray<int>();
                this.normals = vectordArray3.Concat<Vector3d>(vectordArray6).ToArray<Vector3d>();
                this.uvs = vectordArray4.Concat<Vector2d>(vectordArray7).ToArray<Vector2d>();
            }
        }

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
        /// Area of the bounding box of all path points, not of the outline itself; throws on an
        /// empty path list.
        /// </summary>
        public double Area
        {
            get
            {
                double x = this.ptTotalPathList.Min<Vector2d>(item => item.x);
                double y = this.ptTotalPathList.Min<Vector2d>(item => item.y);
                double num3 = this.ptTotalPathList.Max<Vector2d>(item => item.x);
                double num4 = this.ptTotalPathList.Max<Vector2d>(item => item.y);
                return ((num3 - x) * (num4 - y));
            }
        }
    }
}
