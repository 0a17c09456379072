/*
 * Builds preset floor-plan outlines as point lists on the XZ plane (y = 0) and loads them into the
 * current canvas. Execute clears the canvas, then picks a builder by the injected event's type and
 * passes it the event's numeric fields; an unmatched type leaves the canvas cleared and empty. The
 * polygon builders accept either a circumradius or a side length, and the side-length versions
 * convert to a radius and delegate. Each builder that produces a shape ends by calling
 * InitDataFromTmp with the vertices in the order they are joined.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using DG.Tweening;
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 生成户型路径的Command
/// </summary>
public class CreateDrawTmpCommand : BaseCommand
{
    /// <summary>
    /// The [Inject] attribute marks this for the injection framework to fill; it carries the shape
    /// type and the numeric parameters read by Execute.
    /// </summary>
    [Inject]
    public CreateDrawTmpEvent _evt;

    public CreateDrawTmpCommand()
    {

    }

    public override void Execute()
    {
        base.Execute();

        // The clear runs before any branch, so a rejected or unmatched request still leaves the
        // canvas empty.
        SunHouseBean.Cur().CanvasBean.Clear();
        switch (_evt.type)
        {
            case CreateDrawTmpEvent.Type.CreateDuobianxingByRadius:
                CreateDuobianxingByRadius(_evt.Count,_evt.Length);
                break;
            case CreateDrawTmpEvent.Type.CreateDuobianxingByBianchang:
                CreateDuobianxingByBianchang(_evt.Count, _evt.Length);
                break;
            case CreateDrawTmpEvent.Type.CreateLxing:
                CreateLxing(_evt.X1, _evt.X2, _evt.Y1,_evt.Y2);
                break;
            case CreateDrawTmpEvent.Type.CreateRectangle:
                CreateRectangle(_evt.Length, _evt.Height);
                break;
            case CreateDrawTmpEvent.Type.CreateAoxing:
                CreateAoxing(_evt.X1, _evt.X2, _evt.X3, _evt.Y1, _evt.Y2);
                break;
            case CreateDrawTmpEvent.Type.CreateTuxing:
                CreateTuxing(_evt.X1, _evt.X2, _evt.X3, _evt.Y1, _evt.Y2);
                break;
            case CreateDrawTmpEvent.Type.CreateUnRegularByBianchang:
                CreateUnRegularByBianchang(_evt.Count, _evt.Length 
                    , _evt.ResCount, _evt.EntentLength);
                break;
            case CreateDrawTmpEvent.Type.CreateUnRegularByRadius:
                CreateUnRegularByRadius(_evt.Count, _evt.Length
                    , _evt.ResCount, _evt.EntentLength);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 通过边数和半径创建多变形(半径指圆心到顶点的距离)
    /// </summary>
    /// <param name="count"> 正几边形</param>
    /// <param name="radius">外接圆的半径</param>
    private void CreateDuobianxingByRadius(int count,float radius)
    {
        // Fewer than three sides cannot form a polygon, so the request is refused with a message
        // and nothing is drawn.
        if (count < 3)
        {
            App.ShowMsg("无法创建边数小于3的户型");
            return;
        }

        // The geometry is computed at 1000 times the input scale and divided back before hand-off,
        // so the output is in the caller's units.
        radius = radius * 1000;

        dispatcher.Dispatch(new ClearHuXingEvent(ClearHuXingEvent.Type.ClearHuXing));

        float angelBei = 360f / count;
        //半圆心角
        float angelBan = angelBei / 2f;
        //得到第一个点
        double x1 = radius * Math.Sin(Mathf.Deg2Rad * angelBan);
        // Worked example: count 4, radius 1 gives a central angle of 90 and a half angle of 45, so
        // x1 = z1 ≈ 707.1 and the first vertex is (707.1, 0, -707.1), about (0.707, 0, -0.707)
        // after scaling back.
        double z1 = radius * Math.Cos(Mathf.Deg2Rad * angelBan);
        Vector3 point1 = new Vector3((float)x1, 0, -(float)z1);
        //得到其余点
        List<Vector3> points = new List<Vector3>();
        points.Add(point1);
        for (int i = 1; i < count; i++)
        {
            // The other vertices are copies of the first vertex rotated about the up axis by whole
            // multiples of the central angle.
            Vector3 pointN = point1.V3RotateAround(Vector3.up, i * angelBei);
            points.Add(pointN);
        }

        for (int i = 0; i < points.Count; i++)
        {
            points[i] = points[i] / 1000;
        }

        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(points);
    }

    /// <summary>
    /// 通过边长创建多边形
    /// </summary>
    private void CreateDuobianxingByBianchang(int count,float bianchang)
    {
        // Worked example: count 4, side 1 gives di = 500 and a half angle of 45, so r = 500 /
        // 0.7071 ≈ 707.1, and 0.7071 is passed on as the radius.
        bianchang = bianchang * 1000;

        float di = bianchang / 2;

        float angelBei = 360f / count;
        //半圆心角
        float angelBan = angelBei / 2f;

        // Circumradius from side length: r = (side / 2) / sin(180 / count). A count below 3 is
        // still rejected by the radius method this calls.
        double r = di / (Math.Sin(Mathf.Deg2Rad * angelBan));

        CreateDuobianxingByRadius(count,(float)r / 1000); 
    }

    /// <summary>
    /// 通过边长创建多变形
    /// </summary>
    private void CreateUnRegularByBianchang(int count,float bianchang, int resCount, float extentLength)
    {
        bianchang = bianchang * 1000;

        float di = bianchang / 2;

        float angelBei = 360f / count;
        //半圆心角
        float angelBan = angelBei / 2f;

        double r = di / (Math.Sin(Mathf.Deg2Rad * angelBan));

        CreateUnRegularByRadius(count, (float)r / 1000, resCount
            , extentLength);
    }




    /// <summary>
    /// 通过边数和半径创建多变形(半径指圆心到顶点的距离)
    /// </summary>
    /// <param name="count"> 正几边形</param>
    /// <param name="radius">外接圆的半径</param>
    private void CreateUnRegularByRadius(int count, float radius,int resCount ,float extentLength)
    {
        // Same guard as the regular polygon: fewer than three sides shows a message and returns
        // before anything is cleared or drawn.
        if (count < 3)
        {
            App.ShowMsg("无法创建边数小于3的户型");
            return;
        }

        radius = radius * 1000;


        dispatcher.Dispatch(new ClearHuXingEvent(ClearHuXingEvent.Type.ClearHuXing));


        extentLength = extentLength * 1000;


        float angelBei = 360f / count;
        //半圆心角
        float angelBan = angelBei / 2f;
        //得到第一个点
        double x1 = radius  * Math.Sin(Mathf.Deg2Rad * angelBan);
        double z1 = radius  * Math.Cos(Mathf.Deg2Rad * angelBan);
        Vector3 point1 = new Vector3((float)x1, 0, -(float)z1);
        //得到其余点
        List<Vector3> points = new List<Vector3>();
        // resPoints keeps the first vertex plus the vertices with index up to resCount, that is
        // resCount + 1 vertices at most, and never more than count.
        List<Vector3> resPoints = new List<Vector3>();
        points.Add(point1);
        resPoints.Add(point1);
        for (int i = 1; i < count; i++)
        {
            Vector3 pointN = point1.V3RotateAround(Vector3.up, i * angelBei);
            points.Add(pointN);

            if (i <= resCount)
            {
                resPoints.Add(pointN);
            }
           
        }

        //相对y轴的角度
        float angel = (resPoints[0] - resPoints[resPoints.Count - 1]).SignedAngleBetween(Vector3.forward, Vector3.up);

        // Each kept vertex is rotated about the up axis by the angle measured between the closing
        // chord (first minus last kept vertex) and Vector3.forward.
        for (int i = 0; i < resPoints.Count; i++)
        {
            Vector3 a = resPoints[i];
            Vector3 b = a.V3RotateAround(Vector3.up, angel);
            resPoints[i] = b;
        }

        // pCount is the vertex count before the temporary closing point is appended.
        int pCount = resPoints.Count;
        // The first vertex is appended so that the edge sum below includes the closing edge; it is
        // removed again right after.
        resPoints.Add(resPoints[0]);

        Vector3 zhongjianxiang = Vector3.zero;
        for (int i = 0; i < resPoints.Count-1; i++)
        {
            zhongjianxiang += resPoints[i+1] - resPoints[i];
        }

        zhongjianxiang *= 1/pCount;

        resPoints.RemoveAt(resPoints.Count-1);

        // A vertical plane through the first and last kept vertices, built from those two and a
        // point one unit above the first.
        Plane bianPlane = new Plane(resPoints[0] + Vector3.up, 
            resPoints[0], resPoints[resPoints.Count-1]);

        Vector3 target = Vector3.right;
        // The extension direction is +X, flipped to -X when the Plane.SameSide test on
        // zhongjianxiang and Vector3.right returns true.
        if (bianPlane.SameSide(zhongjianxiang, Vector3.right))
        {
           target *= -1;
        }


        //延长线
        Vector3 extentLine1 = resPoints[resPoints.Count - 1] 
            + target.normalized * extentLength;

        // The two new points are offset by extentLength from the last and first kept vertices;
        // appended in this order, they close the open arc with two parallel segments joined by a
        // closing edge.
        Vector3 extentLine2 = resPoints[0] 
            + target.normalized * extentLength;


        resPoints.Add(extentLine1);
        resPoints.Add(extentLine2);

        // Undo the 1000 scale applied to radius and extentLength.
        for (int i = 0; i < resPoints.Count; i++)
        {
            resPoints[i] = resPoints[i] / 1000;
        }

        //将房间定位到地图中间
        Vector3 center = resPoints.GetBounds().center;
        // Zeroing y means only a horizontal shift is applied, moving the bounds centre onto the
        // origin.
        center = new Vector3(center.x, 0, center.z);
        for (int i = 0; i < resPoints.Count; i++)
        {
            resPoints[i] -=  center;
        }


        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(resPoints);

    }

    /// <summary>
    /// 创建矩形
    /// </summary>
    private void CreateRectangle(float length,float height)
    {
        // Negating height flips the Z sign of every corner; for length 4 and height 2 the corners
        // are (-2, 0, 1), (2, 0, 1), (2, 0, -1), (-2, 0, -1), centred on the origin.
        height = height * -1f;

        Vector3 point1 = new Vector3(-length * 0.5f, 0, -height * 0.5f);
        Vector3 point2 = new Vector3(length * 0.5f, 0, -height * 0.5f);
        Vector3 point3 = new Vector3(length * 0.5f, 0, height * 0.5f);
        Vector3 point4 = new Vector3(-length * 0.5f, 0, height * 0.5f);

        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(new List<Vector3>() { point1,point2,point3,point4});
    }


    /// <summary>
    /// L-shape from X1, X2, Y1, Y2: for outLen 4, innerLen 1, outHeight 4, innerHeight 1 the XZ
    /// corners are (-2,2), (-1,2), (-1,-1), (2,-1), (2,-2), (-2,-2), a full-height left column
    /// innerLen wide joined to a bottom strip innerHeight tall.
    /// </summary>
    private void CreateLxing(float outLen, float innerLen, float outHeight, float innerHeight)
    {
        outHeight = outHeight * -1f;
        innerHeight = innerHeight * -1f;


        Vector3 point1 = new Vector3(-outLen * 0.5f, 0, -outHeight * 0.5f);
        Vector3 point2 = new Vector3(-outLen * 0.5f + innerLen, 0, -outHeight * 0.5f);
        Vector3 point3 = new Vector3(-outLen * 0.5f + innerLen, 0, +outHeight * 0.5f - innerHeight);
        Vector3 point4 = new Vector3(+outLen * 0.5f, 0, +outHeight * 0.5f - innerHeight);
        Vector3 point5 = new Vector3(outLen * 0.5f, 0, outHeight * 0.5f);
        Vector3 point6 = new Vector3(-outLen * 0.5f, 0, outHeight * 0.5f);

        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(
            new List<Vector3>() { point1, point2, point3,point4,point5,point6});
    }

    /// <summary>
    /// Notched rectangle: a notch innerHeight deep is cut into the +Z edge between x = -sunLen/2 +
    /// leftLen and sunLen/2 - rightLen. For 6, 2, 2, 4, 1 the XZ corners are (-3,2), (-1,2),
    /// (-1,1), (1,1), (1,2), (3,2), (3,-2), (-3,-2).
    /// </summary>
    private void CreateAoxing(float sunLen,float leftLen, float rightLen
        ,float sunHeight,float innerHeight)
    {
        sunHeight = sunHeight * -1f;
        innerHeight = innerHeight * -1f;

        Vector3 point1 = new Vector3(-sunLen * 0.5f, 0, -sunHeight * 0.5f);
        Vector3 point2 = new Vector3(-sunLen * 0.5f + leftLen, 0, -sunHeight * 0.5f);
        Vector3 point3 = new Vector3(-sunLen * 0.5f + leftLen, 0, -sunHeight * 0.5f + innerHeight);
        Vector3 point4 = new Vector3(sunLen * 0.5f - rightLen, 0,- sunHeight * 0.5f + innerHeight);
        Vector3 point5 = new Vector3(sunLen * 0.5f - rightLen, 0, -sunHeight * 0.5f );
        Vector3 point6 = new Vector3(sunLen * 0.5f , 0, -sunHeight * 0.5f );
        Vector3 point7 = new Vector3(sunLen * 0.5f , 0, +sunHeight * 0.5f);
        Vector3 point8 = new Vector3(-sunLen * 0.5f, 0, +sunHeight * 0.5f);

        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(
            new List<Vector3>() { point1, point2, point3, point4, point5, point6
                ,point7,point8});


    }

    /// <summary>
    /// Rectangle with a bump innerHeight tall on its +Z edge between the same x limits; the whole
    /// outline spans sunHeight + innerHeight and is centred in Z. For 6, 2, 2, 4, 2 the XZ corners
    /// are (-3,1), (-1,1), (-1,3), (1,3), (1,1), (3,1), (3,-3), (-3,-3).
    /// </summary>
    private void CreateTuxing(float sunLen, float leftLen, float rightLen
        , float sunHeight, float innerHeight)
    {
        sunHeight = sunHeight * -1f;
        innerHeight = innerHeight * -1f;

        Vector3 point1 = new Vector3(-sunLen * 0.5f, 0, -(sunHeight + innerHeight) * 0.5f+ innerHeight);
        Vector3 point2 = new Vector3(-sunLen * 0.5f + leftLen, 0,
            -(sunHeight + innerHeight) * 0.5f + innerHeight);
        Vector3 point3 = new Vector3(-sunLen * 0.5f + leftLen, 0, 
            -(sunHeight + innerHeight) * 0.5f );
        Vector3 point4 = new Vector3(sunLen * 0.5f - rightLen, 0,
            -(sunHeight + innerHeight) * 0.5f );
        Vector3 point5 = new Vector3(sunLen * 0.5f - rightLen, 0, 
            -(sunHeight + innerHeight) * 0.5f +innerHeight);
        Vector3 point6 = new Vector3(sunLen * 0.5f, 0,
            -(sunHeight + innerHeight) * 0.5f + innerHeight);
        Vector3 point7 = new Vector3(sunLen * 0.5f, 0, (sunHeight + innerHeight) * 0.5f);
        Vector3 point8 = new Vector3(-sunLen * 0.5f, 0, (sunHeight + innerHeight) * 0.5f);

        SunHouseBean.Cur().CanvasBean.InitDataFromTmp(
            new List<Vector3>() { point1, point2, point3, point4, point5, point6
                , point7, point8 });
    }

    /// <summary>
    /// Averages the points by dividing the running sum on the last iteration; an empty list skips
    /// the loop and returns Vector3.zero, boxed as object.
    /// </summary>
    private object GetCenterPoint(List<Vector3> points)
    {
        Vector3 center = Vector3.zero;
        for (int i = 0; i < points.Count; i++)
        {
            center += points[i];
            if (i == points.Count - 1)
            {
                center = center / points.Count;
            }
        }

        return center;
    }

}
