/*
 * Splits one liang of the current sun house model, either at a given position or into equal
 * pieces, and moves every plane that held the old liang onto the new ones. Execute reads the
 * injected DaduanEvent, picks the mode and runs it inside one UndoTransaction scope, so every edit
 * of one split sits under a single undo entry. A liang for which IsHuLiang returns true is refused
 * with a message, and nothing changes.
 */
using Assets.Scripts.App.Core;
using SunHouse.Event;
using System.Collections.Generic;
using UnityEngine;

public class DaduanCommand : BaseCommand
{
    [Inject]
    public DaduanEvent DaduanEvent;
    public override void Execute()
    {
        base.Execute();
        var liang = DaduanEvent.SunHouseLiangBean;
        if (liang.IsHuLiang())
        {
            App.ShowMsg("弧梁无法打断");
            return;
        }
        using (new UndoMethods.UndoTransaction("打断梁"))
        {
            // A Position equal to its type's default value is read as "no position given", so the
            // equal-division path runs instead.
            if (DaduanEvent.Position != default)
            {
                DaduanByPosition();
            }
            else
            {
                DengfenDaduan();
            }
        }
    }

    private void DengfenDaduan()
    {
        int count = DaduanEvent.DengfenCount;
        // A count of 0 or 1 gives at most one piece, so the model is left unchanged.
        if (count <= 1)
        {
            return;
        }
        var liang = DaduanEvent.SunHouseLiangBean;
        var dir = liang.Dir().normalized;
        // Every piece gets the same length; a liang of length 6 with count 3 gives pieces of
        // length 2.
        float len = liang.Len() / count;
        App.Data.SunHouseData.CurSunHouse.DelLiang(liang);
        var oldPlanes = App.Data.SunHouseData.CurSunHouse.FindPlaneByLiang(liang);
        var start = liang.End;
        var newLiangs = new List<SunHouseLiangBean>();
        for (int i = 1; i <= count; i++)
        {
            var point = liang.End.Point + dir * i * len;
            var end = App.Data.SunHouseData.CurSunHouse.GetOrCreateVertex(point);
            App.Data.SunHouseData.CurSunHouse.AddVertex(end);
            // Pieces are chained: each new liang starts at the vertex where the previous one
            // ended.
            var newLiang = new SunHouseLiangBean { Start = start, End = end };
            App.Data.SunHouseData.CurSunHouse.AddLiang(newLiang);
            start = end;
            newLiangs.Add(newLiang);
        }
        oldPlanes.ForEach(plane =>
        {
            plane.DelLiang(liang);
            newLiangs.ForEach(newLiang => { plane.AddLiang(newLiang); });
        });
    }

    private void DaduanByPosition()
    {
        var liang = DaduanEvent.SunHouseLiangBean;
        var vertex = App.Data.SunHouseData.CurSunHouse.GetOrCreateVertex(DaduanEvent.Position);
        // Daduan returns the pieces that meet at the vertex; the old liang is removed from the
        // model and from each plane, and these pieces take its place.
        var newLiangs = liang.Daduan(vertex);
        var planes = App.Data.SunHouseData.CurSunHouse.FindPlaneByLiang(liang);
        App.Data.SunHouseData.CurSunHouse.DelLiang(liang);
        newLiangs.ForEach(newLiang =>
        {
            App.Data.SunHouseData.CurSunHouse.AddLiang(newLiang);
        });
        App.Data.SunHouseData.CurSunHouse.AddVertex(vertex);
        planes.ForEach(plane =>
        {
            plane.DelLiang(liang);
            newLiangs.ForEach(newLiang =>
            {
                plane.AddLiang(newLiang);
            });
        });
    }
}
