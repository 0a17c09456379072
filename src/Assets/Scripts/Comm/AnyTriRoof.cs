namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A flat panel filled from the concatenated outline paths, extruded to a slab of thickness
    /// 2*halfZLength in 3D mode.
    /// </summary>
    public class AnyTriRoof : GALSARENDrawBase
    {
        private double zPos;
        protected AnyLinePress anyLinePressGroup;
        protected List<BarBase> barList;
        protected List<Vector2d> ptList;
        protected List<List<Vector2d>> ptPathListGroup;
        protected List<Vector2d> ptTotalPathList;
        private double halfZLength = 0.03;

        public AnyTriRoof(List<BarBase> _barGroup, List<Vector2d> _ptGroup, List<List<Vector2d>> _ptPathGroup, FrameBase _frm)
        {
            this.barList = _barGroup;
            this.ptList = _ptGroup;
            this.ptPathListGroup = _ptPathGroup;
            this.ownFrame = _frm;
            this.ptTotalPathList = new List<Vector2d>();
            // Filled again in Cal, which clears it first, so paths are never counted twice.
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
            this.ptTotalPathList.Clear();
            this.ptPathListGroup.ForEach(delegate (List<Vector2d> item) {
                item.ForEach(delegate (Vector2d x) {
                    this.ptTotalPathList.Add(x);
                });
            });
            List<Vector2d> ptOutPathList = this.ptTotalPathList;
            // Vertices are placed relative to the centre of the point group, not of the outline
            // path.
            this.centerPt = VirtualSunHouseHelper.GetHoleCenter(this.ptList);
            List<Vector3d> list3 = VirtualSunHouseHelper.TransVectorList2To3(ptOutPathList, this.centerPt);
            this.vertices = list3.ToArray();
            // Every 2D vertex faces -Z; UVs are the raw x,y, so texture scale follows metres.
            this.normals = new Vector3d[list3.Count];
            for (int i = 0; i < this.normals.Length; i++)
            {
                this.normals[i] = new Vector3d(0.0, 0.0, -1.0);
            }
            this.uvs = new Vector2d[list3.Count];
            List<Vector3d> pointList = this.vertices.ToList<Vector3d>();
            List<int> pointIndexList = new List<int>();
            List<Vector2d> list6 = new List<Vector2d>();
            for (int j = 0; j < this.vertices.Length; j++)
            {
                pointIndexList.Add(j);
                list6.Add(new Vector2d((double) this.vertices[j].x, (double) this.vertices[j].y));
            }
            this.uvs = list6.ToArray();
            this.triangles = CCMathHelper.WidelyTriangleIndex(pointList, pointIndexList).ToArray();
            // 3D mode keeps the front face as built and appends a back face: the same outline
            // reversed so its triangles wind the other way.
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
                    // Front face is pushed to zPos - halfZLength and faces back; the back face
                    // goes to zPos + halfZLength and faces forward.
                    vectordArray[k] = new Vector3d((double) vectordArray[k].x, (double) vectordArray[k].y, this.zPos - this.halfZLength);
                }
                List<Vector3d> list7 = this.vertices.ToList<Vector3d>();
                list7.Reverse();
                Vector3d[] vectordArray5 = list7.ToArray();
                List<int> list8 = new List<int>();
                for (int m = 0; m < vectordArray5.Length; m++)
                {
                    list8.Add(m);
                }
                this.uvs = list6.ToArray();
                int[] numArray3 = CCMathHelper.WidelyTriangleIndex(vectordArray5.ToList<Vector3d>(), list8).ToArray();
                // Back-face indices are shifted by the front vertex count because the two vertex
                // arrays are concatenated in that order.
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
                    vectordArray5[num8] = new Vector3d((double) vectordArray5[num8].x, (double) vectordArray5[num8].y, this.zPos + this.halfZLength);
                }
                // Only the two caps are emitted; no side walls join the outlines.
                this.vertices = vectordArray.Concat<Vector3d>(vectordArray5).ToArray<Vector3d>();
                this.triangles = numArray2.Concat<int>(numArray3).ToArray<int>();
                this.normals = vectordArray3.Concat<Vector3d>(vectordArray6).ToArray<Vector3d>();
                this.uvs = vectordArray4.Concat<Vector2d>(vectordArray7).ToArray<Vector2d>();
            }
        }

        /// <summary>
        /// Only recomputes the bead group and the base; the panel mesh itself is rebuilt by Cal.
        /// </summary>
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
