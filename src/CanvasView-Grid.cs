/*
 * Rebuilds the reference grid from a set of points. Through each point it draws one line parallel
 * to x and one parallel to z, each spanning the screen size in world units and raised one unit up.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using UnityEngine;
using Vectrosity;

public partial class CanvasView
{
    private VectorLine _grid;

    public void UpdateGrid(List<Vector3> list)
    {
        _grid.points3.Clear();
        list.ForEach(v=>{
            AddLine4Point(v,_grid);
        });
        _grid.Draw3DAuto();
        _grid.rectTransform.parent = transform;
    }

    private void AddLine4Point(Vector3 point, VectorLine line)
    {
        var x = point.x;
        var z = point.z;
        // Each input point adds four points, which form two segments read in pairs.
        var leftP = new Vector3(-Screen.width, 0, z) + Vector3.up;
        var rightP = new Vector3(+Screen.width, 0, z) + Vector3.up;
        var uP = new Vector3(x, 0, -Screen.height) + Vector3.up;
        var bP = new Vector3(x, 0, +Screen.height) + Vector3.up;
        line.points3.Add(leftP);
        line.points3.Add(rightP);
        line.points3.Add(uP);
        line.points3.Add(bP);
    }

}
