/*
 * Classifies a closed polygon's winding direction and convexity by looking at each triple of
 * consecutive vertices, wrapping past the end. CalPoly3dDirection uses signed angles about a given
 * normal. The other two methods use the z part of the 2D cross product of consecutive edges in the
 * XY plane, with Y optionally negated. Direction comes from which kind of turn occurs more often.
 * Convexity comes from whether both kinds occur.
 */
using Assets.Scripts.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PolygonClockWise
{
    public static ClockDirection CalPoly3dDirection(List<Vector3> points, Vector3 normal)
    {
        int n;
        int i, j, k;
        int count = 0;
        if (points == null || points.Count < 3)
        {
            return ClockDirection.None;
        }
        else
        {
            n = points.Count;
            for (i = 0; i < n; i++)
            {
                // Indices wrap so the last vertices pair with the first: for n = 4, i = 3 gives j
                // = 0 and k = 1.
                j = (i + 1) % n;
                k = (i + 2) % n;

                Vector3 v1 = points[j] - points[i];
                Vector3 v2 = points[k] - points[j];
                float angle = v1.SignedAngleBetween(v2, normal);
                // A turn of exactly 180 counts neither way.
                if (angle < 180)
                    count++;
                else if (angle > 180)
                    count--;
            }

            // Here a positive count maps to Clockwise, whereas CalculateClockDirection maps a
            // positive count to Counterclockwise.
            if (count > 0)
            {
                return ClockDirection.Clockwise;
            }
            else if (count < 0)
            {
                return ClockDirection.Counterclockwise;
            }
            return ClockDirection.None;
        }
    }
    /// <summary>
    /// 判断多边形的方向 X->Y->Z左手坐标系
    /// </summary>
    /// <param name="points">多边形点集合</param>
    /// <param name="isYAxixToDown">Y轴是向下，如果z轴朝外图形共面，否则向上为false</param>
    /// <returns>正数表示逆时针，负数表示顺时针，0表示共线</returns>
    public static ClockDirection CalculateClockDirection(List<Vector3> points, bool isYAxixToDown)
    {
        int n;
        int i, j, k;
        int count = 0;
        double z;
        // A factor of -1 negates every y, mirroring the polygon and flipping the sign of each
        // cross product.
        int factor = isYAxixToDown == true ? -1 : 1;
        if (points == null || points.Count < 3)
        {
            return ClockDirection.None;
        }
        else
        {
            n = points.Count;
            for (i = 0; i < n; i++)
            {
                j = (i + 1) % n;
                k = (i + 2) % n;
                // z = (xj-xi)(yk-yj) - (yj-yi)(xk-xj), with z coordinates ignored. For
                // (0,0),(1,0),(1,1) this is 1*1 - 0*0 = 1, a left turn, so count rises.
                z = (points[j].x - points[i].x) * (points[k].y * factor - points[j].y * factor);
                z -= (points[j].y * factor - points[i].y * factor) * (points[k].x - points[j].x);
                if (z < 0)
                {
                    count--;
                }
                else if (z > 0)
                {
                    count++;
                }
            }
        }
        // This is a majority vote. The square (0,0),(1,0),(1,1),(0,1) with factor 1 gives four
        // positive turns and so Counterclockwise.
        if (count > 0)
        {
            return ClockDirection.Counterclockwise;
        }
        else if (count < 0)
        {
            return ClockDirection.Clockwise;
        }
        return ClockDirection.None;
    }
    public static GardaroPolygonType CalculatePolygonType(List<Vector3> points, bool isYAxixToDown)
    {
        int n;
        int i, j, k;
        // Bit 1 marks a negative turn and bit 2 marks a positive one.
        int flag = 0;
        if (points == null || points.Count < 3)
        {
            return GardaroPolygonType.None;
        }
        else
        {
            double z;
            n = points.Count;
            int factor = isYAxixToDown == true ? -1 : 1;
            for (i = 0; i < n; i++)
            {
                j = (i + 1) % n;
                k = (i + 2) % n;
                z = (points[j].x - points[i].x) * (points[k].y * factor - points[j].y * factor);
                z -= (points[j].y * factor - points[i].y * factor) * (points[k].x - points[j].x);
                if (z < 0)
                {
                    flag |= 1;
                }
                else if (z > 0)
                {
                    flag |= 2;
                }
                // Returns as soon as both bits are set, without checking the remaining vertices.
                if (flag == 3)//多边形即有正的向量也有负的向量，则为凹多边形
                {
                    return GardaroPolygonType.Concave;
                }
            }
        }
        // A flag of 0 means every cross product was zero, meaning all points are collinear, which
        // gives None.
        if (flag != 0)
        {
            return GardaroPolygonType.Convex;
        }
        return GardaroPolygonType.None;
    }
}
