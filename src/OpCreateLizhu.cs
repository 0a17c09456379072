/*
 * Places a column on the ground where the user clicks, a click being a press and a release less
 * than 10 pixels apart that is not over the UI. The click ray from the main camera is intersected
 * with the plane y = 0 and the hit is snapped. A bottom vertex, a top vertex 3 units above it and
 * the member joining them are then added inside one undo transaction.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using UndoMethods;
using UnityEngine;

internal class OpCreateLizhu : MonoBehaviour
{
    // Use this for initialization

    public OpCreateLizhu()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    private IEnumerator CheckClick(Vector3 last)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        var distance = Vector3.Distance(Input.mousePosition, last);
        if (distance < 10)
        {
            OnClick();
        }
    }

    private void OnClick()
    {
        if (FairyGUI.Stage.isTouchOnUI)
        {
            return;
        }

        PointInGround();
    }

    private void PointInGround()
    {
        // The ray is intersected with the plane through the origin facing up, so no collider is
        // needed and the column lands at height 0.
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        var plane = new Dest.Math.Plane3(Vector3.up, Vector3.zero);
        var dRay = new Dest.Math.Ray3(ray.origin, ray.direction);
        Dest.Math.Ray3Plane3Intr dIntr;
        var isIntr = Dest.Math.Intersection.FindRay3Plane3(ref dRay, ref plane, out dIntr);
        if (isIntr)
        {
            using (new UndoTransaction("添加立柱"))
            {
                //吸附
                var clickVecY0 = SunHouseBean.Cur().GetXAdsorption(dIntr.Point);
                var clickVecY00 = SunHouseBean.Cur().GetZAdsorption(dIntr.Point);
                var clickVecX0Y0 = new Vector3(clickVecY0.x, 0, clickVecY00.z);

                var down = clickVecX0Y0;
                // Example: a snapped point of (2,0,5) gives a top at (2,3,5).
                var up = down + Vector3.up*3;
                var downVertex = SunHouseBean.Cur().GetOrCreateVertex(down);
                var upVertex = SunHouseBean.Cur().GetOrCreateVertex(up);
                SunHouseBean.Cur().AddVertex(downVertex);
                SunHouseBean.Cur().AddVertex(upVertex);

                // The member is looked up or built from the same two positions used for the
                // vertices.
                SunHouseLiangBean downUpLiang = SunHouseBean.Cur().GetOrCreateLiang(down, up);
                SunHouseBean.Cur().AddLiang(downUpLiang);
            }
        }
    }
}
