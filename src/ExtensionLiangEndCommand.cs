/*
 * Lengthens a liang at both ends by Len from the injected event. Each endpoint is pushed outward
 * along the liang's own line, and a new liang joins it to the new vertex. The original liang is
 * kept, and all changes happen inside one UndoTransaction scope.
 */
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class ExtensionLiangEndCommand : BaseCommand
{
    [Inject]
    public ExtensionLiangEvent ExtensionLiangEvent;
    public override void Execute()
    {
        base.Execute();
        var len = ExtensionLiangEvent.Len;
        var liang = ExtensionLiangEvent.SunHouseLiangBean;
        using (new UndoMethods.UndoTransaction("扩展梁"))
        {
            // dir1 points from End to Start and dir2 the other way, so Start (0,0,0), End (4,0,0)
            // and Len 1 give new vertices at (-1,0,0) and (5,0,0).
            var dir1 = (liang.Start.Point - liang.End.Point).normalized;
            var dir2 = (liang.End.Point - liang.Start.Point).normalized;
            var np1 = liang.Start.Point + dir1 * len;
            var np2 = liang.End.Point + dir2 * len;
            var v1 = SunHouseBean.Cur().GetOrCreateVertex(np1);
            var v2 = SunHouseBean.Cur().GetOrCreateVertex(np2);
            var l1 = new SunHouseLiangBean { Start = liang.Start, End = v1 };
            var l2 = new SunHouseLiangBean { Start = liang.End, End = v2 };
            SunHouseBean.Cur().AddVertex(v1);
            SunHouseBean.Cur().AddVertex(v2);
            SunHouseBean.Cur().AddLiang(l1);
            SunHouseBean.Cur().AddLiang(l2);
        }
    }
}
