/*
 * Models a free-form wall as a set of polygons. The polygons can share vertices, and vertices are
 * identified by the GUID ID they inherit. The wall turns its polygons into SabreCSG polygons whose
 * normals point away from the wall's overall centre. To find that centre, it collects the unique
 * vertices, takes their bounds and uses the bounds' centre.
 */
using System.Collections.Generic;
using Sabresaurus.SabreCSG;
using SunHouse.Bean;
using Assets.Scripts.LanreRel.House;
using UnityEngine;

public class CustomWallVertex : SunHouseBaseBean
{
    public Vector3 Point;

}
public class CustomWallPolygon
{
    public List<CustomWallVertex> Points = new List<CustomWallVertex>();
    public List<Vector3> GetVector3s()
    {
        List<Vector3> ret = new List<Vector3>();
        Points.ForEach(point =>
        {
            ret.Add(point.Point);
        });
        return ret;
    }

    /// <summary>
    /// Every vertex gets the same given normal and a zero UV. material may be null.
    /// </summary>
    public Polygon GetCsgPolygon(Vector3 normal, Material material = null)
    {
        List<Vertex> vertexs = new List<Vertex>();
        Points.ForEach(point =>
        {
            Vertex vertex = new Vertex(point.Point, normal, Vector2.zero);
            vertexs.Add(vertex);
        });

        Polygon polygon = new Polygon(vertexs.ToArray(), material);
        polygon.ResetVertexNormals();

        return polygon;
    }
}
public class CustomWallBean
{
    public List<CustomWallPolygon> Polygons = new List<CustomWallPolygon>();

    /// <summary>
    /// Removes duplicates by ID, not by reference, and keeps the order in which vertices are first
    /// met. Each check is a linear search, so the cost grows with the square of the vertex count.
    /// </summary>
    public List<CustomWallVertex> GetCustomWallVertices()
    {
        List<CustomWallVertex> vertices = new List<CustomWallVertex>();
        for (int i = 0; i < Polygons.Count; i++)
        {
            CustomWallPolygon polygon = Polygons[i];
            for (int j = 0; j < polygon.Points.Count; j++)
            {
                CustomWallVertex vertex = polygon.Points[j];
                if (vertices.Find(itr =>
                    {
                        return itr.ID == vertex.ID;
                    }) == null)
                {
                    vertices.Add(vertex);
                }
            }
        }

        return vertices;
    }

    public List<Vector3> GetVector3s()
    {
        List<Vector3> ret = new List<Vector3>();
        GetCustomWallVertices().ForEach(vertex =>
        {
            ret.Add(vertex.Point);
        });
        return ret;
    }

    public Bounds GetBounds()
    {
        return GetVector3s().GetBounds();
    }

    public Vector3 GetCenter()
    {
        return GetBounds().center;
    }

    /// <summary>
    /// Fits a plane through three linearly independent points of the polygon. If a point one
    /// normal-length off the plane lies on the same side as the wall centre, the normal points
    /// inward and is negated. The result therefore always faces outward.
    /// </summary>
    public Vector3 GetCustomWallPolygonNormal(CustomWallPolygon polygon)
    {
        List<Vector3> lines = PolygonPlane.GetLinearlyIndependentPoint(polygon.GetVector3s());
        Plane plane = new Plane(lines[0], lines[1], lines[2]);
        bool isSameSide = plane.SameSide(GetCenter(), lines[0] + plane.normal);
        if (isSameSide)
        {
            return -plane.normal;
        }
        else
        {
            return plane.normal;
        }
    }

    /// <summary>
    /// One CSG polygon is produced per wall polygon, in the same order.
    /// </summary>
    public List<Polygon> GetCsgPolygons()
    {
        List<Polygon> ret = new List<Polygon>();
        Polygons.ForEach(polygon =>
        {
            Vector3 csgPolygonNormal = GetCustomWallPolygonNormal(polygon);
            ret.Add(polygon.GetCsgPolygon(csgPolygonNormal));
        });
        return ret;
    }
}
