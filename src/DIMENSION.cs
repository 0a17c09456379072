/*
 * Stores one dimension annotation as strings and draws it as a four-point line with a rotated
 * numeric label. V_DIMENSION_DataDraw parses every coordinate string with the invariant culture
 * and derives a fourth corner point. It then hands all points, the text position, the angle and
 * the measurement to LineRendererxY, which writes the LineRenderer vertices and sets the TextMesh
 * position, rotation and text. The public string fields must be filled, and line and text
 * assigned, before V_DIMENSION_DataDraw is called. Any field that is not a number makes
 * float.Parse throw.
 */
using UnityEngine;
using System.Globalization;
//*********************2018年3月22日*********************************//
//公差与尺寸标注                  //
public class DIMENSION : ENTITIES
{
    void Start () {
		
	}

    void Update () {
    }
    //--------------------变量成员 第一篇--------------------------
    public LineRenderer line;
    public TextMesh text;
     //图纸空间
     public string space = "0";
     //②叠层的name-------------------------------------------注意***********
     public string Block_Name = "0";
     //③用于定义尺寸线的点的x------------------------------- 
     public string Definition_Pointx = "0";
     //③用于定义尺寸线的点的Y-------------------------------
     public string Definition_PointY = "0";
     //④用于定义尺寸线的点的Z-------------------------------
     public string Definition_PointZ = "0";
     //⑤尺寸文字的中点x--------------------------------------
     public string Text_of_the_midpointx = "0";
     //⑤尺寸文字的中点Y--------------------------------------
     public string Text_of_the_midpointY = "0";
     //⑤尺寸文字的中点Z--------------------------------------
     public string Text_of_the_midpointZ = "0";
     //尺寸标注的类型
     public string The_type_of_annotation = "0";
     //附着点---------------------------------------------
     public string Attachment_point = "0";
     //尺寸的实际测量结果
     public string The_actual_measurement_results = "0";
     //标注样式名称.开始
     public string Dimension_style_name = "0";
     //线性或角度点x-----------初始点--------------------------------------------------------------
     public string Linear_and_angle_pointsx = "0";
     //线性或角度点Y-------------------------------
     public string Linear_and_angle_pointsY = "0";
     //线性或角度点Z-------------------------------
     public string Linear_and_angle_pointsZ = "0";
     //线性或角度1点x----------结束点----------------------------
     public string Linear_and_angle1_pointsx = "0";
     //线性或角度1点Y-------------------------------
     public string Linear_and_angle1_pointsY = "0";
     //线性或角度1点Z-------------------------------
     public string Linear_and_angle1_pointsZ = "0";
     //角度点-------------------------------------------
     public string Angle_points = "0.0";
     //-----------------------------3月21日-----------------------------------
     public void LineRendererxY(
    float x, float y, float z, float xh, float yh, float zh, float x1, float y1, float z1, float x1h, float y1h, float z1h,
    //初始点，结束点
    float wordx, float wordY, float wordZ, float Angle,
    //文字的位置          ---4月22日-
    string measurement)
    {//传递测试数值，    ---4月22日-
        // The four vertices form one open polyline in argument order: first point, derived corner,
        // definition point, second point. The count must be set before SetPosition so that indices
        // 0 to 3 exist.
        line.SetVertexCount(4);
        line.SetPosition(0, new Vector3(x, y, z));
        line.SetPosition(1, new Vector3(xh, yh, zh));
        line.SetPosition(2, new Vector3(x1, y1, z1));
        line.SetPosition(3, new Vector3(x1h, y1h, z1h));
        text.transform.position = new Vector3(wordx, wordY, wordZ);//&&&&&&&&&&&&&&& 传递文字的位置
        // Only the Z axis is rotated, by Angle read as degrees, so the label turns within the XY
        // plane.
        text.transform.localEulerAngles = new Vector3(0,0, Angle);
          // float.Parse throws on an empty or non-numeric measurement.
          float measurementff  = float.Parse(measurement, CultureInfo.InvariantCulture);//---4月22日-
        // Formats with two decimals, e.g. 3.14159 becomes 3.14. Unlike the parse, this formatting
        // uses the current culture, so the decimal separator follows the machine settings.
        text.text = measurementff.ToString("f2");//&&&&&&&&&&&&&&传递值测量值保留两位小数
    }
      //--------------------变量成员 第二篇--------------------------
     public void V_DIMENSION_DataDraw()
    {
        float Linear_and_angle_pointsINorx = float.Parse(Linear_and_angle_pointsx, CultureInfo.InvariantCulture);//线性或角度点初始点x
        float Linear_and_angle_pointsINory = float.Parse(Linear_and_angle_pointsY, CultureInfo.InvariantCulture);//线性或角度点初始点y
        float Linear_and_angle_pointsINorZ = float.Parse(Linear_and_angle_pointsZ, CultureInfo.InvariantCulture);//线性或角度点初始点Z
        float Linear_and_angle1_pointsENDx; //线性或角度结束点x
        float Linear_and_angle1_pointsENDy; //线性或角度结束点y
        float Linear_and_angle1_pointsENDZ; //线性或角度结束点Z
       float Linear_and_angle1_pointsINORx=float.Parse(Definition_Pointx, CultureInfo.InvariantCulture);//线性或角度初始点x
        float Linear_and_angle1_pointsINORy = float.Parse(Definition_PointY, CultureInfo.InvariantCulture);//线性或角度初始ry
        float Linear_and_angle1_pointsINORZ = float.Parse(Definition_PointZ, CultureInfo.InvariantCulture);//线性或角度初始Rz
        // The this. prefix is required because the local shares the field's name; without it the
        // initializer would refer to the local being declared.
        float Linear_and_angle1_pointsx = float.Parse(this.Linear_and_angle1_pointsx, CultureInfo.InvariantCulture);//线性或角度1点x
        float Linear_and_angle1_pointsY = float.Parse(this.Linear_and_angle1_pointsY, CultureInfo.InvariantCulture);//线性或角度1点Y
        float Linear_and_angle1_pointsZ = float.Parse(this.Linear_and_angle1_pointsZ, CultureInfo.InvariantCulture);//线性或角度1点Z
        float Text_of_the_midpointxx = float.Parse(Text_of_the_midpointx, CultureInfo.InvariantCulture);//尺寸文字的中点x
        float Text_of_the_midpointZz = float.Parse(Text_of_the_midpointZ, CultureInfo.InvariantCulture);//尺寸文字的中点Z
        float Text_of_the_midpointYy = float.Parse(Text_of_the_midpointY, CultureInfo.InvariantCulture);//尺寸文字的中点Y
                                                                         //
        Linear_and_angle1_pointsENDx = Linear_and_angle1_pointsINORx - Linear_and_angle1_pointsx + Linear_and_angle_pointsINorx;
        // With the x line above, the corner is the first point moved by the offset from the second
        // point to the definition point, so the four vertices form a parallelogram. For example,
        // definition (10,5), second (10,0) and first (0,0) give corner (0,5).
        Linear_and_angle1_pointsENDy = Linear_and_angle1_pointsINORy - Linear_and_angle1_pointsY + Linear_and_angle_pointsINory;
        // The corner's Z comes from the text midpoint Z rather than from any point Z, and
        // subtracting 0 changes nothing.
        Linear_and_angle1_pointsENDZ = float.Parse(Text_of_the_midpointZ, CultureInfo.InvariantCulture) - 0;
        //部分控制-------------------------------------------------
        if (Angle_points == string.Empty)
        {
            // An empty angle is written back into the field as 0.0, so the parse below succeeds
            // and later calls see the same value.
            Angle_points = "0.0";
        }//
        // Passed straight to the label's Z rotation.
        float AngleF = float.Parse(Angle_points, CultureInfo.InvariantCulture);//角度
        // The first four coordinate triples become vertices 0 to 3 in the order listed, followed
        // by the text position, the angle and the raw measurement string.
        LineRendererxY(
          Linear_and_angle_pointsINorx,//线性或角度点初始点x
          Linear_and_angle_pointsINory,//线性或角度点初始点y
        Linear_and_angle_pointsINorZ,//线性或角度点初始点z    
        Linear_and_angle1_pointsENDx,//线性或角度结束点x
        Linear_and_angle1_pointsENDy,//线性或角度结束点y
        Linear_and_angle1_pointsENDZ, //线性或角度结束点Z
        Linear_and_angle1_pointsINORx, //线性或角度初始点x
        Linear_and_angle1_pointsINORy, //线性或角度初始ry
        Linear_and_angle1_pointsINORZ,//线性或角度初始Rz
        Linear_and_angle1_pointsx,//线性或角度1点x
        Linear_and_angle1_pointsY,//线性或角度1点Y
        Linear_and_angle1_pointsZ,//线性或角度1点Z

      Text_of_the_midpointxx,          //文字的位置      
     Text_of_the_midpointYy,//文字的位置    
     Text_of_the_midpointZz,
        AngleF,
        The_actual_measurement_results//标注值
        );//中点文字的位置    
       
    }
}
