/*
 * Builds the quad mesh for one hinge of an opening sash. The constructor stores the hole guid,
 * frame, opening way and hinge index, then calls Cal. Cal finds the hole in ownFrame.HoleInfoGroup
 * and derives the hole's right and top edges by mirroring its lower left corner through the
 * centre. It then places hingeCenter on the side chosen by the opening way and fills a 4-vertex
 * quad centred at the origin. DrawCenterPt3 lifts that centre forward by LockHingsOffset for
 * drawing. Opening ways with no branch get empty arrays.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 开启扇合页。按所在洞口定位：左开(内左、外左及其上下悬)在洞口左边，右开在右边，
    /// 内倒在底边，上悬在顶边；都向洞口内偏半个扇型材宽，落在扇梃上。
    /// hingeIndex 0 取边长 0.75 处(靠顶/右)，1 取 0.25 处(靠底/左)。其他开启方式没有合页，网格为空。
    /// </summary>
    public class AnyLeafHinge : GALSARENDrawBase
    {
        /// <summary>所在洞口</summary>
        private string holeIndexGuid;
        /// <summary>开扇方式</summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>合页中心世界坐标</summary>
        private Vector3d hingeCenter = Vector3d.zero;
        /// <summary>索引</summary>
        private int hingeIndex;

        public AnyLeafHinge(string _holeIndexGuid, FrameBase _frameBase, LeafOpenWay _leafOpenWay, int _hingeIndex)
        {
            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
            hingeIndex = _hingeIndex;
            typeName = this.GetType().Name;
            Cal();
        }

        /// <summary>绘制中心：略微浮在扇面之前</summary>
        public override Vector3d DrawCenterPt3
        {
            get { return hingeCenter + new Vector3d(0, 0, VirtualSunHouseHelper.LockHingsOffset); }
        }

        /// <summary>开扇方式</summary>
        public LeafOpenWay LeafOpenWay
        {
            get { return leafOpenWay; }
            set { leafOpenWay = value; }
        }

        public override void Cal()
        {
            // If no hole has this guid, findHole is null and reading PtList on the next line
            // throws.
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<Vector2d> ptList = findHole.PtList;
            Vector2d origin = VirtualSunHouseHelper.GetHoleLeftDown(ptList);
            Vector2d center = VirtualSunHouseHelper.GetHoleCenter(ptList);
            // Half the sash profile width; the hinge is moved this far in from the hole edge so it
            // sits on the sash bar.
            double halfLeaf = ownFrame.LeafWidthM * 0.5;
            // 合页沿所在边的位置比例
            double w = hingeIndex == 0 ? 0.75 : 0.25;
            // Half-sizes of the quad, which is 0.03 by 0.125 in total, with the long side along
            // the hole edge.
            double hzw = 0.5 * 0.03;
            double hzh = 0.5 * 0.125;

            // The mesh is two triangles, 0-1-2 and 3-0-2. Setting LeafOpenWay changes nothing
            // until Cal runs again.
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            normals = new Vector3d[4];
            // The uvs are reset on every Cal because SetLying replaces this array with a rotated
            // order.
            uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1) };
            vertices = new Vector3d[4];

            if (leafOpenWay == LeafOpenWay.InwardLeft || leafOpenWay == LeafOpenWay.OutwardLeft ||
                leafOpenWay == LeafOpenWay.InwardLeftDown || leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                // The top is the lower left corner mirrored through the centre. For example,
                // origin.y 0 and centre.y 0.6 give a top of 1.2, and w 0.75 puts the hinge at y
                // 0.9, halfLeaf to the right of the left edge.
                double top = 2 * center.y - origin.y;
                hingeCenter = new Vector3d(origin.x + halfLeaf, origin.y + (top - origin.y) * w, 0);
                SetUpright(hzw, hzh);
            }
            else if (leafOpenWay == LeafOpenWay.InwardRight || leafOpenWay == LeafOpenWay.OutwardRight ||
                leafOpenWay == LeafOpenWay.InwardRightDown || leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                // The right edge is mirrored the same way, and the hinge sits halfLeaf to the left
                // of it.
                double right = 2 * center.x - origin.x;
                double top = 2 * center.y - origin.y;
                hingeCenter = new Vector3d(right - halfLeaf, origin.y + (top - origin.y) * w, 0);
                SetUpright(hzw, hzh);
            }
            else if (leafOpenWay == LeafOpenWay.InwardDown || leafOpenWay == LeafOpenWay.OutwardDown)
            {
                double right = 2 * center.x - origin.x;
                // The hinge runs along the bottom edge at origin.x + width × w; for example, width
                // 1.0 and index 1 give origin.x + 0.25, lifted by halfLeaf.
                hingeCenter = new Vector3d(origin.x + (right - origin.x) * w, origin.y + halfLeaf, 0);
                SetLying(hzw, hzh);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardUp || leafOpenWay == LeafOpenWay.InwardUp)
            {
                double right = 2 * center.x - origin.x;
                double top = 2 * center.y - origin.y;
                // The same position along the top edge, halfLeaf below it.
                hingeCenter = new Vector3d(origin.x + (right - origin.x) * w, top - halfLeaf, 0);
                SetLying(hzw, hzh);
            }
            else
            {
                // 固定扇、推拉扇等没有合页
                hingeCenter = new Vector3d(center.x, center.y, 0);
                // Empty arrays give a mesh with no faces; hingeCenter still moves to the hole
                // centre.
                vertices = new Vector3d[0];
                normals = new Vector3d[0];
                uvs = new Vector2d[0];
                triangles = new int[0];
            }
        }

        // 竖放的合页(贴在左右扇梃上)
        private void SetUpright(double hzw, double hzh)
        {
            // The narrow side runs along x and the long side along y, for a hinge on a vertical
            // bar.
            vertices[0] = new Vector3d(hzw, -hzh);
            vertices[1] = new Vector3d(-hzw, -hzh);
            vertices[2] = new Vector3d(-hzw, hzh);
            vertices[3] = new Vector3d(hzw, hzh);
        }

        // 横放的合页(贴在上下扇梃上)，纹理随之转向
        private void SetLying(double hzw, double hzh)
        {
            // The quad is turned 90 degrees, and the uv order turns with it, so the texture's long
            // axis stays along the bar.
            uvs = new Vector2d[] { new Vector2d(0, 1), new Vector2d(1, 1), new Vector2d(1, 0), new Vector2d(0, 0) };
            vertices[0] = new Vector3d(-hzh, -hzw);
            vertices[1] = new Vector3d(-hzh, hzw);
            vertices[2] = new Vector3d(hzh, hzw);
            vertices[3] = new Vector3d(hzh, -hzw);
        }
    }
}
