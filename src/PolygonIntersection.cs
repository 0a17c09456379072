/*
 * IntersectResult pairs a status with a point that is kept only while the status is Intersectant.
 * GeometricalIntersection treats its inputs as infinite lines through two points, not segments,
 * and tests them against a plane or another line. It reports parallel, skew or a single meeting
 * point. Code that fills a result by hand must set IntersectStatus before IntersectPoint, as both
 * methods here do.
 */
using System.Linq;
using UnityEngine;


public class IntersectResult
{
    private IntersectStatus intersectStatus;

    /// <summary>
    /// Null whenever the status is anything but Intersectant.
    /// </summary>
    private Vector3? intersectPoint;

    public IntersectResult()
    {

    }

    /// <summary>
    /// The point argument is dropped unless the status is Intersectant.
    /// </summary>
    public IntersectResult(IntersectStatus intersectStatus, Vector3 intersectPoint)
    {
        if (intersectStatus == IntersectStatus.Intersectant)
        {
            this.intersectStatus = intersectStatus;
            this.intersectPoint = intersectPoint;
        }
        else
        {
            this.intersectStatus = intersectStatus;
            this.intersectPoint = null;
        }
    }

    public IntersectStatus IntersectStatus
    {
        get { return intersectStatus; }
        // Switching to any other status clears the stored point.
        set
        {
            intersectStatus = value;
            if (intersectStatus != IntersectStatus.Intersectant)
            {
                intersectPoint = null;
            }
        }
    }
    public Vector3? IntersectPoint
    {
        get { return intersectPoint; }
        // Setting a point while the status is not Intersectant stores null, so the status must be
        // set first.
        set
        {
            if (intersectStatus == IntersectStatus.Intersectant)
            {
                intersectPoint = value;
            }
            else
            {
                intersectPoint = null;
            }
        }
    }
}


public static class GeometricalIntersection
{
    /// <summary>
    /// 直线 与 平面 的相交
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="planePoint"></param>
    /// <param name="planNormal"></param>
    /// <returns></returns>
    public static IntersectResult IntersectOfPlaneAndLine(Vector3 p1, Vector3 p2,  Vector3 planePoint, Vector3 planNormal)
    {
        IntersectResult intersectResult = new IntersectResult();
        // If p1 equals p2, the direction is zero, the dot product is zero, and the result is
        // Parallel.
        Vector3 direction = (p2 - p1).normalized;

        // Rounding to two decimals counts the line as parallel when the dot product is within
        // about 0.005 of zero. A line lying in the plane also lands here.
        if (System.Math.Round(Vector3.Dot(direction, planNormal), 2) == 0)
        {
            intersectResult.IntersectStatus = IntersectStatus.Parallel;
        }
        else
        {
            // Distance along direction from p1 to the plane. For p1 (0,0,0), p2 (0,2,0) and the
            // plane through (0,1,0) with normal (0,1,0), it is 1, giving (0,1,0). The point may
            // fall outside the span from p1 to p2.
            var dis = (Vector3.Dot(planePoint - p1, planNormal) / Vector3.Dot(planNormal, direction));

            var intersectP = p1 + direction * dis;
            intersectResult.IntersectStatus = IntersectStatus.Intersectant;
            intersectResult.IntersectPoint = intersectP;
        }
        return intersectResult;
    }


    /// <summary>
    /// 直线 与 直线 的相交
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <param name="p4"></param>
    /// <returns></returns>
    public static IntersectResult IntersectOfLines(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
    {
        IntersectResult intersectResult = new IntersectResult();
        // Coefficients of s(p2 - p1) + t(p4 - p3) = p4 - p2: three equations in the two unknowns s
        // and t.
        double[,] coefficient = new double[3, 2]
        {
            {p2.x - p1.x, p4.x - p3.x },
            {p2.y - p1.y, p4.y - p3.y },
            {p2.z - p1.z, p4.z - p3.z }
        };
        double[] result = new double[3]
        {
            p4.x - p2.x, p4.y - p2.y , p4.z - p2.z
        };
        // 设置矩阵
        MathNet.Numerics.LinearAlgebra.Matrix<double> N = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfArray(coefficient);
        // 设置向量
        MathNet.Numerics.LinearAlgebra.Vector<double> V = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(result);
        // 扩展矩阵
        var M = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfArray(new double[,]
        {
            {p2.x - p1.x, p4.x - p3.x,  p4.x - p2.x},
            {p2.y - p1.y, p4.y - p3.y,  p4.y - p2.y},
            {p2.z - p1.z, p4.z - p3.z,  p4.z - p2.z }
        });

        // Equal full ranks of the coefficient and augmented matrices mean the system has a single
        // solution, so the lines meet at one point.
        if (N.Rank() == M.Rank() && N.Rank() == 2)
        {
            // 解出向量
            var R = N.Solve(V);

            // 计算交点
            var point_x = (p3.x - p4.x) * (float)R.ToArray()[1] + p4.x;
            // The meeting point is p4 - t(p4 - p3). For p1 (0,0,0), p2 (1,0,0), p3 (0,1,0) and p4
            // (0,-1,0), the solve gives t = 0.5 and the point (0,0,0).
            var point_y = (p3.y - p4.y) * (float)R.ToArray()[1] + p4.y;
            var point_z = (p3.z - p4.z) * (float)R.ToArray()[1] + p4.z;
            intersectResult.IntersectStatus = IntersectStatus.Intersectant;
            intersectResult.IntersectPoint = new Vector3(point_x, point_y, point_z);
        }
        else if (System.Math.Round(Vector3.Dot(Vector3.Cross(p2 - p1, p4 - p3), p4 - p2), 2) != 0)
        {
            // A nonzero triple product, after rounding to two decimals, means the lines share no
            // plane, so they are skew.
            intersectResult.IntersectStatus = IntersectStatus.NonCoplanar;
        }
        else
        {
            // Reached for parallel lines, and also when the lines coincide or a direction is zero.
            // In those cases the rank test fails and the triple product is zero.
            intersectResult.IntersectStatus = IntersectStatus.Parallel;
        }
        return intersectResult;
    }


}
