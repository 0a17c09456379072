/*
 * Holds a SunHousePlaneBean and an integer index, both set in the constructor and exposed through
 * read-write properties.
 */
using UnityEngine;
/// <summary>
/// 展示创建屋顶的方向
/// </summary>
public class ShowCreateRoofDirectionEvent : BaseEvent
{
    public enum Type
    {
        /// <summary>
        /// 展示
        /// </summary>
        ShowDirection,
        /// <summary>
        /// 隐藏
        /// </summary>
        UnShowDireciton
    }

    /// <summary>
    /// The constructor takes planeBean before paramIndex, the reverse of this field order, and
    /// stores the index with no range check.
    /// </summary>
    private int paramIndex;
    private SunHousePlaneBean planeBean;


    public ShowCreateRoofDirectionEvent(System.Enum type, SunHousePlaneBean planeBean, int paramIndex) : base(type)
    {
        this.paramIndex = paramIndex;
        this.planeBean = planeBean;
    }

    public SunHousePlaneBean PlaneBean { get => planeBean; set => planeBean = value; }
    public int ParamIndex { get => paramIndex; set => paramIndex = value; }
}
