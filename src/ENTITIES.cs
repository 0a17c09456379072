//*********************2018年3月22日*********************************//
//作为实体类的父类                  //
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Base class for the drawing entities. It holds the attribute strings common to all of them, each
/// with a default, and the static IsMove flag that each subclass's move method checks. Its setter
/// methods have empty bodies.
/// </summary>
public class ENTITIES : MonoBehaviour
{
    //-------------------------传递数值------------------
    public static bool IsMove = false;
    public List<string> list_120;
    public string _Color = "BYLAYER";
    public string _Layer = "0";
    public string _LineType = "BYLAYER";
    public string _LineProportion = "1.0";
    public string _LineWide = "0";      
    public string _Transparent = "BYLAYER";
    /// <summary>
    /// Each subclass's thickness method overwrites this with that entity's own thickness string,
    /// unparsed.
    /// </summary>
    public string _Thickness = "0";//厚度      
    public string _PrimitiveType = "NULL";
    public string _Space = "0";
    public string _IsSo = "0";
    void Start()
    {
        
    }
    //-----第一篇
    //（实体颜色）
    public void V_SetColor()
    { }
    //（图层）
    public void V_SetLayer()
    { }
    //（图纸空间）
    public void V_SetSpace()
    { }
    //（实体透明色）
    public void V_SetTransparent()
    { }
    //（实体线型）
    public void V_SetLineType()
    { }
    //（实体线型比例）
    public void V_SetLineProportion()
    { }
    //（实体宽度标志）
    public void V_SetLineWide()
    { }
    //（实体厚度）
    public void V_SetThickness()
    { }
    //（三维实体对象的类型）
    public void V_SetPrimitiveType()
    { }
    //（该项如果为 0，则子类实体将是立体类型）
    public void V_SetIsSo()
    { }
}
