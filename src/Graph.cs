/*
 * Draws a triangulation in the editor as gizmos: the Polygon objects' positions form the outer
 * loop and Hole1's form one inner loop, both are passed to graphUtils.GetAllTriangles, and each
 * returned triangle's three edges are drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class Graph : MonoBehaviour {


    public GameObject[] Polygon;
    public GameObject[] Hole1;
    public GameObject[] Hole2;

    void OnDrawGizmos()
    {
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < Polygon.Length; i++)
        {
            points.Add(Polygon[i].transform.position);
        }
        // Repeats the first point so the loop ends where it starts; with an empty Polygon this
        // index throws.
        points.Add(points[0]);
        List<Vector3> hole1 = new List<Vector3>();
        for (int i = 0; i < Hole1.Length; i++)
        {
            hole1.Add(Hole1[i].transform.position);
        }
        hole1.Add(hole1[0]);
        List<List<Vector3>> border = new List<List<Vector3>> { points };
        List<List<Vector3>> containedRegions = new List<List<Vector3>> { hole1 };

        List<GraphTraverse<Vector3>.Triangle> result = graphUtils.GetAllTriangles(border, containedRegions);

        result.ForEach(tri => {
            Gizmos.DrawLine(tri.Q0.data, tri.Q1.data);
            Gizmos.DrawLine(tri.Q1.data, tri.Q2.data);
            Gizmos.DrawLine(tri.Q2.data, tri.Q0.data);
        });
    }
    // Update is called once per frame
    void Update () {
		
	}
}
