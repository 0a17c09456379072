/*
 * Draws one straight segment from string start and end coordinates. V_Line_DataDraw parses the
 * strings into the cached start and end vectors through V_Startend, copies the thickness, then
 * writes the vectors as vertices 0 and 1. V_Startend must come before V_Line_SetPoint, which only
 * reads the cached vectors.
 */
using UnityEngine;
using System.Globalization;

public class LINE : ENTITIES {
    //--------------------变量成员 第一篇--------------------------
    public LineRenderer Line;
    /// <summary>
    /// Cached parsed endpoints, refreshed only by V_Startend.
    /// </summary>
    private  Vector3 start;
    private   Vector3 end;
    //厚度
    public string Line_Thickness = "0";
    //起始点x 
    public string Line_Start_x = "0";
    //起始点y 
    public string Line_Start_Y = "0";
    //起始点z 
    public string Line_Start_Z = "0";
    //终点x 
    public string Line_Endpoint_x = "0";
    //终点Y  
    public string Line_Endpoint_Y = "0";
    //终点z 
    public string Line_Endpoint_Z = "0";
    //长度
    public string Line_Length = "0";
    //休息眼光点
    public string Line_PointOfView = "0";
    private void LINE_MOVE()
    {
        if (IsMove == true)
        {
            V_Startend();
            // When moving, each endpoint is offset by the transform's x and y, and its Z is
            // replaced by 0.
            Line.SetPosition(0, new Vector3(start.x + transform.position.x, start.y + transform.position.y, 0));
            Line.SetPosition(1, new Vector3(end.x + transform.position.x, end.y + transform.position.y, 0));
        }
    }
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
    }
    //设置厚度
    public void V_Line_SetTransparent()
    {
        _Thickness = Line_Thickness;
    }
    //长度
    public void V_Line_SetLength()
    {
    }
    //休息眼光点
    public void V_Line_SetPointOfView()
    {
    }
    //起始点终点
    public void V_Line_SetPoint()
    {
        // No vertex count is set here, so the LineRenderer must already have at least two
        // positions.
        Line.SetPosition(0, start);
        Line.SetPosition(1, end);
    }
    private void V_Startend()
    {
        float Line_Start_xs = float.Parse(Line_Start_x, CultureInfo.InvariantCulture);
        float Line_Start_ys = float.Parse(Line_Start_Y, CultureInfo.InvariantCulture);
        float Line_Start_zs = float.Parse(Line_Start_Z, CultureInfo.InvariantCulture);
        float Line_Endpoint_xs = float.Parse(Line_Endpoint_x, CultureInfo.InvariantCulture);
        float Line_Endpoint_ys = float.Parse(Line_Endpoint_Y, CultureInfo.InvariantCulture);
        float Line_Endpoint_zs = float.Parse(Line_Endpoint_Z, CultureInfo.InvariantCulture);
        start = new Vector3(Line_Start_xs, Line_Start_ys, Line_Start_zs);//起点
        end = new Vector3(Line_Endpoint_xs, Line_Endpoint_ys, Line_Endpoint_zs);//终点
    }
    //--------------------变量成员 第二篇--------------------------
    public void V_Line_DataDraw()
    {
        V_Startend();
        V_Line_SetTransparent();//设置厚度
        V_Line_SetLength();//长度        
        V_Line_SetPointOfView();//休息眼光点
        V_Line_SetPoint();//起始点        
     
    }
}
