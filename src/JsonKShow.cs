/*
 * Holds the shapes written out in KShow form: a four-point outline that formats itself as one
 * coordinate string, the overall window size settings, and an arch's start point, end point and
 * height. JsonKShowSetting keeps its sizes in fields hidden from Newtonsoft.Json and exposes them
 * through snake_case read-only properties, which are what the serializer writes.
 */
using Assets.Scripts.Comm;
using System;
using UnityEngine;

/// <summary>
/// 立面轮廓坐标 ex: Index.CC3500012
/// </summary>
[Serializable]
public class JsonKShowRectangle
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;

    /// <summary>
    /// Parameterless constructor lets a deserializer create the object; all four points then start
    /// as zero vectors.
    /// </summary>
    public JsonKShowRectangle() { }

    public JsonKShowRectangle(Vector2 p1M, Vector2 p2M, Vector2 p3M, Vector2 p4M)
    {
        p1 = p1M;
        p2 = p2M;
        p3 = p3M;
        p4 = p4M;
    }

    /// <summary>
    /// Overload for Vector3 input; each point keeps only its x and y.
    /// </summary>
    public JsonKShowRectangle(Vector3 p1M, Vector3 p2M, Vector3 p3M, Vector3 p4M)
    {
        p1 = new Vector2(p1M.x, p1M.y);
        p2 = new Vector2(p2M.x, p2M.y);
        p3 = new Vector2(p3M.x, p3M.y);
        p4 = new Vector2(p4M.x, p4M.y);
    }

    /// <summary>
    /// Passes every coordinate through KshowRoundM and joins them as "x,y;x,y;x,y;x,y" in order p1
    /// to p4, with no trailing separator.
    /// </summary>
    public string ToKShowString()
    {
        return string.Concat(
            VirtualCCHelper.KshowRoundM(p1.x), ",", VirtualCCHelper.KshowRoundM(p1.y), ";",
            VirtualCCHelper.KshowRoundM(p2.x), ",", VirtualCCHelper.KshowRoundM(p2.y), ";",
            VirtualCCHelper.KshowRoundM(p3.x), ",", VirtualCCHelper.KshowRoundM(p3.y), ";",
            VirtualCCHelper.KshowRoundM(p4.x), ",", VirtualCCHelper.KshowRoundM(p4.y));
    }
}

/// <summary>
/// 整体窗型设置属性
/// </summary>
[Serializable]
public class JsonKShowSetting
{
    [Newtonsoft.Json.JsonIgnore]
    public float frameWidth; //窗框

    [Newtonsoft.Json.JsonIgnore]
    public float mullionWidth; //中梃

    [Newtonsoft.Json.JsonIgnore]
    public float totalHeight; //总高

    /// <summary>
    /// 半边
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public float leafWidth; //扇宽

    [Newtonsoft.Json.JsonIgnore]
    public float totalWidth; //总宽


    public JsonKShowSetting() { }

    /// <summary>
    /// Argument fixed_window_bar_width lands in frameWidth and frame_bar_width in mullionWidth,
    /// matching the property names below.
    /// </summary>
    public JsonKShowSetting(float fixed_window_bar_width, float frame_bar_width, float height, float leaf_bar_width, float width)
    {
        frameWidth = fixed_window_bar_width;
        mullionWidth = frame_bar_width;
        totalHeight = height;
        leafWidth = leaf_bar_width;
        totalWidth = width;
    }
    /// <summary>
    /// The three widths are written as strings through float.ToString, which follows the current
    /// culture, while height and width stay numbers.
    /// </summary>
    public string fixed_window_bar_width => frameWidth.ToString();
    public string frame_bar_width => mullionWidth.ToString();
    public float height => totalHeight;
    public string leaf_bar_width => leafWidth.ToString();
    public float width => totalWidth;
}

/// <summary>
/// 拱-弓形help="弓形的起始坐标 ex: Index.CC3600121"
/// </summary>
[Serializable] 
public class JsonKShowArchArea
{
    public string endPoint;

    public float? height;
    public string startPoint;

    /// <summary>
    /// Arguments come as endPoint, startPoint, height, not in field order; height may be null.
    /// </summary>
    public JsonKShowArchArea(string endPoint, string startPoint, float? height)
    {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.height = height;
    }
}
