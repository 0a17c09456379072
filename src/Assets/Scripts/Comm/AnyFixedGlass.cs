/*
 * Builds the glass pane of a fixed leaf as a rectangle between two corner points, with vertices
 * stored relative to the corners' midpoint and placed in the scene at that midpoint plus ZPos. In
 * 2D mode Cal makes one quad facing -Z. In 3D mode it makes a two-sided slab of 8 vertices: a back
 * face at -halfZLength and a front face at +halfZLength. The front face uses the reversed vertex
 * order and is triangulated by CCMathHelper.WidelyTriangleIndex. Cal and ReCal both end by
 * rebuilding the divider (lace bar) group from the line press group's inner points and the HGT/VGT
 * counts. Update only stores new corners and forwards them to the press group, so a later ReCal is
 * needed to apply them.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{

    /// <summary>
    /// 固定扇玻璃
    /// </summary>
    public class AnyFixedGlass : GALSARENDrawBase
    {
        /// <summary>
        /// 半Z长度
        /// </summary>
        private double halfZLength = 0.03d;
        /// <summary>
        /// 铝压条
        /// </summary>
        protected AnyFixedLinePress anyLinePressGroup;
        /// <summary>
        /// 铝压条
        /// </summary>
        public AnyFixedLinePress AnyLinePressGroup { get => anyLinePressGroup; set => anyLinePressGroup = value; }

        /// <summary>
        /// 绘制中心
        /// </summary>
        /// <returns></returns>
        public override Vector3d DrawCenterPt3 { get { return new Vector3d(centerPt.x, centerPt.y, this.zPos); } }
        /// <summary>
        /// z坐标
        /// </summary>
        private double zPos;
        /// <summary>
        /// Z坐标
        /// </summary>
        public double ZPos { get => zPos; set => zPos = value; }
        /// <summary>
        /// HGT
        /// </summary>
        public int HGT
        {
            get; set;
        }
        /// <summary>
        /// VGT
        /// </summary>
        public int VGT
        {
            get; set;
        }
        /// <summary>
        /// Divider group. CalGT destroys and recreates it on every call, and ReCal reparents it
        /// under this glass's object.
        /// </summary>
        public AnyLaceBarGroup anyLaceBarGroup;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_p1M"></param>
        /// <param name="_p2M"></param>
        /// <param name="_frm"></param>
        public AnyFixedGlass(Vector2d _p1M, Vector2d _p2M, FrameBase _frm)
        {
            this.p1M = _p1M;
            this.p2M = _p2M;
            this.ownFrame = _frm;
            //
            anyLinePressGroup = new AnyFixedLinePress(_p1M, _p2M, _frm);
            Cal();

        }
        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            vertices = new Vector3d[4];
            outLineVertices = new Vector3d[4];
            normals = new Vector3d[4];
            // Two triangles, 0-1-2 and 3-0-2, cover the rectangle, sharing the diagonal from
            // vertex 0 to vertex 2.
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            //
            centerPt = 0.5 * (p1M + p2M);
            //
            vertices[0] = outLineVertices[0] = (Vector3d)(p1M - centerPt);
            // Example: with p1M (0,0) and p2M (1,2) the centre is (0.5,1), and the vertices are
            // (-0.5,-1), (-0.5,1), (0.5,1), (0.5,-1).
            vertices[1] = outLineVertices[1] = (Vector3d)((new Vector2d(p1M.x, p2M.y)) - centerPt);
            vertices[2] = outLineVertices[2] = (Vector3d)(p2M - centerPt);
            vertices[3] = outLineVertices[3] = (Vector3d)(new Vector2d(p2M.x, p1M.y) - centerPt);
            //
            List<Vector2d> uvList = new List<Vector2d> { };
            for (int i = 0; i < vertices.Length; i++)
            {
                // The UVs equal the local x/y in metres, so the texture repeats with the pane's
                // size instead of being stretched over 0..1.
                uvList.Add(new Vector2d(vertices[i].x, vertices[i].y));
            }
            uvs = uvList.ToArray();
            //
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = new Vector3d(0, 0, -1d);
            }
            //3d模式下
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                // The back face keeps the original winding, with -Z normals, at z = -halfZLength.
                Vector3d[] preVertices = (Vector3d[])vertices.Clone();
                int[] preTriangles = (int[])triangles.Clone();
                Vector3d[] preNormals = new Vector3d[preVertices.Length];
                Vector2d[] preUvs = new Vector2d[preVertices.Length];
                for (int i = 0; i < preVertices.Length; i++)
                {
                    preUvs[i] = new Vector2d(preVertices[i].x, preVertices[i].y);
                    preNormals[i] = Vector3d.back;
                    preVertices[i] = new Vector3d(preVertices[i].x, preVertices[i].y, -halfZLength);

                }
                //
                List<Vector3d> nextVertices = vertices.ToList();
                // Reversing the order flips the winding, so the second face is seen from +Z,
                // matching its forward normals.
                nextVertices.Reverse();
                Vector3d[] longVectices = nextVertices.ToArray();
                //
                List<int> lineSeg = new List<int> { };
                for (int i = 0; i < longVectices.Length; i++)
                {
                    lineSeg.Add(i);
                }
                uvs = uvList.ToArray();
                int[] nextTriangles = CCMathHelper.WidelyTriangleIndex(longVectices.ToList(), lineSeg).ToArray();
                //添加顶点
                int offset = preVertices.Length;
                for (int i = 0; i < nextTriangles.Length; i++)
                {
                    nextTriangles[i] += offset;
                }
                //
                Vector3d[] nextNormals = new Vector3d[longVectices.Length];
                Vector2d[] nextUvs = new Vector2d[longVectices.Length];
                for (int i = 0; i < longVectices.Length; i++)
                {
                    nextUvs[i] = new Vector2d(longVectices[i].x, longVectices[i].y);
                    nextNormals[i] = Vector3d.forward;
                    longVectices[i] = new Vector3d(longVectices[i].x, longVectices[i].y, halfZLength);
                }
                //
                vertices = preVertices.Concat(longVectices).ToArray();
                triangles = preTriangles.Concat(nextTriangles).ToArray();
                normals = preNormals.Concat(nextNormals).ToArray();
                uvs = preUvs.Concat(nextUvs).ToArray();
            }

            // Runs in both modes, so each Cal also rebuilds the dividers with the current HGT/VGT.
            CalGT();
        }


        /// <summary>
        /// 计算
        /// </summary>
        public override void ReCal()
        {
            base.ReCal();
            CalGT();
            // Parents the freshly rebuilt divider group under this glass so that they move
            // together.
            if (anyLaceBarGroup!=null)
               anyLaceBarGroup.attachObject.transform.SetParent(attachObject.transform);
            //
            anyLinePressGroup.ReCal();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            // Only stores the corners; the pane's own geometry changes only when Cal or ReCal runs
            // afterwards.
            p1M = _p1m;
            p2M = _p2m;
            //
            anyLinePressGroup.Update(p1M, p2M);
        }
        /// <summary>
        /// 计算 隔条
        /// </summary>
        public void CalGT()
        {
            //隔条
            List<Vector3> pts = new List<Vector3> { };
            // Divider outline points come from the press group's inner points, converted to float
            // Vector3 at z = 0.
            anyLinePressGroup.ptInList.ForEach(p => { pts.Add(new Vector3((float)p.x, (float)p.y, 0)); });
            //
            if (anyLaceBarGroup != null)
            {
                // The old group's GameObject is destroyed immediately, so repeated calls do not
                // leave stale divider objects in the scene.
                if (anyLaceBarGroup.attachObject != null)
                    GameObject.DestroyImmediate(anyLaceBarGroup.attachObject);
                anyLaceBarGroup.laceBarList.Clear();
                anyLaceBarGroup = null;
            }
            //
            if (anyLaceBarGroup == null)
            {
                // The new group receives the current horizontal and vertical counts and the
                // outline points, then computes itself.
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
