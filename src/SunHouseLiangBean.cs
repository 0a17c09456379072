/*
 * Models one beam between two vertices: straight, or an arc through the point HuTop, where
 * Vector3.zero means straight. Arc geometry comes from the circle through Start, End and HuTop;
 * the arc's sweep angle drives its length, sampled path, corner arcs and batch vertex placement.
 * Changes to the profile and the arc top push an undo entry on UndoRedoManager before storing the
 * value, then dispatch a change event; multi-step edits run inside an UndoTransaction. Vertex,
 * beam and plane lookups go through SunHouseBean.Cur(). The move-direction candidates are rebuilt
 * on every call, and only their index is kept in _moveDirIndex.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;

using SunHouse.Event;
using UnityEngine;
using Dest.Math;
using Newtonsoft.Json;
using System.Linq;

using Assets.Scripts.Extensions;

using SunHouse.Bean;

using UndoMethods;

public class SunHouseLiangBean : SunHouseBaseBean
{
    // 梁的顶点
    public SunHouseVertexBean Start;
    public SunHouseVertexBean End;
    public System.String TextureUrl = string.Empty;
    /// <summary>
    /// Arc top point. Vector3.zero marks a straight beam, and IsHuLiang, GetHuGao, GetLiangPath and
    /// GetDefaultSys branch on that value.
    /// </summary>
    public Vector3 HuTop = Vector3.zero;

    // 是否被选中
    public bool Select;

    /// <summary>
    /// The attribute applies to the field below, so the cycling index is never serialized. It
    /// indexes the list built by GetMoveDirs and wraps to 0 when it runs past the end.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    /// <summary>
    /// 选择移动方向的索引
    /// </summary>
    public int _moveDirIndex = 0;

    public System.String XingCaiId = string.Empty;

    // 梁横截面的型材数据
    private List<Vector3> xingcai;
    public SunHouseLiangBean()
    {
        // When the static flag is set, no default square is assigned. xingcai then stays null, so
        // the next XingCai assignment is stored silently, with no undo entry or event.
        if (!SunHouseBean.FixLiangDeserialize1)
        {
            SetWidth(AppConstant.LiangWidth);
        } 
    }

    public void SetWidth(float width)
    {
        // Square profile centred on the origin with corners in order (-,-), (-,+), (+,+), (+,-).
        // For example, width 0.1 gives corners at ±0.05. Because it goes through the property, it
        // records undo once a profile already exists.
        this.XingCai = new List<Vector3> { new Vector3(-width / 2, -width / 2), new Vector3(-width / 2, width / 2), new Vector3(width / 2, width / 2), new Vector3(width / 2, -width / 2) };
    }
    public void SetXingCai(List<Vector3> xc)
    {
        // Replaces the profile directly, with no undo entry and no UpdateLiangEvent.
        this.xingcai = xc;
    }
    public List<Vector3> XingCai
    {
        get
        {
            return this.xingcai;
        }

        set
        {
            if (this.xingcai == null)
            {
                this.xingcai = value;
            }
            else
            {
                // The old profile is snapshotted into a new list, so the undo action restores that
                // content even if the previous list instance is later changed.
                var xc = new List<Vector3>(xingcai);
                UndoRedoManager.Instance().Push((x) => { XingCai = xc; }, xc, "撤销更改梁");
                this.xingcai = value;
                // Dispatched only after the new profile is stored, so listeners read the updated
                // value.
                App.Dispatch(new UpdateLiangEvent(UpdateLiangEvent.Type.UpdateLiang, this));
            }
        }
    }

    public void SetHu(float huGao, Vector3 normal)
    {
        Vector3 center = (Start.Point + End.Point) / 2;
        // The top sits on the chord midpoint, offset by huGao along the normalized normal. For
        // example, Start (0,0,0), End (2,0,0), huGao 0.5 and normal up give top (1,0.5,0).
        Vector3 top = center + normal.normalized * huGao;
        if (huGao == 0)
        {
            // A zero height stores Vector3.zero, which turns the beam back into a straight one.
            top = Vector3.zero;
        }

        SetHuTop(top);
    }

    /// <summary>
    /// 转角圆弧  计算弧高那条梁的
    /// </summary>
    public void CreateCornerArc()
    {
        // Collects the other beams on each end. Start is tried first, and a corner needs exactly
        // two arc beams meeting there; otherwise End is tried, and with neither nothing happens.
        List<SunHouseLiangBean> all1 = SunHouseBean.Cur().FindLinagByVertex(Start);
        all1.Remove(this);
        List<SunHouseLiangBean> all2 = SunHouseBean.Cur().FindLinagByVertex(End);
        all2.Remove(this);
        var hu1 = all1.FindAll(new System.Predicate<SunHouseLiangBean>((SunHouseLiangBean itr) => { return itr.IsHuLiang(); }));
        var hu2 = all2.FindAll(new System.Predicate<SunHouseLiangBean>((SunHouseLiangBean itr) => { return itr.IsHuLiang(); }));
        if (hu1.Count == 2)
        {
            SunHouseLiangBean liang1 = hu1[0];
            SunHouseLiangBean liang2 = hu1[1];
            CustomFlowPathBean arc = CalCornerArc(liang1, liang2, Start);
            // The arc height of the first arc beam found is reused for this beam.
            DoCornerArc(arc, liang1.GetHuGao());
        }
        else if (hu2.Count == 2)
        {
            SunHouseLiangBean liang1 = hu2[0];
            SunHouseLiangBean liang2 = hu2[1];
            CustomFlowPathBean arc = CalCornerArc(liang1, liang2, End);
            DoCornerArc(arc, liang1.GetHuGao());
        }
    }

    /// <summary>
    /// 生产转角圆弧界面
    /// </summary>
    /// <param name="bean"></param>
    /// <param name="hugao"></param>
    void DoCornerArc(CustomFlowPathBean bean, float hugao)
    {
        using (new UndoTransaction("转角圆弧"))
        {
            // Both the added path and the SetHu call sit in one transaction, so a single undo
            // removes both.
            SunHouseBean.Cur().AddCustomFlowPath(bean, true);
            Vector3 center = (bean.Path[0] + bean.Path[2]) / 2;
            // normalAxis is perpendicular to the plane through the corner midpoint, Start and End.
            // Rotating this beam's direction 90° about that axis gives an arc direction that lies
            // in that plane.
            Vector3 normalAxis = Vector3.Cross(center - Start.Point, center - End.Point);  //法线
            Vector3 n = Dir().V3RotateAround(normalAxis, 90f);
            //保证法线向下翻转
            if (Vector3.Angle(n, Vector3.down) < 88f)
            {
                n = -n;
            }
            this.SetHu(hugao, n);
        }
    }

    /// <summary>
    /// 计算转角圆弧
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="vertex"></param>
    /// <returns></returns>
    CustomFlowPathBean CalCornerArc(SunHouseLiangBean start, SunHouseLiangBean end, SunHouseVertexBean vertex)
    {
        // Path runs from the far end of the first arc beam, through the far end of this beam, to
        // the far end of the second arc beam. The shared vertex itself is not included.
        List<Vector3> p1 = new List<Vector3> { start.FindOtherVertex(vertex).Point, this.FindOtherVertex(vertex).Point, end.FindOtherVertex(vertex).Point };
        return new CustomFlowPathBean
        {
            CustomType = CustomFlowPathBean.Type.ZhuangJiaoYuanHu,
            Path = p1,
            Polygon = start.GetLiangPath()
        };
    }

    public void SetHuTop(Vector3 top)
    {
        // The previous HuTop is pushed before overwriting, so undo calls SetHuTop with the old
        // value.
        UndoRedoManager.Instance().Push((t) => { this.SetHuTop(t); }, this.HuTop, "更改梁的弧高");
        this.HuTop = top;
        App.Dispatch(new LiangChangedEvent(LiangChangedEvent.Type.LiangChanged, this));
    }

    public float GetHuGao()
    {
        // A straight beam reports 0. An arc reports the distance from the chord midpoint to HuTop,
        // which reverses SetHu.
        if (HuTop == Vector3.zero)
        {
            return 0;
        }

        Vector3 center = (Start.Point + End.Point) / 2;
        return Vector3.Distance(center, HuTop);
    }

    // 起点在顶点的情况下要做插值，注意方向
    public List<Vector3> GetLiangPath(bool includeStart = true, bool includeEnd = true)
    {
        List<Vector3> all = new List<Vector3>();
        if (HuTop == Vector3.zero)
        {
            // A straight beam yields only the requested endpoints, so the result can hold 0, 1 or
            // 2 points.
            if (includeStart)
            {
                all.Add(Start.Point);
            }
            if (includeEnd)
            {
                all.Add(End.Point);
            }
            return all;
        }

        Circle3 circle3 = GetCircle3();
        // Interior points are made by rotating Start's offset from the circle centre about the
        // normal from GetAngleOfHu, which is oriented so that the sweep passes through HuTop.
        Vector3 v = Start.Point - circle3.Center;
        Vector3 normal;
        float angle = GetAngleOfHu(out normal);

        if (includeStart)
        {
            all.Add(Start.Point);
        }

        // Samples roughly every 0.01 of arc length, capped at 20 segments. For example, radius 1
        // and 90° give a length of about 1.571, so count is 157 and is capped to 20; step is 4.5°
        // and 19 interior points are added. An arc shorter than 0.01 gives count 0, and no
        // interior points are added.
        double len = 2 * System.Math.PI * circle3.Radius * angle / 360;
        float arcStep = 0.01f;
        int count = (int)(len / arcStep);
        if (count > 20)
        {
            count = 20;
        }

        float step = angle / count;
        for (int i = 1; i < count; i++)
        {
            Vector3 mid = v.V3RotateAround(normal, step * i);
            all.Add(circle3.Center + mid);
        }

        if (includeEnd)
        {
            all.Add(End.Point);
        }

        return all;
    }

    public float GetLength()
    {
        return this.Len();
    }

    /// <summary>
    /// 构建默认坐标系
    /// </summary>
    /// <param name="path">曲线</param>
    public List<Vector3> GetDefaultSys(List<Vector3> path = null)
    {
        // The result is [origin, y, x, xDir]. xDir comes from the first two path points, so for an
        // arc it follows the first short segment, and the path needs at least two points.
        if (path == null)
            path = GetLiangPath();

        //x轴方向
        Vector3 xDir = (path[1] - path[0]).normalized;

        Vector3 y;
        Vector3 x;
        // 计算这一段的朝向，斜方向情况下法线计算时，使用path[0]点和平面的normal(1,0,0)计算，前提是弧高是在平面内，movedir&normaldir
        // 确定咯一个平面的情况下，再用确定的梁方向确定切线
        // 计算y轴
        if (HuTop != Vector3.zero)
        {
            // For an arc, y is the normal of the plane through Start, End and HuTop.
            y = Vector3.Cross(Start.Point - HuTop, End.Point - HuTop);
            x = y.V3RotateAround(xDir, 90f);
        }
        else if (Verticality())
        {
            // A vertical straight beam uses world right as y, since the general case below needs a
            // plane that is not horizontal.
            y = Vector3.right;
            x = y.V3RotateAround(xDir, 90f);
        }
        else
        {
            //计算其他两点构成的平面
            Plane3 pnml = new Plane3(xDir, path[0]);
            //地平面
            Plane3 pnml2 = new Plane3(Vector3.up, Vector3.zero);
            Plane3Plane3Intr intr;

            // For a sloped straight beam, y is the line where the ground plane meets the plane
            // perpendicular to the beam. This gives a horizontal direction perpendicular to the
            // beam; x is then y turned 90° about the beam.
            bool ret = Intersection.FindPlane3Plane3(ref pnml2, ref pnml, out intr);
            y = intr.Line.Direction;
            x = y.V3RotateAround(xDir, 90f);
        }
        return new List<Vector3> { path[0], y.normalized, x.normalized, xDir.normalized };
    }

    public bool CanDaduan()
    {
        return !IsHuLiang();
    }

    /// <summary>
    /// 梁的大段,其实会产生2根梁
    /// </summary>
    /// <param name="vertex"></param>
    /// <returns></returns>
    public List<SunHouseLiangBean> Daduan(SunHouseVertexBean vertex)
    {
        List<SunHouseLiangBean> all = new List<SunHouseLiangBean>();
        if (CanDaduan())
        {
            // Returns two new beams that share the given vertex, or an empty list for an arc beam.
            // This beam is not removed, and the new beams get constructor defaults rather than
            // this beam's profile, texture or XingCaiId.
            var l1 = new SunHouseLiangBean { Start = Start, End = vertex };
            var l2 = new SunHouseLiangBean { Start = vertex, End = End };
            all.Add(l1);
            all.Add(l2);
        }
        return all;
    }

    //==========================================================================================

    /// <summary>
    /// 是否是弧线梁
    /// </summary>
    /// <returns></returns>
    public bool IsHuLiang()
    {
        return this.HuTop != Vector3.zero;
    }

    // 梁的方向 end -> start
    public Vector3 Dir()
    {
        return (Start.Point - End.Point).normalized;
    }

    // 梁的中心点
    public Vector3 Center()
    {
        if (this.IsHuLiang())
        {
            // For an arc, the centre is HuTop, a point on the arc, not the circle centre.
            return HuTop;
        }
        return (Start.Point + End.Point) / 2;
    }

    /// <summary>
    /// 梁长度
    /// </summary>
    /// <returns></returns>
    public float Len()
    {
        if (this.IsHuLiang())
        {
            Vector3 normal;
            float angle = GetAngleOfHu(out normal);
            Circle3 circle3 = GetCircle3();
            // Arc length is the circumference scaled by the sweep, 2πr·angle/360. For example, r =
            // 2 and 180° give about 6.283.
            return 2 * Mathf.PI * circle3.Radius * (angle / 360);
        }
        return Vector3.Distance(Start.Point, End.Point);
    }

    /// <summary>
    /// 梁1号顶点、梁2号顶点、弧高顶点组成的圆
    /// </summary>
    /// <returns></returns>
    public Circle3 GetCircle3()
    {
        Circle3 circle3;
        Circle3.CreateCircumscribed(Start.Point, End.Point, HuTop,out circle3);
        return circle3;
    }

    /// <summary>
    /// 计算弧高顶点在圆周上经过的角度
    /// </summary>
    /// <returns></returns>
    public float GetAngleOfHu(out Vector3 normal)
    {
        Circle3 circle3 = this.GetCircle3();

        // u, v and w are the offsets of the top, End and Start from the circle centre. The normal
        // u×v fixes a rotation sense for the signed angles.
        Vector3 u = HuTop - circle3.Center;
        Vector3 v = End.Point - circle3.Center;
        Vector3 w = Start.Point - circle3.Center;

        normal = Vector3.Cross(u, v);

        float sa1 = w.SignedAngleBetween(v, normal);

        float sa2 = u.SignedAngleBetween(v, normal);
        // If the top-to-end angle is larger than the start-to-end angle, the top lies outside that
        // sweep. The normal is then reversed and the complementary sweep, 360 − sa1, is used so
        // that the arc passes through HuTop.
        if (sa2 > sa1)
        {
            normal = normal * -1;
            sa1 = 360 - sa1;
        }
        return sa1;
    }

    /// <summary>
    /// 计算弧形梁的弧高方向
    /// </summary>
    /// <returns></returns>
    public Vector3 HuDir()
    {
        return (HuTop - (Start.Point + End.Point) / 2).normalized;
    }

    public bool IsSameByTranslation(SunHouseLiangBean other)
    {
        float len1 = Len();
        float len2 = other.Len();

        // Lengths must match within 0.01 first; a mismatch returns false at once.
        bool isSameLen = Mathf.Abs(len1 - len2) < 0.01;
        if (!isSameLen)
        {
            Debug.Log($"梁长度不等 len1 = {len1} len2 = {len2}");
            return isSameLen;
        }

        bool bothHuLiang = this.IsHuLiang() && other.IsHuLiang();

        float angle = Vector3.Angle(HuDir(), other.HuDir());
        Debug.Log($"huDirAngle:{angle}");
        bool sameHuDir = angle < 1f;

        bool bothZhiLiang = !IsHuLiang() && !other.IsHuLiang();

        // Either both beams are arcs bulging within 1° of the same direction, or both are
        // straight. A mixed pair always falls through to false.
        if ((bothHuLiang && sameHuDir) || bothZhiLiang)
        {
            // The offset between centres must be perpendicular, within 0.01°, to both beam
            // directions. Coincident centres give a zero vector, whose Unity angle is 0, so they
            // return false.
            Vector3 direction = Center() - other.Center();
            float angle1 = Vector3.Angle(direction, Dir());
            float angle2 = Vector3.Angle(direction, other.Dir());

            bool isZhongzhi_1 = Mathf.Abs(angle1 - 90f) < 0.01;
            bool isZhongzhi_2 = Mathf.Abs(angle2 - 90f) < 0.01;
            if (isZhongzhi_1 && isZhongzhi_2)
            {
                return true;
            }
        }

        Debug.Log($"梁不垂直中线bothHuLiang:{bothHuLiang}sameHuDir:{sameHuDir}bothZhiLiang:{bothZhiLiang}");
        return false;
    }

    //==========================================================================================
    public bool ContainsVertex(SunHouseVertexBean vertex)
    {
        // Compares vertex references, not positions.
        return Start == vertex || End == vertex;
    }

    public bool ContainsPoint(Vector3 point)
    {
        // Unity's Vector3 equality is approximate (within about 1e-5), so nearly equal points also
        // match.
        return Start.Point == point || End.Point == point;
    }

    public SunHouseVertexBean FindSameVertex(SunHouseLiangBean other)
    {
        // Start is checked first, so if the two beams share both vertices, Start is returned.
        if (Start == other.Start || Start == other.End)
        {
            return Start;
        }

        if (End == other.Start || End == other.End)
        {
            return End;
        }

        return null;
    }

    public SunHouseVertexBean FindOtherVertex(SunHouseVertexBean vertex)
    {
        if (Start == vertex)
        {
            return End;
        }

        if (End == vertex)
        {
            return Start;
        }

        // A vertex that is not on this beam logs an error and returns null, which callers such as
        // CalCornerArc then dereference.
        Debug.LogError("当前梁不包含vertex");
        return null;

    }

    // 是否竖立向上
    public bool Verticality()
    {
        if (this.IsHuLiang())
        {
            return false;
        }
        // Projects both ends onto the ground. The beam counts as vertical when those projections
        // are within 0.01 of each other; an arc beam is never vertical.
        var V1 = new Vector3(this.Start.Point.x, 0, this.Start.Point.z);
        var V2 = new Vector3(this.End.Point.x, 0, this.End.Point.z);
        var d = Vector3.Distance(V1, V2);
        var vertical = d < 0.01;
        return vertical;
    }

    public bool Horizontal()
    {
        if (this.IsHuLiang())
        {
            return false;
        }
        // Horizontal means the end heights differ by less than 0.01; an arc beam is never
        // horizontal.
        return Mathf.Abs(Start.Point.y - End.Point.y) < 0.01;
    }

    private List<Vector3> GetMoveDirs()
    {
        Vector3 liangDir = this.Dir();
        var dirs = new List<Vector3>();
        // For each plane that uses this beam, the plane normal is added in both senses when its
        // length exceeds 0.5. The beam direction turned 90° about that normal, an in-plane
        // direction across the beam, is always added in both senses.
        List<SunHousePlaneBean> all = SunHouseBean.Cur().FindPlaneByLiang(this);
        all.ForEach(p =>
        {
            var n = p.Normal();
            if (Vector3ex.Length(n) > 0.5f)
            {
                dirs.Add(n);
                dirs.Add(-n);
            }

            var planeDir = liangDir.V3RotateAround(n, 90).normalized;
            dirs.Add(planeDir);
            dirs.Add(-planeDir);
        });
        // extrusion is the horizontal perpendicular of the beam. Turning the beam 90° about it
        // gives the perpendicular that lies in the beam's vertical plane.
        var extrusion = Vector3.Cross(liangDir, Vector3.up).normalized;
        var v1 = liangDir.V3RotateAround(extrusion, 90).normalized;
        dirs.Add(v1);
        dirs.Add(-v1);
        dirs.Add(liangDir);
        dirs.Add(Vector3.up);
        dirs.Add(Vector3.right);
        dirs.Add(Vector3.forward);

        dirs.Distinct(new Vector3Compare());

        return dirs;
    }

    private class Vector3Compare : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 lhs, Vector3 rhs)
        {
            return (System.Math.Abs(lhs.x - rhs.x) < 0.05f) && (System.Math.Abs(lhs.y - rhs.y) < 0.05f) && (System.Math.Abs(lhs.z - rhs.z) < 0.05f);
        }

        public int GetHashCode(Vector3 obj)
        {
            return (int)((obj.x * 100) * 1000000 + (obj.y * 10) * 1000000 + obj.z * 1000000);
        }
    }

    private void InPlane(out List<Vector3> moveDirs)
    {
        moveDirs = new List<Vector3>();
        var dir = this.Dir();
        // Adds each world axis that is perpendicular to the beam within 1°.
        if (Mathf.Abs(Vector3.Angle(dir, Vector3.right) - 90f) < 1)
        {
            moveDirs.Add(Vector3.right);
        }

        if (Mathf.Abs(Vector3.Angle(dir, Vector3.up) - 90f) < 1)
        {
            moveDirs.Add(Vector3.up);
        }

        if (Mathf.Abs(Vector3.Angle(dir, Vector3.forward) - 90f) < 1)
        {
            moveDirs.Add(Vector3.forward);
        }
    }
    private bool InAxis(out List<Vector3> moveDirs)
    {
        moveDirs = new List<Vector3>();
        // If the beam lies within 1° of a world axis, in either sense, the other two axes are
        // returned together with true. Otherwise the list stays empty.
        if (Vector3.Angle(Vector3.right, Dir().normalized) < 1 || Vector3.Angle(-Vector3.right, Dir().normalized) < 1)
        {
            moveDirs.Add(Vector3.up);
            moveDirs.Add(Vector3.forward);
            return true;
        }
        else if (Vector3.Angle(Vector3.up, Dir().normalized) < 1 || Vector3.Angle(-Vector3.up, Dir().normalized) < 1)
        {
            moveDirs.Add(Vector3.right);
            moveDirs.Add(Vector3.forward);
            return true;
        }
        else if (Vector3.Angle(Vector3.forward, Dir().normalized) < 1 || Vector3.Angle(-Vector3.forward, Dir().normalized) < 1)
        {
            moveDirs.Add(Vector3.right);
            moveDirs.Add(Vector3.up);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 移动梁  按方向
    /// </summary>
    /// <returns></returns>
    public Vector3 GetNextMoveDir()
    {
        List<Vector3> all = GetMoveDirs();
        // The index is incremented before use, so from a fresh 0 the first call returns the entry
        // at index 1.
        _moveDirIndex++;
        if (_moveDirIndex >= all.Count)
        {
            _moveDirIndex = 0;
        }
        return all[_moveDirIndex];
    }

    public Vector3 GetNowMoveDir()
    {
        List<Vector3> all = GetMoveDirs();
        // If the rebuilt list is shorter than _moveDirIndex, the index resets to 0.
        if (_moveDirIndex >= all.Count)
        {
            _moveDirIndex = 0;
        }
        return all[_moveDirIndex];
    }

    public void CreateVertexs(int count)
    {
        using (new UndoTransaction("批量创建顶点"))
        {
            // The early return for a count below 1 still happens inside the transaction.
            if (count < 1)
            {
                return;
            }

            if (this.IsHuLiang())
            {
                Vector3 normal;
                float angle = GetAngleOfHu(out normal);
                Circle3 circle3 = GetCircle3();
                // n = count + 1 equal parts give count interior points. For example, count 3 on a
                // straight beam of length 4 gives step 1 and points 1, 2 and 3 from Start; on an
                // arc the sweep angle is split the same way.
                int n = count + 1;
                float step = angle / n;

                for (int i = 1; i < n; i++)
                {
                    Vector3 v = Start.Point - circle3.Center;
                    Vector3 mid = v.V3RotateAround(normal, step * i);
                    Vector3 point = circle3.Center + mid;
                    // Each point goes through GetOrCreateVertex before AddVertex. The beam itself
                    // is not split here.
                    var vertex = SunHouseBean.Cur().GetOrCreateVertex(point);
                    SunHouseBean.Cur().AddVertex(vertex);
                }
            }
            else
            {
                Vector3 d = End.Point - Start.Point;
                int n = count + 1;
                float len = this.Len();
                float step = len / n;
                for (int i = 1; i < n; i++)
                {
                    Vector3 point = Start.Point + d.normalized * step * i;
                    var vertex = SunHouseBean.Cur().GetOrCreateVertex(point);
                    SunHouseBean.Cur().AddVertex(vertex);
                }
            }
        }
    }
}
