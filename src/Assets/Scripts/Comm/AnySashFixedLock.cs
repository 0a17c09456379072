/*
 * Builds the flat lock marker for the window style of a sash. It has the same 0.053 by 0.316
 * rectangle and the same lockCenter rule as the door lock, but it is offset along Z the other way.
 * The constructor stores the sash corners and runs Cal. Update only stores new corners. ReCal runs
 * Cal again, writes a new mesh to the attached MeshFilter and MeshCollider, and places the object
 * at lockCenter. Its Z is zPos plus LineBarOffset, minus halfZLength in ThreeDMode.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门窗子项 横向锁点
    /// </summary>
    public class AnySashFixedLock : GALSARENDrawBase
    {
        /// <summary>
        /// 平开窗开启方向
        /// </summary>
        private LeafOpenWay leafOpenWay;

        /// <summary>
        /// 锁点Z值
        /// </summary>
        private double zPos;

        /// <summary>
        /// 锁点实际坐标
        /// </summary>
        private Vector3d lockCenter = Vector3d.zero;
        /// <summary>
        /// Half thickness; the constructor replaces this default. In ThreeDMode it is subtracted
        /// from zPos, which moves the marker toward the back of the sash.
        /// </summary>
        private double halfZLength = 0.035;

        /// <summary>
        /// Cal runs at once so lockCenter and the quad are ready. For LeftPush or RigthPush the
        /// frame must be non-null because Cal reads its LeafWidthM.
        /// </summary>
        public AnySashFixedLock(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase, LeafOpenWay _leafOpenWay, double _zPos, double _halfZLength)
        {
            p1M = _p1m;
            p2M = _p2m;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
            zPos = _zPos;
            halfZLength = _halfZLength;
            Cal();
        }

        /// <summary>
        /// 锁点目标坐标系中的坐标中心
        /// </summary>
        public Vector3d LockCenterWorld
        {
            get { return lockCenter; }
            set { lockCenter = value; }
        }

        /// <summary>
        /// 锁点绘制中心
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Adds LineBarOffset to zPos, where the door lock subtracts it. This getter also
                // leaves out the halfZLength term that ReCal applies in ThreeDMode.
                return LockCenterWorld + new Vector3d(0, 0, zPos + VirtualSunHouseHelper.LineBarOffset);
            }
        }

        /// <summary>
        /// 窗扇的开启方向
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            get { return leafOpenWay; }
            set { leafOpenWay = value; }
        }

        /// <summary>
        /// 锁的深度
        /// </summary>
        public double ZPos
        {
            get { return zPos; }
            set { zPos = value; }
        }

        public override void Cal()
        {
            // Only the y of this midpoint is used; the x of the lock comes from one vertical sash
            // edge.
            centerPt = 0.5 * (p1M + p2M);

            vertices = new Vector3d[4];
            normals = new Vector3d[4];
            triangles = new int[6] { 0, 1, 2, 3, 0, 2 };
            uvs = new Vector2d[4] { new Vector2d(1.0f, 0f), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1.0f, 1.0f) };

            // The fixed marker size does not depend on the sash; the half extents are 0.0265 and
            // 0.158.
            float Width = 0.053f;
            float Height = 0.316f;

            float halfWidth = 0.5f * Width;
            float halfHeight = 0.5f * Height;

            // LeftPush puts the lock half a frame leaf width inside the p2M edge. Example: p1M
            // (0,0), p2M (1,2) and LeafWidthM 0.05 give (0.975, 1).
            if (leafOpenWay == LeafOpenWay.LeftPush)
            {
                uvs = new Vector2d[4] { new Vector2d(1.0f, 0f), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1.0f, 1.0f) };
                lockCenter = new Vector2d(p2M.x, centerPt.y) - new Vector2d(ownFrame.LeafWidthM * 0.5f, 0);
                vertices[0] = new Vector3d(halfWidth, -halfHeight);
                vertices[1] = new Vector3d(-halfWidth, -halfHeight);
                vertices[2] = new Vector3d(-halfWidth, halfHeight);
                vertices[3] = new Vector3d(halfWidth, halfHeight);
            }
            else if (leafOpenWay == LeafOpenWay.RigthPush)
            {
                // RigthPush puts it inside the p1M edge, so with the same numbers it gives (0.025,
                // 1). Other open ways keep default vertices and the previous lockCenter.
                uvs = new Vector2d[4] { new Vector2d(1.0f, 0f), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1.0f, 1.0f) };
                lockCenter = new Vector2d(p1M.x, centerPt.y) + new Vector2d(ownFrame.LeafWidthM * 0.5f, 0);
                vertices[0] = new Vector3d(halfWidth, -halfHeight);
                vertices[1] = new Vector3d(-halfWidth, -halfHeight);
                vertices[2] = new Vector3d(-halfWidth, halfHeight);
                vertices[3] = new Vector3d(halfWidth, halfHeight);
            }
        }

        public override void ReCal()
        {
            // Cal runs first so the mesh reflects the latest corners stored by Update and the
            // current open way.
            Cal();
            //AttachObject需要重置
            if (AttachObject != null)
            {
                MeshFilter m_Filter = AttachObject.GetComponent<MeshFilter>();
                // A new Mesh is built on every call from the double arrays converted by
                // CCMathHelper.
                Mesh m_Mesh = new Mesh();
                m_Mesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                m_Mesh.triangles = triangles;
                m_Mesh.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                m_Mesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                m_Filter.mesh = m_Mesh;
                MeshCollider meshCollider = AttachObject.GetComponent<MeshCollider>();
                if (meshCollider != null)
                {
                    meshCollider.sharedMesh = m_Mesh;
                }
                // Example: zPos -0.0225 and halfZLength 0.0225 give z = -0.045 + LineBarOffset in
                // ThreeDMode and -0.0225 + LineBarOffset otherwise.
                var drawCenterPt3 = zPos + VirtualSunHouseHelper.LineBarOffset;
                if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)//三维
                {
                    drawCenterPt3 = zPos - halfZLength + VirtualSunHouseHelper.LineBarOffset;
                }
                AttachObject.transform.position = LockCenterWorld + new Vector3d(0, 0, drawCenterPt3);
            }
        }

        /// <summary>
        /// 更新坐标
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            // Only stores the corners; ReCal must follow for lockCenter and the mesh to change.
            p1M = _p1m;
            p2M = _p2m;
        }
    }
}
