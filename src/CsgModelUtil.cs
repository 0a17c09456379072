/*
 * Sweeps a cross-section polygon along a 3D path and turns the result into a Unity mesh on a
 * GameObject. Vector3Path precomputes the path's cumulative length for the V texture coordinate
 * and one cutting plane per path point. Vector3Polygon places the profile in 3D and precomputes
 * its cumulative perimeter for U. Each next ring is found by pushing the previous ring along the
 * current segment onto the next plane, and neighbouring rings are joined by quads. Open paths also
 * get end caps, governed by the static AddHead and AddTail flags, and GenModel merges everything
 * into one mesh with filter, renderer and collider.
 */
using Dest.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Extensions;
using Assets.Scripts.LanreRel.House.SweepModel;
using FairyGUI;
using NCalc;
using Sabresaurus.SabreCSG;
using UnityEngine;
using Material = UnityEngine.Material;
using Random = System.Random;
using Vector3 = UnityEngine.Vector3;

public class CsgModelUtil
{
    /// <summary>
    /// These flags are shared by every call. When gap faces are not requested, AddHead adds a cap
    /// at the first path point of an open sweep and AddTail adds one at the last.
    /// </summary>
    public static bool AddHead = true;
    public static bool AddTail = true;

    #region 创建模型

    //
    // 创建新模型
    //
    // 参数：
    // path 曲线的点
    // polygon 多边形的点
    // CoordinateSys 自定义的坐标系
    // material 材质
    // obj 被创建的物体
    // isNeedGB 是否需要挂缝隙，只有柜体需要挂缝隙
    // shuicaoxc 水草盘小橱使用
    //
    public static GameObject CreateModel(List<Vector3> path, List<Vector3> polygon, List<Vector3> CoordinateSys,
        Material material = null, GameObject obj = null, bool isNeedGB = false, int shuicaoxc = 0)
    {
        // With fewer than two points there is no segment to sweep along, so null is returned.
        if (path.Count < 2)
        {
            return null;
        }

        var curve = new Vector3Path(path);
        var vertex = new Vector3Polygon(polygon, CoordinateSys);
        // Closedness compares the first and last points with Unity's approximate Vector3 equality.
        // A closed path needs at least four points, meaning three distinct points plus the
        // repeated first, or null is returned.
        if (curve.IsClosed())
        {
            if (path.Count >= 4)
            {
                return CreateModelClosed(curve, vertex, material, obj);
            }

            return null;
        }

        return CreateModelNormal(curve, vertex, material, obj, isNeedGB, shuicaoxc);
    }
    
    //
    // 兼容方法
    //
    public static GameObject CreateModel(List<Vector3> path, List<Vector3> polygon,
        Material material = null, GameObject obj = null)
    {
        // Unlike the overload above, the profile points are used as 3D positions as given. The
        // Vector3Polygon constructor appends the first point to the caller's own polygon list if
        // it is not already closed.
        var curve = new Vector3Path(path);
        var vertex = new Vector3Polygon(polygon);
        if (curve.IsClosed())
        {
            if (path.Count >= 4)
            {
                return CreateModelClosed(curve, vertex, material, obj);
            }

            return null;
        }

        return CreateModelNormal(curve, vertex, material, obj);
    }

    /// <summary>
    /// 创建头尾部分
    /// </summary>
    static Polygon CreateDuanMianPolygon(List<Vector3> list, Material material, Vector3 normal)
    {
        // The cap vertices carry zero normals and UVs. Its plane is built from the supplied normal
        // through the first point, so the caller decides which way the cap faces.
        List<Vertex> vertexList = new List<Vertex>();
        for (int i = 0; i < list.Count; i++)
        {
            Vertex vertex = new Vertex(list[i], Vector3.zero, Vector2.zero);
            vertexList.Add(vertex);
        }

        Polygon poly = new Polygon(vertexList.ToArray(), material, false, false);

        var plane = new UnityEngine.Plane(normal, list[0]);

        poly.SetCachedPlane(plane);
        poly.ResetVertexNormals();
        return poly;
    }

    ////
    //// 创建未闭合的形状
    ////
    private static GameObject CreateModelNormal(Vector3Path curve, Vector3Polygon vertex, Material material, GameObject obj, bool isNeedGB = false, int shuicaoxc = 0)
    {
        var polygons = new List<Polygon>();
        //脊背 一个面片
        var plane3s = curve.GetPlane3s();
        var cur = vertex.Point3D; //当前点

        //起始头部面片
        var headPoly = CreateDuanMianPolygon(cur, material, curve.List()[0] - curve.List()[1]);
        // The head normal is path[0] minus path[1], pointing backwards out of the sweep. When gap
        // faces are requested, trimmed copies below replace the plain cap.
        if (AddHead && !isNeedGB)
            polygons.Add(headPoly);
        if (isNeedGB)
        {
            var head2Poly = headPoly.DeepCopy();
            var head2Points = new List<Vertex>(head2Poly.Vertices);
            // Removing 45 vertices from index 53 needs at least 98 vertices, and removing 135 from
            // index 16 needs at least 151, otherwise RemoveRange throws. Any other shuicaoxc value
            // keeps every vertex.
            if (shuicaoxc == 0)
                head2Points.RemoveRange(53, 45);
            else if (shuicaoxc == 1)
                head2Points.RemoveRange(16, 135); //缝隙形状边
            head2Poly.SetVertices(head2Points.ToArray());
            polygons.Add(head2Poly);

            // The flipped copy is shifted 0.001 along its own normal, so the two opposite-facing
            // faces do not lie exactly on each other.
            var head3Poly = head2Poly.DeepCopy();
            head3Poly.Flip();
            head3Poly.ResetVertexNormals();
            head3Poly.Translate(head3Poly.GetNormal() * 0.001f);
            polygons.Add(head3Poly);
        }

        // 中间部分
        var pre = new List<Vector3>();
        // Each pass projects the ring onto the plane at path point i and emits one quad per
        // profile edge. Because the profile is closed, edge j = Count-2 reaches the repeated first
        // point. The first ring is the placed profile itself, so plane3s[0] is not used here.
        for (int i = 1; i < curve.List().Count; i++)
        {
            var vcVuY = curve.UVYList[i - 1];
            var cuVuY = curve.UVYList[i];
            pre = vertex.GetPolygon(plane3s[i], curve.List()[i], curve.List()[i - 1], cur);
            for (int j = 0; j < cur.Count - 1; j++)
            {
                var uvX1 = vertex.UVXList[j];
                var uvX2 = vertex.UVXList[j + 1];
                // U comes from the profile perimeter and V from the path length. With path
                // segments of lengths 5 and 6, the first band spans V 0 to 5 and the second spans
                // V 5 to 11.
                Vector3 normal = -Vector3.Cross(cur[j] - cur[j + 1], pre[j + 1] - cur[j + 1]);
                Vertex v0 = new Vertex(cur[j], normal, new Vector2(uvX1, vcVuY));
                Vertex v1 = new Vertex(cur[j + 1], normal, new Vector2(uvX2, vcVuY));
                Vertex v2 = new Vertex(pre[j + 1], normal, new Vector2(uvX2, cuVuY));
                Vertex v3 = new Vertex(pre[j], normal, new Vector2(uvX1, cuVuY));
                Polygon polygon1 =
                    new Polygon(new Vertex[] {v3, v2, v1, v0}, material, false, false);
                polygon1.ResetVertexNormals();
                polygons.Add(polygon1);
            }

            // After the loop, cur holds the ring at the last path point.
            cur = pre;
        }

        //尾部面片
        var pl = new List<Vector3>(cur);
        // The closing point is dropped, the ring is reversed and then closed again, so the tail
        // cap winds opposite to the head. For example, [A, B, C, A] becomes [C, B, A, C].
        cur.RemoveAt(cur.Count - 1);
        cur.Reverse();
        cur.Add(cur[0]);

        var pathList = curve.List();
        var tmpNormal = pathList[pathList.Count - 1] - pathList[pathList.Count - 2];
        var tailPoly = CreateDuanMianPolygon(cur, material, tmpNormal);
        if (AddTail && !isNeedGB)
            polygons.Add(tailPoly);
        if (isNeedGB)
        {
            var tail2Poly = tailPoly.DeepCopy();
            var tail2Points = new List<Vertex>(tail2Poly.Vertices);
            if (shuicaoxc == 0)
                tail2Points.RemoveRange(53, 45);
            else if (shuicaoxc == 1)
            {
                // Reversing before trimming makes index 16 count along the original profile
                // direction rather than along the reversed tail ring.
                tail2Points.Reverse();
                tail2Points.RemoveRange(16, 135); //缝隙形状边
            }

            tail2Poly.SetVertices(tail2Points.ToArray());
            tail2Poly.FlipNormal();
            polygons.Add(tail2Poly);


            // Unlike the head, this flipped copy is taken from the untrimmed cap and is not
            // offset.
            var tail3Poly = tailPoly.DeepCopy();
            tail3Poly.Flip();
            polygons.Add(tail3Poly);
        }

        // GenModel repeats this deduplication per polygon.
        for (int i = 0; i < polygons.Count; i++)
        {
            polygons[i].VertexDeduplicate();
        }

        return GenModel(polygons, obj, material);
    }

    ////
    //// 创建闭合的形状
    ////
    private static GameObject CreateModelClosed(Vector3Path curve, Vector3Polygon vertex, Material material,
        GameObject obj)
    {
        var polygons = new List<Polygon>();
        //脊背 一个面片
        var plane3s = curve.GetPlane3s();
        // GetClosedPlane3s gives one plane per distinct point, so repeating the first plane gives
        // the closing repeat the start's plane. For a square A, B, C, D, A the planes are A, B, C,
        // D, A.
        plane3s.Add(plane3s[0]);

        var cur = vertex.Point3D; //当前点

        var polygonsList = new List<List<Vector3>>();
        //中间部分
        for (int i = 1; i < curve.List().Count; i++)
        {
            // Rings are projected onto the planes at points 1 to Count-1, so the placed profile is
            // only the projection source and not part of the surface. For the square this gives
            // rings at B, C, D and A.
            var pre = vertex.GetPolygon(plane3s[i], curve.List()[i], curve.List()[i - 1], cur);
            polygonsList.Add(pre);
            cur = pre;
        }

        // Appending the first ring lets the loop join the ring at A back to the ring at B. This
        // closes the tube with bands B-C, C-D, D-A and A-B.
        polygonsList.Add(polygonsList[0]);
        for (int i = 0; i < polygonsList.Count - 1; i++)
        {
            var polygonSelf = polygonsList[i];
            var polygonOver = polygonsList[i + 1];
            var vcVuY = curve.UVYList[i];
            var cuVuY = curve.UVYList[i + 1];
            for (int j = 0; j < polygonSelf.Count - 1; j++)
            {
                var uvX1 = vertex.UVXList[j];
                var uvX2 = vertex.UVXList[j + 1];
                Vector3 normal = -Vector3.Cross(polygonSelf[j] - polygonSelf[j + 1], polygonOver[j + 1] - polygonSelf[j + 1]);
                Vertex v0 = new Vertex(polygonSelf[j], normal, new Vector2(uvX1, vcVuY));
                Vertex v1 = new Vertex(polygonSelf[j + 1], normal, new Vector2(uvX2, vcVuY));
                Vertex v2 = new Vertex(polygonOver[j + 1], normal, new Vector2(uvX2, cuVuY));
                Vertex v3 = new Vertex(polygonOver[j], normal, new Vector2(uvX1, cuVuY));
                Polygon polygon1 =
                    new Polygon(new Vertex[] {v3, v2, v1, v0}, material, false, false);
                polygon1.ResetVertexNormals();
                polygons.Add(polygon1);
            }
        }

        for (int i = 0; i < polygons.Count; i++)
        {
            polygons[i].VertexDeduplicate();
        }

        return GenModel(polygons, obj, material);
    }

    private static GameObject GenModel(List<Polygon> polygons, GameObject obj, Material material)
    {
        List<Vector3> positions = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        List<int> indices = new List<int>();
        int max = 0;
        // Each polygon's indices are offset by the vertices already collected. After a four-vertex
        // quad, the next polygon's indices start at 4.
        for (var i = 0; i < polygons.Count; i++)
        {
            polygons[i].VertexDeduplicate();
            positions.AddRange(polygons[i].GetPositions());
            uvs.AddRange(polygons[i].GetUVs());
            normals.AddRange(polygons[i].GetNormals());
            indices.AddRange(polygons[i].Triangulate(max));
            max = positions.Count;
        }

        MeshFilter meshFilter;
        MeshRenderer meshRenderer;
        MeshCollider meshCollider;
        // Without a target object, a new one is made at the origin with identity rotation and unit
        // scale. Otherwise, existing mesh components are reused or added.
        if (obj == null)
        {
            obj = new GameObject("obj");
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.rotation = Quaternion.identity;
            meshFilter = obj.AddComponent<MeshFilter>();
            meshRenderer = obj.AddComponent<MeshRenderer>();
            meshCollider = obj.AddComponent<MeshCollider>();
        }
        else
        {
            meshFilter = obj.AddOrGetComponent<MeshFilter>();
            meshRenderer = obj.AddOrGetComponent<MeshRenderer>();
            meshCollider = obj.AddOrGetComponent<MeshCollider>();
        }

        // Positions are computed in world space and converted into the target's local space, so
        // the mesh lands where it was computed whatever the object's transform.
        for (int i = 0; i < positions.Count; i++)
        {
            positions[i] = obj.transform.worldToLocalMatrix.MultiplyPoint(positions[i]);
        }

        meshFilter.mesh = new Mesh();
        meshFilter.mesh.SetVertices(positions);
        meshFilter.mesh.SetNormals(normals);
        meshFilter.mesh.SetUVs(0, uvs);
        meshFilter.mesh.SetTriangles(indices, 0);
        meshRenderer.material = material;
        meshCollider.sharedMesh = meshFilter.sharedMesh;
        return obj;
    }

    #endregion

    #region 辅助类型

    /// <summary>
    /// Keeps the caller's list by reference, so Close and UnClose change the caller's list.
    /// IsClosed on an empty list throws on the index.
    /// </summary>
    public class Vector3List
    {
        protected List<Vector3> _list;

        public Vector3List(List<Vector3> list)
        {
            _list = list;
        }

        public List<Vector3> List()
        {
            return _list;
        }

        public bool IsClosed()
        {
            return _list[0] == _list[_list.Count - 1];
        }

        public void Close()
        {
            if (IsClosed())
            {
                return;
            }

            _list.Add(_list[0]);
        }

        public void UnClose()
        {
            if (!IsClosed())
            {
                return;
            }

            _list.RemoveAt(_list.Count - 1);
        }
    }

    public class Vector3Path : Vector3List
    {
        /// <summary>
        /// Holds one V value per path point, equal to the path length up to that point. For
        /// (0,0,0), (3,0,4), (3,0,10) the list is [0, 5, 11].
        /// </summary>
        public List<float> UVYList;

        public Vector3Path(List<Vector3> list) : base(list)
        {
            CalUVY();
        }

        void CalUVY()
        {
            UVYList = new List<float>();
            var len = 0.0f;
            var segmentLengths = new List<float>();
            for (int i = 0; i < _list.Count - 1; i++)
            {
                var v0 = _list[i];
                var v1 = _list[i + 1];
                var d = Vector3.Distance(v0 * 1000, v1 * 1000) / 1000;
                segmentLengths.Add(d);
                len += d;
            }

            var y = 0.0f;
            for (int i = 0; i < segmentLengths.Count; i++)
            {
                y += segmentLengths[i];
                UVYList.Add(y);
            }

            UVYList.Insert(0, 0.0f);
        }

        public List<Plane3> GetPlane3s()
        {
            if (IsClosed())
            {
                return GetClosedPlane3s();
            }

            return GetNormalPlane3s();
        }

        /// <summary>
        /// Returns one plane per point. The end planes are perpendicular to the first and last
        /// segments, and each inner point gets GetPlane3 between its neighbours. At least two
        /// points are needed.
        /// </summary>
        private List<Plane3> GetNormalPlane3s()
        {
            var planes = new List<Plane3>();
            Vector3 firstNormal = (_list[1] - _list[0]).normalized;
            Plane3 firstPlane = new Plane3(firstNormal, _list[0]);
            planes.Add(firstPlane);

            Vector3 lastNormal = (_list[_list.Count - 2] - _list[_list.Count - 1]).normalized;
            Plane3 lastPlane = new Plane3(lastNormal, _list[_list.Count - 1]);
            for (int i = 1; i < _list.Count - 1; i++)
            {
                var cur = _list[i];
                var pre = _list[i - 1];
                var next = _list[i + 1];
                planes.Add(GetPlane3(cur, pre, next));
            }

            planes.Add(lastPlane);
            return planes;
        }

        /// <summary>
        /// For a path whose first point is repeated at the end, returns one plane per distinct
        /// point. The first point's plane takes the second-to-last point as its predecessor, which
        /// is its real neighbour.
        /// </summary>
        private List<Plane3> GetClosedPlane3s()
        {
            var planes = new List<Plane3>();
            for (int i = 1; i < _list.Count - 1; i++)
            {
                var cur = _list[i];
                var pre = _list[i - 1];
                var next = _list[i + 1];
                planes.Add(GetPlane3(cur, pre, next));
            }

            Plane3 lastPlane = GetPlane3(_list[0], _list[_list.Count - 2], _list[1]);
            planes.Insert(0, lastPlane);
            return planes;
        }

        /// <summary>
        /// If the neighbour directions are parallel or a neighbour coincides with cur, the cross
        /// product normalises to zero. In that case the plane is perpendicular to the outgoing
        /// segment, so (0,0,0), (1,0,0), (2,0,0) gives normal (1,0,0). Otherwise the plane passes
        /// through cur, cur+a and cur+norm, so it contains the bend axis norm.
        /// </summary>
        private Plane3 GetPlane3(Vector3 cur, Vector3 pre, Vector3 next)
        {
            var dir1 = pre - cur;
            var dir2 = next - cur;

            var norm = Vector3.Cross(dir1, dir2).normalized;

            if (Vector3.Distance(norm, Vector3.zero) < .1)
            {
                return new Plane3(next - cur, cur);
            }

            var i = dir1.SignedAngleBetween(dir2, norm);
            var a = dir1.V3RotateAround(norm, i / 2);

            return new Plane3(cur, cur + a, cur + norm);
        }
    }

    /// <summary>
    /// Both constructors close the profile before computing U, so UVXList has one entry per point
    /// including the repeat.
    /// </summary>
    private class Vector3Polygon : Vector3List
    {
        private const bool DEBUG = false;
        public List<Vector3> Point3D;
        public List<float> UVXList;

        public Vector3Polygon(List<Vector3> list) : base(list)
        {
            Point3D = list;
            Close();

            CalUVX();
        }

        /// <summary>
        /// coordinateSys[0] is the origin and is removed from the caller's list before the
        /// remaining entries build the matrix. Every profile point, including the closing repeat,
        /// is transformed into Point3D.
        /// </summary>
        public Vector3Polygon(List<Vector3> list, List<Vector3> coordinateSys) : base(list)
        {
            Func<Vector3, string, GameObject> posCreatePrimitive = (ps, name) =>
            {
                GameObject ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                ball.transform.position = ps;
                ball.transform.localScale = Vector3.one * 0.2f;
                ball.name = name;
                return ball;
            };
            Close();
            Vector3 start = coordinateSys[0];
            coordinateSys.RemoveAt(0);
            Matrix4x4 matrix = TransferMatrixUtils.GetTransferMatrixFromDefault(coordinateSys, start);
            Point3D = new List<Vector3>();
            list.ForEach(v => { Point3D.Add(matrix.MultiplyPoint(v)); });

            CalUVX();
        }

        /// <summary>
        /// U is the cumulative perimeter times 4, so a closed unit square gives [0, 4, 8, 12, 16].
        /// </summary>
        void CalUVX()
        {
            UVXList = new List<float>();
            var len = 0.0f;
            var segmentLengths = new List<float>();
            for (int i = 0; i < Point3D.Count - 1; i++)
            {
                var v0 = Point3D[i];
                var v1 = Point3D[i + 1];
                var d = Vector3.Distance(v0 * 1000, v1 * 1000) / 1000;
                segmentLengths.Add(d);
                len += d;
            }

            var x = 0.0f;
            for (int i = 0; i < segmentLengths.Count; i++)
            {
                x += segmentLengths[i];
                var v = x;
                v *= 4f;
                UVXList.Add(v);
            }

            UVXList.Insert(0, 0.0f);
        }

        /// <summary>
        /// Pushes each previous ring point along cur - pre until it meets the plane. Point count
        /// and order are kept, so quads can pair points by index.
        /// </summary>
        public List<Vector3> GetPolygon(Plane3 plane, Vector3 cur, Vector3 pre, List<Vector3> prePolygon)
        {
            var list = new List<Vector3>();
            var dir = cur - pre;
            for (int i = 0; i < prePolygon.Count; i++)
            {
                Vector3 prePoint = prePolygon[i];
                Line3 vectic = Line3.CreateFromTwoPoints(prePoint, prePoint + dir);
                Line3Plane3Intr intr;
                var find = Intersection.FindLine3Plane3(ref vectic,
                    ref plane, out intr);

                list.Add(intr.Point);
            }

            return list;
        }
    }

    #endregion
}
