/*
 * Draws a polyline, open or closed, from per-vertex string coordinates. V_PointLangNew sizes the x
 * and y string arrays from the vertex count. Once they are filled, V_LwpolyLine_DataDraw sets the
 * LineRenderer count and allocates vertexArray, then writes each vertex as (x, 0, y), mapping the
 * data's Y onto world Z. A closed line gets one extra position that repeats vertex 0, and the
 * count and marking strings must be set before either method runs.
 */
using UnityEngine;
using System.Globalization;
public class LWPOLYLINE : ENTITIES
{

    /// <summary>
    /// Parallel coordinate arrays indexed by vertex; each must hold at least as many entries as the
    /// vertex count.
    /// </summary>
    public string[] LwpolyLine_Vertex_x;
    public string[] LwpolyLine_Vertex_Y;
    //--------------------变量成员 第一篇--------------------------
    //顶点
    public string LwpolyLine_Vertex = "0";
    //--线的标记
    public string LwpolyLine_The_line_marking = "  0";
    //+++++固定宽度
    public string LwpolyLine_Fixed_Width = "0.0";
    //++++++++高程
    public string LwpolyLine_Elevation = "0";

    //厚度
    public string LwpolyLine_Thickness = "0";

    //顶点编号-------从1开始
    public string LwpolyLine_Vertex_Labeling = "0";

    //起始宽度----------一个数据
    public string LwpolyLine_Star_Width = "0";
    //结束宽度------------一个数据
    public string LwpolyLine_End_Width = "0";
    //+++++凸起------------一个数
    public string LwpolyLine_Convexity = "0";

    public LineRenderer Line;

	/// <summary>
	/// Mirrors the positions written to Line, including the closing copy.
	/// </summary>
	public Vector3[] vertexArray;
    //---------------------------------------

 

    public void V_LwpolyLine_SetTransparent()
    {
        _Thickness = LwpolyLine_Thickness;
    }

    //设置顶点
   
    public void V_LwpolyLine_SetVertex()
    {
        // The marking is compared by exact equality with five spaces followed by 0 (open) or 1
        // (closed). Any other text, the field's default included, matches neither branch, so
        // nothing is sized or drawn.
        if (LwpolyLine_The_line_marking == "     0")
        {
            // Open: exactly count positions. int.Parse throws on a non-integer count, and every
            // use parses it again.
            Line.SetVertexCount(int.Parse(LwpolyLine_Vertex));
            vertexArray = new Vector3[int.Parse(LwpolyLine_Vertex)];

        }
        else if (LwpolyLine_The_line_marking == "     1")
        {
            // Closed: one slot more than the vertex count for the repeated first vertex, e.g. 4
            // vertices give 5 positions.
            Line.SetVertexCount(int.Parse(LwpolyLine_Vertex) + 1);
            vertexArray = new Vector3[int.Parse(LwpolyLine_Vertex) + 1];
        }
    }




    // Update is called once per frame
    void Update()
    {
    }
    private void LWPOLYLINE_MOVE()
    {
        if (IsMove == true)
        {
            if (LwpolyLine_The_line_marking == "     0")
            {
                for (int i = 0; i < int.Parse(LwpolyLine_Vertex); i++)
                {
                    // The moved copy adds the transform's x and z and keeps world Y at 0.
                    Line.SetPosition(i, new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture)+ transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture)+ transform.position.z));
                    vertexArray[i] = new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture) + transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture) + transform.position.z);
                }
            }
            else if (LwpolyLine_The_line_marking == "     1")
            {
                for (int i = 0; i < int.Parse(LwpolyLine_Vertex); i++)
                {
                    Line.SetPosition(i, new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture) + transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture) + transform.position.z));
                    vertexArray[i] = new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture) + transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture) + transform.position.z);
                }
                // The index equal to the count is the closing slot, filled from vertex 0.
                Line.SetPosition(int.Parse(LwpolyLine_Vertex), new Vector3(float.Parse(LwpolyLine_Vertex_x[0], CultureInfo.InvariantCulture) + transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[0], CultureInfo.InvariantCulture) + transform.position.z));
                vertexArray[int.Parse(LwpolyLine_Vertex)] = new Vector3(float.Parse(LwpolyLine_Vertex_x[0], CultureInfo.InvariantCulture) + transform.position.x, 0, float.Parse(LwpolyLine_Vertex_Y[0], CultureInfo.InvariantCulture) + transform.position.z);
            }
        }
    }

    //顶点
    public  void V_PointLangNew()
    {
        if (LwpolyLine_The_line_marking == "     0")
        {
           
            LwpolyLine_Vertex_x = new string[int.Parse(LwpolyLine_Vertex)];
            LwpolyLine_Vertex_Y = new string[int.Parse(LwpolyLine_Vertex)];
        }
        else if (LwpolyLine_The_line_marking == "     1")
        {
         
            // Closed arrays get count + 1 slots, but the drawing loops here read only indices
            // below the count, plus index 0.
            LwpolyLine_Vertex_x = new string[int.Parse(LwpolyLine_Vertex) + 1];
            LwpolyLine_Vertex_Y = new string[int.Parse(LwpolyLine_Vertex)+1];
        }


    }


    //固定宽度
    public void V_LwpolyLine__SetFixed_Width()
    {

    }
    //高程
    public void V_LwpolyLine__SetElevation()
    {

    }


    //顶点 x y
    public void V_LwpolyLine__SetVertex_xY()
    {
        if (LwpolyLine_The_line_marking == "     0")
        {
            for (int i = 0; i < int.Parse(LwpolyLine_Vertex); i++)
            {
                // Data Y is placed on world Z, and world Y stays 0.
                Line.SetPosition(i, new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture),0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture)));
                vertexArray[i] = new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture), 0,float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture));
            }
        }
        else if (LwpolyLine_The_line_marking == "     1")
        {
           
            for (int i = 0; i < int.Parse(LwpolyLine_Vertex); i++)
            {
                Line.SetPosition(i, new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture), 0,float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture)));
                vertexArray[i] = new Vector3(float.Parse(LwpolyLine_Vertex_x[i], CultureInfo.InvariantCulture), 0, float.Parse(LwpolyLine_Vertex_Y[i], CultureInfo.InvariantCulture));
            }
            // Closes the loop by repeating vertex 0 at the last index.
            Line.SetPosition(int.Parse(LwpolyLine_Vertex), new Vector3(float.Parse(LwpolyLine_Vertex_x[0], CultureInfo.InvariantCulture), 0,float.Parse(LwpolyLine_Vertex_Y[0], CultureInfo.InvariantCulture)));
            vertexArray[int.Parse(LwpolyLine_Vertex)] = new Vector3(float.Parse(LwpolyLine_Vertex_x[0], CultureInfo.InvariantCulture), 0,float.Parse(LwpolyLine_Vertex_Y[0], CultureInfo.InvariantCulture));
        }

    }

    //顶点编号
    public void V_LwpolyLine__SetVertex_Labeling()
    {

    }
    //起始宽度
    public void V_LwpolyLine__SetStar_Width()
    {

    }
    //结束宽度
    public void V_LwpolyLine__SetEnd_Width()
    {

    }
    //凸度
    public void V_LwpolyLine__SetConvexity()
    {

    }

    //--------------------变量成员 第二篇--------------------------

    public void V_LwpolyLine_DataDraw()
    {
     
        // Must run first, because it sets the renderer count and allocates vertexArray, which the
        // next call indexes.
        V_LwpolyLine_SetVertex();//顶点分配数量 
         V_LwpolyLine__SetVertex_xY();

    }

}
