// Stand-in for SabreCSG's MathHelper (the plug-in can't be had here).
namespace Sabresaurus.SabreCSG
{
    public static class MathHelper
    {
        /// <summary>Where value lies between from (0) and to (1), not clamped; 0 when from equals to.</summary>
        public static float InverseLerpNoClamp(float from, float to, float value)
        {
            if (from == to)
            {
                return 0f;
            }
            return (value - from) / (to - from);
        }
    }
}
