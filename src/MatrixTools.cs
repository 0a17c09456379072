/*
 * Builds a shear matrix from the identity, where entry mRC feeds input axis C into output axis R.
 * For example, hXY = 2 maps (1,0,0) to (1,2,0).
 */
using UnityEngine;

public static class MatrixTools
{

    public static Matrix4x4 GetShearMatrix(float hXY, float hXZ, float hYX, float hYZ, float hZX, float hZY)
    {

        var result = Matrix4x4.identity;
        result.m10 = hXY;
        result.m20 = hXZ;
        result.m01 = hYX;
        result.m21 = hYZ;

        result.m02 = hZX;
        result.m12 = hZY;
        return result;
       
    }
}
