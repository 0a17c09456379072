/*
 * Describes a 3D text edit; the one-argument constructor leaves Bean null, so a handler must not
 * rely on it unless it is set later through the property.
 */
using SunHouse.Bean;
using UnityEngine;

public class VTextAttributeEvent : BaseEvent
{
    public enum Type
    {
        Delete,
        Rotate,//旋转
        SetSize,//尺寸
        SetThick,//厚度
        SetFont,//设置字体
        SetText,//设置文字
        SetEdgeMaterial,//设置墙边材质
        SetFaceMaterial,//设置墙面材质
    }

    private VTextBean bean;

    public VTextAttributeEvent(System.Enum type) : base(type)
    {
    }

    public VTextAttributeEvent(System.Enum type, VTextBean bean) : base(type)
    {
        this.bean = bean;
    }

    public VTextBean Bean
    {
        get
        {
            return bean;
        }
        set
        {
            bean = value;
        }
    }
}
