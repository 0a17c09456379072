/*
 * Carries a plane edit request with its SunHousePlaneBean and at most one payload (a height, a
 * HuGao value or a Material), chosen by constructor overload.
 */
using UnityEngine;

public class PlaneAttributeEvent : BaseEvent
{
    public enum Type
    {
        ChangeHeight,//修改高度
        Del,//删除
        EditWithCC,//拖拽修改
        SetHu,//设置户高

        ChangeMaterial,//修改材质
    }

    public SunHousePlaneBean SunHousePlaneBean;

    public float Height;

    public int HuGao;

    public Material TargetMaterial;
    
    public PlaneAttributeEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
    }
    

    public PlaneAttributeEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean,float height) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
        Height = height;
    }

    
    /// <summary>
    /// An int argument picks this overload over the float one, so passing 3 sets HuGao and leaves
    /// Height at 0, while 3f does the reverse.
    /// </summary>
    public PlaneAttributeEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean, int hugao) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
        HuGao = hugao;
    }
    
    public PlaneAttributeEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean, Material material) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
        TargetMaterial = material;
    }
}
