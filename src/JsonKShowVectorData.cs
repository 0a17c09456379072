/*
 * Serializable data holders and point-to-text encoders. JsonKShowVectorData gathers areas as lists
 * of encoded strings, plus an arch area, a setting and a shelter string. JsonKShowBar,
 * JsonKShowArcBar, ShelterPt and JsonKFrameArc each turn their points into "x,y;x,y" text through
 * VirtualCCHelper.KshowRoundM. Before that, JsonKFrameArc fills four extra points on the circle
 * through its first, middle and last points. Vector3 inputs are flattened by dropping z.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JsonKShowVectorData {

    //Json数据类
    [SerializeField]
    public JsonKShowArchArea archArea;

    [SerializeField]
    public List<string> barArea;

    [SerializeField]
    public List<string> hingeArea;

    [SerializeField]
    public List<string> lockArea;

    [SerializeField]
    public List<string> screenArea;

    [SerializeField]
    public List<string> arcBarArea;

    [SerializeField]
    public JsonKShowSetting setting;

    [SerializeField]
    public string shelter;

    public JsonKShowVectorData()
    {
        // All lists and the setting start empty; archArea and shelter stay null.
        barArea = new List<string>();

        hingeArea = new List<string>();

        lockArea = new List<string>();

        screenArea = new List<string>();

        arcBarArea = new List<string>();

        setting =new JsonKShowSetting();
    }

    /// <summary>
    /// barArea and archArea take the given mullions and arch area; the other lists stay null.
    /// </summary>
    public JsonKShowVectorData(List<string> _mullions,JsonKShowSetting _setting, JsonKShowArchArea _archArea)
    {
        barArea = _mullions;

        setting = _setting;

        archArea = _archArea;
    }

}

//分格类
[System.Serializable]
public class JsonKShowBar{

    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;

    public JsonKShowBar()
    {
    }

    public JsonKShowBar(Vector2 p1M,Vector2 p2M,Vector2 p3M,Vector2 p4M)
    {
        p1 = p1M;
        p2 = p2M;
        p3 = p3M;
        p4 = p4M;
    }

    public JsonKShowBar(Vector3 p1M, Vector3 p2M, Vector3 p3M, Vector3 p4M)
    {
        p1 = new Vector2(p1M.x, p1M.y);
        p2 = new Vector2(p2M.x, p2M.y);
        p3 = new Vector2(p3M.x, p3M.y);
        p4 = new Vector2(p4M.x, p4M.y);
    }


    public string ToKShowString() {

        // Four points as "x1,y1;x2,y2;x3,y3;x4,y4" with no trailing separator, each value passed
        // through KshowRoundM.
        return Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.y);
    }
}

//弧形分格
[System.Serializable]

public class JsonKShowArcBar
{

    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;
    public Vector2 p5;

    public JsonKShowArcBar()
    {
    }

    public JsonKShowArcBar(Vector2 p1M, Vector2 p2M, Vector2 p3M, Vector2 p4M, Vector2 p5M)
    {
        p1 = p1M;
        p2 = p2M;
        p3 = p3M;
        p4 = p4M;
        p5 = p5M;
    }

    public JsonKShowArcBar(Vector3 p1M, Vector3 p2M, Vector3 p3M, Vector3 p4M,Vector3 p5M)
    {
        p1 = new Vector2(p1M.x, p1M.y);
        p2 = new Vector2(p2M.x, p2M.y);
        p3 = new Vector2(p3M.x, p3M.y);
        p4 = new Vector2(p4M.x, p4M.y);
        p5 = new Vector2(p5M.x, p5M.y);
    }

    public string ToKShowString()
    {

        // Same format with five points.
        return Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p5.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p5.y);
    }
}

//百叶类
public class ShelterPt {

    /// <summary>
    /// Open list of points of any length.
    /// </summary>
    public List<Vector2> ptList;

    public ShelterPt()
    {
        ptList = new List<Vector2>();
    }

    public string ToKShowString()
    {
        // Unlike the bar encoders, every point is followed by ";", so two points give
        // "x1,y1;x2,y2;" and an empty list gives an empty string.
        string value = string.Empty;

        ptList.ForEach(x => { value += (Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(x.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(x.y) + ";"); });

        return value;
    }

}


//圆弧
[System.Serializable]

public class JsonKFrameArc
{

    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;
    public Vector2 p5;
    public Vector2 p6;
    public Vector2 p7;


    public JsonKFrameArc()
    {
    }

    /// <summary>
    /// Only the start, middle and end points are given; CalPos derives p2, p3, p5 and p6, while p4
    /// stays as passed.
    /// </summary>
    public JsonKFrameArc(Vector2 p1M, Vector2 p4M,Vector2 p7M)
    {
        p1 = p1M;
        p4 = p4M;
        p7 = p7M;

        CalPos();
    }

    public JsonKFrameArc(Vector3 p1M, Vector3 p4M,Vector3 p7M)
    {
        p1 = new Vector2(p1M.x, p1M.y);
        p4 = new Vector2(p4M.x, p4M.y);
        p7 = new Vector2(p7M.x, p7M.y);

        CalPos();
    }

    void CalPos()
    {
        Vector2 startPt = p1;

        Vector2 middlePt = p4;

        Vector2 endPt = p7;

        // Centre of the circle through the three points; the radius is taken to the middle point.
        Vector2 centerPt = Assets.Scripts.Comm.VirtualCCHelper.GetArcCenterPt(startPt, middlePt, endPt);

        var _r = Vector2.Distance(centerPt, middlePt);

        var standardPt = startPt - centerPt;

        var endVec = endPt - centerPt;

        Vector2 vec = new Vector2(1, 0);

        // Angles of the start and end radii measured from the +x axis, in degrees, since they are
        // converted to radians below.
        var startAngle = Assets.Scripts.Comm.VirtualCCHelper.AngleBetween(vec, standardPt);

        var endAngle = Assets.Scripts.Comm.VirtualCCHelper.AngleBetween(vec, endVec);

        var angle = Math.Abs(startAngle - endAngle);

        // The angular span is split into six equal steps, giving seven slots for p1 to p7; slot 4
        // would fall at endAngle plus 3 steps but keeps the supplied middle point.
        var angleStep = angle / (6);

        // Points are stepped counterclockwise from the end angle, so they lie between p7 and p1
        // when the start angle exceeds the end angle. Example: a unit circle at the origin with
        // start 180 and end 0 gives a 30 degree step, with p2 at 150 degrees (-0.866, 0.5), p3 at
        // 120, p5 at 60 and p6 at 30 degrees (0.866, 0.5).
        Vector2 pt2 = new Vector2((float)(_r * Math.Cos(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 5 * angleStep))), (float)(_r * Math.Sin(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 5 * angleStep)))) 
                                  + centerPt;

        Vector2 pt3 = new Vector2((float)(_r * Math.Cos(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 4 * angleStep))), (float)(_r * Math.Sin(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 4 * angleStep))))
                                  + centerPt;

        Vector2 pt5 = new Vector2((float)(_r * Math.Cos(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 2 * angleStep))), (float)(_r * Math.Sin(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 2 * angleStep))))
                                  + centerPt;

        Vector2 pt6 = new Vector2((float)(_r * Math.Cos(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 1 * angleStep))), (float)(_r * Math.Sin(Assets.Scripts.Comm.VirtualCCHelper.ConvertDegreesToRadians(endAngle + 1 * angleStep))))
                                  + centerPt;

        p2 = pt2;

        p3 = pt3;

        p5 = pt5;

        p6 = pt6;

    }

    public string ToKShowString()
    {

        // Seven points in order p1 to p7, in the same format as the bar encoders.
        return Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p1.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p2.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p3.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p4.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p5.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p5.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p6.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p6.y) + ";"
               + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p7.x) + "," + Assets.Scripts.Comm.VirtualCCHelper.KshowRoundM(p7.y);

    }
}
