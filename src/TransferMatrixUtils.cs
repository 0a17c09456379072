using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 坐标系转换矩阵工具。
/// 自定义坐标系由三个轴（x, y, z，世界坐标下的方向）和原点给出；
/// 默认坐标系即世界坐标系。
/// </summary>
public static class TransferMatrixUtils
{
    /// <summary>
    /// 从自定义坐标系到世界坐标系的矩阵：局部点 (a, b, c) 变为 origin + a*x + b*y + c*z。
    /// 轴按给出的长度使用，不做归一化。
    /// </summary>
    public static Matrix4x4 GetTransferMatrixFromDefault(this List<Vector3> axis, Vector3 origin)
    {
        Vector3 x = axis[0];
        Vector3 y = axis[1];
        Vector3 z = axis[2];
        Matrix4x4 matrix = Matrix4x4.identity;
        matrix.m00 = x.x; matrix.m01 = y.x; matrix.m02 = z.x; matrix.m03 = origin.x;
        matrix.m10 = x.y; matrix.m11 = y.y; matrix.m12 = z.y; matrix.m13 = origin.y;
        matrix.m20 = x.z; matrix.m21 = y.z; matrix.m22 = z.z; matrix.m23 = origin.z;
        return matrix;
    }

    /// <summary>
    /// 从世界坐标系到自定义坐标系的矩阵（GetTransferMatrixFromDefault 的逆）：
    /// 世界点变为它在三个轴上的坐标，原点变为 (0,0,0)。
    /// 例如轴为平面内两方向加法线时，平面上的点变换后 z == 0。
    /// </summary>
    public static Matrix4x4 GetTransferMatrixToDefault(this List<Vector3> axis, Vector3 origin)
    {
        return GetTransferMatrixFromDefault(axis, origin).inverse;
    }
}
