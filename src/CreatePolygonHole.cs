/*
 * Cuts rectangular holes of a given depth into a planar CSG polygon and returns the polygons that
 * form the new surface. These are the triangulated face with the openings removed, a bottom face
 * for each hole, and one side wall per hole edge. CreateHole moves a copy of the polygon into a
 * local frame built from its first edge and normal, maps each hole position into that frame, and
 * builds the hole rectangles with Get2DPosByHoles. It then triangulates the outline minus the
 * rectangles, assigns normals and UVs, and moves every result back with the inverse matrix. A
 * hole's bottom sits Deepth units along negative local z from its opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.House.Scripts.Utils;
using Assets.Scripts.LanreRel.House;
using Assets.Scripts.Utils;
using Dest.Math;
using Sabresaurus.SabreCSG;
using UnityEngine;


    /// <summary>
    /// Size is the rectangle's width and height, PathPos its position before mapping, and Deepth
    /// its depth. All are in the input polygon's space.
    /// </summary>
    public struct PolygonHole
    {
        public Vector2 Size;
        public Vector3 PathPos;
        public float Deepth;

        public PolygonHole(Vector2 size, Vector3 pathPos, float deepth)
        {
            Size = size;
            PathPos = pathPos;
            Deepth = deepth;
        }
    }

	public static class CreatePolygonHole
    {
        private static Action<List<Vector3>> positionsHandler;


        public static List<Polygon> CreateHole(Polygon polygon, List<PolygonHole> polygonHoles)
        {
            // The deep copy keeps Transfer from moving the caller's polygon.
            var p = polygon.DeepCopy();
            List<Polygon> periPolygons = new List<Polygon>();
            List<Polygon> refPolygons = new List<Polygon>();
            List<Polygon> innerPoly = new List<Polygon>();
            // The frame is built from the first edge, the cross product of that edge with the
            // normal, and the normal. The polygon needs two distinct leading vertices.
            var mainVerDirs = new List<Vector3>()
            {
                Vector3.Cross(p.Vertices[1].Position - p.Vertices[0].Position, p.Plane.normal).normalized,
                (p.Vertices[1].Position - p.Vertices[0].Position).normalized,
                p.Plane.normal.normalized,
            };
            // This one matrix maps the hole positions and, inverted, returns every output polygon
            // to the input space.
            var matrix = TransferMatrixUtils.GetTransferMatrixToDefault(mainVerDirs,p.GetCenterPoint()); //从自定义坐标系转化到世界坐标系的转换矩阵
            p.Transfer(matrix);//转化到legend坐标系中，z == 0
            List<Vector3> refPolyPos = new List<Vector3>();
            for (int i = 0; i < p.Vertices.Length; i++)
            {
                refPolyPos.Add(p.Vertices[i].Position);
            }
            // The bounds in the local frame give the min and max used later for the UVs of the
            // face and the hole bottoms.
            var tuple = refPolyPos.GetBounds();
            var min = tuple.min;
            var max = tuple.max;
            List<List<Vector3>> innerPolyPositions = new List<List<Vector3>>();
            List<List<Vector3>> innerReverseCorPositions = new List<List<Vector3>>();
            List<List<Vector3>> peripheryPolysPositions = new List<List<Vector3>>();
            //创建同世界坐标系的孔洞
            //开始根据多个孔洞创建洞洞
            
            List<PolygonHole> phList = new List<PolygonHole>();
            // Only PathPos is transformed. Size and Deepth are used directly as lengths in the
            // local frame.
            for (var index = 0; index < polygonHoles.Count; index++)
            {
                phList.Add(new PolygonHole(polygonHoles[index].Size,matrix.MultiplyPoint(polygonHoles[index].PathPos),polygonHoles[index].Deepth));
            }
            foreach (var ph in phList)
            {
                //第一步：先得到参考平面和点的交点
                var posList = Get2DPosByHoles(ph, p.GetCenterPoint());
                // The rectangle in the face plane becomes the hole's opening ring.
                innerPolyPositions.Add(posList);//外圆
                List<Vector3> innerCorPositions = new List<Vector3>();
                // The bottom ring keeps the opening's point order, so index i in both rings refers
                // to the same corner.
                posList.ForEach(v => innerCorPositions.Add(v - ph.Deepth*Vector3.forward));
                innerReverseCorPositions.Add(innerCorPositions);//内圆
            }
            //现在有了内圆和外圆的点，创建一个地面立方体，等待进一步的切割
                //创建内部的多边形
                for (var index2 = 0; index2 < innerReverseCorPositions.Count; index2++)
                {
                    var count = innerReverseCorPositions[index2].Count;
                    // Each wall is a quad joining edge i→i+1 of the opening to the same edge of
                    // the bottom. Example: with count = 4 and i = 3, the next index is 0, which
                    // closes the last wall.
                    for (int i = 0; i < count; i++)
                    {
                        Vertex[] vertexs =
                        {
                            new Vertex(innerPolyPositions[index2][(i+1+count)%count], Vector3.zero, Vector2.zero),  //外
                            new Vertex(innerPolyPositions[index2][i], Vector3.zero, Vector2.zero),//外
                            new Vertex(innerReverseCorPositions[index2][i], Vector3.zero, Vector2.zero),//内
                            new Vertex(innerReverseCorPositions[index2][(i+1+count)%count], Vector3.zero, Vector2.zero),//内
                        };

                        Polygon polygonNew = new Polygon(vertexs, null);
                        polygonNew.SetPlaneNormalsForVerteices();
                        refPolygons.Add(polygonNew);
                    }
                }
            
                //现在要做的就是把和多边形连起来
                List<Vector3> refPoly = new List<Vector3>();
            // The outline and the openings are flattened to z = 0 and closed by repeating their
            // first point before triangulation.
            p.Vertices.ToList().ForEach(v => { refPoly.Add(new Vector3(v.Position.x,v.Position.y,0)); });
                refPoly.Add(refPoly[0]);
                List<List<Vector3>> peripheryPoly = new List<List<Vector3>>();
                //得到周围的点
                innerPolyPositions.ForEach(v =>
                {
                    var vertices = new List<Vector3>();
                    v.ForEach(vs =>
                    {
                        vertices.Add(new Vector3(vs.x,vs.y,0));
                    });
                    peripheryPoly.Add(vertices);
                });
                peripheryPoly.ForEach(pp=>pp.Add(pp[0]));
                // Triangulates the area between the outline and the openings. Each triangle
                // becomes a three-point list.
                List<GraphTraverse<Vector3>.Triangle> allTriangles = graphUtils.GetAllTriangles(new List<List<Vector3>>() {refPoly},
                    peripheryPoly);
                allTriangles.ForEach(t =>
                {
                    peripheryPolysPositions.Add(new List<Vector3>(){t.Q0.data,t.Q1.data,t.Q2.data});
                });
                //我们得到了外部圆的列表和内部圆的列表，我们开始主要的切割,先得到外部的pos
                foreach (var posList in peripheryPolysPositions)
                {
                    Vertex[] vertices = new Vertex[posList.Count];
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        // z is restored from the copy's first vertex, because triangulation worked
                        // at z = 0. The UV set here is replaced by SetUVsForVertices.
                        vertices[i] = new Vertex(new Vector3(posList[i].x,posList[i].y,p.Vertices[0].Position.z), Vector3.zero,
                            new Vector2(0.5f, 0.5f));

                    }
                    periPolygons.Add(new Polygon(vertices, null));
                }
                //内部周围的圆
                foreach (var innerPosList in innerReverseCorPositions)
                {
                    // Each hole's bottom face is one polygon made from its bottom ring, in ring
                    // order.
                    List<Vertex> vertices = new List<Vertex>();
                    innerPosList.ForEach(iv =>
                    {
                        vertices.Add( new Vertex(iv, Vector3.zero,
                            Vector2.zero));
                    });
                    innerPoly.Add(new Polygon(vertices.ToArray(), null));
                }

              // The face triangles and the bottoms get normal forward and UVs from the outline
              // bounds, so they share one mapping.
              periPolygons.ForEach(p1 =>
              {
                p1.SetNormal(Vector3.forward);
                p1.SetUVsForVertices(min, max);
              });
               
              innerPoly.ForEach(p1 =>
              {
                p1.SetNormal(Vector3.forward);
                p1.SetUVsForVertices(min, max);
              });
                
                // Result order: face triangles, then bottoms, then walls.
                List<Polygon> all = new List<Polygon>();
                all.AddRange(periPolygons);
                all.AddRange(innerPoly);
                all.AddRange(refPolygons);
                all.ForEach(p1 => p1.Transfer(Matrix4x4.Inverse(matrix)));
                return all;
         }
        
        //根据孔洞的位置参数得到孔洞四个点的位置
		public static List<Vector3> Get2DPosByHoles(PolygonHole ph, Vector3 refPolyPos)
		{
			// pos0 stays at the origin if no intersection is found.
			Vector3 pos0 = Vector3.zero;
            // The line runs along the plane normal, so the intersection is PathPos with z replaced
            // by the plane's.
            Plane3 pln = new Plane3(Vector3.forward, refPolyPos);
            Line3 pstLine = new Line3(ph.PathPos, Vector3.forward);
            Line3Plane3Intr resIntr;
            var res = Intersection.FindLine3Plane3(ref pstLine, ref pln, out resIntr);
            if (res)
            {
                pos0 = resIntr.Point;
            }
            // Builds a Size rectangle centred on pos0. Example: Size (2,1) at (0,0) gives corners
            // (-1,0.5), (1,0.5), (1,-0.5), (-1,-0.5), from top-left going clockwise as seen from
            // +z.
            float top = pos0.y + ph.Size.y / 2f;
            float down = pos0.y - ph.Size.y / 2f;
            float right = pos0.x + ph.Size.x / 2f;
            float left = pos0.x - ph.Size.x / 2f;
            List<Vector3> refPointList = new List<Vector3>()
            {
                new Vector3(left, top, refPolyPos.z),
                new Vector3(right, top, refPolyPos.z),
                new Vector3(right, down, refPolyPos.z),
                new Vector3(left, down, refPolyPos.z)
            };
            return refPointList;
		}
    }
