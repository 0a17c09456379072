/*
 * Holds only a SunHousePlaneBean, set in the constructor and exposed through the PlaneBean
 * property; unlike the roof direction event it carries no index.
 */
using UnityEngine;
/// <summary>
/// 展示创建楼梯的方向的事件
/// </summary>
public class ShowCreateStairDirectionEvent : BaseEvent
{
    public enum Type
    {
        /// <summary>
        /// 展示
        /// </summary>
        ShowDirection,
        /// <summary>
        /// 不展示
        /// </summary>
        UnShowDirection,

    }
    private SunHousePlaneBean planeBean;


    public ShowCreateStairDirectionEvent(System.Enum type, SunHousePlaneBean planeBean) : base(type)
    {
        this.planeBean = planeBean;
    }

    public SunHousePlaneBean PlaneBean { get => planeBean; set => planeBean = value; }
}
