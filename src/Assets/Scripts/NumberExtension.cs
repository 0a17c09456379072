/*
 * Float and double overloads of RoundMM, both deferring to VirtualCCHelper.RoundMM; a double is
 * narrowed to float before rounding.
 */
using Assets.Scripts.Comm;

namespace Assets.Scripts
{
    /// <summary>
    /// 数值显示的扩展：精确到毫米，规则同 VirtualCCHelper.RoundMM（两位小数，四舍五入远离零）
    /// </summary>
    public static class NumberExtension
    {
        public static float RoundMM(this float value)
        {
            return VirtualCCHelper.RoundMM(value);
        }

        public static float RoundMM(this double value)
        {
            return VirtualCCHelper.RoundMM((float)value);
        }
    }
}
