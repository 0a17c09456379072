/*
 * Builds a local timestamp string from year to second, joined by hyphens and without zero padding.
 */
using System;

namespace Assets.Scripts.Utils
{
    class TimeUtil
    {
        /// <summary>
        /// 返回完整时间
        /// </summary>
        /// <returns></returns>
        public static String GetLongTime()
        {
            return DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;
        }
    }
}
