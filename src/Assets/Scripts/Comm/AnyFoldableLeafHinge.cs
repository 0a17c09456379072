/*
 * Builds a 30 mm by 125 mm rectangle mesh for one hinge of a folding leaf and finds where it sits
 * on the hinge edge. When floatLeft is set, Cal uses the left edge at p1M.x; otherwise it uses the
 * right edge at p2M.x. Hinge 0 goes three quarters of the way up that edge and hinge 1 one quarter
 * up. Update only stores new corners, and Cal turns them into the centre and mesh.
 */
using DestMath;
using DG.Tweening;
using Assets.Scripts.Comm;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折叠门合页
    /// </summary>

    public class AnyFoldableLeafHinge : GALSARENDrawBase
    {
        /// <summary>
        /// 0 selects the upper position at 75% of the edge height; any other value selects the
        /// lower position at 25%.
        /// </summary>
        int hingeIndex = 0;
        private Vector3d hingeCenter = Vector3d.zero;
        bool floatLeft = true;
        public AnyFoldableLeafHinge(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase,bool _floatLeft,int _hingeIndex)
        {
            //名称
            p1M = _p1m;
            p2M = _p2m;
            //归属
            ownFrame = _frameBase;
            //附加属性
            floatLeft = _floatLeft;
            hingeIndex = _hingeIndex;
            Cal();
        }
        public Vector3d HingeCenterWorld
        {
            get
            {
                return hingeCenter;
            }
            set
            {
                hingeCenter = value;
            }
        }

        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Hinge centre raised along z by the offset it shares with the lock catches.
                return HingeCenterWorld + new Vector3d(0f, 0f, VirtualSunHouseHelper.LockHingsOffset);

            }
        }
        public override void Cal()
        {
            centerPt = 0.5f * (p1M + p2M);

            //半长半宽
            double halfLength = 2f * (centerPt.x - p1M.x);
            double halfWidth = 2f * (centerPt.y - p1M.y);

            //左下　右上
            double leftx = halfLength * 0.5f;
            double bottomy = halfWidth * 0.5f;

            /// 确定网格数据
            vertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };


            float galsarenHingeLength = 30f/1000f;
            float leafHingeWidth = 125f/ 1000f;
            
            //折叠门合页中心点
            float halfGalsarenHingeLength = 0.5f * galsarenHingeLength;
            float halfleafHingeWidth = 0.5f * leafHingeWidth;

             // Fraction of the edge height, measured from the bottom corner, where hinge 0 sits;
             // hinge 1 uses 1 - 0.75.
             float leafHingerate = 0.75f;

            if (floatLeft)
            {
                // With p1M (0, 0) and p2M (0.8, 2) the left edge runs from (0, 0) to (0, 2). Hinge
                // 0 lands at (0, 1.5) and hinge 1 at (0, 0.5).
                uvs = new Vector2d[] {new Vector2d(1, 0), new Vector2d(0, 0)
   , new Vector2d(0, 1), new Vector2d(1, 1)};
                //合页位置中心点
                hingeCenter = (new Vector2d(p1M.x, p2M.y) - p1M) * (hingeIndex == 0 ? (leafHingerate) : (1 - leafHingerate)) + p1M;
                //多边形
                vertices[0] = new Vector3d(halfGalsarenHingeLength, -halfleafHingeWidth);//创建
                // Vertices are local to the hinge centre: ±0.015 in x and ±0.0625 in y.
                vertices[1] = new Vector3d(-halfGalsarenHingeLength, -halfleafHingeWidth );
                vertices[2] = new Vector3d(-halfGalsarenHingeLength,  halfleafHingeWidth);
                vertices[3] = new Vector3d(halfGalsarenHingeLength,  halfleafHingeWidth);
            }
            else
            {
                // On the right, the edge is walked upward from (p2M.x, p1M.y); the same corners
                // give (0.8, 1.5) and (0.8, 0.5).
                uvs = new Vector2d[] {new Vector2d(1, 0), new Vector2d(0, 0)
   , new Vector2d(0, 1), new Vector2d(1, 1)};
                //合页位置中心点
                hingeCenter = (p2M - new Vector2d(p2M.x, p1M.y)) * (hingeIndex == 0 ? (leafHingerate) : (1 - leafHingerate)) + new Vector2d(p2M.x, p1M.y);
                //多边形
                vertices[0] = new Vector3d(halfGalsarenHingeLength, -halfleafHingeWidth);//创建
                vertices[1] = new Vector3d(-halfGalsarenHingeLength, -halfleafHingeWidth);
                vertices[2] = new Vector3d(-halfGalsarenHingeLength, halfleafHingeWidth);
                vertices[3] = new Vector3d(halfGalsarenHingeLength, halfleafHingeWidth);
            }
        }
        
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            p1M = _p1m;
            p2M = _p2m;
        }
        
    }
}
