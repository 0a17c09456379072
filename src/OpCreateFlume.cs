/*
 * Keeps one flume in the current model matching the vertex path picked through the base class. On
 * each vertex change a flume is built from the selected vertices and added, then the previous one
 * is deleted. The empty bean made in OnEnable stands as the first previous one.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using System.Collections.Generic;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class OpCreateFlume : OpSelectPath
{
    private FlumeBean flumeBean;


    protected override void OnEnable()
    {
        base.OnEnable();
        flumeBean = new FlumeBean();
    }


    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnVertexChanged(List<SunHouseVertexView> sunHouseVertexViews)
    {
        base.OnVertexChanged(sunHouseVertexViews);

        List<SunHouseVertexBean> sunHouseVertexBeans = new List<SunHouseVertexBean>();
        sunHouseVertexViews.ForEach((view) => { sunHouseVertexBeans.Add(view.SunHouseVertexBean); });
        var newFlumeBean = new FlumeBean(sunHouseVertexBeans);

        SunHouseBean.Cur().AddFlume(newFlumeBean, false);
        // The old flume is deleted only after the new one has been added.
        var oldFlumeBean = flumeBean;

        SunHouseBean.Cur().DelFlume(oldFlumeBean, false);
        flumeBean = newFlumeBean;
    }
}
