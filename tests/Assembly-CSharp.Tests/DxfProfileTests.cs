/*
 * Writes small DXF files to the temp folder and checks the points that the GetPoints string
 * extension reads back from them. WriteDxf wraps each test's ENTITIES lines in a minimal header
 * and section, so a test supplies only its entities. Each test then compares the returned points,
 * which come back in metres from millimetre input.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// Reading a profile DXF the way the gutter and the Roman column do (path.GetPoints()):
    /// the polylines of the ENTITIES section, in metres.
    /// </summary>
    public class DxfProfileTests
    {
        /// <summary>
        /// Each argument is one line of the file, with group codes and values alternating. The file
        /// gets a random name under the temp path.
        /// </summary>
        private static string WriteDxf(params string[] entities)
        {
            var lines = new List<string>
            {
                "  0", "SECTION", "  2", "HEADER", "  9", "$ACADVER", "  1", "AC1015", "  0", "ENDSEC",
                "  0", "SECTION", "  2", "ENTITIES",
            };
            lines.AddRange(entities);
            lines.AddRange(new[] { "  0", "ENDSEC", "  0", "EOF" });
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
            // The lines are joined with \n and a final \n is added, so the closing EOF value ends
            // as a full line.
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
            return path;
        }

        [Fact]
        public void ProfilePolylineIsReadInMetresAndOtherEntitiesAreSkipped()
        {
            // The LINE comes first to show that it is skipped: only the four LWPOLYLINE vertices
            // (group 90 gives 4) come back, and 120 mm reads as 0.12.
            string path = WriteDxf(
                "  0", "LINE", "  8", "0", " 10", "5.0", " 20", "5.0", " 11", "9.0", " 21", "9.0",
                "  0", "LWPOLYLINE", "  5", "2F", "  8", "0", " 90", "        4", " 70", "     1",
                " 10", "0.0", " 20", "0.0", " 10", "120.0", " 20", "0.0",
                " 10", "120.0", " 20", "80.0", " 10", "0.0", " 20", "80.0");

            List<Vector3> points = path.GetPoints();

            Assert.Equal(4, points.Count);
            Assert.Equal(new Vector3(0f, 0f, 0f), points[0]);
            Assert.Equal(new Vector3(0.12f, 0f, 0f), points[1]);
            Assert.Equal(new Vector3(0.12f, 0.08f, 0f), points[2]);
            Assert.Equal(new Vector3(0f, 0.08f, 0f), points[3]);
        }

        [Fact]
        public void BulgedSegmentIsExpandedAlongItsArc()
        {
            // Bulge 1 from (100,0) to (100,50): a counter-clockwise half circle around (100,25), radius 25.
            string path = WriteDxf(
                "  0", "LWPOLYLINE", " 90", "2", " 70", "0",
                " 10", "100.0", " 20", "0.0", " 42", "1.0",
                " 10", "100.0", " 20", "50.0");

            List<Vector3> points = path.GetPoints();

            // More than three points shows that the arc was expanded, while the endpoints stay as
            // given.
            Assert.True(points.Count > 3);
            Assert.Equal(new Vector3(0.1f, 0f, 0f), points[0]);
            Assert.Equal(new Vector3(0.1f, 0.05f, 0f), points[points.Count - 1]);
            for (int i = 1; i < points.Count - 1; i++)
            {
                // Each inner point is 0.025 m from the centre (0.1, 0.025), to four decimals. An x
                // above 0.1 puts it on the counter-clockwise side of the vertical chord.
                Assert.Equal(0.025f, Vector3.Distance(points[i], new Vector3(0.1f, 0.025f, 0f)), 4);
                Assert.True(points[i].x > 0.1f);
            }
        }
    }
}
