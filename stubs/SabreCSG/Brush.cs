// Stand-in for SabreCSG's Brush, PrimitiveBrush, PrimitiveBrushType and CSGMode (the plug-in can't be had here).
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    public enum CSGMode
    {
        Add
    }

    public enum PrimitiveBrushType
    {
        Cube,
        Cylinder,
        Sphere,
        Cone
    }

    /// <summary>A brush: a set of polygons in the brush's local space, added to its model on Build.</summary>
    public abstract class Brush : MonoBehaviour
    {
        protected Polygon[] polygons = new Polygon[0];
        protected CSGMode mode = CSGMode.Add;

        public CSGMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>The brush's own polygons (not copies: changes to them show in the next Build).</summary>
        public Polygon[] GetPolygons()
        {
            return polygons;
        }

        internal void SetPolygons(Polygon[] newPolygons)
        {
            polygons = newPolygons ?? new Polygon[0];
        }

        /// <summary>The polygons are read afresh on every Build, so there is nothing to re-cache.</summary>
        public void RecachePolygons(bool markUnbuilt)
        {
        }
    }

    public class PrimitiveBrush : Brush
    {
    }
}
