/*
 * Builds several roof shapes on top of a chosen face of the current model and registers the new
 * vertices, liang objects (each joins a Start and End vertex) and faces with SunHouseBean.Cur().
 * Execute reads the injected event's type and calls one builder. That builder reads its own
 * parameter block from the same event and, for PoRoof and RenZiRoof, hands off to a static helper
 * that switches on a direction index. Each builder wraps its additions in an UndoTransaction so
 * they undo as one step. CreateHuRoof instead turns corner lists into faces through
 * AddSHPlaneBySHVertex and GenerateLiang, which reuse model vertices and liang already found at
 * the same points.
 */
using System;
using System.Collections.Generic;
using SunHouse.Bean;
using UnityEngine;
using System.Linq;
using Assets.Scripts.App.Core;

/// <summary>
/// The injection container fills crEvent through the [Inject] attribute, and every builder reads
/// its parameters from that field, so Execute depends on injection having run.
/// </summary>
public class CreateRoofCommand : BaseCommand
{
    [Inject]
    public CreateRoofEvent crEvent;

    public CreateRoofCommand()
    {

    }
    public override void Execute()
    {
        base.Execute();
        // The event's type is cast to CreateRoofEvent.Type; a value matching none of the four
        // cases does nothing beyond base.Execute.
        switch ((CreateRoofEvent.Type)crEvent.type)
        {
            case CreateRoofEvent.Type.CreateHuRoof:
                CreateHuRoof();
                break;
            case CreateRoofEvent.Type.CreateZhuiRoof:
                CreateZhuiRoof();
                break;
            case CreateRoofEvent.Type.CreatePoRoof:
                CreatePoRoof();
                break;
            case CreateRoofEvent.Type.CreateRenZhiRoof:
                CreateRenZiRoof();
                break;
        }
    }
    /// <summary>
    /// Passes poRoofParam through unchanged; DirectionIndex picks which base edge gets the raised
    /// ridge, and only 0 to 3 build anything.
    /// </summary>
    public void CreatePoRoof()
    {
        var plane = crEvent.poRoofParam.PlaneBean;
        var height = crEvent.poRoofParam.RoofHeight;
        var index = crEvent.poRoofParam.DirectionIndex;
        var corVertices = crEvent.poRoofParam.CorVertices;
        PoRoof(plane, height, corVertices, index);
    }

    /// <summary>
    /// Builds a roof with one sloping face over a four-corner base. The two corners of edge
    /// (direction, direction+1) are copied and lifted by height along the base plane's unit normal,
    /// forming a ridge. The faces are an upright face over that edge, a sloping face down to the
    /// opposite edge, and two end triangles. Only corVertices[0] to [3] are read, so the list needs
    /// at least four entries. A direction outside 0..3 reaches default and adds nothing. The normal
    /// is used as returned, with no check that it points up.
    /// </summary>
    private static void PoRoof(SunHousePlaneBean plane, float height, List<SunHouseVertexBean> corVertices, int direction)
    {
        using (new UndoMethods.UndoTransaction("快速坡顶"))
        {
            // These hold base-edge liang objects that go into the faces; they are never passed to
            // AddLiang, unlike the five liang built from the raised vertices.
            SunHouseLiangBean liang0, liang2, liang3, liang4;
            switch (direction)
            {
                // Worked example with corners 0(0,0,0), 1(10,0,0), 2(10,0,8), 3(0,0,8), a plane
                // normal of (0,1,0) and height 3: vertex02 is (0,3,0) and vertex13 is (10,3,0).
                // The ridge runs straight above edge 0-1, and the sloping face falls from it to
                // edge 2-3.
                case 0:
                    {
                        SunHouseVertexBean vertex02, vertex13;
                        // Both raised points get the same offset, so the ridge stays parallel to
                        // the base edge beneath it.
                        vertex02 = new SunHouseVertexBean(corVertices[0].Point + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(corVertices[1].Point + plane.Normal().normalized * height);

                        // liang0 is the base edge directly under the ridge.
                        liang0 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };

                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };

                        liang2 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };

                        liang3 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };

                        liang4 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };

                        // liang5 and liang7 rise straight from the ridge ends to the corners below
                        // them; liang6 and liang8 run down the slope to the corners of the
                        // opposite edge.
                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[0] };

                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[3] };

                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[1] };

                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[2] };

                        // planeBean0 and planeBean1 are the end triangles; each joins a base edge
                        // next to the raised one to the ridge vertex above their shared corner.
                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);

                        // planeBean2 is the upright face between base edge 0-1 and the ridge;
                        // planeBean3 is the sloping face from the ridge down to edge 2-3 (liang4).
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);

                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);

                        // Only the two ridge vertices and the five liang that touch them are
                        // registered here; the base corners and base edges are not added.
                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        // Faces are added in the order upright face, sloping face, then the two
                        // end triangles.
                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                // Cases 1 to 3 repeat case 0 with every corner index shifted by direction modulo
                // 4. For direction 2, the raised corners are 2 and 3, the upright face stands over
                // edge 2-3, and the slope falls to edge 0-1.
                case 1:
                    {
                        SunHouseVertexBean vertex02, vertex13;
                        vertex02 = new SunHouseVertexBean(corVertices[1].Point + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(corVertices[2].Point + plane.Normal().normalized * height);

                        liang0 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };

                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };
                        liang2 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };
                        liang3 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };
                        liang4 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };
                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[1] };
                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[0] };
                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[2] };
                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[3] };
                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);
                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);

                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                case 2:
                    {
                        SunHouseVertexBean vertex02, vertex13;
                        vertex02 = new SunHouseVertexBean(corVertices[2].Point + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(corVertices[3].Point + plane.Normal().normalized * height);

                        liang0 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };

                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };
                        liang2 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };
                        liang3 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };
                        liang4 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };
                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[2] };
                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[1] };
                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[3] };
                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[0] };
                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);
                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);

                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                case 3:
                    {
                        SunHouseVertexBean vertex02, vertex13;
                        vertex02 = new SunHouseVertexBean(corVertices[3].Point + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(corVertices[0].Point + plane.Normal().normalized * height);

                        liang0 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };

                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };
                        liang2 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };

                        liang3 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };

                        liang4 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };

                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[3] };

                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[2] };

                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[0] };

                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[1] };

                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);
                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);
                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// index % 2 folds four directions onto two ridge orientations: 0 and 2 give case 0, 1 and 3
    /// give case 1. A negative index yields a negative remainder in C# and reaches default, which
    /// adds nothing.
    /// </summary>
    public void CreateRenZiRoof()
    {
        var plane = crEvent.RenZhiParam.PlaneBean;
        var height = crEvent.RenZhiParam.RoofHeight;
        var length = crEvent.RenZhiParam.RoofLength;
        var index = crEvent.RenZhiParam.DirectionIndex;
        var corVertices = crEvent.RenZhiParam.CorVertices;
        RenZiRoof(plane, height, length, corVertices, index % 2);
    }
    /// <summary>
    /// Builds a roof with two sloping faces meeting at a ridge, closed by two triangles, over a
    /// four-corner base. The ridge lies above the line joining the midpoints of the two edges
    /// beside edge 0-1 (case 0) or beside edge 1-2 (case 1). It is centred on the midpoint of that
    /// line and scaled along it so that on a rectangle its length equals the length argument. Only
    /// the first four corners are read.
    /// </summary>
    private static void RenZiRoof(SunHousePlaneBean plane, float height, float length, List<SunHouseVertexBean> corVertices, int direction)
    {
        using (new UndoMethods.UndoTransaction("快速人字顶"))
        {

            SunHouseLiangBean liang0, liang2, liang3, liang4;
            float l0;
            Vector3 xyz1;
            Vector3 xyz2;
            Vector3 xyz3;
            SunHouseVertexBean vertex02;
            SunHouseVertexBean vertex13;
            switch (direction)
            {
                case 0:
                    {
                        // l0 is the ridge length as a share of edge 0-1. On a rectangle, the line
                        // xyz1-xyz2 is as long as edge 0-1, so scaling it by l0 about its centre
                        // xyz3 gives a ridge of exactly length. Example: edge 0-1 of 10 and length
                        // 6 give l0 = 0.6, so each ridge end sits 3 from xyz3. With length equal
                        // to the edge, l0 is 1 and the ridge ends sit above the midpoints, making
                        // the end triangles perpendicular to the base.
                        l0 = length / Vector3.Distance(corVertices[0].Point, corVertices[1].Point);
                        xyz1 = (corVertices[0].Point + corVertices[3].Point) / 2;
                        xyz2 = (corVertices[1].Point + corVertices[2].Point) / 2;
                        xyz3 = (xyz1 + xyz2) / 2;
                        // xyz3 - (xyz3 - xyz1) * l0 steps from the centre toward xyz1 by the
                        // fraction l0 of that half-line; the normal term then lifts the point by
                        // height.
                        vertex02 = new SunHouseVertexBean(xyz3 - (xyz3 - xyz1) * l0 + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(xyz3 - (xyz3 - xyz2) * l0 + plane.Normal().normalized * height);
                        liang0 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };
                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };
                        liang2 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };
                        liang3 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };
                        liang4 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };
                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[0] };
                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[3] };
                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[1] };
                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[2] };
                        // planeBean0 and planeBean1 are the end triangles over edges 3-0 and 1-2;
                        // planeBean2 and planeBean3 are the sloping faces from the ridge down to
                        // edges 0-1 and 2-3.
                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);
                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);

                        // As in PoRoof, only the two ridge vertices and the five liang touching
                        // them are registered.
                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                // Case 1 turns the ridge a quarter turn. l0 comes from edge 1-2, and the midpoints
                // are those of edges 0-1 and 2-3, so the slopes fall to edges 1-2 and 3-0.
                case 1:
                    {
                        l0 = length / Vector3.Distance(corVertices[1].Point, corVertices[2].Point);
                        xyz1 = (corVertices[1].Point + corVertices[0].Point) / 2;
                        xyz2 = (corVertices[2].Point + corVertices[3].Point) / 2;
                        xyz3 = (xyz1 + xyz2) / 2;
                        vertex02 = new SunHouseVertexBean(xyz3 - (xyz3 - xyz1) * l0 + plane.Normal().normalized * height);
                        vertex13 = new SunHouseVertexBean(xyz3 - (xyz3 - xyz2) * l0 + plane.Normal().normalized * height);
                        liang0 = new SunHouseLiangBean() { Start = corVertices[1], End = corVertices[2] };
                        var liang1 = new SunHouseLiangBean() { Start = vertex02, End = vertex13 };
                        liang2 = new SunHouseLiangBean() { Start = corVertices[0], End = corVertices[1] };
                        liang3 = new SunHouseLiangBean() { Start = corVertices[2], End = corVertices[3] };
                        liang4 = new SunHouseLiangBean() { Start = corVertices[3], End = corVertices[0] };
                        var liang5 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[1] };
                        var liang6 = new SunHouseLiangBean() { Start = vertex02, End = corVertices[0] };
                        var liang7 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[2] };
                        var liang8 = new SunHouseLiangBean() { Start = vertex13, End = corVertices[3] };
                        var planeBean0 = new SunHousePlaneBean();
                        planeBean0.SunHouseLiangBeans.Add(liang2);
                        planeBean0.SunHouseLiangBeans.Add(liang5);
                        planeBean0.SunHouseLiangBeans.Add(liang6);
                        var planeBean1 = new SunHousePlaneBean();
                        planeBean1.SunHouseLiangBeans.Add(liang3);
                        planeBean1.SunHouseLiangBeans.Add(liang7);
                        planeBean1.SunHouseLiangBeans.Add(liang8);
                        var planeBean2 = new SunHousePlaneBean();
                        planeBean2.SunHouseLiangBeans.Add(liang0);
                        planeBean2.SunHouseLiangBeans.Add(liang1);
                        planeBean2.SunHouseLiangBeans.Add(liang5);
                        planeBean2.SunHouseLiangBeans.Add(liang7);
                        var planeBean3 = new SunHousePlaneBean();
                        planeBean3.SunHouseLiangBeans.Add(liang1);
                        planeBean3.SunHouseLiangBeans.Add(liang4);
                        planeBean3.SunHouseLiangBeans.Add(liang6);
                        planeBean3.SunHouseLiangBeans.Add(liang8);

                        SunHouseBean.Cur().AddVertex(vertex02);
                        SunHouseBean.Cur().AddVertex(vertex13);

                        SunHouseBean.Cur().AddLiang(liang5);
                        SunHouseBean.Cur().AddLiang(liang6);
                        SunHouseBean.Cur().AddLiang(liang7);
                        SunHouseBean.Cur().AddLiang(liang8);
                        SunHouseBean.Cur().AddLiang(liang1);

                        SunHouseBean.Cur().AddPlane(planeBean2);
                        SunHouseBean.Cur().AddPlane(planeBean3);
                        SunHouseBean.Cur().AddPlane(planeBean0);
                        SunHouseBean.Cur().AddPlane(planeBean1);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Raises a copy of every base corner by height. It then pulls the two copies on edge (index,
    /// index+1) inward by suojin and builds one side face per base edge plus a top face. Finally it
    /// schedules SetHu(zlHeight) on the side face over that edge. Unlike the other builders, it is
    /// not limited to four corners. It returns early with a logged error when HuParam is null.
    /// </summary>
    public void CreateHuRoof()
    {
        if (crEvent.HuParam == null)
        {
            Debug.LogError("Roof Param is null");
            return;
        }
        var plane = crEvent.HuParam.PlaneBean;
        var corVertices = crEvent.HuParam.CorVertices;
        float height = crEvent.HuParam.RoofHeight;
        float suojin = crEvent.HuParam.HuRoofSuoJin;
        float zlHeight = crEvent.HuParam.HuHeight;
        var index = crEvent.HuParam.DirectionIndex;
        // The normal is flipped when it points below horizontal, so the raised corners go upward
        // whichever way Normal() faces.
        var pNormal = plane.Normal().normalized;
        if (Vector3.Dot(pNormal, Vector3.up) < 0)
        {
            pNormal = -pNormal;
        }
        var vs = corVertices;
        var tVertices = new List<SunHouseVertexBean>();
        // tVertices are new objects not yet in the model; AddSHPlaneBySHVertex later finds or
        // creates model vertices at their points.
        vs.ForEach(o =>
        {
            tVertices.Add(new SunHouseVertexBean(o.Point + pNormal * height));
        });
        // direction is the unit vector from raised corner index toward the previous raised corner,
        // with index 0 wrapping to the last. Example: rectangle 0(0,0,0), 1(10,0,0), 2(10,0,8),
        // 3(0,0,8) with index 0. The previous corner is 3, so direction is (0,0,1). With suojin 2,
        // raised corners 0 and 1 both move to z = 2, so the side face over edge 0-1 leans inward.
        Vector3 direction = (tVertices[(index - 1 + tVertices.Count) % tVertices.Count].Point - tVertices[index].Point).normalized;
        tVertices[index].Point += suojin * direction;
        // Both corners of the edge move by the same vector, so the raised edge stays parallel to
        // the base edge; the modulo makes the last index pair with corner 0.
        tVertices[(index + 1 + tVertices.Count) % tVertices.Count].Point += suojin * direction;
        //扩展平面
        var planeAry = new List<List<SunHouseVertexBean>>();
        for (var i = 0; i < tVertices.Count; i++)
        {
            // Each side face lists raised i, raised i+1, base i+1, base i, a closed loop that
            // AddSHPlaneBySHVertex turns into four liang.
            planeAry.Add(new List<SunHouseVertexBean>() { tVertices[i], tVertices[(i + 1 + tVertices.Count) % tVertices.Count], vs[(i + 1 + tVertices.Count) % tVertices.Count], vs[i] });
        }
        // The last entry is the whole raised ring, which becomes the top face.
        planeAry.Add(tVertices);
        var planes = new List<SunHousePlaneBean>();
        // planes keeps the faces in planeAry order, so the side faces come before the top face in
        // the search below.
        using (new UndoMethods.UndoTransaction("扩展平面"))
        {
            planeAry.ForEach(s =>
            {
                planes.Add(AddSHPlaneBySHVertex(s));
            });
            foreach (var s in planes)
            {
                // Contains compares vertex objects, so a face matches only if GetOrCreateVertex
                // returned the very objects held in vs for those points. The first face holding
                // both base corners of edge index is chosen, and the loop stops there.
                if (s.GetAllVertex().Contains(vs[index]) && s.GetAllVertex().Contains(vs[(index + 1 + vs.Count) % vs.Count]))
                {
                    // SetHu runs one frame later through the scheduler, after this method and the
                    // using block have already finished.
                    App.Schedule.ScheduleByFrameOnce(1, () =>
                    {
                        s.SetHu(zlHeight);
                    });
                    break;
                }

            }
        }
    }

    /// <summary>
    /// Places an apex above the base face's centre and joins it to each edge of that face with a
    /// triangular face. The apex is lifted along world up rather than the face normal, so on a
    /// tilted face it still rises vertically. Any number of edges is handled; an empty liang list
    /// adds only the apex.
    /// </summary>
    public void CreateZhuiRoof()
    {
        var plane = crEvent.ZhuiParam.PlaneBean;
        var height = crEvent.ZhuiParam.RoofHeight;

        Vector3 point = plane.GetCenterPoint() + Vector3.up * height;
        // GetOrCreateVertex may hand back a vertex already at that point; AddVertex is called on
        // whatever it returns.
        var zhuiVertex = SunHouseBean.Cur().GetOrCreateVertex(point);
        using (new UndoMethods.UndoTransaction("快速锥顶"))
        {
            SunHouseBean.Cur().AddVertex(zhuiVertex);
            var sunHouseLiangBeans = plane.SunHouseLiangBeans;
            for (int i = 0; i < sunHouseLiangBeans.Count; i++)
            {
                // Each triangle is the apex-to-start liang, the apex-to-end liang and the existing
                // base edge, which is reused as it stands.
                var startLiang = new SunHouseLiangBean() { Start = zhuiVertex, End = sunHouseLiangBeans[i].Start };
                var endLiang = new SunHouseLiangBean() { Start = zhuiVertex, End = sunHouseLiangBeans[i].End };
                var ProofPlane = new SunHousePlaneBean();
                ProofPlane.SunHouseLiangBeans.Add(startLiang);
                ProofPlane.SunHouseLiangBeans.Add(endLiang);
                ProofPlane.SunHouseLiangBeans.Add(sunHouseLiangBeans[i]);
                SunHouseBean.Cur().AddLiang(startLiang);
                SunHouseBean.Cur().AddLiang(endLiang);
                SunHouseBean.Cur().AddPlane(ProofPlane);
            }
        }
    }
    /// <summary>
    /// Turns a closed loop of vertices into a face. For each consecutive pair, including last back
    /// to first, it fetches or creates model vertices at their points and a liang between them. It
    /// registers any of these the model does not yet hold, then stores the liang as the new face's
    /// list and adds the face. Four vertices give edges 0-1, 1-2, 2-3 and 3-0. The input objects
    /// are only read for their Point.
    /// </summary>
    public SunHousePlaneBean AddSHPlaneBySHVertex(List<SunHouseVertexBean> shVertices)
    {
        var p = new SunHousePlaneBean();
        var ls = new List<SunHouseLiangBean>();
        for (int i = 0; i < shVertices.Count; i++)
        {
            var v1 = SunHouseBean.Cur().GetOrCreateVertex(shVertices[(i + 0) % shVertices.Count].Point);
            var v2 = SunHouseBean.Cur().GetOrCreateVertex(shVertices[(i + 1 + shVertices.Count) % shVertices.Count].Point);
            var l = GenerateLiang(v1, v2);
            ls.Add(l);
            // These checks add only what the model's lists lack, since GenerateLiang and
            // GetOrCreateVertex can return objects already in the model.
            if (!SunHouseBean.Cur().SunHouseLiangBeans.Contains(l))
                SunHouseBean.Cur().AddLiang(l);
            if (!SunHouseBean.Cur().SunHouseVertexBeans.Contains(v1))
                SunHouseBean.Cur().AddVertex(v1);
            if (!SunHouseBean.Cur().SunHouseVertexBeans.Contains(v2))
                SunHouseBean.Cur().AddVertex(v2);
        }
        // The face's liang list is replaced, not appended to, so p holds exactly the loop's edges
        // in loop order.
        p.SunHouseLiangBeans = ls;
        SunHouseBean.Cur().AddPlane(p);
        return p;
    }
    /// <summary>
    /// Returns the model's liang between these two points if FindLiangByStartEnd finds one;
    /// otherwise it returns a new liang that is not registered, and the caller decides whether to
    /// add it.
    /// </summary>
    private SunHouseLiangBean GenerateLiang(SunHouseVertexBean start, SunHouseVertexBean end)
    {
        var l = SunHouseBean.Cur().FindLiangByStartEnd(start.Point, end.Point);
        if (l == null)
        {
            l = new SunHouseLiangBean() { Start = start, End = end };
        }
        return l;
    }


    /// <summary>
    /// Takes one step around a face. Among the face's liang touching vertex, it picks the first
    /// that is not liang and returns that liang's far endpoint. The face needs at least one other
    /// liang at vertex.
    /// </summary>
    private SunHouseVertexBean GetBehindVertex(SunHousePlaneBean plane, SunHouseVertexBean vertex, SunHouseLiangBean liang)
    {
        List<SunHouseLiangBean> sunHouseLiangBeans = plane.FindLiangByVertex(vertex);
        SunHouseLiangBean sunHouseLiang = sunHouseLiangBeans.Find(itr => itr != liang);
        if (sunHouseLiang.Start == vertex)
        {
            return sunHouseLiang.End;
        }
        else
        {
            return sunHouseLiang.Start;
        }
    }
}
