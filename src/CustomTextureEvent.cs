/*
 * Carries a CustomTextureBean for the create, update, remove, select and rotation types, plus an
 * optional angle.
 */
using UnityEngine;

internal class CustomTextureEvent : BaseEvent
{
    public enum Type
    {
        Create,
        Update,
        Remove,
        Select,
        Rotation
    }

    public CustomTextureBean CustomTextureBean;
    public float Angle;

    public CustomTextureEvent(System.Enum type, CustomTextureBean bean) : base(type)
    {
        this.CustomTextureBean = bean;
    }

    /// <summary>
    /// Angle is set only by this overload; the two-argument one leaves it at 0.
    /// </summary>
    public CustomTextureEvent(System.Enum type, CustomTextureBean bean, float angle) : base(type)
    {
        CustomTextureBean = bean;
        Angle = angle;
    }
}
