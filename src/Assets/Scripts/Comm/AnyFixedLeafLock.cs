/*
 * Builds a flat 53 mm by 316 mm rectangle mesh for a folding leaf's lock catch and places it on
 * the leaf. Cal works out the catch centre from the corners p1M and p2M and the owning frame's
 * LeafWidthM, using the left or right edge according to the opening way. ReCal runs Cal again,
 * loads the new mesh into the attached object's MeshFilter and MeshCollider, and moves the object
 * to that centre. Update only stores new corners, so ReCal must follow it before anything changes.
 */
using DestMath;
using DG.Tweening;
using Assets.Scripts.Comm;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 带锁任意窗-锁扣闭合方式
    /// </summary>

    public class AnyFixedLeafLock : GALSARENDrawBase
    {
       
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// Base depth for ReCal's z offset; nothing in this class assigns it, so it stays 0.
        /// </summary>
        private double zPos;
        /// <summary>
        /// Half of a 40 mm depth in metres; ReCal subtracts it in 3D mode.
        /// </summary>
        private double halfZLength = 40d / 1000d;

        public AnyFixedLeafLock(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase,LeafOpenWay _leafOpenWay)
        {
            //名称
            p1M = _p1m;
            p2M = _p2m;
            //归属
            ownFrame = _frameBase;
            //附加属性
            leafOpenWay = _leafOpenWay;
            
            Cal();
        }
        //折叠门锁扣世界坐标
        Vector3d lockCenter = Vector3d.zero;

        /// <summary>
        /// Catch centre as Cal last computed it. ReCal places the object here, not at
        /// DrawCenterPt3.
        /// </summary>
        public Vector3d LockCenterWorld
        {
            get
            {
                return lockCenter;
            }
            set
            {
                lockCenter = value;
            }
        }
        //折叠门锁扣中心点
        public override Vector3d DrawCenterPt3
        {
            get
            {
                return LockCenterWorld + new Vector3d(0f, 0f, VirtualSunHouseHelper.LockHingsOffset);
                
            }
        }

        /// <summary>
        /// 开启方式
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            get
            {
                return leafOpenWay;
            }

            set
            {
                leafOpenWay = value;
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
            double  bottomy = halfWidth * 0.5f;

            /// 确定网格数据
            vertices = new Vector3d[4];
            normals = new Vector3d[4];
            // Two triangles, 0-1-2 and 3-0-2, share the 0-2 diagonal and cover the quad.
            triangles = new int[] { 0, 1, 2, 3, 0, 2 };
            // Each UV matches its corner: vertex 0 at (+x, -y) maps to (1, 0), and vertex 2 at
            // (-x, +y) maps to (0, 1).
            uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1), };

            //mm转换为m
            float galsarenLockingLength = 53f / 1000f;
            float leafLockingWidth = 316f / 1000f;

            //折叠门锁扣中心点
            float halfGalsarenLockingLength = 0.5f * galsarenLockingLength;
            float halfLeafLockingWidth = 0.5f * leafLockingWidth;

            // If the opening way is none of the four handled values, neither branch runs. The
            // vertices then stay all zero and lockCenter keeps its previous value.
            if (leafOpenWay == LeafOpenWay.InwardLeft || leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                // Left openings put the catch half a frame bar in from the right edge, at mid
                // height. With p1M (0, 0), p2M (1, 2) and LeafWidthM 0.05 the centre is (1 -
                // 0.025, 1) = (0.975, 1).
                uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1) };
                //锁扣中心点
                lockCenter = new Vector2d(p2M.x, centerPt.y) - new Vector2d(ownFrame.LeafWidthM * 0.5f, 0);
                //多边形
                vertices[0] = new Vector3d(halfGalsarenLockingLength, -halfLeafLockingWidth);
                // Vertices are local to the catch centre: x spans ±0.0265 and y spans ±0.158.
                vertices[1] = new Vector3d(-halfGalsarenLockingLength, -halfLeafLockingWidth);
                vertices[2] = new Vector3d(-halfGalsarenLockingLength, halfLeafLockingWidth);
                vertices[3] = new Vector3d(halfGalsarenLockingLength, halfLeafLockingWidth);
            }
            else if(leafOpenWay == LeafOpenWay.InwardRight || leafOpenWay == LeafOpenWay.OutwardRight)
            {
                // Right openings mirror this from the left edge; the same corners give (0.025, 1).
                uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1) };
                //锁扣中心点
                lockCenter = new Vector2d(p1M.x, centerPt.y) + new Vector2d(ownFrame.LeafWidthM*0.5f, 0);
                //多边形
                vertices[0] = new Vector3d(halfGalsarenLockingLength, -halfLeafLockingWidth);
                vertices[1] = new Vector3d(-halfGalsarenLockingLength, -halfLeafLockingWidth );
                vertices[2] = new Vector3d(-halfGalsarenLockingLength, halfLeafLockingWidth);
                vertices[3] = new Vector3d(halfGalsarenLockingLength, halfLeafLockingWidth);
            }
        }

        public override void ReCal()
        {
            Cal();

            if (AttachObject != null)
            {
                // A new Mesh is built on every call. The collider gets this same instance, so
                // picking matches the drawn shape.
                var temmesh = new Mesh();
                temmesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                temmesh.triangles = triangles;
                temmesh.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                temmesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                AttachObject.GetComponent<MeshFilter>().mesh = temmesh;

                //修改Collider的Mesh
                MeshCollider collider = AttachObject.GetComponent<MeshCollider>();
                if (collider != null)
                {
                    collider.sharedMesh = temmesh;
                }

                double zoffset = zPos + VirtualSunHouseHelper.LineBarOffset;
                if(VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    // In 3D mode the catch is pulled back by halfZLength; with zPos at 0 the
                    // offset is LineBarOffset - 0.04.
                    zoffset = zPos - halfZLength + VirtualSunHouseHelper.LineBarOffset;
                }

                AttachObject.transform.position = LockCenterWorld + new Vector3d(0f, 0f, zoffset);

                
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
