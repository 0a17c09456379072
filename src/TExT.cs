/*
 * Places and labels a Unity TextMesh from drawing attributes stored as strings. V_TExT_DataDraw is
 * the public entry; it runs V_Set_TextLine once, which parses the alignment point, text height and
 * rotation angle with the invariant culture and applies them to the transform and the mesh.
 */
using System.Globalization;
using UnityEngine;

public class TExT : ENTITIES
{

    public TextMesh Text;

    #region 特征赋值 
    public string TExT_Name = string.Empty;
    public string Alignment_Pointx = "0";
    public string Alignment_PointY = "0";
    public string Alignment_PointZ = "0";
    public string Text_Height = "0";
    public string Rotation_Angle_of_Text = "0";
    public string Width_Height = "0";
    public string Angle_Of_Roll = "0";
    public string Text_Style_Name = "0";
    public string Word_Level_Of_Type = "0";
    public string The_Second_Alignment_Pointsx = "0";
    public string The_Second_Alignment_PointsY = "0";
    public string The_Second_Alignment_PointsZ = "0";
    public string Tensile_Directionx = "0";
    public string Tensile_DirectionY = "0";
    public string Tensile_DirectionZ = "0";
    public string Vertical_Alignment_Type_Text = "0";
    #endregion

    void Start()
    {
    }
    void Update()
    {
    }
    private void V_Set_TextLine()
    {
        // float.Parse uses the invariant culture and throws on non-numeric text. Every field
        // defaults to "0", so unset fields place the text at the origin.
        this.transform.position = new Vector3(float.Parse(Alignment_Pointx, CultureInfo.InvariantCulture), float.Parse(Alignment_PointY, CultureInfo.InvariantCulture), float.Parse(Alignment_PointZ, CultureInfo.InvariantCulture));
        // With the default "0" the character size is zero, so the text shows only once Text_Height
        // is set.
        Text.characterSize = float.Parse(Text_Height.ToString(), CultureInfo.InvariantCulture);
        Text.text = TExT_Name;
        float Text_angle = float.Parse(Rotation_Angle_of_Text, CultureInfo.InvariantCulture);
        // The angle is taken in degrees about Z alone, replacing any X or Y rotation, and is
        // relative to the parent transform.
        this.transform.localEulerAngles = new Vector3(0, 0, Text_angle);
    }
    /// <summary>
    /// 一次性调用方法。
    /// </summary>
    public void V_TExT_DataDraw()
    {
        V_Set_TextLine();
    }

}
