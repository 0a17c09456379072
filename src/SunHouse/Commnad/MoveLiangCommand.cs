/*
 * Moves one beam by MoveDir as a single undo step. The beam itself is not changed: its Start and
 * End vertices are each shifted by the full offset through UpdatePosition, so (1,0,0) moves both
 * ends one unit along x.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class MoveLiangCommand : BaseCommand
    {
        [Inject]
        public MoveLiangEvent MoveLiangEvent;

        public override void Execute()
        {
            base.Execute();
            using (new UndoMethods.UndoTransaction("移动梁"))
            {
                var liang = MoveLiangEvent.SunHouseLiangBean;
                var vts = new List<SunHouseVertexBean>() { liang.Start, liang.End };
                vts.ForEach((SunHouseVertexBean vertex) =>
                {
                    vertex.UpdatePosition(vertex.Point + MoveLiangEvent.MoveDir);
                });
            }
        }
    }
}
