/*
 * Carries a beam edit request: the event type, the target SunHouseLiangBean and, depending on the
 * constructor used, one payload such as a height, a split count, a material id or a length. Fields
 * that the chosen constructor does not set keep their defaults (0 or null), so a handler must read
 * the field that matches the type.
 */
using UnityEngine;

public class LiangAttributeEvent : BaseEvent
{
    public enum Type
    {
        ChangeHeight,//修改高度
        Del,//删除
        Dengfen,//等分
        ChangeXingCai,//修改材质
        ChangeLenStart,//改变梁的长度开始
        ChangeLenEnd,//结束
        ChangeStartAndEnd,//改变起始跟结束
    };

    public float Height;
    public int DengfenCount;

    public SunHouseLiangBean SunHouseLiangBean;

    public string XingCaiId;

    public float LiangLen;

    public LiangAttributeEvent(System.Enum type, SunHouseLiangBean sunHouseLiangBean) : base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
    }

    public LiangAttributeEvent(System.Enum type, SunHouseLiangBean sunHouseLiangBean, string xingcaiId) : base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
        this.XingCaiId = xingcaiId;
    }

    public LiangAttributeEvent(System.Enum type, SunHouseLiangBean sunHouseLiangBean, float height) : base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
        Height = height;
    }

    /// <summary>
    /// An int argument resolves to this overload rather than the float one, so 3 fills DengfenCount
    /// while 3f fills Height.
    /// </summary>
    public LiangAttributeEvent(System.Enum type, SunHouseLiangBean sunHouseLiangBean, int dengfenCount) : base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
        DengfenCount = dengfenCount;
    }

    public LiangAttributeEvent(System.Enum type, SunHouseLiangBean sunHouseLiangBean, float len, string liangLenChange) : base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
        LiangLen = len;
    }
}
