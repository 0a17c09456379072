/*
 * At startup, builds a test CSG model from a cube brush moved by a fixed offset. The cube's fourth
 * polygon is replaced by polygons cut with two circular holes, then UVs are assigned and the model
 * is built.
 */
using Sabresaurus.SabreCSG;
using Assets.Scripts.Utils;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TestPolyUtil : MonoBehaviour
{
    private void Start()
    {
        var polygons = BrushFactory.GenerateCube();
        var holes = new List<PolygonHole>
        {
            new PolygonHole(new Vector2(0.5f,0.5f),Vector3.up*0.5f+new Vector3(1,22,324.234f),0.3f),
            new PolygonHole(new Vector2(0.5f,0.5f),Vector3.down*0.5f+new Vector3(1,22,324.234f),0.3f),
        };
        // Hole centers use the same offset, so they line up with the moved face.
        polygons.ToList().ForEach(p =>
        {
            p.Translate(new Vector3(1, 22, 324.234f));
        });
        var holePolygon = CreatePolygonHole.CreateHole(polygons[3], holes);
        var polygons2 = polygons.ToList();
        // Removes index 3 so the holed polygons appended next take its place in the brush.
        polygons2.RemoveAt(3);
        polygons2.AddRange(holePolygon);
        var go = new GameObject();
        var csg = go.AddComponent<CSGModelBase>();
        csg.CreateCustomBrush(polygons2.ToArray());
        UVUtil.AutoUV(csg);
        csg.Build(false, false);
    }



}
