/*
 * Draws a uniform cubic B-spline in a Unity LineRenderer from control points given as strings.
 * StarSpine must run first: it parses the point counts and allocates the arrays and lists. The
 * caller then fills SPLINE_Vertex_x/Y, and V_SPLINE_DataDraw parses them into coeffx/coeffy and
 * samples every segment into xLIST/YLIST. SPLINE_MOVE rewrites the same positions offset by the
 * transform position when the inherited IsMove is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class SPLINE : ENTITIES
{

    public float[] coeffx;
    public float[] coeffy;
    public List<float> xLIST;
    public List<float> YLIST;
    public List<string> Node_value;
    public string[] SPLINE_Vertex_x;
    public string[] SPLINE_Vertex_Y;
    public string[] SPLINE_Fitting_x;
    public string[] SPLINE_Fitting_Y;
    public string SPLINE_Order_Number;
    public string SPLINE_Node;
    public string SPLINE_Control_Points;
    public string SPLINE_FitPoints;//拟合点
    public LineRenderer ling;
    int df = 0;//插补点
    int DE = 0;//控制点

    void Start()
    {
    }
    public void V_SPLINE_DataDraw()
    {
        SetxYPine(SPLINE_Vertex_x, SPLINE_Vertex_Y);
        Byangdiao(coeffx, coeffy);
    }
    void Update()
    {

    }
    /// <summary>
    /// 样条线
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private void Byangdiao(float[] x, float[] y)
    {
        int i;

        int WHEREUBX = 50;
        // Segment i blends control points i-1 to i+2, so the last segment (i = df-1) reads index
        // df+1, and DE must be at least df+2.
        for (i = 1; i < df; i++)
        {
            float MMX;
            float MMY;
            float Fi0;
            float Fi1;
            float Gi0;
            float Gi1;
            float u = 0;
            while (u <= 1)
            {
                // These are the uniform cubic B-spline weights, which sum to 1 for every u; at u =
                // 0 they are 1/6, 4/6, 1/6, 0, so x values 0, 6, 12 give (0+24+12)/6 = 6.
                Fi0 = ((-u * u * u + 3 * u * u - 3 * u + 1f) / 6f);
                Fi1 = ((3 * u * u * u - 6 * u * u + 0 * u + 4) / 6f);
                Gi0 = ((-3 * u * u * u + 3 * u * u + 3 * u + 1) / 6);
                Gi1 = (u * u * u / 6);
                MMX = ((x[i - 1] * Fi0) + (x[i] * Fi1) + (x[i + 1] * Gi0) + (x[i + 2] * Gi1));
                MMY = ((y[i - 1] * Fi0) + (y[i] * Fi1) + (y[i + 1] * Gi0) + (y[i + 2] * Gi1));
                MMX = Mathf.Round(MMX);
                MMY = Mathf.Round(MMY);
                xLIST.Add(MMX);
                YLIST.Add(MMY);
                // Adding 0.02 fifty times in float may land just above or below 1, so each segment
                // yields 50 or 51 samples.
                u += 1.0f / WHEREUBX;
            }
        }
        // The extra slot at index xLIST.Count holds the last control point, and slot 0 is
        // overwritten by the first one, so xLIST[0] itself is never drawn.
        ling.SetVertexCount(xLIST.Count + 1);
        for (int j = 1; j < xLIST.Count; j++)
        {
            ling.SetPosition(j, new Vector3(xLIST[j], YLIST[j], 0));
        }
        ling.SetPosition(0, new Vector3(coeffx[0], coeffy[0], 0f));
        ling.SetPosition(xLIST.Count, new Vector3(coeffx[DE - 1], coeffy[DE - 1], 0f));
    }
    private void SPLINE_MOVE()
    {
        if (IsMove)
        {
            for (int j = 1; j < xLIST.Count; j++)
            {
                ling.SetPosition(j, new Vector3(xLIST[j] + transform.position.x, YLIST[j] + transform.position.y, 0));
            }
            ling.SetPosition(0, new Vector3(coeffx[0] + transform.position.x, coeffy[0] + transform.position.y, 0f));
            ling.SetPosition(xLIST.Count, new Vector3(coeffx[DE - 1] + transform.position.x, coeffy[DE - 1] + transform.position.y, 0f));
        }
    }
    /// <summary>
    /// 初始化样条
    /// </summary>
    public void StarSpine()
    {
        df = int.Parse(SPLINE_FitPoints);//插补点
        // Parsed as a float and truncated, so "4.0" gives 4, while df above must be a plain
        // integer in the current culture.
        DE = (int)float.Parse(SPLINE_Control_Points, CultureInfo.InvariantCulture);//控制点
        SPLINE_Vertex_x = new string[DE];
        SPLINE_Vertex_Y = new string[DE];
        SPLINE_Fitting_x = new string[df];
        SPLINE_Fitting_Y = new string[df];
        coeffx = new float[DE];
        coeffy = new float[DE];
        Node_value = new List<string>();
        xLIST = new List<float>();
        YLIST = new List<float>();
    }
    /// <summary>
    /// Reads the first DE entries of each array and throws if either is shorter or holds null or
    /// non-numeric text.
    /// </summary>
    public void SetxYPine(string[] SPLINE_x, string[] SPLINE_Y)
    {
        for (int i = 0; i < DE; i++)
        {
            coeffx[i] = float.Parse(SPLINE_x[i], CultureInfo.InvariantCulture);
            coeffy[i] = float.Parse(SPLINE_Y[i], CultureInfo.InvariantCulture);
        }
    }
}
