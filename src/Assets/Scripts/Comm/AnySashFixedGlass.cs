/*
 * Builds the panel that fills a sash opening from two opposite corners. The panel is a quad
 * centred on centerPt, and in ThreeDMode it becomes a back and a front face halfZLength either
 * side of it. The constructor also creates an AnySashFixedLinePress from the same corners, with a
 * thickness of twice halfZLength. When IsGlass is set, a lattice group (AnyLaceBarGroup) is
 * rebuilt from that press group's inner points, using HGT and VGT. Update passes new corners to
 * the press group, and ReCal runs the base recalculation, then moves the press group to this ZPos,
 * recalculates it and rebuilds the lattice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门窗子项 - 玻璃
    /// </summary>
    public class AnySashFixedGlass : GALSARENDrawBase
    {
        /// <summary>
        /// 压线组
        /// </summary>
        protected AnySashFixedLinePress anyLinePressGroup;

        /// <summary>
        /// 玻璃花格 - 界面显示 
        /// </summary>
        protected AnyLaceBarGroup anyLaceBarGroup;

        /// <summary>
        /// 水平方向的花格子
        /// </summary>
        public int HGT { get; set; }

        /// <summary>
        /// 垂直方向的花格子
        /// </summary>
        public int VGT { get; set; }

        /// <summary>
        /// 是否是玻璃
        /// </summary>
        public bool IsGlass { get; set; }

        /// <summary>
        /// 与窗扇安装位置
        /// </summary>
        private double zPos;
        public AnySashFixedLinePress AnyLinePressGroup
        {
            get { return anyLinePressGroup; }
            set { anyLinePressGroup = value; }
        }
             
        /// <summary>
        /// The constructor replaces this default. The faces sit at plus and minus halfZLength, so
        /// the panel is 2 × halfZLength thick, the same thickness handed to the press group.
        /// </summary>
        private double halfZLength = 0.03;

        /// <summary>
        /// IsGlass is still false while this Cal runs, so no lattice is built here; it appears on a
        /// later ReCal once IsGlass has been set.
        /// </summary>
        public AnySashFixedGlass(Vector2d _p1M, Vector2d _p2M, FrameBase _frm, double _zPos, double _halfZlength)
        {
            p1M = _p1M;
            p2M = _p2M;
            ownFrame = _frm;
            anyLinePressGroup = new AnySashFixedLinePress(_p1M, _p2M, _frm, _zPos, _halfZlength * 2);
            zPos = _zPos;
            halfZLength = _halfZlength;
            Cal();
        }

        /// <summary>
        /// 绘制中心点
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Uses the centerPt from the last Cal, so it lags behind Update until Cal runs
                // again.
                return new Vector3d(centerPt.x, centerPt.y, zPos);
            }
        }

        /// <summary>
        /// 窗扇位置 Z轴
        /// </summary>
        public double ZPos
        {
            get { return zPos; }
            set { zPos = value; }
        }

        public override void Cal()
        {
            //基本网格
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            //工作区域
            centerPt = 0.5 * (p1M + p2M);
            // Corners relative to the centre. Example: p1M (0,0) and p2M (1,2) give centre (0.5,1)
            // and vertices (-0.5,-1), (-0.5,1), (0.5,1), (0.5,-1).
            vertices[0] = outLineVertices[0] = p1M- centerPt;
            vertices[1] = outLineVertices[1] = new Vector2d(p1M.x, p2M.y) - centerPt;
            vertices[2] = outLineVertices[2] = p2M - centerPt;
            vertices[3] = outLineVertices[3] = new Vector2d(p2M.x, p1M.y) - centerPt;


            List<Vector2d> outLinePt = new List<Vector2d>();
            for (int i = 0; i < vertices.Length; i++)
            {
                outLinePt.Add(new Vector2d(vertices[i].x, vertices[i].y));
            }
            // UVs equal the local x,y offsets, so texture coordinates scale with the panel size in
            // the corners' units rather than spanning 0 to 1.
            uvs = outLinePt.ToArray();
            for (int i = 0; i < normals.Length; i++)
            {
                // In flat mode every normal points along -Z.
                normals[i] = new Vector3d(0, 0, -1);
            }

            //三维情况
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                //正侧面
                Vector3d[] verticesBack = (Vector3d[])vertices.Clone();//背部
                // In ThreeDMode the single quad is replaced by two faces. The back copy keeps the
                // original winding, faces Vector3d.back and sits at z = -halfZLength. The front
                // copy is built below.
                int[] trianglesPosSide = (int[])triangles.Clone();
                Vector3d[] normalsPosSide = new Vector3d[verticesBack.Length];
                Vector2d[] uvsPosSide = new Vector2d[verticesBack.Length];
                for (int i = 0; i < verticesBack.Length; i++)
                {
                    uvsPosSide[i] = new Vector2d(verticesBack[i].x, verticesBack[i].y);
                    normalsPosSide[i] = Vector3d.back;
                    verticesBack[i] = new Vector3d(verticesBack[i].x, verticesBack[i].y, 0 - halfZLength);
                }

                //反侧面 
                var verticesFrt = vertices.ToList();
                // The front face uses the corners in reverse order so its winding is opposite to
                // the back face. It is triangulated by CCMathHelper over indices 0 to 3.
                verticesFrt.Reverse();
                Vector3d[] verticesFront = verticesFrt.ToArray();//逆时针重新排列
                List<int> ltriangles = new List<int>();
                for (int i = 0; i < verticesFront.Length; i++)
                {
                    ltriangles.Add(i);
                }
                uvs = outLinePt.ToArray();
                int[] trianglesRevSide = CCMathHelper.WidelyTriangleIndex(verticesFront.ToList(), ltriangles).ToArray();
                // Front vertices follow the back ones in the combined array, so their triangle
                // indices shift by 4. For example, index 0 becomes 4.
                int startIndex = verticesBack.Length;
                for (int i = 0; i < trianglesRevSide.Length; i++)
                {
                    trianglesRevSide[i] = trianglesRevSide[i] + startIndex;
                }
                Vector3d[] normalsRevSide = new Vector3d[verticesFront.Length];
                Vector2d[] uvsRevSide = new Vector2d[verticesFront.Length];
                for (int i = 0; i < verticesFront.Length; i++)
                {
                    uvsRevSide[i] = new Vector2d(verticesFront[i].x, verticesFront[i].y);
                    normalsRevSide[i] = Vector3d.forward;
                    verticesFront[i] = new Vector3d(verticesFront[i].x, verticesFront[i].y, halfZLength);
                }

                // The concatenation order (back, then front) must match the index shift above, and
                // the normals and uvs are concatenated in the same order.
                vertices = verticesBack.Concat(verticesFront).ToArray();
                triangles = trianglesPosSide.Concat(trianglesRevSide).ToArray();
                normals = normalsPosSide.Concat(normalsRevSide).ToArray();
                uvs= uvsPosSide.Concat(uvsRevSide).ToArray();
            }

            //玻璃
            if (IsGlass)
            {
                // With an attached object, the lattice object is parented under it. Without one,
                // the lattice GameObject is destroyed immediately and the group dropped.
                CalGT();
                if(anyLaceBarGroup!=null)
                {
                    if (attachObject != null)
                    {
                        anyLaceBarGroup.attachObject.transform.SetParent(AttachObject.transform);
                    }
                    else
                    {
                        if (anyLaceBarGroup.attachObject != null)//清理数据
                        {
                            MonoBehaviour.DestroyImmediate(anyLaceBarGroup.attachObject);
                        }
                        anyLaceBarGroup.laceBarList.Clear();
                        anyLaceBarGroup = null;
                    }                   
                }
             
            }
        }
        public override void ReCal()
        {
            base.ReCal();
            // The press group is given this panel's Z before its own ReCal so both stay at the
            // same depth.
            anyLinePressGroup.ZPos = ZPos;
            anyLinePressGroup.ReCal();
            //玻璃
            if (IsGlass)
            {
                // Same lattice handling as in Cal, so a change of HGT, VGT or IsGlass takes effect
                // on each ReCal.
                CalGT();
                if (anyLaceBarGroup != null)
                {
                    if (attachObject != null)
                    {
                        anyLaceBarGroup.attachObject.transform.SetParent(AttachObject.transform);
                    }
                    else
                    {
                        if (anyLaceBarGroup.attachObject != null)//清理数据
                        {
                            MonoBehaviour.DestroyImmediate(anyLaceBarGroup.attachObject);
                        }
                        anyLaceBarGroup.laceBarList.Clear();
                        anyLaceBarGroup = null;
                    }
                }

            }
        }
        /// <summary>
        /// 更新坐标
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            // Stores the corners and forwards them to the press group; nothing is rebuilt until
            // ReCal.
            p1M = _p1m;
            p2M = _p2m;
            anyLinePressGroup.Update(p1M, p2M);
        }

        public void CalGT()
        {
            // The lattice outline comes from the press group's inner points, flattened to float
            // vectors at z = 0.
            List<Vector3> pts = new List<Vector3>();
            anyLinePressGroup.ptInList.ForEach(p => pts.Add(new Vector3((float)p.x, (float)p.y, 0)));
            // Any existing lattice is always torn down first: its GameObject is destroyed and its
            // list cleared. Each call therefore produces a fresh group.
            if (anyLaceBarGroup != null)
            {
                if (anyLaceBarGroup.attachObject != null)
                {
                    MonoBehaviour.DestroyImmediate(anyLaceBarGroup.attachObject);
                }
                anyLaceBarGroup.laceBarList.Clear();
                anyLaceBarGroup = null;
            }
            if (anyLaceBarGroup == null)
            {
                // The new group is built from the current HGT and VGT and calculated at once.
                anyLaceBarGroup = new AnyLaceBarGroup(HGT, VGT, pts);
                anyLaceBarGroup.Cal();
            }
            else
            {
                anyLaceBarGroup.hgt = HGT;
                anyLaceBarGroup.vgt = VGT;
                anyLaceBarGroup.Cal();
            }
        }
    }
}
