// Stand-in for UnityEngine's Random (the engine can't be had here).
using System;

namespace UnityEngine
{
    /// Seedable xorshift128 generator; the same seed gives the same sequence.
    public static class Random
    {
        private static uint s0, s1, s2, s3;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        public static void InitState(int seed)
        {
            uint s = (uint)seed;
            s0 = s;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
            // Stir small seeds before the first value.
            for (int i = 0; i < 8; i++) NextUInt();
        }

        private static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// In [0, 1], both ends included.
        private static float NextFloat()
        {
            return (NextUInt() & 0x7FFFFFu) / 8388607f;
        }

        /// In [min, max] for floats.
        public static float Range(float min, float max)
        {
            float t = NextFloat();
            return min + (max - min) * t;
        }

        /// In [min, max) for ints (max excluded); min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min > max) { int t = min; min = max + 1; max = t + 1; }
            uint span = (uint)((long)max - min);
            return (int)(min + NextUInt() % span);
        }
    }
}
