/*
 * Mouse tool that turns short clicks into actions on the vertex and beam views under the cursor,
 * remembering picked vertices in _selectVertexs between clicks. Picking two vertices dispatches a
 * plane-split event with their points. Clicking a beam with no vertex picked dispatches a
 * DaduanEvent for it with the argument 2. With one vertex picked, clicking a beam for which
 * IsHuLiang() holds opens a count dialog and adds evenly spaced beams from that vertex to the arc.
 * Any other beam gets a DaduanEvent at the vertex's projection onto it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using Dest.Math;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class OpAddLiang : MonoBehaviour
{
    /// <summary>
    /// After a vertex click this never holds more than two entries, because reaching two dispatches
    /// and clears it.
    /// </summary>
    private List<SunHouseVertexView> _selectVertexs = new List<SunHouseVertexView>();

    public OpAddLiang()
    {
    }

    void OnEnable()
    {
        // Each time the tool is enabled the selection restarts and vertices are asked to become
        // visible so they can be picked.
        _selectVertexs.Clear();
        Assets.Scripts.App.Core.App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The coroutine waits for the release, so a press followed by a drag can be told apart
            // from a click.
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    IEnumerator CheckClick(Vector3 last)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        // Screen-pixel distance between press and release, e.g. 4 px counts as a click and 25 px
        // is treated as a drag and ignored.
        float distance = Vector3.Distance(Input.mousePosition, last);
        if (distance < 10)
        {
            OnClick();
        }
    }

    void OnClick()
    {
        // Clicks that land on FairyGUI UI never reach the scene.
        if (Stage.isTouchOnUI)
        {
            return;
        }
        
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rch;
        // No layer mask, so the nearest collider on any layer decides what was clicked.
        if (Physics.Raycast(ray, out rch))
        {
            GameObject go = rch.collider.gameObject;

            // GetComponentInParent lets colliders on child objects resolve to their vertex view.
            SunHouseVertexView view = go.GetComponentInParent<SunHouseVertexView>();
            if (view != null)
            {
                view.Select(true);
                _selectVertexs.Add(view);
                
                if (_selectVertexs.Count == 2)
                {
                   Assets.Scripts.App.Core.App.Dispatch(new SplitePlaneEvnt(SplitePlaneEvnt.Type.SplitePlane,
                       _selectVertexs[0].SunHouseVertexBean.Point, _selectVertexs[1].SunHouseVertexBean.Point));
                   _selectVertexs.ForEach(selectView =>
                   {
                       selectView.Select(false);
                   });
                   _selectVertexs.Clear();
                }
                
                // Returning here keeps a vertex hit from also being tested as a beam.
                return;
            }
            
            SunHouseLiangView lview = go.GetComponentInParent<SunHouseLiangView>();
            if (lview != null)
            {
                if (_selectVertexs.Count == 0)
                {
                    Assets.Scripts.App.Core.App.Dispatch(new DaduanEvent(DaduanEvent.Type.Daduan, lview.SunHouseLiangBean, 2));
                }
                else if (_selectVertexs.Count == 1)
                {
                    var liang = lview.SunHouseLiangBean;
                    // Arc case: new beams fan from the picked vertex to points spaced along the
                    // arc.
                    if (liang.IsHuLiang())
                    {
                        Vector3 mouse = _selectVertexs[0].SunHouseVertexBean.Point;
                        Vector3 normal;
                        float angle = liang.GetAngleOfHu(out normal);
                        Circle3 circle = liang.GetCircle3();
                        
                        
                        HuCountView huCountView = Assets.Scripts.App.Core.UIManager<HuCountView>.ShowView();
                        // Runs only when the dialog reports a count, so the captured liang, angle,
                        // circle and selection are used later; a count below 1 does nothing and
                        // keeps the selection.
                        Action<int> callback = count =>
                        {
                            if (count < 1)
                            {
                                return;
                            }

                            // Splits the arc into count + 1 equal parts, e.g. angle 90 and count 2
                            // give 30, so points at 30 and 60 are used and neither end of the arc
                            // is reached.
                            float oneAngle = angle / (count + 1);
                            // Groups all added beams into one undo step.
                            using (new UndoMethods.UndoTransaction("批量添加弧"))
                            {
                                for (int i = 1; i < count + 1; i++)
                                {
                                    // Radius vector from the circle centre to the beam's start,
                                    // rotated about the arc normal by i steps to find each arc
                                    // point.
                                    Vector3 v = liang.Start.Point - circle.Center;
                                    Vector3 v2 = v.V3RotateAround(normal, oneAngle * i);
                                    SunHouseLiangBean hu = SunHouseBean.Cur()
                                        .GetOrCreateLiang(mouse, circle.Center + v2);
                                    SunHouseBean.Cur().AddLiang(hu);
                                    SunHouseBean.Cur().AddVertex(hu.Start);
                                    SunHouseBean.Cur().AddVertex(hu.End);
                                }
                            }

                            // The selection is cleared only after beams were added.
                            _selectVertexs.ForEach(_view =>
                            {
                                _view.Select(false);
                            });
                            _selectVertexs.Clear();
                        };

                        huCountView.SetOnCreate(callback);

                    }
                    else
                    {
                        //大段逻辑
                        Vector3 p1 = _selectVertexs[0].SunHouseVertexBean.Point;
                        Segment3 segment = new Segment3(liang.Start.Point, liang.End.Point);
                        Vector3 p2;
                        // p2 is the point on the beam segment closest to the picked vertex.
                        Dest.Math.Distance.Point3Segment3(ref p1, ref segment, out p2);
                        // Projections within 0.1 of either end are skipped, e.g. a beam from
                        // (0,0,0) to (2,0,0) with the vertex at (1,1,0) gives p2 (1,0,0) and a
                        // split, while a vertex at (2.05,1,0) gives p2 (2,0,0) and nothing; the
                        // selection is kept either way.
                        if (Vector3.Distance(p2, liang.Start.Point) > 0.1f && Vector3.Distance(p2, liang.End.Point) > 0.1f)
                        {
                            Assets.Scripts.App.Core.App.Dispatch(new DaduanEvent(DaduanEvent.Type.Daduan, liang, p2));
                        }   
                    }
                }
            }
        }
    }
}   
