/*
 * Hosts no UI. It owns one editing-operation component per SunHouseOp and keeps at most one of
 * them enabled. Start adds all the components to this GameObject and maps them. ActivityOp
 * disables all of them, enables the requested one and records it as active. ActivityNothing
 * disables all of them and clears that record. The map fills in Start, so calls made before Start
 * find no entries.
 */
using UnityEngine;
using Assets.Scripts.App.Core;
using System.Collections.Generic;

public class SunHouseOPView : BaseView
{
    MonoBehaviour _activityOp;
    private Dictionary<SunHouseOp, MonoBehaviour> _opDic = new Dictionary<SunHouseOp, MonoBehaviour>();

    public MonoBehaviour GetActivitOp()
    {
        return _activityOp;
    }

    protected override FairyGUI.GComponent GetUIInstance()
    {
        // Returns no FairyGUI component, since this view only coordinates op scripts.
        return null;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        MapOp(SunHouseOp.AddLiang, gameObject.AddComponent<OpAddLiang>());
        MapOp(SunHouseOp.Select, gameObject.AddComponent<OpSelect>());
        MapOp(SunHouseOp.CreateFlume, gameObject.AddComponent<OpCreateFlume>());
        MapOp(SunHouseOp.CreateWall, gameObject.AddComponent<OpCreateWall>());
        MapOp(SunHouseOp.CreateDownpipe, gameObject.AddComponent<OpCreateDownpipe>());
        MapOp(SunHouseOp.DrawLine, gameObject.AddComponent<OpCanvas>());
        MapOp(SunHouseOp.EditLine, gameObject.AddComponent<OpCanvasLine>());
        MapOp(SunHouseOp.CanvasDrag, gameObject.AddComponent<OpCanvasDrag>());
        MapOp(SunHouseOp.Decorate, gameObject.AddComponent<OpDecorate>());
        MapOp(SunHouseOp.CreatePlane, gameObject.AddComponent<OpCreatePlane>());
        MapOp(SunHouseOp.OpCreateCustomFlowPath, gameObject.AddComponent<OpCreateCustomFlowPath>());
        MapOp(SunHouseOp.LengthDimension, gameObject.AddComponent<OpLengthDimension>());
        MapOp(SunHouseOp.TextDimension, gameObject.AddComponent<OpTextDimension>());
        MapOp(SunHouseOp.CustomTexture, gameObject.AddComponent<OpCustomTexture>());
        MapOp(SunHouseOp.CreateLizhu, gameObject.AddComponent<OpCreateLizhu>());
        MapOp(SunHouseOp.VText, gameObject.AddComponent<OpVText>());
        // Components added by AddComponent start enabled, so everything is switched off here until
        // an op is chosen.
        ActivityNothing();
    }

    private void MapOp(SunHouseOp sunHouseOp, MonoBehaviour opScript)
    {
        // Dictionary.Add throws on a duplicate key, so each op can be mapped only once.
        _opDic.Add(sunHouseOp, opScript);
    }

    public MonoBehaviour ActivityOp(SunHouseOp sunHouseOp)
    {
        ActivityNothing();
        // The indexer throws KeyNotFoundException for an op that was never mapped, for example
        // before Start has run.
        MonoBehaviour result = _opDic[sunHouseOp];
        result.enabled = true;
        _activityOp = result;
        return result;
    }

    public void ActivityNothing()
    {
        _activityOp = null;
        // With an empty map, only _activityOp is cleared.
        foreach (var item in _opDic)
        {
            item.Value.enabled = false;
        }
    }

    void Update()
    {
    }
}
