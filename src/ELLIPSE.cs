/*
 * Turns string ellipse data into a sampled outline on a LineRenderer. V_ELLIPSE_DataDraw copies
 * the thickness, then V_ELLIPSE_SetRadius parses the centre, the major-axis endpoint, the axis
 * ratio and the start and end parameters. From these it derives both semi-axes, the tilt and the
 * swept degree count, and writes one vertex per degree, rotated about the centre. ELLIPSE_MOVE
 * reuses the start, lan and JIAnger fields that SetRadius stores, so it depends on SetRadius
 * having run first.
 */
using UnityEngine;
using System.Globalization;
public class ELLIPSE : ENTITIES
{

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }

    //--------------------变量成员 第一篇--------------------------
    public float ELLIPSE_CRadius;//长径   
    public float ELLIPSE_DRadius;//短径
    public float ELLIPSE_Start_angle;
    public float ELLIPSE_End_angle;
    public LineRenderer Line;
    /// <summary>
    /// start holds the first sampled degree, JIAnger the tilt in radians and AbOuJiao the same tilt
    /// in degrees; V_ELLIPSE_SetRadius sets all three.
    /// </summary>
    private int start = 0;//刚开始旋转的角度
    private float JIAnger = 0;//        
    private float AbOuJiao = 0;//    
    //厚度
    public string ELLIPSE_Thickness = "0";
    // 中心点x    
    public string ELLIPSE_Vertex_x="0";
    //中心点Y
    public string ELLIPSE_Vertex_Y = "0";
    //中心点Z
    public string ELLIPSE_Vertex_Z = "0";
    //长轴端点x 
    public string ELLIPSE_Endpoint_x = "0";
    //长轴端点y
    public string ELLIPSE_Endpoint_Y = "0";
    //长轴端点z
    public string ELLIPSE_Endpoint_Z = "0";
    //轴比（半径比）
    public string ELLIPSE_RadiusProportion = "0";
    //开始参数
    public string ELLIPSE_Parameter_Start_angle = "0";
    //结束参数
    public string ELLIPSE_Parameter_End_angle = "0";
    //转为角度--> 度
    private int lan=360;//刚开始的角度
    /// <summary>
    /// Approximate radians per degree (pi/180 is about 0.01745); each loop index stands for one
    /// degree.
    /// </summary>
    private float lin=0.0175f;

    //设置椭圆厚度
    public void V_ELLIPSE_SetTransparent()
    {
        _Thickness = ELLIPSE_Thickness;
    }

    //万万不可以实时更新
    //椭圆运动
   private void ELLIPSE_MOVE()
    {
        // IsMove is a static flag shared by every entity. The redraw adds the transform's x and y
        // to each vertex and writes Z as 0.
        if (IsMove == true)
        {
          
           float X = float.Parse(ELLIPSE_Vertex_x, CultureInfo.InvariantCulture);
            float Y = float.Parse(ELLIPSE_Vertex_Y, CultureInfo.InvariantCulture);

            // 绘制椭圆
            for (int i = 0; i < Mathf.Abs(lan); i++)
            {

                float x = X + ELLIPSE_CRadius * Mathf.Cos(lin * (i + start));
                float y = Y + ELLIPSE_DRadius * Mathf.Sin(lin * (i + start));
                //设置椭圆旋转的角度                                                                       
                float newX = (x - X) * Mathf.Cos(JIAnger) - (y - Y) * Mathf.Sin(JIAnger);
                float newY = (x - X) * Mathf.Sin(JIAnger) + (y - Y) * Mathf.Cos(JIAnger);
                // 设置椭圆顶点位置  
                Line.SetPosition(i, new Vector3(newX + X + transform.position.x, newY + Y + transform.position.y, 0));
            }

        }
    }
    
    //计算椭圆半径并绘制椭圆
    public void V_ELLIPSE_SetRadius()
    {
        float Contro2IINTx = float.Parse(ELLIPSE_Endpoint_x, CultureInfo.InvariantCulture);//得到【2】【3】控制的数值来自参数设置
        float Contro2INTY = float.Parse(ELLIPSE_Endpoint_Y, CultureInfo.InvariantCulture);
        float Cortro5INT = float.Parse(ELLIPSE_RadiusProportion, CultureInfo.InvariantCulture);
        float Contro10INT = float.Parse(ELLIPSE_Parameter_Start_angle, CultureInfo.InvariantCulture);
        float Contro11INT = float.Parse(ELLIPSE_Parameter_End_angle, CultureInfo.InvariantCulture);

        // Parameters are read as radians and scaled by 180/pi into degrees.
        ELLIPSE_Start_angle = Contro10INT *57.29578f;
        ELLIPSE_End_angle = Contro11INT * 57.29578f;
        // The endpoint is treated as a vector from the centre, so its length is the semi-major
        // axis. For example, (3,4) gives 5, and a ratio of 0.5 then gives a semi-minor axis of
        // 2.5.
        ELLIPSE_CRadius = Mathf.Sqrt(Contro2IINTx * Contro2IINTx + Contro2INTY * Contro2INTY);//长径=书上
        ELLIPSE_DRadius = ELLIPSE_CRadius * Cortro5INT;//根据半径比计算短径
                                                       //利用反三角计算角度
                                                       ///**  ①反余旋（arcos）  -- 弧度
                                                       //②反正弦 （arcsin）---弧度
                                                       //③反正切（arctan）--- 弧度
                                                       //④反余切（arccot）---弧度
                                                       //tan（x）=1/cot（x）

        //考虑坐标轴的坐标方向
        AbOuJiao = Mathf.Atan2(Contro2INTY, Contro2IINTx) * 57.29578f;
        // Converts the tilt back to radians for Cos and Sin; e.g. endpoint (0,5) gives 90 degrees,
        // then about 1.575.
        JIAnger = lin * AbOuJiao;//角度
        // lan is the swept angle in whole degrees, and it wraps through 360 when the start passes
        // the end, e.g. start 300 and end 60 give 120. Equal angles give 0 and no vertices.
        if (ELLIPSE_Start_angle > ELLIPSE_End_angle)
        {
            lan = (int)(360 - ELLIPSE_Start_angle + ELLIPSE_End_angle);
        }
        else
        {
            lan = (int)(ELLIPSE_End_angle - ELLIPSE_Start_angle);
        }
        // The int cast truncates the start angle toward zero.
        start = (int)ELLIPSE_Start_angle;
        // One vertex per degree: vertex i sits at start + i degrees, so the last one lands one
        // degree before start + lan.
        Line.SetVertexCount(Mathf.Abs(lan));
        // 设置椭圆往X轴正方向平移的距离
        float X = float.Parse(ELLIPSE_Vertex_x, CultureInfo.InvariantCulture);
        float Y = float.Parse(ELLIPSE_Vertex_Y, CultureInfo.InvariantCulture);

        // 绘制椭圆
        for (int i = 0; i < Mathf.Abs(lan); i++)
        {
            // Unrotated point on the axis-aligned ellipse around the centre (X, Y).
            float x = X + ELLIPSE_CRadius * Mathf.Cos(lin * (i + start));
            float y = Y + ELLIPSE_DRadius * Mathf.Sin(lin * (i + start));
            //设置椭圆旋转的角度
            float newX = (x - X) * Mathf.Cos(JIAnger) - (y - Y) * Mathf.Sin(JIAnger);
            float newY = (x - X) * Mathf.Sin(JIAnger) + (y - Y) * Mathf.Cos(JIAnger);
            Line.SetPosition(i, new Vector3(newX + X, newY + Y, 0)); // 设置椭圆顶点位置
        }
    }

    //--------------------变量成员 第二篇--------------------------
    public void V_ELLIPSE_DataDraw()
    {
        V_ELLIPSE_SetTransparent();//椭圆            
        V_ELLIPSE_SetRadius();
       
    }
}
