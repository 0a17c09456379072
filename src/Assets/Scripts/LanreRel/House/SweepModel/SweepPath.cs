/*
 * Holds the ordered points that a sweep follows; the constructor and the setter store the caller's
 * array itself, so later edits to that array change the path.
 */
using UnityEngine;

namespace Assets.Scripts.LanreRel.House.SweepModel
{
    /// <summary>
    /// 扫略路径
    /// </summary>
    public class SweepPath
    {
        UnityEngine.Vector3[] positions;

        /// <summary>
        /// 分布在扫掠方向上的点
        /// </summary>
        /// <param name="nodes"></param>
        public SweepPath(UnityEngine.Vector3[] nodes)
        {
            positions = nodes;
        }

        public UnityEngine.Vector3[] Points { get { return positions; } set { positions = value; } }
    }
}
