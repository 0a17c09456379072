/*
 * Builds a rectangular pressing-bead frame from two opposite corners, p1M and p2M. The constructor
 * stores the corners, depth position and half depth, then calls Cal. Cal builds an outer and an
 * inner ring of four points and one SashLinePressBar per side; each bar receives both rings and a
 * pair of corner indices. Update only stores new corners, so ReCal must follow it. ReCal rewrites
 * the existing ring entries in place and pushes the current ZPos into every bar before
 * recalculating it.
 */
namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;

    public class AnySashFixedLinePress : GALSARENDrawBase
    {
        /// <summary>
        /// Bead width in metres, used as the inset of the inner ring. The float literal widens to
        /// about 0.0199999995 rather than exactly 0.02.
        /// </summary>
        protected double lineWidthM = 0.02f;
        protected List<SashLinePressBar> linePressBarList;
        protected List<Vector2d> ptOutList;
        public List<Vector2d> ptInList;
        private double zPos;
        protected List<BarBase> barList;
        private double halfZLength = 0.03;

        /// <summary>
        /// Cal runs last, so every field it reads must be assigned before it.
        /// </summary>
        public AnySashFixedLinePress(Vector2d _p1M, Vector2d _p2M, FrameBase _frm, double _zPos, double _halfZlength)
        {
            this.ownFrame = _frm;
            this.p1M = _p1M;
            this.p2M = _p2M;
            this.zPos = _zPos;
            this.halfZLength = _halfZlength;
            this.Cal();
        }

        public override void Cal()
        {
            this.centerPt = 0.5 * (this.p1M + this.p2M);
            this.linePressBarList = new List<SashLinePressBar>();
            this.ptOutList = new List<Vector2d>();
            this.ptInList = new List<Vector2d>();
            // Corner order is p1M, (p1.x, p2.y), p2M, (p2.x, p1.y). For p1M=(0,0) and p2M=(1,2)
            // this gives (0,0), (0,2), (1,2), (1,0).
            this.ptOutList.Add(this.p1M);
            this.ptOutList.Add(new Vector2d(this.p1M.x, this.p2M.y));
            this.ptOutList.Add(this.p2M);
            this.ptOutList.Add(new Vector2d(this.p2M.x, this.p1M.y));
            // Each inner point is the matching outer corner moved lineWidthM toward the inside.
            // For the example above that gives (0.02,0.02), (0.02,1.98), (0.98,1.98), (0.98,0.02),
            // assuming p1M is the lower-left corner.
            this.ptInList.Add(new Vector2d(this.p1M.x + this.lineWidthM, this.p1M.y + this.lineWidthM));
            this.ptInList.Add(new Vector2d(this.p1M.x + this.lineWidthM, this.p2M.y - this.lineWidthM));
            this.ptInList.Add(new Vector2d(this.p2M.x - this.lineWidthM, this.p2M.y - this.lineWidthM));
            this.ptInList.Add(new Vector2d(this.p2M.x - this.lineWidthM, this.p1M.y + this.lineWidthM));
            // The index pairs 0-1, 1-2, 2-3 and 3-0 form the four sides, with the last one closing
            // the loop back to corner 0.
            this.linePressBarList.Add(new SashLinePressBar(this.ownFrame, this.ptOutList, this.ptInList, 0, 1, 0.0, this.lineWidthM, this.zPos, this.halfZLength));
            this.linePressBarList.Add(new SashLinePressBar(this.ownFrame, this.ptOutList, this.ptInList, 1, 2, 0.0, this.lineWidthM, this.zPos, this.halfZLength));
            this.linePressBarList.Add(new SashLinePressBar(this.ownFrame, this.ptOutList, this.ptInList, 2, 3, 0.0, this.lineWidthM, this.zPos, this.halfZLength));
            this.linePressBarList.Add(new SashLinePressBar(this.ownFrame, this.ptOutList, this.ptInList, 3, 0, 0.0, this.lineWidthM, this.zPos, this.halfZLength));
            this.linePressBarList.ForEach(item => item.Cal());
        }

        public override void ReCal()
        {
            // Entries are replaced by index inside the same list objects that Cal passed to the
            // bars. ReCal therefore expects Cal to have run first, so that each list already holds
            // four points.
            this.ptOutList[0] = this.p1M;
            this.ptOutList[1] = new Vector2d(this.p1M.x, this.p2M.y);
            this.ptOutList[2] = this.p2M;
            this.ptOutList[3] = new Vector2d(this.p2M.x, this.p1M.y);
            this.ptInList[0] = new Vector2d(this.p1M.x + this.lineWidthM, this.p1M.y + this.lineWidthM);
            this.ptInList[1] = new Vector2d(this.p1M.x + this.lineWidthM, this.p2M.y - this.lineWidthM);
            this.ptInList[2] = new Vector2d(this.p2M.x - this.lineWidthM, this.p2M.y - this.lineWidthM);
            this.ptInList[3] = new Vector2d(this.p2M.x - this.lineWidthM, this.p1M.y + this.lineWidthM);
            this.linePressBarList.ForEach(delegate (SashLinePressBar item) {
                // The depth is set on each bar before that bar's ReCal, so a ZPos change takes
                // effect in the same pass.
                item.ZPos = this.zPos;
                item.ReCal();
            });
        }

        /// <summary>
        /// Only stores the corners; the rings and bars keep their old geometry until ReCal is
        /// called.
        /// </summary>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            this.p1M = _p1m;
            this.p2M = _p2m;
        }

        public List<SashLinePressBar> LinePressBarList
        {
            get
            {
                return this.linePressBarList;
            }
            set
            {
                this.linePressBarList = value;
            }
        }

        public double ZPos
        {
            get
            {
                return this.zPos;
            }
            set
            {
                this.zPos = value;
            }
        }
    }
}
