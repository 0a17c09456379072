/*
 * Merges two beams that share a vertex into one beam between their far ends. The shared vertex and
 * both old beams are removed from the current house, each removal followed by its remove event.
 * Every plane found for the right beam then swaps both old beams for the new one and is updated.
 * The new beam is added last and announced with CreateLiang.
 */
using Assets.Scripts.App.Core;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;



    public class RongheCommand : BaseCommand
    {
        [Inject]
        public RongheEvent RongheEvent;

        public override void Execute()
        {
            base.Execute();

            var sameVertex = RongheEvent.LshLiang.FindSameVertex(RongheEvent.RshLiang);
            // Two beams with no common vertex are left unchanged.
            if (sameVertex != null)
            {
                var leftVertex = RongheEvent.LshLiang.FindOtherVertex(sameVertex);
                var rightVertex = RongheEvent.RshLiang.FindOtherVertex(sameVertex);
                var liang = new SunHouseLiangBean();
                liang.Start = leftVertex;
                liang.End = rightVertex;

                App.Data.SunHouseData.CurSunHouse.SunHouseVertexBeans.Remove(sameVertex);
                dispatcher.Dispatch(new RemoveVertexEvent(RemoveVertexEvent.Type.RemoveVertex, sameVertex));

                App.Data.SunHouseData.CurSunHouse.SunHouseLiangBeans.Remove(RongheEvent.LshLiang);
                dispatcher.Dispatch(new RemoveLiangEvent(RemoveLiangEvent.Type.RemoveLiang, RongheEvent.LshLiang));

                App.Data.SunHouseData.CurSunHouse.SunHouseLiangBeans.Remove(RongheEvent.RshLiang);
                dispatcher.Dispatch(new RemoveLiangEvent(RemoveLiangEvent.Type.RemoveLiang, RongheEvent.RshLiang));

                // For example, beams A–V and V–B become A–B: each plane found for V–B loses both
                // old beams, gains A–B and is redrawn through UpdatePlane.
                var planes = App.Data.SunHouseData.CurSunHouse.FindPlaneByLiang(RongheEvent.RshLiang);
                planes.ForEach((SunHousePlaneBean plane) =>
                {
                    plane.SunHouseLiangBeans.Remove(RongheEvent.RshLiang);
                    plane.SunHouseLiangBeans.Remove(RongheEvent.LshLiang);
                    plane.SunHouseLiangBeans.Add(liang);
                    dispatcher.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.UpdatePlane, plane));
                });
                App.Data.SunHouseData.CurSunHouse.SunHouseLiangBeans.Add(liang);
                dispatcher.Dispatch(new CreateLiangEvent(CreateLiangEvent.Type.CreateLiang, liang));
            }
        }
    }
