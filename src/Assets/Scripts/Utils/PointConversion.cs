/*
 * Rotates each point of a list by one quaternion and returns the results in a new list, leaving
 * the input list unchanged.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.Utils
{
    class PointConversion
    {
        public static List<Vector3> V2TOV3(List<Vector2> v2list, Quaternion quaternion)
        {
            List<Vector3> list = new List<Vector3>();

            foreach (Vector2 item in v2list)
            {
                // Each Vector2 converts implicitly to a Vector3 with z = 0 before rotation, so
                // (1,2) is rotated as (1,2,0).
                list.Add(quaternion * item);
            }
            return list;
        }
        public static List<Vector3> V2TOV3(List<Vector3> v2list, Quaternion quaternion)
        {
            List<Vector3> list = new List<Vector3>();

            foreach (Vector3 item in v2list)
            {
                list.Add(quaternion * item);
            }
            return list;
        }
        /// <summary>
        /// Despite the name, it returns Vector3 and does the same rotation as the Vector3 overload
        /// above; no component is dropped.
        /// </summary>
        public static List<Vector3> V3TOV2(List<Vector3> v3list, Quaternion quaternion)
        {
            List<Vector3> list = new List<Vector3>();
            foreach (Vector3 item in v3list)
            {
                list.Add(quaternion * item);
            }
            return list;
        }
    }
}
