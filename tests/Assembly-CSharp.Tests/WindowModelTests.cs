/*
 * Builds door and window frames and checks their outlines, openings, mullions and fill-ins. Each
 * test constructs frames through NewFrame or Rectangle, adds items by a click given as a fraction
 * of the frame, and compares resulting points to three decimals. The show mode and main camera are
 * process-wide state that NewFrame sets before any frame exists. The tests also check resizing and
 * deletion.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Comm;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The door/window model as the sunroom canvas (SHDesignCanvas) drives it: new AnyFrame(parameter),
    /// then AddBar/AddGlass/AddLeaf... with the click as a position relative to the frame (0..1),
    /// the resize through AnyFrameParameter + ReCal, and DelBar/DelGALSARENDrawBase on delete.
    /// The canvas gives every vertex handle a scene object and keeps a main camera; the tests do the same.
    /// </summary>
    public class WindowModelTests
    {
        public WindowModelTests()
        {
            // A fresh world for each test: a main camera an earlier test left would shift the screen hit tests.
            EngineLoop.Reset();
        }

        private static AnyFrame NewFrame(AnyFrameParameter para)
        {
            // The show mode is static, so it is set before the constructor runs; each frame is
            // then built in 2D mode whatever an earlier test left.
            VirtualSunHouseHelper.GALSARENShowMode = ShowMode.TwoDMode;
            if (Camera.main == null)
            {
                // an orthographic camera maps the plane linearly, so screen hit tests match world ones
                var camera = new GameObject("Main Camera");
                camera.tag = "MainCamera";
                var cam = camera.AddComponent<Camera>();
                cam.orthographic = true;
                // The view is 6 units tall, centred at (1.5, 1), so it takes in the frames these
                // tests build from the origin.
                cam.orthographicSize = 3;
                camera.transform.position = new Vector3(1.5f, 1f, -10f);
            }
            var frame = new AnyFrame(para);
            frame.PosPointList.ForEach(p => p.AttachObject = new GameObject("PosPoint"));
            return frame;
        }

        private static AnyFrame Rectangle(double widthM, double heightM)
        {
            // Width and height are in the same units the asserts use, with the frame's corner at
            // the origin.
            return NewFrame(new AnyFrameParameter("AnyFrame", AnyFrameType.Four, new Vector2d(0, 0), widthM, heightM));
        }

        /// <summary>
        /// The doubles are x,y pairs in point order, so both the count and the order of the points
        /// must match.
        /// </summary>
        private static void AssertPoints(IEnumerable<Vector2d> actual, params double[] xy)
        {
            var list = actual.ToList();
            Assert.Equal(xy.Length / 2, list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                Assert.Equal(xy[2 * i], list[i].x, 3);
                Assert.Equal(xy[2 * i + 1], list[i].y, 3);
            }
        }

        [Fact]
        public void RectangularFrameHasFourBarsOneOpeningAndSizeLabels()
        {
            var frame = Rectangle(2.0, 1.5);

            Assert.Equal(4, frame.FrameBarGroup.Count);
            // The outline starts at the origin and runs up, across and down, clockwise.
            AssertPoints(frame.PtOutGroup.Select(p => (Vector2d)p), 0, 0, 0, 1.5, 2, 1.5, 2, 0);
            var hole = Assert.Single(frame.HoleInfoGroup);
            // The opening is inset 0.05 on every side: 2 − 0.05 = 1.95 and 1.5 − 0.05 = 1.45.
            AssertPoints(hole.PtList, 0.05, 0.05, 0.05, 1.45, 1.95, 1.45, 1.95, 0.05);

            // The labels are built only by this call, giving one horizontal and one vertical
            // dimension for a plain rectangle.
            frame.ReCalInfoLabel();
            Assert.Single(frame.FrameHProjectionInfoLabelList);
            Assert.Single(frame.FrameVProjectionInfoLabelList);
        }

        [Fact]
        public void SpecialShapesTakeTheirCornerCuts()
        {
            // The apex sits at the middle of the top edge: x = 2/2 = 1.
            var triangle = NewFrame(new AnyFrameParameter("AnyFrame", AnyFrameType.Three, new Vector2d(0, 0), 2, 2));
            AssertPoints(triangle.PtOutGroup.Select(p => (Vector2d)p), 0, 0, 1, 2, 2, 0);
            Assert.Equal(3, triangle.HoleInfoGroup.Single().PtList.Count);

            // Each corner is cut back by 0.3 along both edges (2 − 0.3 = 1.7), and the outline
            // starts on the bottom edge.
            var octagon = NewFrame(new AnyFrameParameter_Octagon("AnyFrame", AnyFrameType.Octagon, Vector2.zero, 2, 2, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3));
            AssertPoints(octagon.PtOutGroup.Select(p => (Vector2d)p), 0.3, 0, 0, 0.3, 0, 1.7, 0.3, 2, 1.7, 2, 2, 1.7, 2, 0.3, 1.7, 0);

            var heptagon = NewFrame(new AnyFrameParameter_Heptagon("AnyFrame", AnyFrameType.Heptagon, Vector2.zero, 2, 2, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3));
            Assert.Equal(7, heptagon.PointCount);
            Assert.Equal(7, heptagon.HoleInfoGroup.Single().PtList.Count);
        }

        [Fact]
        public void MullionsSplitTheOpening()
        {
            var frame = Rectangle(2.0, 1.5);

            // The click's x of 0.5 of a width of 2.0 places the vertical mullion at x = 1.0,
            // splitting the opening in two.
            var vBar = (MullionBar)frame.AddBar(new Vector3d(0.5, 0.5, 0), AnyBarType.Vertical).ccBase;
            Assert.Equal(1.0, vBar.P1M.x, 3);
            Assert.Equal(2, frame.HoleInfoGroup.Count);

            // The click's y gives 0.6 · 1.5 = 0.9. Its x gives 0.25 · 2.0 = 0.5, which lies in the
            // left column, so only that column is split and there are three openings.
            var hBar = (MullionBar)frame.AddBar(new Vector3d(0.25, 0.6, 0), AnyBarType.Horizental).ccBase;
            Assert.Equal(0.9, hBar.P1M.y, 3);
            Assert.Equal(3, frame.HoleInfoGroup.Count);
            Assert.Single(frame.HBarList);
            Assert.Single(frame.VBarList);
            // the left column is cut at the horizontal mullion, half a mullion width each side
            Assert.Contains(frame.HoleInfoGroup, h => System.Math.Abs(h.PtList.Max(p => p.y) - 0.85) < 1e-3);
            Assert.Contains(frame.HoleInfoGroup, h => System.Math.Abs(h.PtList.Min(p => p.y) - 0.95) < 1e-3);
        }

        [Fact]
        public void OpeningsTakeGlassLeavesSashesAndScreens()
        {
            var frame = Rectangle(3.0, 1.5);
            // Mullions at x = 1 and x = 2 make three columns 1.0 wide, and the clicks at 0.1, 0.5
            // and 0.9 land in one column each.
            frame.AddBar(new Vector3d(1.0 / 3, 0.5, 0), AnyBarType.Vertical);
            frame.AddBar(new Vector3d(2.0 / 3, 0.5, 0), AnyBarType.Vertical);

            Assert.IsType<AnyGlass>(frame.AddGlass(new Vector3d(0.1, 0.5, 0), SHCommandType.Create_AnyGlass).ccBase);
            Assert.IsType<AnyGlassLeaf>(frame.AddLeaf(new Vector3d(0.5, 0.5, 0), SHCommandType.Create_AnyGlassLeaf).ccBase);
            Assert.IsType<AnyDoubleGlassLeaf>(frame.AddDoubleLeaf(new Vector3d(0.9, 0.5, 0), SHCommandType.Create_AnyDoubleGlassLeaf).ccBase);

            Assert.Equal(3, frame.GALSARENDrawList.Count);
            // Every opening must be marked used once each holds an item.
            Assert.All(frame.HoleInfoGroup, h => Assert.True(h.IsUse));

            var other = Rectangle(3.0, 1.5);
            other.AddBar(new Vector3d(0.5, 0.5, 0), AnyBarType.Vertical);
            Assert.IsType<AnyGlassSashs>(other.AddGlassSashs(new Vector3d(0.25, 0.5, 0), SHCommandType.Create_AnyGlassSashs).ccBase);
            // A fly screen is created through AddGlass, with only the command type telling it
            // apart from glass.
            var screen = (GALSARENDrawBase)other.AddGlass(new Vector3d(0.75, 0.5, 0), SHCommandType.Create_AnyFlyScreen).ccBase;
            Assert.Equal(QuationType.FlyScreen, screen.DrawQuationType);

            // a folding leaf: two leaves folding left, one folding right
            var folding = Rectangle(2.0, 2.0);
            var group = folding.AddFoldableLeafGroup(new Vector3d(0.5, 0.5, 0), SHCommandType.Create_FoldLeaf, new[] { 2, 1 }).ccBase;
            Assert.IsType<AnyFoldableLeafGroup>(group);
            Assert.True(folding.HoleInfoGroup.Single().IsUse);
        }

        [Fact]
        public void ResizingRefitsMullionsAndOpenings()
        {
            var frame = Rectangle(2.0, 1.5);
            var vBar = (MullionBar)frame.AddBar(new Vector3d(0.5, 0.5, 0), AnyBarType.Vertical).ccBase;

            // The parameter is copied, changed and assigned back. ReCal then refits the frame and
            // everything in it to the new size.
            var wider = new AnyFrameParameter(frame.AnyFrameParameter);
            wider.WidthM = 3.0;
            frame.AnyFrameParameter = wider;
            frame.ReCal();

            AssertPoints(frame.PtOutGroup.Select(p => (Vector2d)p), 0, 0, 0, 1.5, 3, 1.5, 3, 0);
            // The mullion keeps its relative place: 0.5 · 3.0 = 1.5.
            Assert.Equal(1.5, vBar.P1M.x, 3);
            // The right opening now ends at 3 − 0.05 = 2.95, and the left one at 1.5 − 0.05 =
            // 1.45.
            Assert.Contains(frame.HoleInfoGroup, h => System.Math.Abs(h.PtList.Max(p => p.x) - 2.95) < 1e-3);
            Assert.Contains(frame.HoleInfoGroup, h => System.Math.Abs(h.PtList.Max(p => p.x) - 1.45) < 1e-3);

            // a three-panel sash refitted by the resize lies as one built at the new size
            var sashed = Rectangle(2.0, 1.5);
            var sashs = (AnyGlassSashs)sashed.AddGlassSashs(new Vector3d(0.5, 0.5, 0), SHCommandType.Create_AnyGlassSashs, "00-11-20").ccBase;
            var wide = new AnyFrameParameter(sashed.AnyFrameParameter);
            wide.WidthM = 3.0;
            sashed.AnyFrameParameter = wide;
            sashed.ReCal();
            // A reference sash is built directly at width 3.0 with the same layout string. Its
            // leaf centres must match the resized one's, in order.
            var built = (AnyGlassSashs)Rectangle(3.0, 1.5).AddGlassSashs(new Vector3d(0.5, 0.5, 0), SHCommandType.Create_AnyGlassSashs, "00-11-20").ccBase;
            AssertPoints(sashs.SashLeafList.Select(l => l.CenterPt), built.SashLeafList.SelectMany(l => new[] { l.CenterPt.x, l.CenterPt.y }).ToArray());
        }

        [Fact]
        public void AMullionOthersEndOnIsNotDeletedAndPointsOutsideHitNoOpening()
        {
            var frame = Rectangle(2.0, 1.5);
            var vBar = (MullionBar)frame.AddBar(new Vector3d(0.5, 0.5, 0), AnyBarType.Vertical).ccBase;
            frame.AddBar(new Vector3d(0.25, 0.6, 0), AnyBarType.Horizental);

            // The horizontal mullion ends on this vertical one, so DelBar returns false and leaves
            // all three openings.
            Assert.False(frame.DelBar(vBar));
            Assert.Equal(3, frame.HoleInfoGroup.Count);
            // A point beyond the 2 × 1.5 frame falls in no opening, and the lookup returns an
            // empty string.
            Assert.Equal(string.Empty, frame.GetHoleIndexByWorldPos(new Vector2d(5, 5)));
        }
    }
}
