using FairyGUI;
using System;
/// <summary>
/// 单位换算工具类
/// </summary>
public class UnitConversion
{



    public UnitConversion() { }

    /// <summary>
    /// mm转换为m
    /// </summary>
    /// <param name="mm"></param>
    /// <returns></returns>
    public static float MM2M(float mm)
    {
        // Float division, e.g. 2500 mm gives 2.5 m.
        return mm / 1000;
    }

    /// <summary>
    /// mm转换为cm
    /// </summary>
    /// <param name="mm"></param>
    /// <returns></returns>
    public static float MM2CM(float mm)
    {
        return mm / 10;
    }

    /// <summary>
    /// m 转化 mm
    /// </summary>
    /// <param name="m"></param>
    /// <returns></returns>
    public static float M2MM(float m)
    {
        return m * 1000;
    }

    /// <summary>
    /// m 转化 cm
    /// </summary>
    /// <param name="m"></param>
    /// <returns></returns>
    public static float M2CM(float m)
    {
        return m * 100;
    }

    /// <summary>
    /// cm 转化 mm
    /// </summary>
    /// <param name="cm"></param>
    /// <returns></returns>
    public static float CM2MM(float cm)
    {
        return cm * 10;
    }

    /// <summary>
    /// cm 转化 m
    /// </summary>
    /// <param name="cm"></param>
    /// <returns></returns>
    public static float CM2M(float cm)
    {
        return cm / 100;
    }


    /// <summary>
    /// string 转 int 类型
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int convertInt(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            // Only null or empty returns 0; non-numeric text throws FormatException and
            // out-of-range values throw OverflowException.
            return Convert.ToInt32(str);
        }
        return 0;
    }

    public static float convertFloat(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            // Parses with the current culture, so the decimal separator follows system settings;
            // bad text throws FormatException.
            return Convert.ToSingle(str);
        }
        return 0.0f;
    }

    /// <summary>
    /// 返回  输入框 字符串
    /// </summary>
    /// <param name="_title"></param>
    /// <param name="num"></param>
    public static string convertString(GTextInput _title,float num)
    {
        // Empty text or one to five zeros counts as unset and is replaced by num; "000000" or
        // "0.0" is kept as typed.
        if (_title.text.Length == 0 || _title.text == null || _title.text == "0"
           || _title.text == "00" || _title.text == "000" || _title.text == "0000" || _title.text == "00000")
        {
            // Float-to-string, e.g. 12.5f gives "12.5".
            string scalestr = num+"";
            _title.text = scalestr;

            return scalestr;
        }
        else
        {
            string scalestr = _title.text;
            _title.text = scalestr;

            return scalestr;
        }

    }

}
