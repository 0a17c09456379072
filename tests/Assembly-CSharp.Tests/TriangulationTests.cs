/*
 * Checks that the hole-cutting triangulation covers a 4 by 3 face exactly outside two holes. The
 * summed triangle area must equal the face minus both holes, and no triangle's centroid may lie
 * inside a hole. Every triangle must also be wound the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// graphUtils.GetAllTriangles as CreatePolygonHole uses it: a face outline (closed by repeating
    /// its first point) with window holes cut out of it.
    /// </summary>
    public class TriangulationTests
    {
        /// <summary>
        /// Half the cross product of the two edges from Q0 in the xy plane, so it is positive only
        /// for counterclockwise triangles: (0,0),(1,0),(0,1) gives (1·1 − 0·0)/2 = 0.5.
        /// </summary>
        private static double Area(GraphTraverse<Vector3>.Triangle t)
        {
            Vector3 a = t.Q0.data, b = t.Q1.data, c = t.Q2.data;
            return ((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2.0;
        }

        [Fact]
        public void FaceWithHolesIsCoveredExactlyOutsideTheHoles()
        {
            var face = new List<Vector3>
            {
                new Vector3(0, 0, 0), new Vector3(0, 3, 0), new Vector3(4, 3, 0), new Vector3(4, 0, 0), new Vector3(0, 0, 0),
            };
            var window = new List<Vector3>
            {
                new Vector3(1, 1, 0), new Vector3(2, 1, 0), new Vector3(2, 2, 0), new Vector3(1, 2, 0), new Vector3(1, 1, 0),
            };
            // Unlike the face and window, the door's outline is not closed by repeating its first
            // point.
            var door = new List<Vector3>
            {
                new Vector3(2.5f, 0.5f, 0), new Vector3(2.5f, 2.5f, 0), new Vector3(3.5f, 2.5f, 0), new Vector3(3.5f, 0.5f, 0),
            };

            var triangles = graphUtils.GetAllTriangles(new List<List<Vector3>> { face }, new List<List<Vector3>> { window, door });

            double total = 0;
            foreach (var t in triangles)
            {
                double area = Area(t);
                // The face is listed clockwise, yet every triangle must come out counterclockwise
                // and with nonzero area.
                Assert.True(area > 0);
                total += area;
                // A triangle inside a hole would have its centroid strictly inside that hole's
                // rectangle.
                Vector3 c = (t.Q0.data + t.Q1.data + t.Q2.data) / 3;
                bool inWindow = c.x > 1 && c.x < 2 && c.y > 1 && c.y < 2;
                bool inDoor = c.x > 2.5f && c.x < 3.5f && c.y > 0.5f && c.y < 2.5f;
                Assert.False(inWindow || inDoor);
            }
            // Face 4·3 = 12, window 1·1 = 1, door 1·2 = 2, so 9, matched to 4 decimal places.
            Assert.Equal(12 - 1 - 2, total, 4);
        }
    }
}
