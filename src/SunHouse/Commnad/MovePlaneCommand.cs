/*
 * Moves a whole plane by MoveDir as one undo step. Every vertex that GetAllVertex returns for the
 * plane gets the same offset through UpdatePosition, while its beams and the plane object are left
 * untouched.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class MovePlaneCommand : BaseCommand
    {
        [Inject]
        public MovePlaneEvent MovePlaneEvent;

        public override void Execute()
        {
            base.Execute();
            using (new UndoMethods.UndoTransaction("移动平面"))
            {
                var plane = MovePlaneEvent.SunHousePlaneBean;
                var vertexs = plane.GetAllVertex();
                vertexs.ForEach((SunHouseVertexBean vertex) =>
                {
                    var newPoint = vertex.Point + MovePlaneEvent.MoveDir;
                    vertex.UpdatePosition(newPoint);
                });
            }
        }
    }
}
