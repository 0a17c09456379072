/*
 * Computes the quad for one of a leaf's two hinges, 0.03 wide and 0.125 tall, centred on its own
 * origin. It places the hinge on the edge given by the open way: the left edge at p1M.x for left
 * open ways and the right edge at p2M.x for right ones. hingeIndex chooses the position along that
 * edge, 75% of the way from its lower end for index 0 and 25% for any other index. Cal fills only
 * the geometry arrays and hingeCenter, and Update stores new corners without recalculating.
 */
using Assets.Scripts.Comm;
using UnityEngine;


namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 铰链
    /// </summary>
    public class AnyFixedLeafHinge : GALSARENDrawBase
    {
        /// <summary>
        /// 铰链中心坐标
        /// </summary>
        public Vector3d HingeCenterWorld { get => hingeCenter; set => hingeCenter = value; }
         /// <summary>
        /// 绘制中心
        /// </summary>
        /// <returns></returns>
        public override Vector3d DrawCenterPt3 { get { return HingeCenterWorld +new Vector3d(0,0, VirtualSunHouseHelper.LockHingsOffset); } }

        /// <summary>
        /// 开扇方式
        /// </summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// 铰链中心坐标
        /// </summary>
        private Vector3d hingeCenter = Vector3d.zero;
        /// <summary>
        /// 索引
        /// </summary>
        private int hingeIndex;
        /// <summary>
        /// 方向
        /// </summary>
        public LeafOpenWay LeafOpenWay { get => leafOpenWay; set => leafOpenWay = value; }

        public AnyFixedLeafHinge(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase, LeafOpenWay _leafOpenWay,int _hingeIndex)
        {
            p1M = _p1m;
            p2M = _p2m;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
            hingeIndex = _hingeIndex;
            //
            Cal();
        }
        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            centerPt = 0.5f * (p1M + p2M);
            double fw = (centerPt.x - p1M.x) * 2;
            double fh = (centerPt.y - p1M.y) * 2;
            double halfW = fw * 0.5;
            double halfH = fh * 0.5;
            //
            vertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            //
            float zw =0.03f;
            float zh =0.125f;
            float hzw = 0.5f * zw;
            float hzh = 0.5f * zh;
            // Fraction along the edge used for hinge 0; every other index uses 1 - w, which is
            // 0.25.
            float w = 0.75f;
            //
            //将内外开center放入segCenter中 计算偏移方向
            if (leafOpenWay == LeafOpenWay.InwardLeft || leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                uvs = new Vector2d[]
                {
                    new Vector2d(1, 0),
                    new Vector2d(0, 0),
                    new Vector2d(0, 1),
                    new Vector2d(1,1)
                };
                //
                Vector2d p2 = new Vector2d(p1M.x, p2M.y);
                Vector2d p1 = p1M;
                // Example: with p1M (0,0) and p2M (1,2), hinge 0 centres at (0,1.5) and hinge 1 at
                // (0,0.5). The hinge sits on the outer edge itself, not inset like the lock.
                hingeCenter = (Vector3d)(p1 + (p2 - p1) * (double)(hingeIndex == 0 ? w : 1 - w));
                //
                vertices[0] = new Vector3d(hzw, -hzh);
                vertices[1] = new Vector3d(-hzw, -hzh);
                vertices[2] = new Vector3d(-hzw, hzh);
                vertices[3] = new Vector3d(hzw, hzh);
            }
            else if (leafOpenWay == LeafOpenWay.InwardRight || leafOpenWay == LeafOpenWay.OutwardRight)
            {
                uvs = new Vector2d[]
                {
                    new Vector2d(1, 0),
                    new Vector2d(0, 0),
                    new Vector2d(0, 1),
                    new Vector2d(1,1)
                };
                //
                Vector2d p2 = p2M;
                // The right edge runs from (p2.x, p1.y) up to p2, so the 75%/25% split is again
                // measured from its lower end.
                Vector2d p1 = new Vector2d(p2M.x, p1M.y);
                hingeCenter = (Vector3d)(p1 + (p2 - p1) * (double)(hingeIndex == 0 ? w : 1 - w));
                //
                vertices[0] = new Vector3d(hzw, -hzh);
                vertices[1] = new Vector3d(-hzw, -hzh);
                vertices[2] = new Vector3d(-hzw, hzh);
                vertices[3] = new Vector3d(hzw, hzh);
            }


        }



        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            // Only stores the corners; hingeCenter and the quad keep their old values until Cal
            // runs again.
            p1M = _p1m;
            p2M = _p2m;
        }
    }
}
