/*
 * Computes the polyline that marks how a leaf opens inside one hole of a frame, then hands it to
 * the scene. Cal looks up the hole by its guid in the owning frame and takes the hole points
 * nearest the ends of its four bars. From the LeafOpenWay value it fills openWayVertices with a
 * three-point V or a five-point path, and sets fullLine (true for the inward ways, false for the
 * outward ones). ReCal does not recompute geometry; it copies the last Cal result onto an
 * AnyOpenWaySelfMgr under AttachObject and shows or hides its line renderer by show mode.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyLeafOpenWay : GALSARENDrawBase
    {
        /// <summary>
        /// Guid of the hole in ownFrame.HoleInfoGroup whose points this outline uses.
        /// </summary>
        protected string holeIndexGuid = string.Empty;

        private LeafOpenWay leafOpenWay;

        /// <summary>
        /// Outline points from Cal; only the first openWayPtLength entries are filled, and the
        /// array is null for NoOpenWay.
        /// </summary>
        private Vector3d[] openWayVertices;

        private int openWayPtLength;

        /// <summary>
        /// True for the inward ways and NoOpenWay, false for the outward ones; ReCal passes it
        /// unchanged to AnyOpenWaySelfMgr.FullLine.
        /// </summary>
        private bool fullLine;

        public AnyLeafOpenWay(string _holeIndex, FrameBase _frameBase, LeafOpenWay _leafOpenWay)
        {
            holeIndexGuid = _holeIndex;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
            typeName = GetType().Name;

            // Cal reads ownFrame, holeIndexGuid and leafOpenWay, so it must run after they are
            // set.
            this.Cal();
        }

        public Vector3d[] OpenWayVertices
        {
            get
            {
                return openWayVertices;
            }

            set
            {
                openWayVertices = value;
            }
        }

        public int OpenWayPtLength
        {
            get
            {
                return openWayPtLength;
            }

            set
            {
                openWayPtLength = value;
            }
        }

        public bool FullLine
        {
            get
            {
                return fullLine;
            }

            set
            {
                fullLine = value;
            }
        }

        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Only the z part, the helper's OutOpenWayLineOffset, is nonzero; x and y stay
                // zero whatever the hole position.
                return new Vector3d(0, 0, VirtualSunHouseHelper.OutOpenWayLineOffset);
            }
        }

        public LeafOpenWay LeafOpenWay
        {
            get
            {
                return leafOpenWay;
            }

            set
            {
                leafOpenWay = value;
            }
        }

        public override void Cal()
        {
            // A hole with this guid must exist, because Find returns null otherwise and reading
            // PtList then throws.
            var holeInfo = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            var ptList = holeInfo.PtList;

            // Each ring point below is the hole point nearest one end of a bar: the end with the
            // larger or smaller y for vertical bars, and the smaller or larger x for horizontal
            // bars. Suppose the hole points are the corners (0,0), (1,0), (1,2) and (0,2), and the
            // left bar runs from (0,0) to (0,2); then the left top point is (0,2) and the left
            // bottom point is (0,0).
            var leftBar = holeInfo.LeftBar;
            var rightBar = holeInfo.RightBar;
            var topBar = holeInfo.TopBar;
            var bottomBar = holeInfo.BottomBar;

            // 左竖边上，下
            var leftBarRingTopPt = ptList.OrderBy(item => (Vector3d.Distance(item, leftBar.P1M.y > leftBar.P2M.y ? leftBar.P1M : leftBar.P2M))).FirstOrDefault();
            var leftBarRingBottomPt = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y < leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();

            // 右竖边上，下
            var rightBarRingTopPt = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y > rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
            var rightBarRingBottomPt = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y < rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();


            // 上横边左，右
            var topBarRingLeftPt = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x < topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
            var topBarRingRightPt = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x > topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();

            // 下横边左，右
            var bottomBarRingLeftPt = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x < bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
            var bottomBarRingRightPt = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x > bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();


            // Three is the starting length. A LeafOpenWay value matched by no branch keeps it,
            // leaves fullLine unchanged and leaves all six slots unassigned.
            openWayPtLength = 3;
            // Six slots while the longest outline uses five; openWayPtLength says how many are
            // valid.
            openWayVertices = new Vector3d[6];
            if (this.leafOpenWay == LeafOpenWay.InwardLeft)
            {
                openWayPtLength = 3;

                this.fullLine = true;
                // This is the same point as rightBarRingBottomPt. The V runs from the right side's
                // lower point to the middle of the left side and on to the right side's upper
                // point. With the corner example it is (1,0), (0,1), (1,2).
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y < rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (leftBarRingTopPt + leftBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y > rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.InwardRight)
            {
                openWayPtLength = 3;

                this.fullLine = true;
                // Mirror of InwardLeft: from the left side's lower point to the middle of the
                // right side and on to the left side's upper point.
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y < leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (rightBarRingTopPt + rightBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y > leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.InwardDown)
            {
                openWayPtLength = 3;

                this.fullLine = true;
                // From the top side's left point to the middle of the bottom side and on to the
                // top side's right point.
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x < topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (bottomBarRingLeftPt + bottomBarRingRightPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x > topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.InwardUp)
            {
                openWayPtLength = 3;

                this.fullLine = true;
                // From the bottom side's left point to the middle of the top side and on to the
                // bottom side's right point.
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x < bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (topBarRingLeftPt + topBarRingRightPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x > bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                // Five points: the InwardLeft V, then the middle of the bottom side, then the top
                // side's left point. With the corner example this gives (1,0), (0,1), (1,2),
                // (0.5,0), (0,2).
                openWayPtLength = 5;

                this.fullLine = true;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y < rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (leftBarRingTopPt + leftBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y > rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[3] = 0.5 * (bottomBarRingLeftPt + bottomBarRingRightPt);
                openWayVertices[4] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x < topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                // Five points: the InwardRight V, then the middle of the bottom side, then the top
                // side's right point.
                openWayPtLength = 5;

                this.fullLine = true;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y < leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (rightBarRingTopPt + rightBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y > leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[3] = 0.5 * (bottomBarRingLeftPt + bottomBarRingRightPt);
                openWayVertices[4] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x > topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.NoOpenWay)
            {
                // No outline: the length is zero and the array is replaced by null, so ReCal hands
                // null vertices on.
                openWayPtLength = 0;

                this.fullLine = true;
                this.OpenWayVertices = null;
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardLeft) // 下窗面勾指左边
            {
                openWayPtLength = 3;

                // The outward three-point ways reuse the inward point layouts for the same side
                // with fullLine false; OutwardLeft matches InwardLeft point for point.
                this.fullLine = false;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y < rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (leftBarRingTopPt + leftBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y > rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardRight)// 下窗面勾指右边
            {
                openWayPtLength = 3;

                this.fullLine = false;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y < leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (rightBarRingTopPt + rightBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y > leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardUp) // 下窗面勾指上
            {
                openWayPtLength = 3;

                this.fullLine = false;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x < bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (topBarRingLeftPt + topBarRingRightPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x > bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardDown) // 下窗面勾指下
            {
                openWayPtLength = 3;

                this.fullLine = false;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x < topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (bottomBarRingLeftPt + bottomBarRingRightPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, topBar.P1M.x > topBar.P2M.x ? topBar.P1M : topBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardLeftUp)// 下窗面勾指左上
            {
                // Unlike the inward five-point cases, the V starts at the right side's upper
                // point. After the left midpoint and the right lower point, it goes to the middle
                // of the top side and then to the bottom side's left point.
                openWayPtLength = 5;

                this.fullLine = false;
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y > rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (leftBarRingTopPt + leftBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, rightBar.P1M.y < rightBar.P2M.y ? rightBar.P1M : rightBar.P2M)).FirstOrDefault();
                openWayVertices[3] = 0.5 * (topBarRingLeftPt + topBarRingRightPt);
                openWayVertices[4] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x < bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
            }
            else if (this.leafOpenWay == LeafOpenWay.OutwardRightUp)// 下窗面勾指右上
            {
                openWayPtLength = 5;

                this.fullLine = false;
                // Mirror of OutwardLeftUp: from the left side's upper point through the right
                // midpoint and the left lower point, then to the top midpoint and the bottom
                // side's right point.
                openWayVertices[0] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y > leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[1] = 0.5 * (rightBarRingTopPt + rightBarRingBottomPt);
                openWayVertices[2] = ptList.OrderBy(item => Vector3d.Distance(item, leftBar.P1M.y < leftBar.P2M.y ? leftBar.P1M : leftBar.P2M)).FirstOrDefault();
                openWayVertices[3] = 0.5 * (topBarRingLeftPt + topBarRingRightPt);
                openWayVertices[4] = ptList.OrderBy(item => Vector3d.Distance(item, bottomBar.P1M.x > bottomBar.P2M.x ? bottomBar.P1M : bottomBar.P2M)).FirstOrDefault();
            }
        }

        public override void ReCal()
        {
            // Vertices are not recomputed here; they are the ones from the last Cal.
            base.ReCal();

            if (AttachObject != null)
            {
                // GetComponentInChildren also searches AttachObject itself and returns the first
                // match found.
                var selfMgr = AttachObject.GetComponentInChildren<AnyOpenWaySelfMgr>();
                if (selfMgr != null)
                {
                    // Pushes the last Cal result; OpenWayLength tells the manager how many of the
                    // six slots are valid, and Vertices is null for NoOpenWay.
                    selfMgr.FullLine = FullLine;
                    selfMgr.OpenWayLength = OpenWayPtLength;
                    selfMgr.Vertices = OpenWayVertices;
                }

                var leafLine = AttachObject.GetComponentInChildren<LineRenderer>();
                if (leafLine != null)
                {
                    // In 3D mode the first LineRenderer found is hidden; in any other mode it is
                    // shown.
                    if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                    {
                        leafLine.enabled = false;
                    }
                    else
                    {
                        leafLine.enabled = true;
                    }
                }
            }
        }
    }
}
