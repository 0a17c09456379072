/*
 * Draws a circle on a LineRenderer from string fields for centre, radius and thickness, parsed
 * with invariant culture. V_CIRCLE_DataDraw passes the thickness on, then fills 360 points.
 * CIRCLE_MOVE does the same fill, shifted by the object's x and y position, when IsMove is set.
 */
using Microsoft.Win32;
using System.Security.Cryptography;
using UnityEngine;
using System.Globalization;

public class CIRCLE : ENTITIES
{
    public LineRenderer Line;
    public string CIRCLE_Thickness = "0";
    public string CIRCLE_Point_x = "0";
    public string CIRCLE_Point_Y = "0";
    public string CIRCLE_Point_Z = "0";
    public string CIRCLE_Radius = "0";
    int lan = 360; //切割圆的个数
    /// <summary>
    /// With i up to 359, the last angle is 359 × 0.0175 = 6.2825 rad, just under 2π, so the points
    /// almost close the ring.
    /// </summary>
    float lin = 0.0175f; //弧度 2π/360 = 0.0175f
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 移动（暂未使用）
    /// </summary>
    void CIRCLE_MOVE()
    {
        if (IsMove == true)
        {
            Line.SetVertexCount(lan); //设置绘图点的数量
            for (int i = 0; i < lan; ++i)
            {
                // Each point is the centre plus the radius times the cos or sin of the angle; a
                // non-numeric string makes float.Parse throw.
                float x = float.Parse(CIRCLE_Point_x, CultureInfo.InvariantCulture) + float.Parse(CIRCLE_Radius, CultureInfo.InvariantCulture) * Mathf.Cos(lin * i);
                float y = float.Parse(CIRCLE_Point_Y, CultureInfo.InvariantCulture) + float.Parse(CIRCLE_Radius, CultureInfo.InvariantCulture) * Mathf.Sin(lin * i);
                // Unlike V_CIRCLE_SetRadius, each point is offset by the object's world x and y,
                // and z is forced to 0.
                Line.SetPosition(i, new Vector3(x + gameObject.transform.position.x, y + gameObject.transform.position.y, 0));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置线粗
    /// </summary>
    public void V_CIRCLE_SetTransparent()
    {
        // The string is handed over as it is, without parsing.
        _Thickness = CIRCLE_Thickness;
    }

    /// <summary>
    /// 设置圆
    /// </summary>
    public void V_CIRCLE_SetRadius() //圆环的半径
    {
        // The vertex count has to be set first so that indices 0..359 exist for SetPosition.
        Line.SetVertexCount(lan); //设置绘图点的数量
        for (int i = 0; i < lan; ++i)
        {
            float x = float.Parse(CIRCLE_Point_x, CultureInfo.InvariantCulture) + float.Parse(CIRCLE_Radius, CultureInfo.InvariantCulture) * Mathf.Cos(lin * i);
            float y = float.Parse(CIRCLE_Point_Y, CultureInfo.InvariantCulture) + float.Parse(CIRCLE_Radius, CultureInfo.InvariantCulture) * Mathf.Sin(lin * i);
            // The points are not shifted by the transform; for example, radius "2" at centre (1,0)
            // puts i=0 at (3,0,0).
            Line.SetPosition(i, new Vector3(x, y, 0));
        }
    }

    /// <summary>
    /// 用代码进行调用
    /// </summary>
    public void V_CIRCLE_DataDraw()
    {
        // The thickness is passed on first, and then the points are rebuilt.
        V_CIRCLE_SetTransparent();
        V_CIRCLE_SetRadius();
    }
}
