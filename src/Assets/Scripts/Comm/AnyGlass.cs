/*
 * Builds a flat or two-sided glass pane mesh from outline paths and keeps its lace bar group and
 * line press in step with it. The constructor stores the bars, hole points and path groups,
 * creates the AnyLinePress and runs Cal once. Cal flattens the paths into one point list, fills
 * the inherited vertex, normal, uv and triangle arrays, and ends by rebuilding the lace bars
 * through CalGT. ReCal reruns the base recalculation, rebuilds the lace bars, parents them under
 * this object's attachObject and recalculates the line press. HGT and VGT only reach the lace bars
 * on the next CalGT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Assets.Scripts.Comm
{
    public class AnyGlass : GALSARENDrawBase
    {
        private double zPos;

        /// <summary>
        /// Half the pane thickness in 3D mode, where the faces sit at zPos minus and plus this
        /// value: with zPos 0 the default puts them at -0.03 and 0.03.
        /// </summary>
        private double halfZLength = 0.03;

        private int hgt;

        private int vgt;
        #region attribute
        protected AnyLinePress anyLinePressGroup;
        protected AnyLaceBarGroup anyLaceBarGroup;
        protected List<BarBase> barList;
        protected List<Vector2d> ptList;
        protected List<List<Vector2d>> ptPathListGroup;
        protected List<Vector2d> ptTotalPathList;
        public AnyLinePress AnyLinePressGroup { get { return anyLinePressGroup; } set { anyLinePressGroup = value; } }

        public double HalfZLength
        {
            get { return halfZLength; }
            set { halfZLength = value; }
        }

        /// <summary>
        /// Bounding-box area of all path points, not the polygon area: points spanning x 0..2 and y
        /// 0..1 give 2 even when they form a triangle. Throws if the path list is empty, since Max
        /// and Min need at least one item.
        /// </summary>
        public double Area { get { return (ptTotalPathList.Max(item => item.x) - ptTotalPathList.Min(item => item.x)) * (ptTotalPathList.Max(item => item.y) - ptTotalPathList.Min(item => item.y)); } }

        public int HGT { get { return hgt; } set { hgt = value; } }

        public int VGT { get { return vgt; } set { vgt = value; } }
        #endregion
        public AnyGlass(List<BarBase> _barGroup, List<Vector2d> _ptGroup, List<List<Vector2d>> _ptPathGroup, FrameBase _frm)
        {
            typeName = GetType().Name;
            DrawQuationType = QuationType.Glass;
            //离线的数据
            barList = _barGroup;
            ptList = _ptGroup;
            ptPathListGroup = _ptPathGroup;
            ownFrame = _frm;

            //当前计算的数据
            ptTotalPathList = new List<Vector2d>();
            // Flattens every path in group order; Cal, called below, clears and rebuilds this list
            // the same way.
            ptPathListGroup.ForEach(item => { item.ForEach(x => { ptTotalPathList.Add(x); }); });
            anyLinePressGroup = new AnyLinePress(barList, ptList, _frm);
            Cal();
        }


        public override void Cal()
        {
            // Clearing first keeps repeated calls from appending the paths twice.
            ptTotalPathList.Clear();
            ptPathListGroup.ForEach(item => { item.ForEach(x => { ptTotalPathList.Add(x); }); });

            // This local shadows the ptList field: the mesh uses the flattened path points, while
            // the center comes from the field's hole points.
            List<Vector2d> ptList = ptTotalPathList;
            centerPt = VirtualSunHouseHelper.GetHoleCenter(this.ptList);
            // Mesh coordinates are relative to that center.
            List<Vector3d> vecpPtInLocal = VirtualSunHouseHelper.TransVectorList2To3(ptList, this.centerPt);

            vertices = vecpPtInLocal.ToArray();
            normals = new Vector3d[vecpPtInLocal.Count];
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = new Vector3d(0, 0, -1);
            }

            uvs = new Vector2d[vecpPtInLocal.Count];


            List<Vector3d> testvec3Lst = vertices.ToList();
            List<int> testidx = new List<int>();
            List<Vector2d> vec2Lst = new List<Vector2d>();
            for (int i = 0; i < vertices.Length; i++)
            {
                testidx.Add(i);
                vec2Lst.Add(new Vector2d(vertices[i].x, vertices[i].y));
            }
            uvs = vec2Lst.ToArray();
            // Indices 0..n-1 are passed in order, so the returned triangle indices point straight
            // into vertices.
            triangles = CCMathHelper.WidelyTriangleIndex(testvec3Lst, testidx).ToArray();


            // Replaces the single face with two: a back face in the original order at zPos -
            // halfZLength with normals back, and a front face built from the reversed points at
            // zPos + halfZLength with normals forward.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Vector3d[] oldVer = (Vector3d[])vertices.Clone();
                int[] oldTriangles = (int[])triangles.Clone();
                Vector3d[] oldnormals = new Vector3d[oldVer.Length];
                Vector2d[] olduvs = new Vector2d[oldVer.Length];
                for (int i = 0; i < oldVer.Length; i++)
                {
                    olduvs[i] = new Vector2d(oldVer[i].x, oldVer[i].y);
                    oldnormals[i] = Vector3d.back;
                    oldVer[i] = new Vector3d(oldVer[i].x, oldVer[i].y, zPos - halfZLength);
                }


                List<Vector3d> newVerLst = vertices.ToList();
                newVerLst.Reverse();
                Vector3d[] newVer = newVerLst.ToArray();
                List<int> testcloneidx = new List<int>();
                for (int i = 0; i < newVer.Length; i++)
                {
                    testcloneidx.Add(i);
                }
                uvs = vec2Lst.ToArray();
                int[] newtriangles = CCMathHelper.WidelyTriangleIndex(newVer.ToList(), testcloneidx).ToArray();
                int cnt = oldVer.Length;
                for (int i = 0; i < newtriangles.Length; i++)
                {
                    // Front vertices are appended after the back ones, so their indices shift by
                    // the back count: with 4 outline points, front index 0 becomes 4.
                    newtriangles[i] += cnt;
                }
                Vector3d[] newnormals = new Vector3d[newVer.Length];
                Vector2d[] newuvs = new Vector2d[newVer.Length];
                for (int i = 0; i < newVer.Length; i++)
                {
                    newuvs[i] = new Vector2d(newVer[i].x, newVer[i].y);
                    newnormals[i] = Vector3d.forward;
                    newVer[i] = new Vector3d(newVer[i].x, newVer[i].y, zPos + halfZLength);
                }

                vertices = oldVer.Concat(newVer).ToArray();
                triangles = oldTriangles.Concat(newtriangles).ToArray();
                normals = oldnormals.Concat(newnormals).ToArray();
                uvs = olduvs.Concat(newuvs).ToArray();


            }


            // Lace bars are rebuilt last so they follow the recalculated outline.
            CalGT();

        }


        public override void ReCal()
        {
            base.ReCal();
            // CalGT creates a new lace bar object, so the reparenting below has to come after it.
            CalGT();
            if (anyLaceBarGroup != null)
            {
                anyLaceBarGroup.attachObject.transform.SetParent(attachObject.transform);
            }
            ;  //将相关的花篮杆也要设置成属于当前drawobj
            anyLinePressGroup.ReCal();
        }

        public void CalGT()
        {
            List<Vector3> pts = new List<Vector3>();
            this.ptTotalPathList.ForEach(p => pts.Add(new Vector3((float)p.x, (float)p.y, 0)));
            // Any existing group is destroyed immediately and dropped, so a new group is built
            // from the current hgt, vgt and outline.
            if (anyLaceBarGroup != null)
            {
                if (anyLaceBarGroup.attachObject != null)
                    GameObject.DestroyImmediate(anyLaceBarGroup.attachObject);
                anyLaceBarGroup.laceBarList.Clear();
                anyLaceBarGroup = null;
            }
            if (anyLaceBarGroup == null)
            {
                anyLaceBarGroup = new AnyLaceBarGroup(hgt, vgt, pts);
                anyLaceBarGroup.Cal();
            }
            else
            {
                anyLaceBarGroup.hgt = hgt;
                anyLaceBarGroup.vgt = vgt;
                anyLaceBarGroup.Cal();
            }
        }

    }
}
