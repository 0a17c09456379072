/*
 * Extends a liang sideways into a new face. Both endpoints are shifted by Dir times Len from the
 * injected ExtensionLiangEvent, and the shifted points become vertices. Three new liangs close a
 * four-sided loop with the original liang. A new plane holding all four liangs is added together
 * with them inside one UndoTransaction scope.
 */
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class ExtensionLiangCommand : BaseCommand
{
    [Inject]
    public ExtensionLiangEvent ExtensionLiangEvent;
    public override void Execute()
    {
        Debug.Log($"扩展梁");
        base.Execute();
        var len = ExtensionLiangEvent.Len;
        var dir = ExtensionLiangEvent.Dir;
        var liang = ExtensionLiangEvent.SunHouseLiangBean;
        using (new UndoMethods.UndoTransaction("扩展梁"))
        {
            // With Start at (0,0,0), End at (2,0,0), Dir (0,0,1) and Len 3, the new points are
            // (0,0,3) and (2,0,3).
            var np1 = liang.Start.Point + dir * len;
            var np2 = liang.End.Point + dir * len;
            var v1 = SunHouseBean.Cur().GetOrCreateVertex(np1);
            var v2 = SunHouseBean.Cur().GetOrCreateVertex(np2);
            var l1 = new SunHouseLiangBean { Start = v1, End = v2 };
            var l2 = new SunHouseLiangBean { Start = v1, End = liang.Start };
            var l3 = new SunHouseLiangBean { Start = v2, End = liang.End };
            // 扩展梁后形成了新的面
            SunHousePlaneBean planeBean = new SunHousePlaneBean();
            planeBean.SunHouseLiangBeans.Add(liang);
            planeBean.SunHouseLiangBeans.Add(l1);
            planeBean.SunHouseLiangBeans.Add(l2);
            planeBean.SunHouseLiangBeans.Add(l3);

            SunHouseBean.Cur().AddVertex(v1);
            SunHouseBean.Cur().AddVertex(v2);
            SunHouseBean.Cur().AddLiang(l1);
            SunHouseBean.Cur().AddLiang(l2);
            SunHouseBean.Cur().AddLiang(l3);
            SunHouseBean.Cur().AddPlane(planeBean);
        }
    }
}
