/*
 * Keeps one downpipe in the current model matching the vertex path picked through the base class.
 * On each vertex change it builds a downpipe from the selected vertices, adds it and deletes the
 * one it replaces. The empty bean created in OnEnable is the first one replaced.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using System.Collections.Generic;
using SunHouse.View;
using UnityEngine;

public class OpCreateDownpipe : OpSelectPath
{
    private DownpipeBean bean;


    protected override void OnEnable()
    {
        base.OnEnable();
        bean = new DownpipeBean();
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

        var downpipe = new DownpipeBean(sunHouseVertexBeans);
        SunHouseBean.Cur().AddDownpipe(downpipe, false);

        var old = bean;
        SunHouseBean.Cur().DelDownpipe(old, false);

        // Remembered so the next vertex change deletes this downpipe.
        bean = downpipe;
    }
}
