/*
 * Inserts new geometry into one face of the current model. With ScaleType 0, it builds a ring of
 * quad faces between the face's edges and copies of its corners scaled about the face centre by
 * ScaleNum. At ScaleNum 0 it builds a fan of triangles meeting at the centre instead. This work
 * happens inside one undo transaction. Any other ScaleType hands the job to the face's own
 * ScaleByDistance. Execute runs the insert before calling base.Execute.
 */
using System;
using System.Collections.Generic;
using SunHouse.Bean;
using UnityEngine;
public class InsertCommand : BaseCommand
{
    [Inject]
    public InsertEvent insertEvent;
    public InsertCommand()
    {

    }
    public override void Execute()
    {
        switch ((InsertEvent.Type)insertEvent.type)
        {
            case InsertEvent.Type.ScalePlane:
                Insert();
                break;
        }
        base.Execute();
    }
    private void Insert()
    {
        var plane = insertEvent.SunHousePlaneBean;
        if (insertEvent.ScaleType == 0)
        {
            // Edges are walked in the order SortLiangList leaves them, and the inner edges
            // collected below keep that order when they form the inner face.
            plane.SortLiangList();
            List<SunHouseVertexBean> newVertices = new List<SunHouseVertexBean>();
            List<SunHouseLiangBean> rootInsertLiangs = new List<SunHouseLiangBean>();
            float scale = insertEvent.ScaleNum;
            Vector3 planeCenterPoint = plane.GetCenterPoint();
            // The centre vertex is fetched or created here, but AddVertex registers it only in the
            // scale 0 branch.
            var centerVertex = SunHouseBean.Cur().GetOrCreateVertex(planeCenterPoint);
            using (new UndoMethods.UndoTransaction("插入面"))
            {
                List<SunHouseLiangBean> sunHouseLiangBeans = plane.SunHouseLiangBeans;
                // Example: scale 0 on a square turns each of its four edges into a triangle with
                // the centre, so four triangles cover the square, which is deleted below.
                if (scale == 0)
                {
                    SunHouseBean.Cur().AddVertex(centerVertex);
                    for (int i = 0; i < sunHouseLiangBeans.Count; i++)
                    {
                        var curLiang = sunHouseLiangBeans[i];
                        //create new Liang for each liang
                        var newLiang1 = SunHouseBean.Cur().GetOrCreateLiang(curLiang.Start.Point, planeCenterPoint);
                        var newLiang2 = SunHouseBean.Cur().GetOrCreateLiang(curLiang.End.Point, planeCenterPoint);
                        //create new plane with 3 Liang
                        var newPlane = new SunHousePlaneBean();
                        newPlane.SunHouseLiangBeans.Add(newLiang2);
                        newPlane.SunHouseLiangBeans.Add(newLiang1);
                        newPlane.SunHouseLiangBeans.Add(sunHouseLiangBeans[i]);
                        SunHouseBean.Cur().AddLiang(newLiang1);
                        SunHouseBean.Cur().AddLiang(newLiang2);
                        SunHouseBean.Cur().AddPlane(newPlane);
                    }
                }
              
                else
                for (int i = 0; i < sunHouseLiangBeans.Count; i++)
                {
                    var curLiang = sunHouseLiangBeans[i];
                    Vector3 startDirection = curLiang.Start.Point - planeCenterPoint;
                    // Each inner corner lies on the line from the centre through the original
                    // corner, at scale times its distance. Centre (0,0,0), corner (4,0,2) and
                    // scale 0.5 give (2,0,1). A scale above 1 puts the corner outside the face; a
                    // negative scale puts it past the centre.
                    Vector3 startPoint = planeCenterPoint + startDirection * scale;
                    Vector3 endDirection = curLiang.End.Point - planeCenterPoint;
                    Vector3 endPoint = planeCenterPoint + endDirection * scale;
                    // A corner shared by two edges yields the same point from both edges, so the
                    // second edge's GetOrCreate calls can return what the first edge created.
                    var startVertice = SunHouseBean.Cur().GetOrCreateVertex(startPoint);
                    var endVertice = SunHouseBean.Cur().GetOrCreateVertex(endPoint);
                    SunHouseBean.Cur().AddVertex(startVertice);
                    SunHouseBean.Cur().AddVertex(endVertice);
                    //create 3 new Liang
                    var startNewLiang = SunHouseBean.Cur().GetOrCreateLiang(curLiang.Start.Point, startPoint);
                    var endNewLiang = SunHouseBean.Cur().GetOrCreateLiang(curLiang.End.Point, endPoint);
                    var rootInsertLiang = SunHouseBean.Cur().GetOrCreateLiang(startPoint, endPoint);
                    //create new plane
                    var newPlane = new SunHousePlaneBean();
                    newPlane.SunHouseLiangBeans.Add(curLiang);
                    newPlane.SunHouseLiangBeans.Add(startNewLiang);
                    newPlane.SunHouseLiangBeans.Add(endNewLiang);
                    newPlane.SunHouseLiangBeans.Add(rootInsertLiang);
                    SunHouseBean.Cur().AddLiang(startNewLiang);
                    SunHouseBean.Cur().AddLiang(endNewLiang);
                    SunHouseBean.Cur().AddLiang(rootInsertLiang);
                    SunHouseBean.Cur().AddPlane(newPlane);
                    rootInsertLiangs.Add(rootInsertLiang);
                }

                var insertPlane = new SunHousePlaneBean();
                for (int i = 0; i < rootInsertLiangs.Count; i++)
                {
                    insertPlane.SunHouseLiangBeans.Add(rootInsertLiangs[i]);
                }
                // The source face is removed only when scale is below 1, and the inner face is
                // added only when scale is also not 0. At 1 or above, the ring faces are still made, but the original face stays.
                if (scale < 1 && scale != 0)
                    SunHouseBean.Cur().AddPlane(insertPlane);
            }
            //删除源面
            if (scale < 1)
            {
                // This deletion runs after the using block has closed, so it falls outside the
                // undo transaction.
                SunHouseBean.Cur().DelPlane(plane);
            }
        }
        else
        {
            // Any ScaleType other than 0 divides ScaleNum by 1000 before ScaleByDistance, so
            // ScaleNum 500 passes 0.5.
            plane.ScaleByDistance(insertEvent.ScaleNum / 1000.0f);
        }


    }
}
