/*
 * Adds a beam growing out of an existing vertex, as one undo step. Its end lies Len units along
 * the normalised Dir, so Dir (0,0,5) with Len 2 ends 2 units along +z.
 */
using UnityEngine;

public class ExtensionVertexCommand : BaseCommand
{

    [Inject]
    public ExtensionVertexEvent ExtensionVertexEvent;
    public override void Execute()
    {
        base.Execute();
        // 构造梁关系
        var length = ExtensionVertexEvent.Len;
        var dir = ExtensionVertexEvent.Dir;
        var vertex = ExtensionVertexEvent.SunHouseVertexBean;
        using (new UndoMethods.UndoTransaction("扩展点"))
        {
            var endPoint = vertex.Point + dir.normalized * length;
            var vertex2 = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateVertex(endPoint);
            SunHouse.Bean.SunHouseBean.Cur().AddVertex(vertex2);
            var liang = new SunHouseLiangBean();
            // The beam starts at the event's own vertex object, so it stays joined to whatever
            // already uses that vertex.
            liang.Start = vertex;
            liang.End = vertex2;
            SunHouse.Bean.SunHouseBean.Cur().AddLiang(liang);
        }
        
    }

}
