/*
 * Triangulates planar polygons with holes by ear clipping. Each ring is first cleaned of duplicate
 * points and oriented: outer rings counter-clockwise, holes clockwise. Each hole goes to the first
 * outer ring that contains its first point, and is spliced into that ring through a bridge edge.
 * The single ring that results is then clipped into triangles. Tests use x and y in double
 * precision, with a tolerance of 1e-12 on cross products and 1e-6 for point equality. Holes that
 * lie inside no outer ring are dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 平面多边形（可带孔洞）的三角剖分。点取 x、y 参与计算（调用方先把多边形转到 z == 0 的平面），
/// 三角形顶点的 data 仍是传入的原始点。
/// </summary>
public static class graphUtils
{
    /// <summary>
    /// Cross products within this tolerance count as zero, so corners that are nearly collinear are
    /// not treated as convex.
    /// </summary>
    private const double Epsilon = 1e-12;

    /// <summary>
    /// 对外轮廓列表做三角剖分，holes 中的孔洞归到包含它的外轮廓里挖掉。
    /// 轮廓首尾可以重复（闭合写法），也可以不重复；方向不限。
    /// 输出的三角形在 xy 平面内都是逆时针（Q0→Q1→Q2）。
    /// </summary>
    public static List<GraphTraverse<Vector3>.Triangle> GetAllTriangles(List<List<Vector3>> outers, List<List<Vector3>> holes = null)
    {
        List<GraphTraverse<Vector3>.Triangle> result = new List<GraphTraverse<Vector3>.Triangle>();
        List<List<GraphTraverse<Vector3>.Vertex>> outerRings = new List<List<GraphTraverse<Vector3>.Vertex>>();
        List<List<GraphTraverse<Vector3>.Vertex>> holeRings = new List<List<GraphTraverse<Vector3>.Vertex>>();
        if (outers != null)
        {
            outers.ForEach(o =>
            {
                // A ring with fewer than three distinct points after cleaning is skipped, so null
                // or degenerate input produces no triangles.
                var ring = CleanRing(o);
                if (ring.Count >= 3)
                {
                    // 外轮廓统一为逆时针
                    if (SignedArea(ring) < 0)
                    {
                        ring.Reverse();
                    }
                    outerRings.Add(ring);
                }
            });
        }
        if (holes != null)
        {
            holes.ForEach(h =>
            {
                var ring = CleanRing(h);
                if (ring.Count >= 3)
                {
                    // 孔洞统一为顺时针
                    if (SignedArea(ring) > 0)
                    {
                        ring.Reverse();
                    }
                    holeRings.Add(ring);
                }
            });
        }

        // Marks holes already claimed, so a hole inside nested outer rings is cut out of only the
        // first of them.
        List<bool> used = new List<bool>();
        holeRings.ForEach(h => used.Add(false));
        foreach (var outer in outerRings)
        {
            List<List<GraphTraverse<Vector3>.Vertex>> inner = new List<List<GraphTraverse<Vector3>.Vertex>>();
            for (int i = 0; i < holeRings.Count; i++)
            {
                // Only the hole's first point is tested, so a hole that crosses an outer boundary
                // is judged by that point alone.
                if (!used[i] && ContainsPoint(outer, holeRings[i][0].data))
                {
                    used[i] = true;
                    inner.Add(holeRings[i]);
                }
            }
            var merged = MergeHoles(outer, inner);
            // Each outer ring with its holes is clipped on its own, and all triangles go into the
            // same list.
            EarClip(merged, result);
        }
        return result;
    }

    /// <summary>
    /// 去掉相邻重复点和闭合用的重复尾点，每个点包成一个顶点
    /// </summary>
    private static List<GraphTraverse<Vector3>.Vertex> CleanRing(List<Vector3> points)
    {
        List<GraphTraverse<Vector3>.Vertex> ring = new List<GraphTraverse<Vector3>.Vertex>();
        if (points == null)
        {
            return ring;
        }
        foreach (var p in points)
        {
            // Same compares only x and y, so consecutive points that differ only in z collapse
            // into one, and the first point's z is kept.
            if (ring.Count > 0 && Same(ring[ring.Count - 1].data, p))
            {
                continue;
            }
            ring.Add(new GraphTraverse<Vector3>.Vertex(p));
        }
        // Trailing copies of the first point are removed, so a closed list A,B,C,A becomes A,B,C.
        while (ring.Count > 1 && Same(ring[0].data, ring[ring.Count - 1].data))
        {
            ring.RemoveAt(ring.Count - 1);
        }
        return ring;
    }

    /// <summary>
    /// 把孔洞依次用“桥”连到外轮廓上，得到一个简单的环。
    /// 孔洞按最右点从右到左处理；每个孔洞取最右点，连到离它最近、连线不穿过任何边的外轮廓顶点。
    /// </summary>
    private static List<GraphTraverse<Vector3>.Vertex> MergeHoles(List<GraphTraverse<Vector3>.Vertex> outer, List<List<GraphTraverse<Vector3>.Vertex>> holes)
    {
        List<GraphTraverse<Vector3>.Vertex> polygon = new List<GraphTraverse<Vector3>.Vertex>(outer);
        List<List<GraphTraverse<Vector3>.Vertex>> remaining = new List<List<GraphTraverse<Vector3>.Vertex>>(holes);
        // Holes are sorted by their largest x, from highest to lowest, so later bridges can attach
        // to vertices of holes already spliced in.
        remaining.Sort((a, b) => MaxX(b).CompareTo(MaxX(a)));

        while (remaining.Count > 0)
        {
            var hole = remaining[0];
            remaining.RemoveAt(0);
            int m = 0;
            for (int i = 1; i < hole.Count; i++)
            {
                if (hole[i].data.x > hole[m].data.x)
                {
                    m = i;
                }
            }
            Vector3 mp = hole[m].data;

            List<int> order = new List<int>();
            for (int i = 0; i < polygon.Count; i++)
            {
                order.Add(i);
            }
            order.Sort((a, b) => Dist2(polygon[a].data, mp).CompareTo(Dist2(polygon[b].data, mp)));

            int bridge = -1;
            foreach (int i in order)
            {
                Vector3 v = polygon[i].data;
                // Skips outer vertices whose interior angle does not face the hole point; the
                // indices wrap, so the vertex before index 0 is the last one.
                if (!InWedge(polygon[(i - 1 + polygon.Count) % polygon.Count].data, v, polygon[(i + 1) % polygon.Count].data, mp))
                {
                    continue;
                }
                // A bridge must not cut an edge or pass through a vertex of the current ring, of
                // this hole, or of any hole still waiting.
                if (CrossesAny(v, mp, polygon) || CrossesAny(v, mp, hole))
                {
                    continue;
                }
                bool blocked = false;
                foreach (var other in remaining)
                {
                    if (CrossesAny(v, mp, other))
                    {
                        blocked = true;
                        break;
                    }
                }
                if (!blocked)
                {
                    bridge = i;
                    break;
                }
            }
            // If no candidate passes, the nearest vertex is used anyway, so every hole is still
            // merged.
            if (bridge < 0)
            {
                bridge = order[0];
            }

            // For a polygon P0..Pn, bridge index b, and a hole with rightmost index m, the ring
            // becomes P0..Pb, Hm..H(m-1), Hm, Pb, P(b+1)..Pn. The bridge vertex and the hole point
            // each appear twice, which forms a cut of zero width.
            List<GraphTraverse<Vector3>.Vertex> merged = new List<GraphTraverse<Vector3>.Vertex>();
            for (int i = 0; i <= bridge; i++)
            {
                merged.Add(polygon[i]);
            }
            for (int k = 0; k <= hole.Count; k++)
            {
                merged.Add(hole[(m + k) % hole.Count]);
            }
            merged.Add(polygon[bridge]);
            for (int i = bridge + 1; i < polygon.Count; i++)
            {
                merged.Add(polygon[i]);
            }
            polygon = merged;
        }
        return polygon;
    }

    /// <summary>
    /// 耳切法。每次切掉一个凸角且三角形内没有其他点的“耳朵”；
    /// 找不到耳朵时（退化输入）丢掉最接近共线的点，保证能结束。
    /// </summary>
    private static void EarClip(List<GraphTraverse<Vector3>.Vertex> polygon, List<GraphTraverse<Vector3>.Triangle> result)
    {
        List<GraphTraverse<Vector3>.Vertex> ring = new List<GraphTraverse<Vector3>.Vertex>(polygon);
        while (ring.Count > 3)
        {
            int count = ring.Count;
            bool clipped = false;
            for (int i = 0; i < count; i++)
            {
                var a = ring[(i - 1 + count) % count];
                var b = ring[i];
                var c = ring[(i + 1) % count];
                // A reflex or collinear corner cannot be an ear in a counter-clockwise ring.
                if (Cross(a.data, b.data, c.data) <= Epsilon)
                {
                    continue;
                }
                bool empty = true;
                for (int j = 0; j < count; j++)
                {
                    var p = ring[j];
                    // Points equal to a corner are skipped both by identity and by position, so
                    // the duplicated bridge vertices never block an ear formed by their own
                    // copies.
                    if (p == a || p == b || p == c || Same(p.data, a.data) || Same(p.data, b.data) || Same(p.data, c.data))
                    {
                        continue;
                    }
                    if (InTriangle(a.data, b.data, c.data, p.data))
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                {
                    result.Add(new GraphTraverse<Vector3>.Triangle(a, b, c));
                    // Only b is removed; the scan then restarts from index 0 on the smaller ring.
                    ring.RemoveAt(i);
                    clipped = true;
                    break;
                }
            }
            // When no ear is found, the point whose corner has the smallest absolute cross product
            // is dropped without producing a triangle, so every pass removes one point and the
            // loop ends.
            if (!clipped)
            {
                int worst = 0;
                double min = double.MaxValue;
                for (int i = 0; i < count; i++)
                {
                    double cross = Math.Abs(Cross(ring[(i - 1 + count) % count].data, ring[i].data, ring[(i + 1) % count].data));
                    if (cross < min)
                    {
                        min = cross;
                        worst = i;
                    }
                }
                ring.RemoveAt(worst);
            }
        }
        // A remainder of three points that is collinear or clockwise is discarded.
        if (ring.Count == 3 && Cross(ring[0].data, ring[1].data, ring[2].data) > Epsilon)
        {
            result.Add(new GraphTraverse<Vector3>.Triangle(ring[0], ring[1], ring[2]));
        }
    }

    private static bool Same(Vector3 a, Vector3 b)
    {
        return Math.Abs(a.x - b.x) < 1e-6 && Math.Abs(a.y - b.y) < 1e-6;
    }

    private static double Dist2(Vector3 a, Vector3 b)
    {
        double dx = a.x - b.x;
        double dy = a.y - b.y;
        return dx * dx + dy * dy;
    }

    private static float MaxX(List<GraphTraverse<Vector3>.Vertex> ring)
    {
        float max = float.MinValue;
        ring.ForEach(v => max = Math.Max(max, v.data.x));
        return max;
    }

    /// <summary>
    /// (b - a) × (c - b) 的 z 分量，大于 0 表示 a→b→c 左转
    /// </summary>
    private static double Cross(Vector3 a, Vector3 b, Vector3 c)
    {
        // For a=(0,0), b=(1,0), c=(1,1) this gives 1*1 - 0*0 = 1, a left turn. Each coordinate is
        // converted to double before the subtraction.
        return ((double)b.x - a.x) * ((double)c.y - b.y) - ((double)b.y - a.y) * ((double)c.x - b.x);
    }

    /// <summary>
    /// Uses the shoelace formula; the counter-clockwise unit square gives 1.
    /// </summary>
    private static double SignedArea(List<GraphTraverse<Vector3>.Vertex> ring)
    {
        double area = 0;
        for (int i = 0; i < ring.Count; i++)
        {
            Vector3 p = ring[i].data;
            Vector3 q = ring[(i + 1) % ring.Count].data;
            area += (double)p.x * q.y - (double)q.x * p.y;
        }
        return area / 2;
    }

    /// <summary>
    /// p 在逆时针三角形 abc 内部或边上
    /// </summary>
    private static bool InTriangle(Vector3 a, Vector3 b, Vector3 c, Vector3 p)
    {
        // The -1e-12 margin keeps points on the boundary counted as inside.
        return Cross(a, b, p) >= -Epsilon && Cross(b, c, p) >= -Epsilon && Cross(c, a, p) >= -Epsilon;
    }

    /// <summary>
    /// 从 v 指向 p 的方向是否落在逆时针多边形顶点 v 的内角里（prev→v→next）
    /// </summary>
    private static bool InWedge(Vector3 prev, Vector3 v, Vector3 next, Vector3 p)
    {
        bool leftOfIn = Cross(prev, v, p) > Epsilon;
        bool leftOfOut = Cross(v, next, p) > Epsilon;
        // A convex or straight corner needs p on the left of both edges. A reflex corner needs p
        // on the left of either edge, because its interior angle is more than 180 degrees.
        if (Cross(prev, v, next) >= 0)
        {
            return leftOfIn && leftOfOut;
        }
        return leftOfIn || leftOfOut;
    }

    /// <summary>
    /// 线段 v-p 是否与环上某条边相交（共端点的边不算），或经过环上其他顶点
    /// </summary>
    private static bool CrossesAny(Vector3 v, Vector3 p, List<GraphTraverse<Vector3>.Vertex> ring)
    {
        for (int i = 0; i < ring.Count; i++)
        {
            Vector3 a = ring[i].data;
            Vector3 b = ring[(i + 1) % ring.Count].data;
            // Edges that touch either end of the bridge are not tested for crossing, because
            // sharing an endpoint is allowed.
            bool sharesEnd = Same(a, v) || Same(a, p) || Same(b, v) || Same(b, p);
            if (!sharesEnd && SegmentsIntersect(v, p, a, b))
            {
                return true;
            }
            if (!Same(a, v) && !Same(a, p) && OnSegment(v, p, a))
            {
                return true;
            }
        }
        return false;
    }

    private static bool SegmentsIntersect(Vector3 p1, Vector3 p2, Vector3 q1, Vector3 q2)
    {
        double d1 = Cross(q1, q2, p1) * -1;
        double d2 = Cross(q1, q2, p2) * -1;
        double d3 = Cross(p1, p2, q1) * -1;
        double d4 = Cross(p1, p2, q2) * -1;
        // This is a proper crossing: the ends of each segment lie strictly on opposite sides of
        // the other segment. Touching or collinear overlap is caught by the OnSegment checks.
        if (((d1 > Epsilon && d2 < -Epsilon) || (d1 < -Epsilon && d2 > Epsilon)) &&
            ((d3 > Epsilon && d4 < -Epsilon) || (d3 < -Epsilon && d4 > Epsilon)))
        {
            return true;
        }
        return OnSegment(p1, p2, q1) || OnSegment(p1, p2, q2) || OnSegment(q1, q2, p1) || OnSegment(q1, q2, p2);
    }

    /// <summary>
    /// 点 r 在线段 p-q 上（含端点）
    /// </summary>
    private static bool OnSegment(Vector3 p, Vector3 q, Vector3 r)
    {
        // The cross product divided by the length gives r's distance from the line. For example,
        // p=(0,0), q=(2,0), r=(1,0.5) gives 1/2 = 0.5, which is more than 1e-6, so the result is
        // false.
        double cross = ((double)q.x - p.x) * ((double)r.y - p.y) - ((double)q.y - p.y) * ((double)r.x - p.x);
        double len = Math.Sqrt(Dist2(p, q));
        if (len < 1e-12 || Math.Abs(cross) / len > 1e-6)
        {
            return false;
        }
        // The bounding-box test, with 1e-6 of slack, limits the match to the segment rather than
        // the whole line.
        return Math.Min(p.x, q.x) - 1e-6 <= r.x && r.x <= Math.Max(p.x, q.x) + 1e-6 &&
               Math.Min(p.y, q.y) - 1e-6 <= r.y && r.y <= Math.Max(p.y, q.y) + 1e-6;
    }

    /// <summary>
    /// 射线法判断点是否在环内
    /// </summary>
    private static bool ContainsPoint(List<GraphTraverse<Vector3>.Vertex> ring, Vector3 point)
    {
        bool inside = false;
        // j trails i by one, so the first edge runs from the last vertex to the first.
        for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
        {
            Vector3 a = ring[i].data;
            Vector3 b = ring[j].data;
            // Counts how many edges a ray from the point toward +x crosses. The half-open y test
            // skips horizontal edges, so the division never divides by zero.
            if ((a.y > point.y) != (b.y > point.y) &&
                point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
            {
                inside = !inside;
            }
        }
        return inside;
    }
}
