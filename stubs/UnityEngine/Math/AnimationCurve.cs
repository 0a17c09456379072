// Stand-in for UnityEngine's AnimationCurve (the engine can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// Keeps its keys (time, value) sorted by time.
    [Serializable]
    public class AnimationCurve
    {
        private readonly List<float> m_Times = new List<float>();
        private readonly List<float> m_Values = new List<float>();

        /// Adds a key and gives its index, or -1 when a key already sits at that time.
        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < m_Times.Count && m_Times[i] < time) i++;
            if (i < m_Times.Count && m_Times[i] == time) return -1;
            m_Times.Insert(i, time);
            m_Values.Insert(i, value);
            return i;
        }
    }
}
