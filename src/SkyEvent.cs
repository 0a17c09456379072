/*
 * Carries a SkyBean for the create and update types, exposed together with Index and Name through
 * read-write properties.
 */
using UnityEngine;
using System;
using Assets.House.Scripts.App.Module.SunHouse.Bean;

/// <summary>
/// 天空的事件
/// </summary>
internal class SkyEvent : BaseEvent
{
    public enum Type
    {
        CreateSky,
        UpdateSky
    }
    /// <summary>
    /// Only skyBean is set by the constructor; index starts at 0 and name at null until assigned.
    /// </summary>
    private int index;
    private string name;

    private SkyBean skyBean;

    public SkyEvent(Enum type, SkyBean skyBean) : base(type)
    {
        this.skyBean = skyBean;
    }

    public int Index { get => index; set => index = value; }
    public string Name { get => name; set => name = value; }
    public SkyBean SkyBean { get => skyBean; set => skyBean = value; }
}
