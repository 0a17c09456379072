/// <summary>
/// None is the default value, so an unclassified polygon reads as None, not Convex.
/// </summary>
public enum GardaroPolygonType
{
    /// <summary>
    /// 空
    /// </summary>
    None, 

    /// <summary>
    /// 凸多边形
    /// </summary>
    Convex,

    /// <summary>
    /// 凹多边形
    /// </summary>
    Concave
}
