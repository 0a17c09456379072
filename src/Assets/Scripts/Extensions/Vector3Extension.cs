using UnityEngine;

namespace Assets.Scripts.Extensions
{
    /// <summary>
    /// Vector3 的扩展方法
    /// </summary>
    public static class Vector3Extension
    {
        /// <summary>
        /// 向量绕轴旋转（角度制），轴过原点。与 Extension.RotateAround 相同。
        /// </summary>
        public static Vector3 V3RotateAround(this Vector3 self, Vector3 axis, float angle)
        {
            return Extension.RotateAround(self, axis, angle);
        }

        /// <summary>
        /// 从 from 转到 to 的夹角（角度制，0..360），绕 normal 按正方向量取：
        /// 绕 normal 旋转该角度可把 from 转到 to 的方向。
        /// </summary>
        public static float SignedAngleBetween(this Vector3 from, Vector3 to, Vector3 normal)
        {
            float angle = Vector3.Angle(from, to);
            float sign = Vector3.Dot(normal, Vector3.Cross(from, to)) < 0 ? -1f : 1f;
            return sign < 0 ? 360f - angle : angle;
        }
    }
}
