// Stand-in for SabreCSG's 2D Shape Editor data (Project, Shape, Segment, ShapeEditorBrush) (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sabresaurus.SabreCSG.ShapeEditor
{
    /// <summary>A saved shape editor project (read with JsonUtility).</summary>
    [Serializable]
    public class Project
    {
        public List<Shape> shapes = new List<Shape>();
    }

    [Serializable]
    public class Shape
    {
        public List<Segment> segments = new List<Segment>();
    }

    /// <summary>A corner of a shape, in editor grid units.</summary>
    [Serializable]
    public class Segment
    {
        public Vector2 position;
    }

    public static class ShapeEditorBrush
    {
        /// <summary>Editor grid units per world unit (the project's Demo divides by the same 50).</summary>
        public static float Shape2DBili = 50f;
    }
}
