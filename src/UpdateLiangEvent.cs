/*
 * Wraps one SunHouseLiangBean for the UpdateLiang and UpdateTexture types; no texture value
 * travels with it, only the bean.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdateLiangEvent : BaseEvent{
    public enum Type
    {
        UpdateLiang,
        UpdateTexture
    }
    public SunHouseLiangBean SunHouseLiangBean;

    public UpdateLiangEvent(Enum type,SunHouseLiangBean sunHouseLiangBean) :base(type)
    {
        this.SunHouseLiangBean = sunHouseLiangBean;
    }
}
