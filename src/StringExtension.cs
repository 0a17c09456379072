/// <summary>
/// 输入框文本的数值转换，规则同 UnitConversion
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 空串为 0，其余同 UnitConversion.convertFloat
    /// </summary>
    public static float convertFloat(this string str)
    {
        return UnitConversion.convertFloat(str);
    }

    /// <summary>
    /// 空串为 0，其余同 UnitConversion.convertInt
    /// </summary>
    public static int convertInt(this string str)
    {
        return UnitConversion.convertInt(str);
    }
}
