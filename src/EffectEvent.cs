/*
 * Carries one texture URL string; the Type value passed in, such as ChangeFloorMat, is the only
 * other data and goes to BaseEvent.
 */
using UnityEngine;

/// <summary>
/// 改变 贴图地址事件
/// </summary>
public class EffectEvent : BaseEvent
{
    public enum Type
    {
        ChangeXingcaiMat,
        ChangeBoliMat,
        ChangeLqwMat,
        ChangeZqMat,
        ChangeDlsMat,
        ChangeQqMat,
        ChangeFloorMat,
        ChangeSlantMat
    }

    public string TextureUrl;

    public EffectEvent(System.Enum type, string textureUrl) : base(type)
    {
        this.TextureUrl = textureUrl;
    }
}
