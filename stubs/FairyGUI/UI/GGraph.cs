// Stand-in for FairyGUI's GGraph (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>A drawn shape; drawing sets its size, nothing is rendered.</summary>
    public class GGraph : GObject
    {
        public GGraph()
        {
        }

        /// <summary>Makes it a rectangle of that size; the colours only matter to drawing.</summary>
        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            SetSize(aWidth, aHeight);
        }
    }
}
