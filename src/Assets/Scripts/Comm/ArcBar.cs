/*
 * Builds the mesh of a curved frame bar from its two end points and an arch height. Constructors
 * and the UpdateBar overloads store P1M, P2M and the arch data, then call CalVertices.
 * CalVertices2D and CalVertices3D both start from GetArcPoints, which runs CalArc for the radii
 * and centre, samples 33 points on each arc, and stores the shifted inner end points. The points
 * become either a flat strip or four strips for a solid, and CalOutline stores the closed outline
 * in local and world space. The radius, centre and end-point getters reflect the last such build,
 * not later changes to ArcHeightM.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧形梃：外弧过 P1M、P2M 两点，弦中点沿弦的左法线(P1→P2 逆时针转 90 度，自左向右时朝上)
    /// 拱起 ArcHeightM；内弧与外弧同心，半径小一个梃宽。拱高为负时向另一侧拱。
    /// 顶点以 CenterPtM(两点中点)为原点；ArcCenterPt、LeftInPtLocal、RightInPtLocal 也是相对它的坐标。
    /// 不填角的弧(ArcBarType.FrameUC)另有两端偏移：内弧两端各自再沿给定向量推进，使弧端插到相邻的边框梃里。
    /// </summary>
    public class ArcBar : Bar
    {
        /// <summary>弧分段数</summary>
        private const int arcSegments = 32;

        /// <summary>拱高(m)</summary>
        private float arcHeightM;
        /// <summary>内弧左端的偏移(m)</summary>
        private Vector2 leftInOffsetM;
        /// <summary>内弧右端的偏移(m)</summary>
        private Vector2 rightInOffsetM;

        /// <summary>外弧半径(m)</summary>
        private float outRadius;
        /// <summary>内弧半径(m)</summary>
        private float inRadius;
        /// <summary>圆心(相对 CenterPtM)</summary>
        private Vector2 arcCenterPt;
        /// <summary>内弧两端(相对 CenterPtM)</summary>
        private Vector2 leftInPtLocal;
        /// <summary>
        /// Both local end points are written only in GetArcPoints, so they are refreshed by each
        /// mesh build.
        /// </summary>
        private Vector2 rightInPtLocal;

        /// <summary>
        /// Without end offsets, both inner ends stay exactly on the inner arc.
        /// </summary>
        public ArcBar(BarPosition barPosition, ArcBarType _arcBarType, Vector2 _p1, Vector2 _p2, float barWidthM, float _arcHeightM)
            : this(barPosition, _arcBarType, _p1, _p2, barWidthM, _arcHeightM, Vector2.zero, Vector2.zero)
        {
        }

        /// <summary>
        /// Defaults the arc type to ArcBarType.Horizental and uses no end offsets.
        /// </summary>
        public ArcBar(BarPosition barPosition, Vector2 _p1, Vector2 _p2, float barWidthM, float _arcHeightM)
            : this(barPosition, ArcBarType.Horizental, _p1, _p2, barWidthM, _arcHeightM, Vector2.zero, Vector2.zero)
        {
        }

        public ArcBar(BarPosition barPosition, ArcBarType _arcBarType, Vector2 _p1, Vector2 _p2, float barWidthM, float _arcHeightM, Vector2 _leftInOffsetM, Vector2 _rightInOffsetM)
        {
            this.TypeName = "ArcBar";
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = BarCutType.CutAny;
            _barType = BarType.Arc;
            this._barWidthM = barWidthM;
            // The height and offsets are stored before CalVertices, so the first mesh already uses
            // them.
            arcHeightM = _arcHeightM;
            leftInOffsetM = _leftInOffsetM;
            rightInOffsetM = _rightInOffsetM;
            InitAttactBar();
            InitAlign();
            // Builds the mesh at once; a later change to ArcHeightM takes effect only at the next
            // build.
            CalVertices();
        }

        #region 属性
        /// <summary>拱高(m)；设置后需 ReCal</summary>
        public float ArcHeightM
        {
            get { return arcHeightM; }
            set { arcHeightM = value; }
        }

        /// <summary>中心点：弦的中点(m)</summary>
        public override Vector2 CenterPtM
        {
            // This is recomputed from P1M and P2M on every read, so it follows UpdateBar without a
            // stored field.
            get { return (P1M + P2M) * 0.5f; }
        }

        public float OutRadius
        {
            get { return outRadius; }
        }

        public float InRadius
        {
            get { return inRadius; }
        }

        /// <summary>圆心(相对 CenterPtM)</summary>
        public Vector2 ArcCenterPt
        {
            get { return arcCenterPt; }
        }

        public Vector2 LeftInPtLocal
        {
            get { return leftInPtLocal; }
        }

        public Vector2 RightInPtLocal
        {
            get { return rightInPtLocal; }
        }

        /// <summary>内弧左端(世界坐标, m)</summary>
        public Vector2 LeftInPt
        {
            // The local end comes from the last build, while CenterPtM follows the current P1M and
            // P2M.
            get { return CenterPtM + leftInPtLocal; }
        }

        /// <summary>内弧右端(世界坐标, m)</summary>
        public Vector2 RightInPt
        {
            get { return CenterPtM + rightInPtLocal; }
        }
        #endregion

        #region 方法
        public override void UpdateBar(Vector2 _p1, Vector2 _p2)
        {
            // Moving the ends keeps the arch height and offsets; only the chord changes before the
            // rebuild.
            P1M = _p1;
            P2M = _p2;
            CalVertices();
        }

        public override void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2)
        {
            // The cut type argument is not used; _barCutType stays CutAny, as set in the
            // constructor.
            _barPosition = barPosition;
            UpdateBar(_p1, _p2);
        }

        /// <summary>
        /// 外框重算时按顶梃的调用方式更新：弧梃在斜度一位收到的是拱高(FrameCA 传 _arcHeightM)。
        /// </summary>
        public override void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float topslope, QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined)
        {
            _barPosition = barPosition;
            // The slope argument is stored as the new arch height, so the rebuild below uses it.
            arcHeightM = topslope;
            _quaDrangleBarJoinType = quaDrangleBarJoinType;
            UpdateBar(_p1, _p2);
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            // A size change is handled exactly like moving the two ends.
            UpdateBar(_p1, _p2);
        }

        /// <summary>
        /// 由弦长 c 与拱高 h 求外弧：R = (c²/4 + h²) / (2h)，圆心在弦中点沿法线反向 R - h 处。
        /// 拱高近似为 0 时按半径极大的弧(近似直梃)处理。
        /// </summary>
        private void CalArc()
        {
            Vector2 chord = P2M - P1M;
            float c = chord.magnitude;
            // A chord shorter than FloatEpsilon has no direction, so Vector2.right is used to keep
            // the normal defined.
            Vector2 dir = c > VirtualCCHelper.FloatEpsilon ? chord / c : Vector2.right;
            // The left normal: a direction of (1,0) gives (0,1).
            Vector2 normal = new Vector2(-dir.y, dir.x);
            // A near-zero height is replaced by FloatEpsilon with the same sign, with 0 counted as
            // positive, so the radius below stays finite.
            float h = Math.Abs(arcHeightM) < VirtualCCHelper.FloatEpsilon ? VirtualCCHelper.FloatEpsilon * Math.Sign(arcHeightM == 0 ? 1 : arcHeightM) : arcHeightM;
            // Worked example: c = 2 and h = 0.5 give R = (1 + 0.25) / 1 = 1.25; c = 2 and h = 1
            // give R = 1.
            float radius = (c * c * 0.25f + h * h) / (2 * Math.Abs(h));
            // A positive height bulges toward the left normal, a negative one away from it.
            Vector2 up = h > 0 ? normal : -normal;
            outRadius = radius;
            // The inner radius is clamped at 0, so a bar wider than the radius makes the inner arc
            // shrink to the centre point instead of turning negative.
            inRadius = Math.Max(0f, radius - _barWidthM);
            // The centre lies R − |h| from the chord midpoint, opposite to up; with R 1.25, h 0.5
            // and a chord running left to right, it is 0.75 below the midpoint.
            arcCenterPt = -up * (radius - Math.Abs(h));
        }

        /// <summary>外弧与内弧上的点(相对 CenterPtM)，从左端到右端</summary>
        private void GetArcPoints(out List<Vector2> outPts, out List<Vector2> inPts)
        {
            CalArc();
            // The origin is the chord midpoint, so the ends are at ±halfChord; a1 and a2 point
            // from the arc centre to the P1 and P2 ends.
            Vector2 halfChord = (P2M - P1M) * 0.5f;
            Vector2 a1 = -halfChord - arcCenterPt;
            Vector2 a2 = halfChord - arcCenterPt;
            float startAngle = Mathf.Atan2(a1.y, a1.x);
            float endAngle = Mathf.Atan2(a2.y, a2.x);
            // 取经过拱顶的一段：拱顶方向在起止角之间
            Vector2 top = -arcCenterPt.normalized;
            // top is the unit vector from the arc centre toward the chord midpoint; both the sweep
            // and the angle to top are normalised before they are compared.
            float sweep = endAngle - startAngle;
            float topAngle = Mathf.Atan2(top.y, top.x);
            float toTop = topAngle - startAngle;
            sweep = NormalizeAngle(sweep);
            toTop = NormalizeAngle(toTop);
            // If top does not lie within the sweep, the sweep switches to the other way round. For
            // c = 2 and h = 0.5, the ends sit at 143.1° and 36.9°, so the sweep is −106.2°; top at
            // 90° gives toTop −53.1°, which has the same sign and is smaller, so the sweep is
            // kept.
            if (Math.Abs(toTop) > Math.Abs(sweep) || Math.Sign(toTop) != Math.Sign(sweep))
            {
                sweep = sweep > 0 ? sweep - 2 * Mathf.PI : sweep + 2 * Mathf.PI;
            }

            outPts = new List<Vector2>();
            inPts = new List<Vector2>();
            // arcSegments + 1 = 33 points per arc, ends included; both arcs use the same angles,
            // so each outer and inner pair lines up radially.
            for (int i = 0; i <= arcSegments; i++)
            {
                float angle = startAngle + sweep * i / arcSegments;
                Vector2 radial = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
                outPts.Add(arcCenterPt + radial * outRadius);
                inPts.Add(arcCenterPt + radial * inRadius);
            }
            // 不填角弧：内弧两端插入相邻边框梃
            inPts[0] += leftInOffsetM;
            // Only the two inner end points move; the outer arc and the inner interior points keep
            // their positions.
            inPts[arcSegments] += rightInOffsetM;
            // The stored local ends include the offsets, so LeftInPt and RightInPt report the
            // shifted points.
            leftInPtLocal = inPts[0];
            rightInPtLocal = inPts[arcSegments];
        }

        /// <summary>
        /// Brings an angle into [−π, π] by adding or subtracting whole turns; for example, 1.5π
        /// becomes −0.5π.
        /// </summary>
        private static float NormalizeAngle(float angle)
        {
            while (angle > Mathf.PI) angle -= 2 * Mathf.PI;
            while (angle < -Mathf.PI) angle += 2 * Mathf.PI;
            return angle;
        }

        /// <summary>平面弧带：外弧与内弧之间逐段两三角形，面向 -z</summary>
        public override void CalVertices2D()
        {
            List<Vector2> outPts, inPts;
            GetArcPoints(out outPts, out inPts);
            int n = outPts.Count;
            // Vertices alternate between the arcs: 2i is outer point i and 2i + 1 is inner point
            // i, so 33 pairs give 66 vertices.
            _vertices = new Vector3[2 * n];
            _normals = new Vector3[2 * n];
            _uvs = new Vector2[2 * n];
            for (int i = 0; i < n; i++)
            {
                _vertices[2 * i] = outPts[i];
                _vertices[2 * i + 1] = inPts[i];
                _normals[2 * i] = _normals[2 * i + 1] = new Vector3(0, 0, -1);
                // u runs from 0 to 1 along the arc, while v is 1 on the outer edge and 0 on the
                // inner edge; dividing by n − 1 = 32 puts the last pair at u = 1.
                _uvs[2 * i] = new Vector2((float)i / (n - 1), 1);
                _uvs[2 * i + 1] = new Vector2((float)i / (n - 1), 0);
            }
            // A single strip over all pairs gives 32 quads, or 192 indices.
            _triangles = StripTriangles(0, n, false);
            CalOutline(outPts, inPts);
        }

        /// <summary>立体弧带：前后两面(厚 zLength)加外弧面、内弧面</summary>
        public override void CalVertices3D()
        {
            List<Vector2> outPts, inPts;
            GetArcPoints(out outPts, out inPts);
            int n = outPts.Count;
            // 4 条带：前面(外,内)、后面(外,内)、外弧面(前,后)、内弧面(前,后)
            _vertices = new Vector3[8 * n];
            _normals = new Vector3[8 * n];
            _uvs = new Vector2[8 * n];
            List<int> tris = new List<int>();
            for (int i = 0; i < n; i++)
            {
                float u = (float)i / (n - 1);
                Vector3 o = outPts[i];
                Vector3 iv = inPts[i];
                // The outward direction at this sample, from the arc centre through the outer
                // point; the inner face uses its negative.
                Vector3 radial = (outPts[i] - arcCenterPt).normalized;
                SetPair(0, i, o, iv, new Vector3(0, 0, -1), u);
                // The back face is the front shifted by zLength along +z, with normal +z.
                SetPair(2 * n, i, o + new Vector3(0, 0, zLength), iv + new Vector3(0, 0, zLength), new Vector3(0, 0, 1), u);
                // The side faces pair each point with its copy at zLength, so each side is a band
                // zLength deep.
                SetPair(4 * n, i, o, o + new Vector3(0, 0, zLength), radial, u);
                SetPair(6 * n, i, iv, iv + new Vector3(0, 0, zLength), -radial, u);
            }
            // The strip offsets 0, 2n, 4n and 6n match the SetPair blocks. The back and outer
            // strips use the flipped winding, and the front and inner ones the default; with 33
            // pairs this gives 768 indices in total.
            tris.AddRange(StripTriangles(0, n, false));
            tris.AddRange(StripTriangles(2 * n, n, true));
            tris.AddRange(StripTriangles(4 * n, n, true));
            tris.AddRange(StripTriangles(6 * n, n, false));
            _triangles = tris.ToArray();
            CalOutline(outPts, inPts);
        }

        private void SetPair(int offset, int i, Vector3 a, Vector3 b, Vector3 normal, float u)
        {
            // Writes pair i of the block that starts at offset: a at offset + 2i with v 1, and b
            // at offset + 2i + 1 with v 0.
            _vertices[offset + 2 * i] = a;
            _vertices[offset + 2 * i + 1] = b;
            _normals[offset + 2 * i] = _normals[offset + 2 * i + 1] = normal;
            _uvs[offset + 2 * i] = new Vector2(u, 1);
            _uvs[offset + 2 * i + 1] = new Vector2(u, 0);
        }

        // 一条带(成对顶点)的三角形；flip 反转绕向
        private static int[] StripTriangles(int offset, int n, bool flip)
        {
            // n pairs give n − 1 quads of six indices each.
            int[] tris = new int[(n - 1) * 6];
            for (int i = 0; i < n - 1; i++)
            {
                // a and b are pair i, and c and d are pair i + 1; for example, i = 0 at offset 0
                // gives 0, 1, 2, 3.
                int a = offset + 2 * i, b = a + 1, c = a + 2, d = a + 3;
                int k = i * 6;
                if (!flip)
                {
                    // The default order is a-c-b then b-c-d; flip gives a-b-c then b-d-c, the
                    // opposite winding.
                    tris[k] = a; tris[k + 1] = c; tris[k + 2] = b;
                    tris[k + 3] = b; tris[k + 4] = c; tris[k + 5] = d;
                }
                else
                {
                    tris[k] = a; tris[k + 1] = b; tris[k + 2] = c;
                    tris[k + 3] = b; tris[k + 4] = d; tris[k + 5] = c;
                }
            }
            return tris;
        }

        // 外轮廓(外弧自左向右，再内弧自右向左)：本地 LineVertices 与世界 _vertices4World
        private void CalOutline(List<Vector2> outPts, List<Vector2> inPts)
        {
            // The outline runs along the outer points and then back along the inner points, giving
            // 66 points for 33 pairs, without repeating the first point.
            List<Vector3> outline = new List<Vector3>();
            outPts.ForEach(p => outline.Add(p));
            for (int i = inPts.Count - 1; i >= 0; i--)
            {
                outline.Add(inPts[i]);
            }
            LineVertices = outline.ToArray();
            Vector3 center = CenterPtM3;
            // World points add CenterPtM3 to each local point; LineVertices stays local.
            _vertices4World = outline.ConvertAll(p => p + center).ToArray();
        }
        #endregion
    }
}
