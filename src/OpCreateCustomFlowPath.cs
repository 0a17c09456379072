/*
 * Keeps one custom flow path in the current model in step with the vertex path the user picks.
 * Each time the base class reports changed vertices, a new bean is built from that path, a copy of
 * Polygon and the chosen type. The new bean is added and the previous one deleted. The empty bean
 * made in OnEnable is the first one replaced.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using System.Collections.Generic;
using SunHouse.View;
using UnityEngine;

public class OpCreateCustomFlowPath : OpSelectPath
{
    private CustomFlowPathBean customFlowPathBean;
    public List<Vector3> Polygon { get; internal set; }
    public CustomFlowPathBean.Type CustomFlowPathType { get; internal set; }


    /// <summary>
    /// Returns a new list with the same points, so each bean holds its own copy; Polygon must be
    /// assigned before the first vertex change, or the ForEach call throws.
    /// </summary>
    private List<Vector3> GetPpolygon()
    {
        List<Vector3> ret = new List<Vector3>();
        Polygon.ForEach((v) => { ret.Add(v); });
        return ret;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        customFlowPathBean = new CustomFlowPathBean();
    }


    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnVertexChanged(List<SunHouseVertexView> sunHouseVertexViews)
    {
        base.OnVertexChanged(sunHouseVertexViews);
        List<SunHouseVertexBean> vertexs = new List<SunHouseVertexBean>();
        sunHouseVertexViews.ForEach((view) => { vertexs.Add(view.SunHouseVertexBean); });
        var cur = new CustomFlowPathBean()
        {
            Path = SunHouseBean.Cur().GetPathFromVertexPath(vertexs), Polygon = GetPpolygon(),
            CustomType = CustomFlowPathType
        };
        // The replacement is added before the previous bean is deleted.
        SunHouseBean.Cur().AddCustomFlowPath(cur, false);
        var old = customFlowPathBean;
        SunHouseBean.Cur().DelCustomFlowPath(old, false);
        customFlowPathBean = cur;
    }
}
