/*
 * Lays out evenly spaced horizontal and vertical lace bars across the axis-aligned XY bounding box
 * of a hole outline, and keeps them as children of one group GameObject. The constructor stores
 * the counts and the outline, then builds straight away. Cal can be run again after hgt, vgt or
 * ptTotalPathList change; it destroys the previous bars' objects and creates new bars.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 格条组，管理格条
    /// </summary>
    public class AnyLaceBarGroup
    {
        /// <summary>
        /// 水平格条的数量
        /// </summary>
        public int hgt;
        /// <summary>
        /// 垂直格条的数量
        /// </summary>
        public int vgt;
        /// <summary>
        /// 格条组边框的顶点
        /// </summary>
        public List<Vector3> ptTotalPathList;

        /// <summary>
        /// 格条列表
        /// </summary>
        public List<AnyLaceBar> laceBarList = new List<AnyLaceBar>();
        public GameObject attachObject;

        #region 构造函数
        public AnyLaceBarGroup(int h, int v, List<Vector3> hole)
        {
            hgt = h;
            vgt = v;
            ptTotalPathList = hole;
            Cal();
        }

        #endregion


        public void Cal()
        {
            if(attachObject == null)
            {
                attachObject = new GameObject("LaceBarGroup-" + System.Guid.NewGuid().ToString());
            }

            // Old bar objects are destroyed before the list is cleared; GameObject.Destroy takes
            // effect at the end of the frame.
            laceBarList.ForEach(l =>
            {
                if (l.attachObject != null) GameObject.Destroy(l.attachObject);
            });
            laceBarList.Clear();

            // The center is the mean of the outline points flattened to z = 0. It only seeds the
            // bounds, which Encapsulate then grows to cover every point.
            Vector3 center = Vector3.zero;
            ptTotalPathList.ForEach(p => {
                center += new Vector3(p.x, p.y, 0);
            });
            center /= ptTotalPathList.Count;
            
            //计算边界
            Bounds bounds = new Bounds(center, Vector3.zero);
            ptTotalPathList.ForEach(p => {           
                bounds.Encapsulate(new Vector3(p.x, p.y, 0));
            });           

            //方框的四个顶点
            Vector3 p1 = bounds.min;
            Vector3 p2 = new Vector3(bounds.min.x, bounds.max.y, 0);
            Vector3 p3 = bounds.max;
            Vector3 p4 = new Vector3(bounds.max.x, bounds.min.y, 0);

            List<Vector2> profile = new List<Vector2>() { new Vector2(0.05f, 0.05f), new Vector2(0.05f, -0.05f), new Vector2(-0.05f, -0.05f), new Vector2(-0.05f, 0.05f) };
            //横格条
            if (hgt > 0)
            {
                for (int i = 1; i <= hgt; ++i)
                {
                    // Fractions i/(hgt+1) space the bars evenly and keep them off the edges; e.g.
                    // hgt = 2 on a box from y = 0 to y = 3 puts bars at y = 1 and y = 2, each
                    // running from the left edge to the right edge.
                    var v1 = Vector3.Lerp(p1, p2, (float)i / (hgt + 1));
                    var v2 = Vector3.Lerp(p4, p3, (float)i / (hgt + 1));
                    laceBarList.Add(new AnyLaceBar(profile, new List<Vector3>() { v1, v2}, GTType.Horizontal));
                }
            }

            //竖格条
            if (vgt > 0)
            {
                for (int i = 1; i <= vgt; ++i)
                {
                    // Vertical bars run from the bottom edge to the top edge, so path[0] is the
                    // lower end, as AnyLaceBar's vertical caps assume.
                    var v1 = Vector3.Lerp(p1, p4, (float)i / (vgt + 1));
                    var v2 = Vector3.Lerp(p2, p3, (float)i / (vgt + 1));
                    laceBarList.Add(new AnyLaceBar(profile, new List<Vector3>(){v1,v2}, GTType.Vertical));
                }
            }

            // Each bar is built once more and then parented under the group object, so moving or
            // destroying the group carries its bars with it.
            laceBarList.ForEach(l =>
            {
                l.Cal();

                l.attachObject.transform.SetParent(attachObject.transform);
            });
        }
    }
}
