/*
 * Describes a wall by a path of vertices and a four-point cross-section profile, xingCai.
 * SetXingcai builds that profile, GetThick and GetHeight read its sizes back from fixed indices,
 * and GetDefaultSys derives a local frame from the first two path points.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using Dest.Math;
using Newtonsoft.Json;
using UnityEngine;

namespace SunHouse.Bean
{
    public class WallBean : SunHouseBaseBean
    {
        private List<Vector3> xingCai;
        private List<SunHouseVertexBean> path;
        public float Height;
        public float Thick;
        public Vector3 Start;
        public Vector3 End;
        public bool Center;

        public WallBean()
        {
            SetDefaultXingcai();
        }

        /// <summary>
        /// Takes the profile as given without the default, so xingCai may be null or short;
        /// GetThick needs two points and GetHeight three.
        /// </summary>
        public WallBean(List<Vector3> xingCai, List<SunHouseVertexBean> path)
        {
            this.xingCai = xingCai;
            this.path = path;
        }

        public WallBean(List<SunHouseVertexBean> path)
        {
            this.path = path;
            SetDefaultXingcai();
        }

        [JsonIgnore]
        public List<Vector3> XingCai
        {
            get { return xingCai; }
            set { xingCai = value; }
        }

        [JsonIgnore]
        public List<SunHouseVertexBean> Path
        {
            get { return path; }
            set { path = value; }
        }

        public void SetSize(Vector2 size)
        {
            // size.x becomes the height and size.y the thickness.
            SetXingcai(new Vector3(AppConstant.LiangWidth / 2, 0, 0), size.x, size.y);
        }

        public void SetDefaultXingcai()
        {
            SetXingcai(new Vector3(AppConstant.LiangWidth / 2, 0, 0), 3, 0.3f);
        }

        public float GetThick()
        {
            return Vector3.Distance(xingCai[0], xingCai[1]);
        }

        public float GetHeight()
        {
            return Vector3.Distance(xingCai[2], xingCai[1]);
        }

        /// <summary>
        /// With pivot (w,0,0), height 3 and thick 0.3 the list is d=(w,3,0), c=(w+0.3,3,0),
        /// b=(w+0.3,0,0), a=(w,0,0), so entries 0 to 1 span 0.3 (GetThick) and 1 to 2 span 3
        /// (GetHeight).
        /// </summary>
        public void SetXingcai(Vector3 pivot, float height = 3, float thick = 0.3f)
        {
            Vector3 a = pivot;
            Vector3 b = pivot + Vector3.right * thick;

            Vector3 c = b + Vector3.up * height;
            Vector3 d = a + Vector3.up * height;

            xingCai = new List<Vector3> { d, c, b, a };
        }

        /// <summary>
        /// List.Contains uses Equals, not the Point-based == of SunHouseVertexBean.
        /// </summary>
        internal bool Contanis(SunHouseVertexBean vertex)
        {
            return path.Contains(vertex);
        }

        public List<Vector3> GetPoint()
        {
            List<Vector3> ret = new List<Vector3>();
            path.ForEach(bean => ret.Add(bean.Point));
            return ret;
        }

        /// <summary>
        /// 得到墙体的默认坐标系
        /// 围绕pos[0]
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetDefaultSys()
        {
            // Needs two path points. Returns points[0], a y axis, a z axis from V3RotateAround of
            // y by 90 about the wall direction, and that direction. If the wall direction is
            // within 0.01 degree of perpendicular to world right, y is world right; otherwise y
            // follows the line where the plane normal to the wall meets the ground plane, so a
            // wall along x gets y along z.
            List<Vector3> points = GetPoint();
            Vector3 originVec = (points[1] - points[0]).normalized;
            Vector3 zVec = Vector3.zero;
            Vector3 yVec = Vector3.zero;
            if (Mathf.Abs(Vector3.Angle(originVec, Vector3.right) - 90) < 0.01)
            {
                yVec = Vector3.right;
                zVec = yVec.V3RotateAround(originVec, 90).normalized;
            }
            else
            {
                Plane3 start1 = new Plane3(originVec, points[0]);
                Plane3 plane1 = new Plane3(Vector3.up, Vector3.zero);
                Plane3Plane3Intr intr1;
                bool ini1 = Intersection.FindPlane3Plane3(ref plane1, ref start1, out intr1);
                yVec = intr1.Line.Direction;
                zVec = yVec.V3RotateAround(originVec, 90).normalized;
            }
            return new List<Vector3> { points[0], yVec.normalized, zVec.normalized, originVec.normalized };
        }
    }
}
