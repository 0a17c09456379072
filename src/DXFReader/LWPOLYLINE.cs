/*
 * Accumulates a lightweight polyline's vertices, bulges and flag as ReadProperty receives each
 * pair. The lists are initialized before any base constructor runs, so ReadProperty can use them
 * even when it is called during construction.
 */
using System.Collections.Generic;

namespace DXFReader
{
    /// <summary>
    /// 轻量多段线。组码 10/20 每出现一对就是一个顶点；组码 42 为前一个顶点到下一个顶点的凸度
    /// （0 为直线段，tan(圆心角/4)）；组码 70 的第 1 位为闭合标记。
    /// </summary>
    public class LWPOLYLINE : ENTITIE
    {
        public LWPOLYLINE()
            : base()
        {
        }

        public LWPOLYLINE(ILoader dxfData, Property prop)
            : base(dxfData, prop)
        {
        }

        /// <summary>
        /// 顶点
        /// </summary>
        public List<P2D> P2D { get; } = new List<P2D>();

        /// <summary>
        /// 每个顶点的凸度，与 P2D 一一对应
        /// </summary>
        public List<double> Bulge { get; } = new List<double>();

        /// <summary>
        /// 标志（组码 70），1 为闭合
        /// </summary>
        public int C70 { get; set; }

        public bool Closed
        {
            // Only bit 1 is tested, so C70 = 129 also counts as closed.
            get { return (C70 & 1) == 1; }
        }

        protected override bool ReadProperty(Property prop)
        {
            switch (prop.Code)
            {
                case 70: C70 = prop.Value.ToInt(); break;
                case 10:
                    // Code 10 starts a vertex with bulge 0, and a later 20 and 42 fill that same
                    // vertex; the pairs 10=5, 20=3, 42=0.5 give vertex (5,3) with bulge 0.5 toward
                    // the next vertex.
                    P2D.Add(new P2D() { X = prop.Value.ToDouble() });
                    Bulge.Add(0);
                    break;
                case 20:
                    // A Y or bulge that arrives before any 10 is ignored.
                    if (P2D.Count > 0)
                    {
                        P2D[P2D.Count - 1].Y = prop.Value.ToDouble();
                    }
                    break;
                case 42:
                    if (Bulge.Count > 0)
                    {
                        Bulge[Bulge.Count - 1] = prop.Value.ToDouble();
                    }
                    break;
                // Unhandled codes, including 0, go to the base class, which decides whether the
                // entity ends.
                default: return base.ReadProperty(prop);
            }
            return false;
        }
    }
}
