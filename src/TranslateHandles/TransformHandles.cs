/*
 * Float extension returning the square, e.g. 3f.Squared() is 9f.
 */
using UnityEngine;

namespace TranslateHandles
{
    public static class TransformHandles
    {
        public static float Squared(this float value)
        {
            return value*value;
        }
    }
}
