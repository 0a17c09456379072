/*
 * Groups Vector3 lists per axis plus an all list, so several results can be merged or emptied
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TransformHandles
{
    public class AxisVectors
    {
        public List<Vector3> x = new List<Vector3>();
        public List<Vector3> y = new List<Vector3>();
        public List<Vector3> z = new List<Vector3>();
        public List<Vector3> all = new List<Vector3>();

        /// <summary>
        /// Appends each of the other's four lists onto the matching list here; the argument itself
        /// is left unchanged.
        /// </summary>
        public void Add(AxisVectors axisVectors)
        {
            x.AddRange(axisVectors.x);
            y.AddRange(axisVectors.y);
            z.AddRange(axisVectors.z);
            all.AddRange(axisVectors.all);
        }

        public void Clear()
        {
            x.Clear();
            y.Clear();
            z.Clear();
            all.Clear();
        }
    }
}
