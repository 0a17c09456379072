/*
 * Planar geometry helpers for bar outlines, point lists and triangle indices, kept as static
 * methods over constants only. Bar outlines are turned into per-bar path points, split in two at a
 * mullion bar and joined back. Polygons are triangulated into index lists. WidelyTriangleIndex
 * tests vertices with IsPointInsidePolygon, which counts edge crossings through IsDetectIntersect,
 * and falls back to the ConvexTriangleIndex fan once no vertex lies inside the rest. Other helpers
 * cover tolerance-based point insertion, rounding, narrowing vector arrays and offsetting or
 * hulling outlines, partly through VirtualSunHouseHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;
using UnityEngine;
using System.Linq.Expressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Comm
{
    public static class CCMathHelper
    {
        #region Fields
        /// <summary>
        /// Tolerance for the private floatLess/floatGreat/floatEqual comparisons and the hull turn
        /// test; for float values of magnitude 1 or more any nonzero difference already exceeds it.
        /// </summary>
        private const double epsilon = 0.0000001;
        /// <summary>
        /// Distance under which the Vector2 and Vector2d AddPoint overloads treat two points as
        /// one.
        /// </summary>
        public const float FloatEpsilon = 0.00001f;

        // 保留小数位数 
        private const int AccuracyM = 5;
        /// <summary>
        /// AccuracyM keeps 5 decimal places and AccuracyMM keeps 2; each feeds Math.Round in the
        /// matching RoundM or RoundMM overloads.
        /// </summary>
        private const int AccuracyMM = 2;
        #endregion

        /// <summary>
        /// Builds one point list per bar: ptInPathListGroup[i] holds start point i and, for an arc
        /// bar, those of its inner side points lying strictly inside the circle whose diameter is
        /// the chord from point i to the next start point.
        /// </summary>
        public static void GetArcPoint( List<BarBase> _barList, List<Vector2> _ptInList, ref List<List<Vector2>> ptInPathListGroup )
        {
            // A null target returns without doing anything; a non-null one is cleared first, so
            // earlier contents are replaced rather than extended.
            if( ptInPathListGroup == null )
            {
                return;
            }
            ptInPathListGroup.Clear( );

            List<BarBase> originBar = _barList;
            List<Vector2> originPt = _ptInList;

            int count = _barList.Count;
            // 初始化每条边的信息
            for( int i = 0; i < count; i++ )
            {
                List<Vector2> curPathList = new List<Vector2>( );

                if( originBar[i].IsArcBar( ) )
                {
                    // 将槽口点序列反转，保持与槽点范围起点一致
                    List<Vector2d> sidePtList = originBar[i].GetBarInSidePt( );
                    // As in the Vector2d overload, only a positive HeightM reverses the side points.
                    if( originBar[i].HeightM > 0 )
                    {
                        sidePtList.Reverse( );
                    }

                    Vector2 p1 = originPt[i];
                    // The last bar wraps to the first start point so the chord closes the loop;
                    // _ptInList needs at least as many entries as _barList.
                    Vector2 p2 = originPt[i + 1 >= originBar.Count ? 0 : i + 1];

                    // 圆心
                    Vector2 circleCenter = 0.5f * ( p1 + p2 );
                    // The chord p1→p2 is taken as a diameter, so the center is its midpoint and
                    // the radius half its length.
                    float radius = 0.5f * Vector2.Distance( p1, p2 );

                    // The start point comes first, followed by the kept side points in the
                    // (possibly reversed) order of GetBarInSidePt.
                    AddPoint( ref curPathList, p1 );

                    for( int j = 0; j < sidePtList.Count; j++ )
                    {
                        // Keeps a side point only when it is inside the circle by more than the
                        // tolerance, which drops points on or near the chord ends. Example: p1
                        // (0,0), p2 (2,0) give center (1,0) and radius 1; (1,0.5) is 0.5 away and
                        // kept, (2,0) is exactly 1 away and dropped.
                        if( Vector2.Distance( (Vector2)sidePtList[j], circleCenter ) - radius < -VirtualSunHouseHelper.FloatEpsilon )
                        {
                            AddPoint( ref curPathList, (Vector2)sidePtList[j] );
                        }
                    }
                }
                else
                {
                    // A straight bar contributes only its start point; its end point arrives as
                    // the next bar's start.
                    AddPoint( ref curPathList, originPt[i] );
                }

                ptInPathListGroup.Add( curPathList );
            }
        }
        /// <summary>
        /// Appends only when no stored point lies within FloatEpsilon; distances are measured after
        /// narrowing both points to float Vector2. Each call scans the whole list, so building n
        /// points costs O(n²), and the first of several close points is the one kept.
        /// </summary>
        public static void AddPoint( ref List<Vector2d> _list, Vector2d _value )
        {
            if( !_list.Any( item => Vector2.Distance( (Vector2)item, (Vector2)_value ) < FloatEpsilon ) )
            {
                _list.Add( _value );
            }
        }

        /// <summary>
        /// Same first-one-wins rule for float points.
        /// </summary>
        public static void AddPoint( ref List<Vector2> _list, Vector2 _value )
        {
            if( !_list.Any( item => Vector2.Distance( item, _value ) < FloatEpsilon ) )
            {
                _list.Add( _value );
            }
        }

        /// <summary>
        /// UnitPoint variant using DistanceTo with the same 0.00001 threshold written as a literal.
        /// </summary>
        public static void AddPoint( ref List<UnitPoint> _list, UnitPoint _value )
        {
            if( !_list.Any( item => item.DistanceTo( _value ) < 0.00001f ) )
            {
                _list.Add( _value );
            }
        }

        /// <summary>
        /// Deduplicates on each item's ProjectPt and, when the point is new, wraps it with its bar;
        /// the list is handed to the item's constructor before the item is added to it.
        /// </summary>
        internal static void AddPoint( ref List<InfoLabelMullionItem> _list, UnitPoint _value, MullionBar _bar )
        {
            if( !_list.Any( item => item.ProjectPt.DistanceTo( _value ) < 0.00001f ) )
            {
                _list.Add( new InfoLabelMullionItem( _value, _bar, _list ) );
            }
        }

        /// <summary>
        /// Double-precision twin of the Vector2 overload with the same per-bar output; the
        /// inside-circle test still compares float-cast points with the double radius, while kept
        /// points stay as their original Vector2d values.
        /// </summary>
        public static void GetArcPoint( List<BarBase> _barList, List<Vector2d> _ptInList, ref List<List<Vector2d>> ptInPathListGroup )
        {
            if( ptInPathListGroup == null )
            {
                return;
            }

            ptInPathListGroup.Clear( );

            List<BarBase> originBar = _barList;
            List<Vector2d> originPt = _ptInList;

            int count = _barList.Count;
            // 初始化每条边的信息
            for( int i = 0; i < count; i++ )
            {
                List<Vector2d> curPathList = new List<Vector2d>( );

                if( originBar[i].IsArcBar( ) )
                {
                    // 将槽口点序列反转，保持与槽点范围起点一致
                    List<Vector2d> sidePtList = originBar[i].GetBarInSidePt( );
                    if( originBar[i].HeightM > 0 )
                    {
                        sidePtList.Reverse( );
                    }

                    Vector2d p1 = originPt[i];
                    Vector2d p2 = originPt[i + 1 >= originBar.Count ? 0 : i + 1];

                    // 圆心
                    Vector2d circleCenter = 0.5 * ( p1 + p2 );
                    double radius = 0.5 * Vector2d.Distance( p1, p2 );

                    AddPoint( ref curPathList, p1 );

                    for( int j = 0; j < sidePtList.Count; j++ )
                    {
                        if( Vector2.Distance( (Vector2)sidePtList[j], (Vector2)circleCenter ) - radius < -VirtualSunHouseHelper.FloatEpsilon )
                        {
                            AddPoint( ref curPathList, sidePtList[j] );
                        }
                    }
                }
                else
                {
                    AddPoint( ref curPathList, originPt[i] );
                }

                ptInPathListGroup.Add( curPathList );
            }
        }

        //比较key 小于value
        private static bool floatLess( float value, float other )
        {
            // True only when other exceeds value by more than epsilon, so near-equal values are
            // neither less nor greater.
            return other - value > epsilon;
        }

        private static bool floatGreat( float value, float other )
        {
            return value - other > epsilon;
        }

        private static bool floatEqual( float value, float other )
        {
            return Mathf.Abs( value - other ) < epsilon;
        }

        private static bool floatLess( double value, double other )
        {
            return other - value > epsilon;
        }

        private static bool floatGreat( double value, double other )
        {
            return value - other > epsilon;
        }

        private static bool floatEqual( double value, double other )
        {
            // The double difference is narrowed to float before the tolerance test.
            return Mathf.Abs( (float)( value - other ) ) < epsilon;
        }

        private static bool Vector3Equal( Vector3 a, Vector3 b )
        {
            // Component-wise equality within epsilon; used to spot a closing vertex that repeats
            // the first one.
            return floatEqual( a.x, b.x ) && floatEqual( a.y, b.y ) && floatEqual( a.z, b.z );
        }

        //凸变形3角划分法
        public static int[] LimitedTriangleIndex( Vector3[] verts )
        {
            // Fans from vertex 0: n vertices give n-2 triangles (0, j+1, j+2), e.g. n = 5 gives
            // 0,1,2 then 0,2,3 then 0,3,4. Fewer than 2 vertices make the array size negative and
            // throw.
            int n = verts.Length;
            int tri = n - 2;
            int[] i = new int[tri * 3];
            for( int j = 0; j < tri; j++ )
            {
                int k = j * 3;
                i[k] = 0;
                i[k + 1] = j + 1;
                i[k + 2] = j + 2;
            }
            return i;
        }

        //已知判断凸三角
        public static List<int> ConvexTriangleIndex( List<Vector3d> verts, List<int> indexes )
        {
            // Fan triangulation like LimitedTriangleIndex, but each triple is taken from indexes
            // so the result uses the caller's vertex numbering; indexes must be at least as long
            // as the counted vertices.
            int count = verts.Count;
            // A last vertex equal to the first is dropped before counting. Example: a square given
            // as 5 points with the first repeated counts 4 and yields indexes[0],[1],[2] and
            // indexes[0],[2],[3].
            if( count > 1 && Vector3Equal( (Vector3)verts[0], (Vector3)verts[count - 1] ) )
            {
                count--;
            }
            // Two vertices give no triangles; fewer than two make the list capacity negative,
            // which throws.
            int triangleCount = count - 2;
            List<int> indices = new List<int>( triangleCount * 3 );
            for( int i = 0; i < triangleCount; i++ )
            {

                indices.Add( indexes[0] );
                indices.Add( indexes[i + 1] );
                indices.Add( indexes[i + 2] );

            }
            return indices;
        }

        //不指定多边形（在里面）内部点
        public static List<int> WidelyTriangleIndex( List<Vector3d> verts, List<int> indexes )
        {
            // Ear clipping: finds one ear, emits it, removes its vertex from verts and indexes in
            // place and recurses until three or fewer vertices remain, so the caller's two lists
            // are consumed. Output triples hold values from indexes, not positions in verts.
            int n = verts.Count;
            // Three or fewer vertices are fanned directly.
            if( n <= 3 )
            {
                return ConvexTriangleIndex( verts, indexes );
            }
            int m = 0;
            List<int> list = new List<int>( );
            bool IsAllInsidePolygon = true;
            // Stops at the first vertex that lies inside the polygon formed by the others; list
            // records every earlier vertex, each of which tested outside, and m is left at the
            // stopping vertex.
            for( m = 0; m < n; m++ )
            {
                List<Vector3d> tlist = new List<Vector3d>( verts.ToArray( ) );
                tlist.RemoveAt( m );
                if( IsPointInsidePolygon( verts[m], tlist ) )
                {
                    IsAllInsidePolygon = false;
                    break;
                }
                list.Add( m );
            }

            // When no vertex lies inside the rest, the polygon is fanned as convex.
            if( IsAllInsidePolygon ) return ConvexTriangleIndex( verts, indexes );
            int k = -1;
            // Ear search: vertices after m are retested for lying outside the others, vertices
            // before m reuse the result stored in list, and m itself is skipped; a candidate must
            // also pass IsFragementIndex.
            for( int i = 0; i < n; i++ )
            {
                if( i > m )
                {
                    List<Vector3d> ilist = new List<Vector3d>( verts.ToArray( ) );
                    ilist.RemoveAt( i );
                    if( !IsPointInsidePolygon( verts[i], ilist ) && IsFragementIndex( i, verts ) )
                    {
                        k = i;
                        break;
                    }
                }
                else if( list.IndexOf( i ) != -1 && IsFragementIndex( i, verts ) )
                {
                    k = i;
                    break;
                }
            }

            // Without an ear an error is logged and an empty list returned; outer recursive calls
            // append it as-is after their own triangle.
            if( k < 0 )
            {
                Debug.LogError( "数据有误找不到可划分顶点" );
                return new List<int>( ) { };
            }
            List<int> idx = new List<int>( );
            // Neighbours wrap around the ends, and the ear is emitted as previous, k, next,
            // keeping the input's winding.
            int m1 = k == n - 1 ? 0 : k + 1;
            int m2 = k == 0 ? n - 1 : k - 1;
            idx.Add( indexes[m2] );
            idx.Add( indexes[k] );
            idx.Add( indexes[m1] );
            // Removing k from both lists keeps verts[i] and indexes[i] aligned for the recursive
            // call.
            verts.RemoveAt( k );
            indexes.RemoveAt( k );
            List<int> midx = WidelyTriangleIndex( verts, indexes );
            idx.AddRange( midx );
            return idx;
        }

        public static List<int> WidelyTriangleIndexSecond( List<Vector3d> verts, List<int> indexes )
        {
            // Triangulates the single outline, with no holes, through graphUtils.GetAllTriangles.
            // The returned list is 0, 1, 2, … up to three times the triangle count, numbering
            // triangle corners in Q0, Q1, Q2 order per triangle, so its values are not positions
            // in verts.
            List<List<Vector3>> holeList = new List<List<Vector3>>( ); // 空洞列表

            List<Vector3> polygonList = new List<Vector3>( );
            verts.ForEach( item => polygonList.Add( (Vector3)item ) );
            List<GraphTraverse<Vector3>.Triangle> list = graphUtils.GetAllTriangles( new List<List<Vector3>>( ) { polygonList }, holeList );

            int vertexCount = list.Count * 3;
            Vector3d[] v3d = new Vector3d[vertexCount];
            for( int i = 0; i < v3d.Length; i++ )
            {
                v3d[i] = new Vector3d( 0, 0, -1 );
            }
            List<Vector3d> verticesList = new List<Vector3d>( );
            list.ForEach( tri =>
            {
                verticesList.Add( (Vector3d)tri.Q0.data );
                verticesList.Add( (Vector3d)tri.Q1.data );
                verticesList.Add( (Vector3d)tri.Q2.data );
            } );
            Vector3d[] vertices = verticesList.ToArray( );
            Vector2d[] n = new Vector2d[vertexCount];
            int[] ns = new int[vertexCount];
            for( int i = 0; i < vertexCount; i++ )
            {
                ns[i] = i; //三角形片片的下标
                n[i] = (Vector2d)verticesList[i];
            }
            return ns.ToList( );
        }

        //是否一个三角形碎片上的顶点(必须是凸点),注：如果是有4个顶点组成的多边形，对角线上的两个点视为碎片上的。（碎片的定义为三角形中不包括其他三角形顶点，包括边上的点。）
        private static bool IsFragementIndex( int index, List<Vector3d> verts )
        {
            // Builds the wrapped triangle previous, index, next and rejects it if any other vertex
            // tests inside by the ray count. Convexity of the vertex is left to the caller:
            // WidelyTriangleIndex only passes vertices that tested outside the rest.
            int count = verts.Count;
            List<Vector3d> fsx = new List<Vector3d>( ); //碎片多边形的顶点列表
            int m1 = index == count - 1 ? 0 : index + 1;
            int m2 = index == 0 ? count - 1 : index - 1;
            fsx.Add( verts[m2] );
            fsx.Add( verts[index] );
            fsx.Add( verts[m1] );
            for( int i = 0; i < count; i++ )
            {
                if( i != index && i != m2 && i != m1 && IsPointInsidePolygon( verts[i], fsx ) )
                {
                    return false;
                }
            }
            return true;
        }

        //是否可以检测的直线穿过两个点决定的区域
        //true 直线穿过, false 直线没有穿过
        private static bool IsDetectIntersect( Ray2D ray, Vector3d p1, Vector3d p2 )
        {
            if( floatEqual( p1.x, p2.x ) ) return false; //如果两点x的值相同 穿不过此直线

            float orientation;
            if( floatEqual( p1.y, p2.y ) )
                orientation = (float)p1.y; //两点y值相同，交点的y即为p1.y
            else
            {

                // k1 and k2 are the edge's dx and dy, and k2*k equals p2.y - (k2/k1)*p2.x, so
                // orientation is the edge line's y at ray.origin.x. Example: p1 (0,0), p2 (2,2)
                // give k1 = k2 = -2 and k = 0, so orientation equals origin.x.
                float k1 = (float)( p1.x - p2.x );//检测射线与两点坐标构成直线的交点
                float k2 = (float)( p1.y - p2.y );

                float k = (float)( p2.y / k2 - p2.x / k1 );
                orientation = k2 / k1 * ray.origin.x + k2 * k;
            }
            // 交点在射线起点下方,穿不过
            if( floatLess( orientation, ray.origin.y ) )
            {
                return false;
            }

            Vector3 max;
            Vector3 min;
            if( floatLess( p1.x, p2.x ) )
            {
                max = (Vector3)p2;
                min = (Vector3)p1;
            }
            else
            {
                max = (Vector3)p1;
                min = (Vector3)p2;
            }

            // The ray's x must lie in the half-open range (min.x, max.x]. A shared vertex is then
            // counted by only one of two edges that leave it on opposite x sides, keeping the
            // crossing parity right. Continuing the example, origin (1,0) lies in (0,2] and
            // counts. Crossings within epsilon of origin.y also count.
            if( floatGreat( ray.origin.x, min.x ) && !floatGreat( ray.origin.x, max.x ) )
            {
                return true;
            }
            return false;
        }

        //是否一个点在一个多边形区域内
        private static bool IsPointInsidePolygon( Vector3d point, List<Vector3d> polygonVerts )
        {
            var n = polygonVerts.Count; //多边形的顶点数
            Ray2D ray = new Ray2D( (Vector2)(Vector3)point, new Vector3( 0, 1 ) ); //从该点向上的射线
            // Even-odd rule in the xy-plane with z ignored: an odd number of crossed edges means
            // inside. An empty list throws at the closing check.
            int interactNum = 0;
            for( int i = 1; i < n; i++ )
            {
                if( IsDetectIntersect( ray, polygonVerts[i - 1], polygonVerts[i] ) )
                {
                    interactNum++;
                }
            }
            // The closing edge last→first is tested only when the list is not already closed by a
            // repeated first vertex, so it is never counted twice.
            if( !Vector3Equal( (Vector3)polygonVerts[0], (Vector3)polygonVerts[n - 1] ) && IsDetectIntersect( ray, polygonVerts[n - 1], polygonVerts[0] ) )
            {
                interactNum++;
            }
            var rest = interactNum % 2;
            return ( rest == 1 );
        }

        /// <summary>
        ///  划分方案：挺上挺下
        ///  主要通过比较挺和杆在原始数据中的位置索引来划分；
        /// </summary>
        ///<param name="_originBar">原始4边数据列表</param>
        ///<param name="_mullionBar">新增挺数据</param>
        /// <returns></returns>
        public static List<List<BarBase>> GetEndCuttingPolygonBarBase( List<BarBase> _originBar, MullionBar _mullionBar )
        {
            // End bars are matched by reference: pos1 is the first occurrence of MinBar and pos2
            // the last of MaxBar, swapped so pos1 ≤ pos2. Both end bars appear in both pieces.
            BarBase _minBar = _mullionBar.MinBar;
            BarBase _maxBar = _mullionBar.MaxBar;

            List<List<BarBase>> tempList = new List<List<BarBase>>( );
            if( _mullionBar.BarType == AnyBarType.Horizental )
            {
                // 横向杆，将原有的墙线划分为上下两个墙段
                List<BarBase> tempList1 = new List<BarBase>( );
                List<BarBase> tempList2 = new List<BarBase>( );

                int pos1 = _originBar.FindIndex( item => item == _minBar );
                int pos2 = _originBar.FindLastIndex( item => item == _maxBar );
                if( pos1 > pos2 )
                {
                    int temp = pos2;
                    pos2 = pos1;
                    pos1 = temp;
                }
                // 划分两个墙段（一）
                for( int i = pos1; i <= pos2; i++ )
                {
                    // Example: bars B0..B3 with MinBar B1 and MaxBar B3 give pos1 = 1 and pos2 =
                    // 3; the first piece is B1, B2, B3, mullion and the second is B0, B1, mullion,
                    // B3.
                    tempList1.Add( _originBar[i] );
                }
                tempList1.Add( _mullionBar );

                // 划分两个墙段（二）
                for( int i = 0; i <= pos1; i++ )
                {
                    tempList2.Add( _originBar[i] );
                }
                tempList2.Add( _mullionBar );

                for( int i = pos2; i < _originBar.Count; i++ )
                {
                    tempList2.Add( _originBar[i] );
                }

                tempList.Add( tempList1 );
                tempList.Add( tempList2 );
            }
            else if( _mullionBar.BarType == AnyBarType.Vertical )
            {
                List<BarBase> tempList1 = new List<BarBase>( );
                List<BarBase> tempList2 = new List<BarBase>( );

                int pos1 = _originBar.FindIndex( item => item == _minBar );
                int pos2 = _originBar.FindLastIndex( item => item == _maxBar );

                if( pos1 > pos2 )
                {
                    int temp = pos2;
                    pos2 = pos1;
                    pos1 = temp;
                }

                // 划分两个墙段（左）
                tempList2.Add( _mullionBar );
                // Here the inner run starts with the mullion instead of ending with it.
                for( int i = pos1; i <= pos2; i++ )
                {
                    tempList2.Add( _originBar[i] );
                }

                // 划分两个墙段（右）
                for( int i = 0; i <= pos1; i++ )
                {
                    tempList1.Add( _originBar[i] );
                }
                tempList1.Add( _mullionBar );

                for( int i = pos2; i < _originBar.Count; i++ )
                {
                    tempList1.Add( _originBar[i] );
                }

                // The wrap-around piece is added first, the reverse of the horizontal branch's
                // order. A bar type that is neither Horizental nor Vertical returns an empty list.
                tempList.Add( tempList1 );
                tempList.Add( tempList2 );
            }

            return tempList;
        }

        /// <summary>
        /// 两个挺杆融合时墙段赛选
        /// </summary>
        /// <param name="_firstBarGroup">已存在的墙段</param>
        /// <param name="_secondBarGroup">要增加的墙段</param>
        /// <param name="_mullionBar">两个挺杆中的一个,一定有一个杆的左右是相同的墙段</param>
        /// <returns></returns>
        public static List<BarBase> GetEndMergeCuttingPolygonBarBase( List<BarBase> _firstBarGroup, List<BarBase> _secondBarGroup, MullionBar _mullionBar )
        {
            // Joins two pieces that share the mullion's end bars by concatenating one slice from
            // each group, with MinBar and MaxBar located by reference in both.
            BarBase _minBar = _mullionBar.MinBar;
            BarBase _maxBar = _mullionBar.MaxBar;

            List<BarBase> tempList = new List<BarBase>( );
            // Horizontal positions are not swapped, so this branch relies on MinBar preceding
            // MaxBar in each group.
            if( _mullionBar.BarType == AnyBarType.Horizental )
            {
                // 横向杆，将上下两个墙段合并
                int pos1 = _firstBarGroup.FindIndex( item => item == _minBar );
                int pos2 = _firstBarGroup.FindLastIndex( item => item == _maxBar );

                int pos3 = _secondBarGroup.FindIndex( item => item == _minBar );
                int pos4 = _secondBarGroup.FindLastIndex( item => item == _maxBar );

                // 第一组两个墙段中间有两个边
                if( pos2 - pos1 > 1 )
                {
                    // The first group's run MinBar..MaxBar is kept whole, followed by the second
                    // group's bars after MaxBar.
                    for( int i = pos1; i <= pos2; i++ )
                    {
                        tempList.Add( _firstBarGroup[i] );
                    }
                    for( int i = pos4 + 1; i < _secondBarGroup.Count; i++ )
                    {
                        tempList.Add( _secondBarGroup[i] );
                    }
                }
                else
                {
                    // Otherwise the second group's run MinBar..MaxBar leads, followed by the first
                    // group's bars after MinBar.
                    for( int i = pos3; i <= pos4; i++ )
                    {
                        tempList.Add( _secondBarGroup[i] );
                    }
                    for( int i = pos1 + 1; i < _firstBarGroup.Count; i++ )
                    {
                        tempList.Add( _firstBarGroup[i] );
                    }
                }
            }
            else if( _mullionBar.BarType == AnyBarType.Vertical )
            {
                // 纵向杆，将左右两个墙段合并
                int pos1 = _firstBarGroup.FindIndex( item => item == _minBar );
                int pos2 = _firstBarGroup.FindLastIndex( item => item == _maxBar );

                // The mullion's index in the first group decides which group supplies the leading
                // slice.
                int pos1m = _firstBarGroup.FindIndex( item => item == _mullionBar );

                if( pos1 > pos2 )
                {
                    int temp = pos2;
                    pos2 = pos1;
                    pos1 = temp;
                }

                int pos3 = _secondBarGroup.FindIndex( item => item == _minBar );
                int pos4 = _secondBarGroup.FindLastIndex( item => item == _maxBar );

                int pos2m = _secondBarGroup.FindIndex( item => item == _mullionBar );

                if( pos3 > pos4 )
                {
                    int temp = pos4;
                    pos4 = pos3;
                    pos3 = temp;
                }

                // Mullion after MinBar: the first group up to MinBar, then the second group's bars
                // after its MinBar.
                if( pos1m > pos1 )
                {
                    for( int i = 0; i <= pos1; i++ )
                    {
                        tempList.Add( _firstBarGroup[i] );
                    }
                    for( int i = pos3 + 1; i < _secondBarGroup.Count; i++ )
                    {
                        tempList.Add( _secondBarGroup[i] );
                    }
                }
                else
                {
                    for( int i = 0; i <= pos3; i++ )
                    {
                        tempList.Add( _secondBarGroup[i] );
                    }
                    // Starts after pos1, the end bar's index in the first loop.
                    for( int i = pos1 + 1; i < _firstBarGroup.Count; i++ )
                    {
                        tempList.Add( _firstBarGroup[i] );
                    }
                }
            }

            return tempList;
        }

        public static Vector2d LineCrossCircle( Vector2d _lineP1M, Vector2d _lineP2M, Vector2d _circleP1M, Vector2d _circleP2M, Vector2d _circleCenter, Vector2d _circleArcTopPt, double _circleInRadiusM, bool currentIsArc )
        {
            // Picks one intersection of the infinite line through _lineP1M and _lineP2M with the
            // circle: an arc end if one is hit, else the point IsSameSide groups with
            // _circleArcTopPt relative to the chord _circleP1M–_circleP2M.
            Vector2d ptResult1 = Vector2d.zero;
            Vector2d ptResult2 = Vector2d.zero;
            // 使用圆心和直线坐标求出交点
            VirtualSunHouseHelper.StraightLineInterCircle( _lineP1M, _lineP2M, _circleCenter, _circleInRadiusM * _circleInRadiusM,
                ref ptResult1, ref ptResult2 );

            Dest.Math.Line2 line = new Dest.Math.Line2( (Vector2)_lineP1M, (Vector2)( _lineP2M - _lineP1M ).normalized );

            Vector2 center = _circleCenter.ToVector2( );
            Dest.Math.Circle2 circle = new Dest.Math.Circle2( ref center, (float)_circleInRadiusM );

            Dest.Math.Line2Circle2Intr intr;
            bool bIntersect = Dest.Math.Intersection.FindLine2Circle2( ref line, ref circle, out intr );

            var circleClass = new CircleD( new UnitPoint( _circleCenter.x, _circleCenter.y ), _circleInRadiusM );
            UnitPoint p1;
            UnitPoint p2;
            var lineClass = new Line( _lineP1M, _lineP2M );
            // The selection below works on the two points from CircleD.Intersect.
            circleClass.Intersect( lineClass, out p1, out p2 );
            ptResult1 = new Vector2d( p1.X, p1.Y );
            ptResult2 = new Vector2d( p2.X, p2.Y );

            float closeValue = 0.001f;
            // 交点与圆弧端点重合的情况
            Vector2d result = ptResult1;
            Vector2d p = ptResult1;
            Vector2d p_o = ptResult2;
            Vector2d c1 = _circleP1M;
            Vector2d c2 = _circleP2M;
            // A candidate within 0.001 of either arc end wins at once, the first candidate being
            // checked first.
            if( Vector2d.Distance( p, c1 ) < closeValue || Vector2d.Distance( p, c2 ) < closeValue )
            {
                result = p;
                return result;
            }
            if( Vector2d.Distance( p_o, c1 ) < closeValue || Vector2d.Distance( p_o, c2 ) < closeValue )
            {
                result = p_o;
                return result;
            }

            // Each candidate is tested against the chord c1–c2, with the arc's top point as the
            // reference side.
            bool bSameSide_1 = VirtualSunHouseHelper.IsSameSide( c1, c2, _circleArcTopPt, p );
            bool bSameSide_2 = VirtualSunHouseHelper.IsSameSide( c1, c2, _circleArcTopPt, p_o );

            // 一个同侧一个不同侧 用同侧的点
            if( bSameSide_1 && !bSameSide_2 )
            {
                result = p;
            }
            else if( !bSameSide_1 && bSameSide_2 )
            {
                result = p_o;
            }

            // 2个同侧情况
            if( bSameSide_1 && bSameSide_2 )
            {
                // When both are on the arc's side and their spacing differs from the segment
                // length, the one with the smaller sum of distances to the segment ends wins; that
                // sum equals the segment length for a point on the segment. Example: segment
                // (0,0)–(4,0) with candidates (2,0), sum 4, and (6,0), sum 8, picks (2,0).
                double distanceLine = Vector2d.Distance( _lineP1M, _lineP2M );
                double distancePoint = Vector2d.Distance( p, p_o );
                // 点与被切割的线的长度相同时不作处理
                if( !floatEqual( distanceLine, distancePoint ) )
                {
                    // 计算到直线2次的距离, 取到的线的长度较短的一个点
                    double firstPa = Vector2d.Distance( p, _lineP1M ) + Vector2d.Distance( p, _lineP2M );
                    double firstPb = Vector2d.Distance( p_o, _lineP1M ) + Vector2d.Distance( p_o, _lineP2M );

                    if( firstPa < firstPb )
                    {
                        result = p;
                    }
                    else
                    {
                        result = p_o;
                    }
                }
            }

            // If neither candidate is on the arc's side, or the spacing equals the segment length,
            // the first candidate is returned.
            return result;
        }

        #region 保留小数位数
        /// <summary>
        /// Rounds each component in decimal, halves away from zero. A float converts to decimal
        /// with at most 7 significant digits, so RoundMM(1.005f) gives 1.01 although the float's
        /// binary value is just below 1.005. NaN, infinity or values beyond decimal range throw
        /// OverflowException.
        /// </summary>
        public static Vector3 RoundM( Vector3 _value )
        {
            decimal dx = Math.Round( (decimal)_value.x, AccuracyM, MidpointRounding.AwayFromZero );
            decimal dy = Math.Round( (decimal)_value.y, AccuracyM, MidpointRounding.AwayFromZero );
            decimal dz = Math.Round( (decimal)_value.z, AccuracyM, MidpointRounding.AwayFromZero );
            return new Vector3( (float)dx, (float)dy, (float)dz );
        }

        public static Vector3 RoundMM( Vector3 _value )
        {
            decimal dx = Math.Round( (decimal)_value.x, AccuracyMM, MidpointRounding.AwayFromZero );
            decimal dy = Math.Round( (decimal)_value.y, AccuracyMM, MidpointRounding.AwayFromZero );
            decimal dz = Math.Round( (decimal)_value.z, AccuracyMM, MidpointRounding.AwayFromZero );
            return new Vector3( (float)dx, (float)dy, (float)dz );
        }

        public static Vector2 RoundM( Vector2 _value )
        {
            decimal dx = Math.Round( (decimal)_value.x, AccuracyM, MidpointRounding.AwayFromZero );
            decimal dy = Math.Round( (decimal)_value.y, AccuracyM, MidpointRounding.AwayFromZero );
            return new Vector2( (float)dx, (float)dy );
        }

        public static Vector2 RoundMM( Vector2 _value )
        {
            decimal dx = Math.Round( (decimal)_value.x, AccuracyMM, MidpointRounding.AwayFromZero );
            decimal dy = Math.Round( (decimal)_value.y, AccuracyMM, MidpointRounding.AwayFromZero );
            return new Vector2( (float)dx, (float)dy );
        }

        /// <summary>
        /// The rounded decimal is cast back to float, so 2.35 is stored as the nearest float, about
        /// 2.3499999.
        /// </summary>
        public static float RoundM( float _value )
        {
            decimal dValue = Math.Round( (decimal)_value, AccuracyM, MidpointRounding.AwayFromZero );
            return (float)dValue;
        }

        public static float RoundMM( float _value )
        {
            decimal dValue = Math.Round( (decimal)_value, AccuracyMM, MidpointRounding.AwayFromZero );
            return (float)dValue;
        }

        /// <summary>
        /// A double converts to decimal with at most 15 significant digits before rounding; the
        /// result is still narrowed to float.
        /// </summary>
        public static float RoundM( double _value )
        {
            decimal dValue = Math.Round( (decimal)_value, AccuracyM, MidpointRounding.AwayFromZero );
            return (float)dValue;
        }

        public static float RoundMM( double _value )
        {
            decimal dValue = Math.Round( (decimal)_value, AccuracyMM, MidpointRounding.AwayFromZero );
            return (float)dValue;
        }
        #endregion

        #region 数值类型转化
        // Vector3d[] 转 Vector3[]
        public static Vector3[] TransVectorDToVectorArray( this Vector3d[] _vector3Array )
        {
            // Extension method: null gives null, not an empty array; each component is narrowed
            // from double to float, keeping about 7 significant digits.
            if( _vector3Array == null )
            {
                return null;
            }
            List<Vector3d> tempList = _vector3Array.ToList( );
            List<Vector3> resultList = new List<Vector3>( );
            tempList.ForEach( item =>
            {
                resultList.Add( new Vector3( (float)item.x, (float)item.y, (float)item.z ) );
            } );

            return resultList.ToArray( );
        }

        // Vector2d[] 转 Vector2[]
        public static Vector2[] TransVectorDToVectorArray( this Vector2d[] _vector2Array )
        {
            // Same narrowing for 2D vectors, also null-in, null-out.
            if( _vector2Array == null )
            {
                return null;
            }
            List<Vector2d> tempList = _vector2Array.ToList( );
            List<Vector2> resultList = new List<Vector2>( );
            tempList.ForEach( item =>
            {
                resultList.Add( new Vector2( (float)item.x, (float)item.y ) );
            } );
            return resultList.ToArray( );
        }
        #endregion

        /// <summary>
        /// The lambda body must be a member access itself; a body wrapped in a conversion, or any
        /// other expression, makes the cast throw InvalidCastException.
        /// </summary>
        public static string GetVarName( Expression<Func<string, double>> exp )
        {
            return ( (MemberExpression)exp.Body ).Member.Name;
        }

        /// <summary>
        /// 取 lambda 所指成员的名字(如 p => para.WidthM 得 "WidthM")，标注用它记下所标的参数名
        /// </summary>
        public static string GetVarName<T1, T2>( Expression<Func<T1, T2>> exp )
        {
            return GetMemberName( exp.Body );
        }

        public static string GetVarName<T>( Expression<Func<string, T>> exp )
        {
            return GetMemberName( exp.Body );
        }

        // 值类型成员会被包在 Convert 里，先剥掉
        private static string GetMemberName( Expression body )
        {
            // Only one Convert layer is removed, and ConvertChecked is not; a body that is still
            // not a MemberExpression makes the cast throw InvalidCastException.
            var unary = body as UnaryExpression;
            if( unary != null && unary.NodeType == ExpressionType.Convert )
            {
                body = unary.Operand;
            }
            return ( (MemberExpression)body ).Member.Name;
        }

        /// <summary>
        /// 已知点是否在直线上
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool GetPointIsInLine( Vector3d pf, Vector3d p1, Vector3d p2, double range = 0.001f )
        {
            // Projects pf onto p1→p2 in the xy-plane with z ignored; r is the dot product, so r ≤
            // 0 puts the foot at or before p1.
            double r = ( p2.x - p1.x ) * ( pf.x - p1.x ) + ( p2.y - p1.y ) * ( pf.y - p1.y );
            if( r <= 0.0 )
                return false;

            // d is the squared length, and r ≥ d puts the foot at or past p2; both endpoints, and
            // any zero-length segment, return false.
            double d = ( p2.x - p1.x ) * ( p2.x - p1.x ) + ( p2.y - p1.y ) * ( p2.y - p1.y );
            if( r >= d )
                return false;

            double s = r / d;
            double px = p1.x + ( p2.x - p1.x ) * s;
            double py = p1.y + ( p2.y - p1.y ) * s;

            // Example: p1 (0,0), p2 (10,0), pf (5,0.0005) give r = 50, d = 100, s = 0.5, foot
            // (5,0) and distance 0.0005 ≤ 0.001, so true. The default range is a float literal
            // widened to double.
            return Math.Sqrt( ( pf.x - px ) * ( pf.x - px ) + ( py - pf.y ) * ( py - pf.y ) ) <= range;
        }

        public static List<Vector2d> GetPtOutList( List<Vector2d> oriPtList, double moveValue )
        {
            // Each vertex is moved from its two neighbours independently, the list being treated
            // as a closed loop; output keeps input order and count.
            List<Vector2d> ptOut = new List<Vector2d>( );
            for( int iIndex = 0; iIndex < oriPtList.Count; ++iIndex )
            {
                ptOut.Add( CalPtOut( oriPtList, iIndex, moveValue ) );
            }

            return ptOut;
        }

        /// <summary>
        /// 把多个外框的外圈点合成一个外轮廓：取全部点的凸包，逆时针排列，共线点不保留。
        /// 少于 3 个不同的点时原样去重返回。
        /// </summary>
        public static List<Vector2d> GetPtOutList( List<Vector2d> oriPtList )
        {
            // Sorting by x then y and dropping points within FloatEpsilon give the monotone chain
            // its ordered, distinct input.
            List<Vector2d> pts = new List<Vector2d>( );
            foreach( var pt in oriPtList.OrderBy( item => item.x ).ThenBy( item => item.y ) )
            {
                AddPoint( ref pts, pt );
            }
            if( pts.Count < 3 )
            {
                return pts;
            }

            // Andrew 单调链：先下链后上链
            List<Vector2d> hull = new List<Vector2d>( );
            // Example: (0,0), (1,0), (2,0), (1,1) sort to (0,0), (1,0), (1,1), (2,0). The lower
            // pass pops (1,1) and the collinear (1,0), ending (0,0), (2,0); the upper pass adds
            // (1,1), giving (0,0), (2,0), (1,1).
            for( int pass = 0; pass < 2; ++pass )
            {
                // start marks where the current chain begins, so popping never reaches into the
                // lower chain already built.
                int start = hull.Count;
                for( int i = 0; i < pts.Count; ++i )
                {
                    Vector2d pt = pass == 0 ? pts[i] : pts[pts.Count - 1 - i];
                    // Cross ≤ epsilon pops both right turns and collinear points.
                    while( hull.Count >= start + 2 && Cross( hull[hull.Count - 2], hull[hull.Count - 1], pt ) <= epsilon )
                    {
                        hull.RemoveAt( hull.Count - 1 );
                    }
                    hull.Add( pt );
                }
                // Each chain ends on the point the other chain starts with, so it is removed to
                // avoid a duplicate.
                hull.RemoveAt( hull.Count - 1 );
            }
            return hull;
        }

        // (a→b)×(a→c)，正值表示 c 在 a→b 左侧
        private static double Cross( Vector2d a, Vector2d b, Vector2d c )
        {
            // Example: a (0,0), b (1,0), c (0,1) gives 1, a left turn; zero means collinear.
            return ( b.x - a.x ) * ( c.y - a.y ) - ( b.y - a.y ) * ( c.x - a.x );
        }

        // 计算当前点向外侧移动后的坐标值
        // moveValue : 向外侧延伸距离
        private static Vector2d CalPtOut( List<Vector2d> oriPtList, int _index, double _moveValue )
        {
            // Shifts the incoming and outgoing edges by moveValue with GetLineUpPt and returns the
            // intersection of the two shifted lines as the moved corner; the first and last
            // vertices use each other as neighbours.
            List<Vector2d> outPt = oriPtList;
            double moveValue = _moveValue;
            Vector2 resultValue = Vector2.zero;
            int front = _index - 1;
            if( front < 0 ) front = outPt.Count - 1;
            int back = _index + 1;
            if( back >= outPt.Count ) back = 0;

            Vector2d ptP1 = outPt[front];
            Vector2d ptP2 = outPt[_index];
            Vector2d ptP3 = outPt[back];
            Vector2d p1 = VirtualSunHouseHelper.GetLineUpPt( ptP1, ptP2, ptP1, moveValue );
            Vector2d p2 = VirtualSunHouseHelper.GetLineUpPt( ptP1, ptP2, ptP2, moveValue ); // 1, 2
            Vector2d p3 = VirtualSunHouseHelper.GetLineUpPt( ptP2, ptP3, ptP2, moveValue );
            Vector2d p4 = VirtualSunHouseHelper.GetLineUpPt( ptP2, ptP3, ptP3, moveValue );// 2, 3

            // The intersection passes through a float Vector2, so the returned Vector2d carries
            // only float precision.
            resultValue = (Vector2)VirtualSunHouseHelper.GetIntersection( p1, p2, p3, p4 );

            return (Vector2d)resultValue;
        }
    }
}
