// Stand-in for Dest.Math's Polygon2 (the library can't be had here).
using UnityEngine;

namespace Dest.Math
{
    /// <summary>A closed 2D polygon given by its vertices in order (the last joins the first).</summary>
    public class Polygon2
    {
        private readonly Vector2[] _vertices;

        public Polygon2(Vector2[] vertices)
        {
            _vertices = (Vector2[])vertices.Clone();
        }

        /// <summary>The mean of the vertices.</summary>
        public Vector2 CalcCenter()
        {
            Vector2 sum = Vector2.zero;
            for (int i = 0; i < _vertices.Length; i++)
            {
                sum += _vertices[i];
            }
            return _vertices.Length > 0 ? sum / _vertices.Length : sum;
        }

        /// <summary>The enclosed area (shoelace formula), positive for either winding.</summary>
        public float CalcArea()
        {
            double twice = 0.0;
            int n = _vertices.Length;
            for (int i = 0, j = n - 1; i < n; j = i, i++)
            {
                twice += (double)_vertices[j].x * _vertices[i].y - (double)_vertices[i].x * _vertices[j].y;
            }
            return (float)System.Math.Abs(twice * 0.5);
        }

        /// <summary>Even-odd test whether point lies inside a simple (non self-intersecting) polygon.</summary>
        public bool ContainsSimple(Vector2 point)
        {
            bool inside = false;
            int n = _vertices.Length;
            for (int i = 0, j = n - 1; i < n; j = i, i++)
            {
                Vector2 a = _vertices[i];
                Vector2 b = _vertices[j];
                if ((a.y > point.y) != (b.y > point.y))
                {
                    float x = (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x;
                    if (point.x < x)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }
    }
}
