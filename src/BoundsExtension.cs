/*
 * Computes the axis-aligned box around a point list by folding component-wise minima and maxima,
 * starting from the first point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 包围盒相关扩展
/// </summary>
public static class BoundsExtension
{
    /// <summary>
    /// 点集的轴对齐包围盒。空列表返回中心在原点、大小为 0 的包围盒。
    /// </summary>
    public static Bounds GetBounds(this List<Vector3> points)
    {
        if (points == null || points.Count == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Vector3 min = points[0];
        Vector3 max = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            min = Vector3.Min(min, points[i]);
            max = Vector3.Max(max, points[i]);
        }
        Bounds bounds = new Bounds();
        // For example, points (0,0,0) and (2,4,0) give centre (1,2,0) and size (2,4,0).
        bounds.SetMinMax(min, max);
        return bounds;
    }
}
