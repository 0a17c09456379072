using System;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Serializable so JsonUtility can read and write it. Fields must stay public to be serialized.
    /// </summary>
    [Serializable]
    public class DataInfo
    {
        public Data[] info;

    }

    [Serializable]
    public class Data
    {
        /// <summary>
        /// area
        /// </summary>
        public int area;
        /// <summary>
        /// x
        /// </summary>
        public int x;

        /// <summary>
        /// y
        /// </summary>
        public int y;
    }
}
