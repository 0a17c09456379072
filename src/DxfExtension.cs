/*
 * Loads a DXF through DiskFile and DXFStructure, then flattens each LWPOLYLINE into points. Every
 * vertex is emitted, and when a vertex has a non-zero bulge, AddArc fills in the arc to the next
 * vertex. All polylines go into one list with no separator, so several polylines come back as one
 * combined point run.
 */
using System;
using System.Collections.Generic;
using DXFReader;
using UnityEngine;

/// <summary>
/// 读取 DXF 型材截面
/// </summary>
public static class DxfExtension
{
    /// <summary>
    /// 圆弧段按不超过这个角度（度）切成直线段
    /// </summary>
    private const double ArcStepDegree = 10;

    /// <summary>
    /// 读出 DXF 文件中所有轻量多段线（LWPOLYLINE）的顶点，按文件顺序首尾相接放在一个列表里。
    /// DXF 单位为毫米，返回的点为米（x、y 除以 1000，z 为 0）。
    /// 带凸度的段（圆弧）按 10 度一段展开成折线；闭合多段线不重复首点。
    /// </summary>
    public static List<Vector3> GetPoints(this string path)
    {
        List<Vector3> points = new List<Vector3>();
        using (DiskFile diskFile = new DiskFile(path))
        {
            DXFStructure structure = new DXFStructure(diskFile);
            structure.Load();
            foreach (var line in structure.ENTITIES.LWPOLYLINEList)
            {
                int count = line.P2D.Count;
                for (int i = 0; i < count; i++)
                {
                    P2D p = line.P2D[i];
                    points.Add(new Vector3((float)(p.X / 1000), (float)(p.Y / 1000), 0));
                    // The last vertex of an open polyline has no following segment, so its bulge
                    // is ignored; on a closed polyline it wraps to vertex 0.
                    bool hasNext = i + 1 < count || line.Closed;
                    if (hasNext && line.Bulge[i] != 0)
                    {
                        P2D q = line.P2D[(i + 1) % count];
                        AddArc(points, p, q, line.Bulge[i]);
                    }
                }
            }
        }
        return points;
    }

    /// <summary>
    /// 加入 p 到 q 的圆弧上的中间点（不含两端）。凸度为正时逆时针。
    /// </summary>
    private static void AddArc(List<Vector3> points, P2D p, P2D q, double bulge)
    {
        // Bulge is tan(θ/4), so θ = 4·atan(bulge); a bulge of 1 gives θ = π, a semicircle.
        double theta = 4 * Math.Atan(bulge);
        double dx = q.X - p.X;
        double dy = q.Y - p.Y;
        double chord = Math.Sqrt(dx * dx + dy * dy);
        if (chord <= 0)
        {
            return;
        }
        // From chord = 2r·sin(|θ|/2), a semicircle on a chord of 2 gives r = 1.
        double radius = chord / (2 * Math.Sin(Math.Abs(theta) / 2));
        // 圆心在弦的中垂线上，距弦中点 h；凸度为正时在弦的左侧
        double h = radius * Math.Cos(theta / 2) * Math.Sign(bulge);
        double mx = (p.X + q.X) / 2;
        double my = (p.Y + q.Y) / 2;
        // (-dy, dx)/chord is the unit normal to the left of p→q; for a semicircle h = r·cos(π/2) =
        // 0, so the center is the chord midpoint.
        double cx = mx - dy / chord * h;
        double cy = my + dx / chord * h;
        double start = Math.Atan2(p.Y - cy, p.X - cx);
        // A semicircle gives 18 steps, and k = 1..17 adds 17 interior points; the two ends are
        // already emitted as vertices.
        int steps = (int)Math.Ceiling(Math.Abs(theta) * 180 / Math.PI / ArcStepDegree);
        for (int k = 1; k < steps; k++)
        {
            // A positive θ walks counter-clockwise from p, and a negative θ walks clockwise.
            double a = start + theta * k / steps;
            points.Add(new Vector3((float)((cx + radius * Math.Cos(a)) / 1000), (float)((cy + radius * Math.Sin(a)) / 1000), 0));
        }
    }
}
