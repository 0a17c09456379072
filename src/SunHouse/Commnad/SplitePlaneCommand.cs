/*
 * Draws a new beam between two existing vertices and splits what it crosses, as one undo step. The
 * order of checks matters: identical points are rejected, and both ends must already be vertices.
 * SplitLiang then looks for a beam the segment crosses; if it finds one, it breaks that beam and
 * dispatches two smaller split requests instead. Otherwise a segment in no plane becomes a free
 * beam, and one lying on an existing beam either halves it or is rejected. A segment inside planes
 * replaces each plane that Split divides with its pieces.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SunHouse.Commnad
{
    public class SplitePlaneCommand : BaseCommand
    {
        [Inject]
        public SplitePlaneEvnt SplitePlaneEvnt;
        public override void Execute()
        {
            base.Execute();
            using (new UndoMethods.UndoTransaction("切割平面"))
            {
                var start = SplitePlaneEvnt.Start;
                var end = SplitePlaneEvnt.End;
                // Unity's Vector3 equality allows a small tolerance, so points that nearly
                // coincide are also rejected.
                if (start == end)
                {
                    App.ShowTips("无法在同一个点上创建梁");
                    return;
                }
                var points = new List<Vector3>() { start, end };



                // Both ends must already be vertices of the current house, otherwise nothing
                // happens.
                var startVertexBean = App.Data.SunHouseData.CurSunHouse.FindVertex(start);
                if (startVertexBean == null)
                {
                    return;
                }
                var endVertexBean = App.Data.SunHouseData.CurSunHouse.FindVertex(end);
                if (endVertexBean == null)
                {
                    return;
                }

                // When SplitLiang found a crossing, it has already dispatched follow-up commands,
                // so this run stops here.
                bool sp = SplitLiang();
                if (sp)
                {
                    return;
                }

                var planes = App.Data.SunHouseData.CurSunHouse.FindPlaneByPoints(points);
                if (planes.Count == 0)
                {
                    SunHouse.Bean.SunHouseBean.Cur().AddLiang(new SunHouseLiangBean() { Start = startVertexBean, End = endVertexBean });
                    return;
                }
                // Finds an existing beam that contains both points, meaning the new segment lies
                // on it.
                var hu = App.Data.SunHouseData.CurSunHouse.SunHouseLiangBeans.Find((SunHouseLiangBean itr) =>
                {
                    return itr.ContainsPoint(start) && itr.ContainsPoint(end);
                });
                if (hu != null)
                {
                    // Drawing on a beam where IsHuLiang holds inserts a midpoint vertex and two
                    // half beams, so ends (0,0,0) and (2,0,0) give a vertex at (1,0,0); any other
                    // beam counts as a duplicate.
                    if (hu.IsHuLiang())
                    {

                        var center = (hu.Start.Point + hu.End.Point) / 2f;
                        var centerVectorBean = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateVertex(center);
                        SunHouse.Bean.SunHouseBean.Cur().AddVertex(centerVectorBean);
                        var newStartLiang = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateLiang(center, hu.Start.Point);
                        var newEndLiang = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateLiang(center, hu.End.Point);
                        SunHouse.Bean.SunHouseBean.Cur().AddLiang(newStartLiang);
                        SunHouse.Bean.SunHouseBean.Cur().AddLiang(newEndLiang);

                        return;
                    }
                    else
                    {


                        App.ShowTips("重复创建");
                        return;
                    }
                }
                // One beam object is shared by every piece of every divided plane and is added to
                // the house once, after the loop.
                SunHouseLiangBean newLiang = new SunHouseLiangBean() { Start = startVertexBean, End = endVertexBean };
                bool success = false;
                for (var i = 0; i < planes.Count; i++)
                {
                    var itr = planes[i];
                    var splitePlanes = itr.Split(startVertexBean, endVertexBean);
                    if (splitePlanes.Count > 0)
                    {
                        success = true;
                        foreach (var plane in splitePlanes)
                        {
                            plane.SunHouseLiangBeans.Add(newLiang);
                            App.Data.SunHouseData.CurSunHouse.AddPlane(plane);

                        }
                        // The original plane is deleted only when Split returned pieces for it.
                        App.Data.SunHouseData.CurSunHouse.DelPlane(itr);
                    }
                }




                App.Data.SunHouseData.CurSunHouse.AddLiang(newLiang);
            }
        }



        /// <summary>
        /// Finds the first beam that crosses segment start–end at a single point, skipping beams
        /// where IsHuLiang holds and beams containing either end. The beam must also share a plane
        /// with the segment. Both segments are then carried into a frame made of the segment
        /// direction, that direction turned 90° about the normal, and the normal, with start as
        /// origin. There they are intersected as Segment2, and the hit is mapped back with the
        /// inverse matrix.
        /// </summary>
        private bool SplitLiang()
        {

            bool isSplited = false;
            var start = SplitePlaneEvnt.Start;
            var end = SplitePlaneEvnt.End;

            var liangs = App.Data.SunHouseData.CurSunHouse.SunHouseLiangBeans;
            for (int i = 0; i < liangs.Count; i++)
            {
                var liang = liangs[i];
                if (liang.IsHuLiang())
                {
                    continue;
                }
                if (liang.ContainsPoint(start) || liang.ContainsPoint(end))
                {
                    continue;
                }

                var plane = new Plane(liang.Start.Point, liang.End.Point, start);

                // end must lie within 0.01 of the plane through the beam and start to count as
                // coplanar.
                var onplane = Mathf.Abs(plane.GetDistanceToPoint(end)) < 0.01;
                if (!onplane)
                {
                    continue;
                }
                //将所有点移动到梁的朝向xz平面上 然后进行相交判断

                var planeNormal = plane.normal;
                var newX = (end - start).normalized;
                var newZ = newX.V3RotateAround(planeNormal, 90);
                var translate = TransferMatrixUtils.GetTransferMatrixToDefault(new List<Vector3>() { newX.normalized, newZ.normalized, planeNormal.normalized }, start);

                var startTrans = translate.MultiplyPoint(liang.Start.Point);
                var endTrans = translate.MultiplyPoint(liang.End.Point);
                var segLiang = new Dest.Math.Segment2(startTrans, endTrans);
                var segLine = new Dest.Math.Segment2(translate.MultiplyPoint(start), translate.MultiplyPoint(end));

                var result = Dest.Math.Intersection.FindSegment2Segment2(ref segLiang, ref segLine, out Dest.Math.Segment2Segment2Intr intv);
                if (!result)
                {
                    continue;
                }

                // On a single-point hit the beam is broken there through Daduan, and two new split
                // requests cover hit–start and hit–end; any other kind of result moves on to the
                // next beam.
                if (intv.IntersectionType == Dest.Math.IntersectionTypes.Point)
                {
                    var hitPoint = translate.inverse.MultiplyPoint(intv.Point0);
                    dispatcher.Dispatch(new DaduanEvent(DaduanEvent.Type.Daduan, liang, hitPoint));
                    dispatcher.Dispatch(new SplitePlaneEvnt(SplitePlaneEvnt.Type.SplitePlane, hitPoint, start));
                    dispatcher.Dispatch(new SplitePlaneEvnt(SplitePlaneEvnt.Type.SplitePlane, hitPoint, end));
                    isSplited = true;
                    break;
                }
            }
            return isSplited;
        }
    }
}
