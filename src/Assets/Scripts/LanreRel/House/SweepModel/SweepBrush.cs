/*
 * Builds SabreCSG polygon sets by sweeping a profile polygon along a polyline: GenerateSweepBrush
 * makes an open sweep closed by a start and an end cap, and GenerateLoopBrush makes a closed ring
 * with no caps. Both turn the profile about the world origin so its normal follows the first
 * segment and move it to the first path point. They then walk the path: the current section is
 * copied along a segment, GetIntersecPolygon cuts that copy with a plane from GetIntersecNormal,
 * and GetSidePolygonsByNode joins the two sections with quads. Vertices are paired by index
 * throughout, so every section must keep the profile's vertex count and order.
 */
using Sabresaurus.SabreCSG;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.LanreRel.House.SweepModel
{
    /// <summary>
    /// 扫略brush
    /// </summary>
    public static class SweepBrush
    {
        /// <summary>
        /// 生成扫略brush
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="sweepPath"></param>
        /// <returns></returns>
        public static Polygon[] GenerateSweepBrush(Profile profile, SweepPath sweepPath)
        {
            // The result holds the start cap, then one quad per profile vertex for each segment in
            // path order, then the end cap; a square profile on a three-point path gives 1 + 4 + 4
            // + 1 = 10 polygons.
            int profile_nodesNum = profile.Positions.Length;  //截面顶点数目
            int path_nodesNum = sweepPath.Points.Length;  //路径顶点数目

            List<Polygon> generatePolygon = new List<Polygon>();

            //合理性检验
            if (profile_nodesNum < 3 || path_nodesNum < 2)
            {
                UnityEngine.Debug.LogError("invalid pofile or path");
            }

            //轮廓多边形
            Polygon p1 = profile.ToPolygon();
            // Whenever the path has two or more points, the last loop pass replaces p2 with the
            // final cut section.
            Polygon p2 = profile.ToPolygon();

            //更改生成的polygon的位置
            Vector3 profileNormal = p1.Plane.normal;
            // The segment vector is not normalised, so the extrusion made from it below covers the
            // whole first segment.
            Vector3 dirPath = (sweepPath.Points[1] - sweepPath.Points[0]);

            // Vector3 == compares approximately, so this branch runs unless the segment already
            // points along the normal; turning about the origin by Vector3.Angle (0 to 180
            // degrees) about the cross product brings the normal onto the segment, so the profile
            // must be drawn around the origin.
            if (dirPath.normalized != profileNormal.normalized)
            {
                p1.RotateAround(Vector3.zero, Vector3.Cross(profileNormal, dirPath), Vector3.Angle(profileNormal, dirPath));  //旋转 
            }
            else  //两者平行时，通过一个世界空间中都存在的向量叉乘
            {
                p1.RotateAround(Vector3.zero, Vector3.up, Vector3.Angle(profileNormal, dirPath));
            }

            // After the flip the start cap faces against the first segment, and the copies below
            // are taken from this flipped polygon.
            p1.Flip();
            p1.Translate(sweepPath.Points[0] - Vector3.zero);

            generatePolygon.Add(p1);

            Polygon perview = p1;
            // Only next's vertex positions matter: line i runs through vertex i of perview and
            // vertex i of next, parallel to the segment, and the cutting plane is crossed by these
            // lines.
            Polygon next = p1.DeepCopy().Translate(dirPath);  //位移

            //十字相交，生成brush 扫略brush
            for (int pathIndex = 1; pathIndex < path_nodesNum; ++pathIndex)
            {
                Polygon[] polygons_side;
                // Interior points get a mitre plane, so the sections of the two adjoining segments
                // lie on one shared plane and their quads meet edge to edge.
                if (pathIndex < path_nodesNum - 1)
                {
                    //求截面轮廓   横截面
                    Polygon IntersecPolygon = GetIntersecPolygon(perview, next, sweepPath.Points[pathIndex], GetIntersecNormal(sweepPath.Points[pathIndex], sweepPath.Points[pathIndex - 1], sweepPath.Points[pathIndex + 1]));

                    //连接截面和perview，生成侧面多边形
                    polygons_side = GetSidePolygonsByNode(perview, IntersecPolygon);

                    dirPath = (sweepPath.Points[pathIndex + 1] - sweepPath.Points[pathIndex]);

                    perview = IntersecPolygon;
                    next = perview.DeepCopy().Translate(dirPath);
                }
                else
                {
                    //最后一个点  当前向量
                    Polygon IntersecPolygon = GetIntersecPolygon(perview, next, sweepPath.Points[pathIndex], (sweepPath.Points[pathIndex] - sweepPath.Points[pathIndex - 1]));
                    polygons_side = GetSidePolygonsByNode(perview, IntersecPolygon);

                    // The end section is cut square to the last segment, because that segment's
                    // own direction is used as the plane normal.
                    p2 = IntersecPolygon;
                }

                generatePolygon.AddRange(polygons_side);
            }

            // Sections keep the winding of the flipped start cap, so flipping the end section
            // makes it face the other way, along the path.
            p2.Flip();
            generatePolygon.Add(p2);

            return generatePolygon.ToArray();
        }

        /// <summary>
        /// 环路扫略
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="sweepPath"></param>
        /// <returns></returns>
        public static Polygon[] GenerateLoopBrush(Profile profile, SweepPath sweepPath)
        {
            // The last point joins back to the first, so the result is side quads only: one per
            // profile vertex for each of the path_nodesNum segments, e.g. 16 for a square profile
            // on a four-point path.
            int profile_nodesNum = profile.Positions.Length;  //截面顶点数目
            int path_nodesNum = sweepPath.Points.Length;  //路径顶点数目

            List<Polygon> generatePolygon = new List<Polygon>();

            //合理性检验
            if (profile_nodesNum < 3 || path_nodesNum < 3)
            {
                Debug.LogError("invalid pofile or path");
            }

            //轮廓多边形
            Polygon p1 = profile.ToPolygon();

            //更改生成的polygon的位置
            Vector3 profileNormal = p1.Plane.normal;
            Vector3 dirPath = (sweepPath.Points[1] - sweepPath.Points[0]);

            if (dirPath.normalized != profileNormal.normalized)
            {
                // The sign of the axis's y component chooses between the plain turn and one extra
                // half turn about the same axis, which leaves the normal pointing against the
                // first segment and turns the profile over within its plane.
                if (Vector3.Cross(profileNormal, dirPath).y <= 0)
                    p1.RotateAround(Vector3.zero, Vector3.Cross(profileNormal, dirPath), Vector3.Angle(profileNormal, dirPath));  //垂直于轴
                else
                    p1.RotateAround(Vector3.zero, Vector3.Cross(profileNormal, dirPath), Vector3.Angle(profileNormal, dirPath) + 180);  //修复基础轮廓
            }
            else  //两者平行时，通过一个世界空间中都存在的向量叉乘
            {
                p1.RotateAround(Vector3.zero, Vector3.up, Vector3.Angle(profileNormal, dirPath));
            }

            p1.Flip();
            p1.Translate(sweepPath.Points[0] - Vector3.zero);

            //无需添加多边形

            Polygon perview = p1;
            Polygon next = p1.DeepCopy().Translate(dirPath);

            //十字相交，生成brush 扫略brush
            Polygon IntersecPolygon = GetIntersecPolygon(next, perview, sweepPath.Points[0], GetIntersecNormal(sweepPath.Points[0], sweepPath.Points[sweepPath.Points.Length - 1], sweepPath.Points[1]));
            // The start section is mitred at point 0 between the last point and point 1; passing
            // next before perview gives the same points, since each vertex pair only defines a
            // line. Keeping it in startPolygon lets the closing segment end on the same ring.
            Polygon startPolygon = IntersecPolygon;
            perview = IntersecPolygon;
            next = perview.DeepCopy().Translate(dirPath);
            // The bound is inclusive: indices below n-1 mitre interior points, n-1 mitres the last
            // point toward point 0, and n only joins the last section to startPolygon, so n = 4
            // gives passes 1 to 4 and four segments.
            for (int pathIndex = 1; pathIndex <= path_nodesNum; ++pathIndex)
            {
                Polygon[] polygons_side;
                if (pathIndex < path_nodesNum - 1)
                {
                    IntersecPolygon = GetIntersecPolygon(perview, next, sweepPath.Points[pathIndex], GetIntersecNormal(sweepPath.Points[pathIndex], sweepPath.Points[pathIndex - 1], sweepPath.Points[pathIndex + 1]));
                    polygons_side = GetSidePolygonsByNode(perview, IntersecPolygon);

                    dirPath = (sweepPath.Points[pathIndex + 1] - sweepPath.Points[pathIndex]);

                    perview = IntersecPolygon;
                    next = perview.DeepCopy().Translate(dirPath);

                }
                else if (pathIndex == path_nodesNum - 1)
                {
                    IntersecPolygon = GetIntersecPolygon(perview, next, sweepPath.Points[pathIndex], GetIntersecNormal(sweepPath.Points[pathIndex], sweepPath.Points[pathIndex - 1], sweepPath.Points[0]));
                    polygons_side = GetSidePolygonsByNode(perview, IntersecPolygon);

                    perview = IntersecPolygon;
                    // next becomes the start section itself, so the closing quads use exactly the
                    // first ring's vertices.
                    next = startPolygon;

                }
                else
                {
                    polygons_side = GetSidePolygonsByNode(perview, next);
                }

                generatePolygon.AddRange(polygons_side);
            }

            return generatePolygon.ToArray();
        }

        /// <summary>
        /// 获取交接面法向量
        /// </summary>
        /// <param name="self"></param>
        /// <param name="previous"></param>
        /// <param name="next"></param>
        /// <returns></returns>
        public static Vector3 GetIntersecNormal(Vector3 self, Vector3 previous, Vector3 next)
        {
            //roll axis is cross of (prev==>cur)&&(next==>cur)
            Vector3 CrossVec = Vector3.Cross(next - self, previous - self);
            //normal is (prev==>cur) elevate from roll axis with angle (next&&cur)

            //逆时针旋转  
            Vector3 normal = Vector3.Lerp((previous - self).normalized, (next - self).normalized, 0.5f);
            // The inputs are normalised before averaging, so unequal segment lengths do not tilt
            // the bisector; the zero check comes before the rotation because CrossVec is also zero
            // for collinear points.
            if (normal == Vector3.zero)
                return next - self;

            // Turning the bisector 90 degrees about the normal of the three points' plane gives
            // the mitre normal: with previous (-1,0,0), self at the origin and next (0,0,1), the
            // bisector (-0.5,0,0.5) becomes (-0.5,0,-0.5), a plane at 45 degrees to both segments.
            // The result is not normalised.
            Quaternion q = Quaternion.AngleAxis(90, CrossVec);
            normal = q * normal;

            // A straight-through point, with previous and next on opposite sides of one line,
            // gives a zero bisector, so the segment direction is returned instead.
            return normal;
        }

        /// <summary>
        /// 求交接面
        /// </summary>
        /// <param name="previous"></param>
        /// <param name="current"></param>
        /// <param name="intersecPoint"></param>
        /// <param name="intersecNormal"></param>
        /// <returns></returns>
        public static Polygon GetIntersecPolygon(Polygon previous, Polygon current, Vector3 intersecPoint, Vector3 intersecNormal)
        {
            // The count comes from previous, so current needs at least as many vertices in the
            // same order.
            int nodeMaxIndex = previous.Vertices.Length;  //顶点数目
            Vertex[] nodes = new Vertex[nodeMaxIndex];    //使用接面的顶点创建新面片
            Vector3[] IntersecPoints = new Vector3[nodeMaxIndex];

            for (int nodeIndex = 0; nodeIndex < nodeMaxIndex; ++nodeIndex)
            {
                // Vertex i of the section is the point where line i crosses the plane through
                // intersecPoint, which needs every such line to cross the plane.
                IntersecPoints[nodeIndex] = GeometricalIntersection.IntersectOfPlaneAndLine(previous.Vertices[nodeIndex].Position, current.Vertices[nodeIndex].Position, intersecPoint, intersecNormal).IntersectPoint.Value;
                nodes[nodeIndex] = new Vertex(IntersecPoints[nodeIndex], Vector3.zero, Vector2.zero);
            }

            Polygon intersecPolygon = new Polygon(nodes, null);
            intersecPolygon.SetPlaneNormalsForVerteices();

            return intersecPolygon;
        }

        /// <summary>
        /// 得到侧面
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static Polygon[] GetSidePolygonsByNode(Polygon p1, Polygon p2)
        {
            Polygon[] SidePolygons = new Polygon[p1.Vertices.Length];
            Vertex[] Nodes = new Vertex[4];

            for (int nodeIndex = 0; nodeIndex < p1.Vertices.Length; ++nodeIndex)
            {
                // Each quad runs p1[i], p2[i], p2[i+1], p1[i+1], and the last wraps to vertex 0,
                // so a four-vertex ring gives quads for edges 0-1, 1-2, 2-3 and 3-0; p2 needs at
                // least p1's vertex count.
                if (nodeIndex != p1.Vertices.Length - 1)
                {
                    Nodes = new Vertex[]
                    {
                        new Vertex(p1.Vertices[nodeIndex].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p2.Vertices[nodeIndex].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p2.Vertices[nodeIndex+1].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p1.Vertices[nodeIndex+1].Position,Vector3.zero,Vector2.zero),
                    };
                }
                else
                {
                    Nodes = new Vertex[]
                    {
                        new Vertex(p1.Vertices[nodeIndex].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p2.Vertices[nodeIndex].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p2.Vertices[0].Position,Vector3.zero,Vector2.zero),
                        new Vertex(p1.Vertices[0].Position,Vector3.zero,Vector2.zero),
                    };
                }

                //create polygons  or others
                SidePolygons[nodeIndex] = new Polygon(Nodes, null);

                SidePolygons[nodeIndex].SetPlaneNormalsForVerteices();
            }

            return SidePolygons;
        }
    }
}
