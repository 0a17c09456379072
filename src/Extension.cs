/*
 * Extension helpers for SabreCSG polygons and vectors: UV assignment, vertex normal reset,
 * translation, rotation and triangulation, plus a component lookup on GameObject. Most polygon
 * helpers build a fresh Vertex array and assign it back through Vertices or SetVertices instead of
 * editing vertices in place. Triangular maps a polygon into a flat local frame, triangulates it
 * there, and maps each triangle back, taking UVs from the flat coordinates.
 */
using Assets.Scripts.Extensions;
using DestMath;
using Leans;
using Sabresaurus.SabreCSG;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Extension;

public static class Extension
{
    public static void SetBoundsUVsForVertices(this Polygon self) //通过顶点构成的包围盒，来设置材质采样坐标。 
    {
        // Rotating by the inverse look rotation sends the plane normal to +z, so x and y of the
        // rotated copy lie in the polygon's plane. Only the copy is moved; self keeps its
        // positions and only receives UVs.
        Quaternion toLocal = Quaternion.Inverse(Quaternion.LookRotation(self.Plane.normal));

        var polygon = self.DeepCopy();

        for (int j = 0; j < polygon.Vertices.Length; j++)
        {
            polygon.Vertices[j].Position = toLocal * polygon.Vertices[j].Position;
        }

        Bounds bounds = polygon.GetBounds();

        Vector2 deltaUV;


        for (int i = 0; i < polygon.Vertices.Length; i++)
        {
            // Each UV is the vertex's place inside the flat bounds, from 0 to 1: with min x 0 and
            // size x 2, a vertex at x 1 gets u 0.5.
            deltaUV = new Vector2((polygon.Vertices[i].Position - bounds.min).x / bounds.size.x, (polygon.Vertices[i].Position - bounds.min).y / bounds.size.y);
            self.Vertices[i].UV = deltaUV;
        }

    }
    public static void SetUVsForVertices(this Polygon self, Vector3 min,Vector3 max) //通过顶点构成的包围盒，来设置材质采样坐标。 
    {
        Vector2 deltaUV = Vector2.zero;

        for (int i = 0; i < self.Vertices.Length; i++)
        {
           deltaUV = CalUV(min, max, self.Vertices[i].Position);
           
            // UV is the x and y offset from min, with u multiplied by 4: min (0,0,0) and a vertex
            // at (1,2,5) give (4,2).
            self.Vertices[i].UV = new Vector2(deltaUV.x * 4, deltaUV.y);

        }
    }


    /// <summary>
    /// Searches children only when self has no T; Unity's GetComponentsInChildren also includes
    /// self.
    /// </summary>
    public static T[] GetComponentsInSelfOrChildren<T>(this GameObject self)
    {
        T[] destroyThis = self.GetComponents<T>();
        if (destroyThis == null || destroyThis.Length == 0)
        {
            destroyThis = self.GetComponentsInChildren<T>();
        }

        return destroyThis;
    }

    /// <summary>
    /// Gives every vertex the polygon's plane normal, keeping positions and UVs.
    /// </summary>
    public static void SetPlaneNormalsForVerteices(this Polygon self)
    {
        Vertex[] vertex = new Vertex[self.Vertices.Length];

        for (int i = 0; i < self.Vertices.Length; i++)
        {
            vertex[i] = new Vertex(self.Vertices[i].Position, self.Plane.normal, self.Vertices[i].UV);
        }
        self.Vertices = vertex;
    }

    public static void Move(this Polygon self, Vector3 destination)
    {
        Vertex[] vertex = new Vertex[self.Vertices.Length];
        for (int i = 0; i < self.Vertices.Length; i++)
        {
            // Self.Vertices is not replaced until after the loop, so GetCenterPoint returns the
            // same center on each pass. The whole polygon therefore shifts by one offset, landing
            // its center on destination.
            vertex[i] = new Vertex(self.Vertices[i].Position - self.GetCenterPoint() + destination,
                self.Vertices[i].Normal, self.Vertices[i].UV);
        }

        self.Vertices = vertex;
    }

    public static Polygon Translate(this Polygon self, Vector3 delta)
    {
        Vertex[] vertices = new Vertex[self.Vertices.Length];
        for (int i = 0; i < self.Vertices.Length; i++)
        {
            vertices[i] = new Vertex(self.Vertices[i].Position + delta, self.Vertices[i].Normal, self.Vertices[i].UV);
        }

        self.Vertices = vertices;
        // Returns self, moved in place, so calls can be chained.
        return self;
    }

    public static Vector3 PointRotateAround(this Vector3 self, Vector3 pivot, Vector3 axis, float angle)
    {

        // Angle is in degrees here (Quaternion.AngleAxis), unlike the radians in Profile.Rotate.
        // Assigning to self changes only the local copy of the struct; the returned value is the
        // result.
        Quaternion rotation = Quaternion.AngleAxis(angle, axis);
        return self = rotation * (self - pivot) + pivot;
    }

    public static Vector3 RotateAround(this Vector3 self, Vector3 axis, float angle)
    {
        Quaternion rotation = Quaternion.AngleAxis(angle, axis);
        return self = rotation * self;
    }

    public static Polygon RotateAround(this Polygon self, Vector3 pivot, Vector3 axis, float angle)
    {
        Vertex[] vertex = new Vertex[self.Vertices.Length];
        Vector3 pos = new Vector3();
        for (int i = 0; i < vertex.Length; i++)
        {
            pos = self.Vertices[i].Position.PointRotateAround(pivot, axis, angle);
            vertex[i] = new Vertex(pos, self.Vertices[i].Normal, self.Vertices[i].UV);
        }

        // Vertex normals are refreshed from Plane only after the rotated vertices are set.
        self.SetVertices(vertex);
        self.SetPlaneNormalsForVerteices();
        return self;
    }


    private static Vector2 CalUV(Vector3 min, Vector3 max, Vector3 point)
    {
        float width = point.x - min.x;
        float height = point.y - min.y;
        return new Vector2(width, height);
    }


    /// <summary>
    /// Needs at least two vertices. The first edge sets the local x axis, its in-plane
    /// perpendicular the y axis, and the plane normal the z axis. Mat maps vertices into this frame
    /// and mat.inverse maps them back.
    /// </summary>
    public static Polygon[] Triangular(this Polygon polygon)
    {
        Vertex pa = polygon.Vertices[0];
        Vertex pb = polygon.Vertices[1];

        //将点定义成向量
        Vector3 va = polygon.Plane.normal;
        //方向上的向量 以此为基准
        Vector3 vb = pb.Position - pa.Position;
        Vector3 vc = vb.V3RotateAround(va, 90);
        List<Vector3> axis = new List<Vector3> { vb.normalized, vc.normalized, va.normalized };
        //构建转换矩阵
        Matrix4x4 mat = axis.GetTransferMatrixToDefault( pa.Position);

        //算出转换之后的位置
        List<Vector3> transPoints = new List<Vector3>();
        foreach (var vertice in polygon.Vertices)
        {
            transPoints.Add(mat.MultiplyPoint(vertice.Position));
        }

        var bounds = transPoints.GetBounds();
        var min = bounds.min;
        var max = bounds.max;

        //进行三角剖分
        List<Polygon> polys = new List<Polygon>();
        var list = new List<List<Vector3>> { transPoints };
        var triangles = graphUtils.GetAllTriangles(list, new List<List<Vector3>>());
        for (int i = 0; i < triangles.Count; i++)
        {
            var triangle = triangles[i];
            var indexs = new List<Vector3> { triangle.Q0.data, triangle.Q1.data, triangle.Q2.data };
            
            List<Vector3> triPs3D = new List<Vector3>();
            indexs.ForEach(v => { triPs3D.Add(mat.inverse.MultiplyPoint(v)); });

            var dir = PolygonClockWise.CalPoly3dDirection(triPs3D, va);
            // Triangles found counterclockwise about the normal are reversed. Indexs is reversed
            // with them so each UV stays paired with its vertex.
            if (dir == ClockDirection.Counterclockwise)
            {
                triPs3D.Reverse();
                indexs.Reverse();
            }
            List<Vertex> vertices = new List<Vertex>();
            for (int k = 0; k < triPs3D.Count; k++)
            {
                // The normal starts at zero and ResetVertexNormals fills it once the polygon is
                // built; UVs are offsets from the flat bounds min.
                Vertex vertex = new Vertex(triPs3D[k], Vector3.zero, CalUV(min, max, indexs[k])); 
                vertices.Add(vertex);
            }

            var poly = new Polygon(vertices.ToArray(), null, false, false, -1)
            {
               
            };
            poly.ResetVertexNormals();
            polys.Add(poly);
        }
        return polys.ToArray();
    }

}
