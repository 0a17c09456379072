/*
 * Builds a rectangular frame outline from two opposite corners, p1M and p2M, as four LinePressBar
 * pieces of width lineWidthM. Cal creates the outer and inset corner lists and the bars. ReCal
 * rewrites the entries of the same lists from the current corners and then asks each bar to
 * recompute. Update only stores new corners, so ReCal must follow it for the outline to change,
 * and ReCal needs Cal to have run first.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyFixedLinePress : GALSARENDrawBase
    {
        protected List<LinePressBar> linePressBarList;

        protected List<Vector2d> ptOutList;

        public List<Vector2d> ptInList;

        protected List<BarBase> barList;

        /// <summary>
        /// Inset between the outer and inner corners, and the width passed to each bar.
        /// </summary>
        protected double lineWidthM = 0.02f;

        public AnyFixedLinePress(Vector2d _p1M, Vector2d _p2M, FrameBase _frm)
        {
            ownFrame = _frm;
            p1M = _p1M;
            p2M = _p2M;
            this.Cal();
        }
        
        public List<LinePressBar> LinePressBarList
        {
            get
            {
                return linePressBarList;
            }

            set
            {
                linePressBarList = value;
            }
        }

        public override void Cal()
        {

            centerPt = 0.5 * (p1M + p2M);
           
            linePressBarList = new List<LinePressBar>();
            ptOutList = new List<Vector2d>();
            ptInList = new List<Vector2d>();

            // Outer corners go round the rectangle as p1M, (p1M.x, p2M.y), p2M, (p2M.x, p1M.y).
            // The bars below join consecutive indices and close the loop with 3 to 0.
            ptOutList.Add(p1M);
            ptOutList.Add(new Vector2d(p1M.x, p2M.y));
            ptOutList.Add(p2M);
            ptOutList.Add(new Vector2d(p2M.x, p1M.y));

            // Each inner corner moves lineWidthM towards the middle only when p1M lies below and
            // left of p2M. For example, p1M (0,0) and p2M (1,1) give (0.02,0.02), (0.02,0.98),
            // (0.98,0.98) and (0.98,0.02).
            ptInList.Add(new Vector2d(p1M.x + lineWidthM, p1M.y + lineWidthM));
            ptInList.Add(new Vector2d(p1M.x + lineWidthM, p2M.y - lineWidthM));
            ptInList.Add(new Vector2d(p2M.x - lineWidthM, p2M.y - lineWidthM));
            ptInList.Add(new Vector2d(p2M.x - lineWidthM, p1M.y + lineWidthM));

            linePressBarList.Add(new LinePressBar(ownFrame, ptOutList, ptInList, 0, 1, 0, lineWidthM));
            linePressBarList.Add(new LinePressBar(ownFrame, ptOutList, ptInList, 1, 2, 0, lineWidthM));
            linePressBarList.Add(new LinePressBar(ownFrame, ptOutList, ptInList, 2, 3, 0, lineWidthM));
            linePressBarList.Add(new LinePressBar(ownFrame, ptOutList, ptInList, 3, 0, 0, lineWidthM));

            linePressBarList.ForEach(item => { item.Cal(); });
        }

        public override void ReCal()
        {
            // Entries are replaced in place, keeping the list objects and the four-entry order
            // that Cal used when building the bars.
            ptOutList[0] = p1M;
            ptOutList[1] = new Vector2d(p1M.x, p2M.y);
            ptOutList[2] = p2M;
            ptOutList[3] = new Vector2d(p2M.x, p1M.y);

            ptInList[0] = new Vector2d(p1M.x + lineWidthM, p1M.y + lineWidthM);
            ptInList[1] = new Vector2d(p1M.x + lineWidthM, p2M.y - lineWidthM);
            ptInList[2] = new Vector2d(p2M.x - lineWidthM, p2M.y - lineWidthM);
            ptInList[3] = new Vector2d(p2M.x - lineWidthM, p1M.y + lineWidthM);

            linePressBarList.ForEach(item => { item.ReCal(); });
        }

        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            p1M = _p1m;
            p2M = _p2m;
        }
    }
}
