/*
 * Extrudes a plane of the current sun house along its normal by a fixed length, as one undo step.
 * For each beam of the source plane it looks up or creates the two shifted vertices. It adds the
 * two beams joining old and new ends and the shifted copy of the beam, and registers a four-beam
 * side plane. The shifted copies together form the cap plane. Planes that need a wall model are
 * queued and filled one at a time, each fill started from the callback of the one before.
 */
using Assets.Scripts.App.Core;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExtensionPlaneCommand : BaseCommand
{

    [Inject]
    public ExtensionPlaneEvent ExtensionPlaneEvent;


    /// <summary>
    /// Holds the side and cap planes that get a wall model, in the order they were built; FillWalls
    /// works through it head first.
    /// </summary>
    private List<SunHousePlaneBean> needFillWallPlanes = new List<SunHousePlaneBean>();


    public override void Execute()
    {
        //这面墙所有的梁都扩展一遍
        base.Execute();
        var length = ExtensionPlaneEvent.Length;
        var plane = ExtensionPlaneEvent.SunHousePlaneBean;
        // The normal is normalised, so Length is a distance in scene units: a normal of (0,2,0)
        // with Length 3 gives an offset of (0,3,0).
        var offset = plane.Normal().normalized * length;

        using (new UndoMethods.UndoTransaction("扩展平面"))
        {
            var planeBean = new SunHousePlaneBean();

            //生成这个面相对移动后的梁
            for (int i = 0; i < plane.SunHouseLiangBeans.Count; i++)
            {
                var oldLiang = plane.SunHouseLiangBeans[i];
                var startVector = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateVertex(oldLiang.Start.Point + offset);
                var endVector = SunHouse.Bean.SunHouseBean.Cur().GetOrCreateVertex(oldLiang.End.Point + offset);
                SunHouse.Bean.SunHouseBean.Cur().AddVertex(startVector);
                SunHouse.Bean.SunHouseBean.Cur().AddVertex(endVector);
                // liang1 and liang2 join each old end to its shifted end. GetLaing reuses a beam
                // that FindLiangByStartEnd already finds between the two points, so a connector
                // shared with the neighbouring side plane is not built twice.
                var liang1 = GetLaing(startVector, oldLiang.Start);
                var liang2 = GetLaing(endVector, oldLiang.End);
                var lineang3 = GetLaing(startVector, endVector);
                planeBean.SunHouseLiangBeans.Add(lineang3);
                SunHouse.Bean.SunHouseBean.Cur().AddLiang(liang1);
                SunHouse.Bean.SunHouseBean.Cur().AddLiang(liang2);
                SunHouse.Bean.SunHouseBean.Cur().AddLiang(lineang3);

                // The side plane for this beam is made of the old beam, its shifted copy and the
                // two connectors, and takes its wall type and texture from the source plane.
                var newPlane = new SunHousePlaneBean();
                newPlane.SunHouseLiangBeans.Add(oldLiang);
                newPlane.SunHouseLiangBeans.Add(liang1);
                newPlane.SunHouseLiangBeans.Add(liang2);
                newPlane.SunHouseLiangBeans.Add(lineang3);
                newPlane.WallTp = plane.WallTp;
                newPlane.FillWall = true;
                newPlane.WallTextureUrl = plane.WallTextureUrl;
                bool result = SunHouse.Bean.SunHouseBean.Cur().AddPlane(newPlane);
                // A side plane is queued only when AddPlane accepted it and the source plane
                // itself has a filled wall.
                if (result && plane.FillWall)
                {
                    needFillWallPlanes.Add(newPlane);
                }
            }
            planeBean.WallTp = plane.WallTp;
            planeBean.FillWall = true;
            planeBean.WallTextureUrl = plane.WallTextureUrl;
            bool success = SunHouse.Bean.SunHouseBean.Cur().AddPlane(planeBean);
            // The cap plane is queued whenever the source is filled, without checking AddPlane's
            // result.
            if (plane.FillWall)
            {
                needFillWallPlanes.Add(planeBean);
            }

            if (needFillWallPlanes.Count > 0)
            {

                FillWalls(needFillWallPlanes);

            }
           
        }
    }


    /// <summary>
    /// Fills walls strictly in sequence. FillWallModel runs on the head with a callback that
    /// restyles it from the source plane, dispatches a texture update and then recurses on the
    /// rest. Three planes give three chained fills, ending on the empty list.
    /// </summary>
    private void FillWalls(List<SunHousePlaneBean> walls)
    {
        if (walls.Count == 0)
        {
            return;
        }

        walls[0].FillWallModel(() =>
        {
            walls[0].WallTp = ExtensionPlaneEvent.SunHousePlaneBean.WallTp;
            walls[0].WallTextureUrl = ExtensionPlaneEvent.SunHousePlaneBean.WallTextureUrl;
            walls[0].FillWall = true;
            App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeWallTexture, walls[0]));

            // The recursion works on a copy, so the list passed in keeps all its entries.
            var newWalls = new List<SunHousePlaneBean>(walls);
            newWalls.RemoveAt(0);
            FillWalls(newWalls);
        }, SunHousePlaneBean.WallType.ZhuanQiang);

    }


    /// <summary>
    /// Returns the beam FindLiangByStartEnd finds between the two points, or otherwise a new beam
    /// that is not yet registered; callers still pass it to AddLiang.
    /// </summary>
    private SunHouseLiangBean GetLaing(SunHouse.Bean.SunHouseVertexBean start, SunHouse.Bean.SunHouseVertexBean end)
    {
        var liang = SunHouse.Bean.SunHouseBean.Cur().FindLiangByStartEnd(start.Point, end.Point);
        if (liang == null)
        {
            liang = new SunHouseLiangBean();
            liang.Start = start;
            liang.End = end;
        }

        return liang;
    }

}
