/*
 * Draws a folding leaf's lock as a fixed 0.053 by 0.316 m rectangle centred on the origin, placed
 * by lockCenter. lockCenter is at the leaf's vertical midpoint, half a leaf width in from p1M when
 * floatLeft is set or from p2M otherwise. The constructor runs Cal at once. Update only stores new
 * end points, so ReCal must follow to rebuild the mesh, give it to the attached object's
 * MeshFilter and MeshCollider, and move the object to the lock centre at a depth set by opposite
 * and the show mode.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意折叠窗的锁扣
    /// </summary>
    public class AnyFoldableLeafLock : GALSARENDrawBase
    {
        /// <summary>
        /// Base depth; ReCal adds the line-bar offset to it, or in 3D moves it by halfZLength less
        /// that offset.
        /// </summary>
        double zPos = 0.0;
        /// <summary>
        /// When true, ReCal flips the sign of the lock's z offset, putting it on the other side in
        /// depth.
        /// </summary>
        bool opposite = false;

        /// <summary>
        /// 滑块中心点的世界坐标
        /// </summary>
        protected Vector3d lockCenter = Vector3d.zero;        

        /// <summary>
        /// Picks the end the lock is measured from: p1M when true, p2M when false.
        /// </summary>
        bool floatLeft = true;

        /// <summary>
        /// m级 厚度为4cm
        /// </summary>
        double halfZLength = 0.04;

        /// <summary>
        /// Cal runs here, so the mesh data and LockCenterWorld are ready right after construction.
        /// </summary>
        public AnyFoldableLeafLock(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase, bool _floatLeft, bool _opposite = false)
        {
            this.p1M = _p1m;
            this.p2M = _p2m;
            this.ownFrame = _frameBase;
            this.floatLeft = _floatLeft;
            this.opposite = _opposite;
            Cal();
        }

        /// <summary>
        /// 滑块中心点的世界坐标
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

        /// <summary>
        /// 以线的厚度为起始点的中心位置
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Adds the lock and hinge depth offset to the lock centre for drawing.
                return LockCenterWorld + new Vector3d(0, 0, VirtualSunHouseHelper.LockHingsOffset);
            }
        }

        public override void Cal()
        {
            // Midpoint of p1M and p2M; only its y is used to place the lock.
            centerPt = 0.5 * (p1M + p2M);

            double w1 = 2 * (centerPt.x - p1M.x);
            double h1 = 2 * (centerPt.y - p1M.y);
            double w2 = w1 * 0.5;
            double h2 = h1 * 0.5;

            vertices = new Vector3d[4];
            normals = new Vector3d[4];            

            // Two triangles cover the rectangle. Vertices 0 to 3 run bottom-right, bottom-left,
            // top-left, top-right, and the uvs put the texture corners on the same corners.
            triangles = new int[]{
			0,1,2,
			3,0,2
		};
            uvs = new[]
            {
                new Vector2d(1, 0),
                new Vector2d(0, 0),
                new Vector2d(0, 1),
                new Vector2d(1, 1)
            };

            // The lock size is fixed and does not depend on the leaf size.
            float lockWidth = 0.053f;//横向展示宽度
            float lockHeight = 0.316f;//纵向展示高度
            float lockWidth2 = 0.5f * lockWidth;
            float lockHeight2 = 0.5f * lockHeight;

            // Both branches build the same rectangle; only lockCenter differs.
            if (floatLeft == false)
            {
                uvs = new[]
                {
                    new Vector2d(1, 0),
                    new Vector2d(0, 0),
                    new Vector2d(0, 1),
                    new Vector2d(1, 1)
                };

                // For example, p2M.x 1.0 and LeafWidthM 0.6 give x 0.7.
                lockCenter = (Vector3d)(new Vector2d(p2M.x, centerPt.y) - new Vector2d(ownFrame.LeafWidthM * 0.5, 0));//滑块中心的纵坐标为扇页的中心纵坐标，横坐标为固定块的横坐标-0.5*扇页宽度

                vertices[0] = new Vector3d(lockWidth2, -lockHeight2);
                vertices[1] = new Vector3d(-lockWidth2, -lockHeight2);
                vertices[2] = new Vector3d(-lockWidth2, lockHeight2);
                vertices[3] = new Vector3d(lockWidth2, lockHeight2);

            }
            else
            {
                uvs = new[]
                {
                    new Vector2d(1, 0),
                    new Vector2d(0, 0),
                    new Vector2d(0, 1),
                    new Vector2d(1, 1)
                };

                // Mirror of the other case, half a leaf width right of p1M; for example p1M.x 0
                // and LeafWidthM 0.6 give x 0.3.
                lockCenter = (Vector3d)(new Vector2d(p1M.x, centerPt.y) + new Vector2d(ownFrame.LeafWidthM * 0.5, 0));

                vertices[0] = new Vector3d(lockWidth2, -lockHeight2);
                vertices[1] = new Vector3d(-lockWidth2, -lockHeight2);
                vertices[2] = new Vector3d(-lockWidth2, lockHeight2);
                vertices[3] = new Vector3d(lockWidth2, lockHeight2);

            }
        }
        /// <summary>
        /// Without an AttachObject only the geometry is recomputed.
        /// </summary>
        public override void ReCal()
        {
            Cal();

            if (AttachObject != null)
            {
                MeshFilter mr = AttachObject.GetComponent<MeshFilter>();
                // A new Mesh is built on each call; it is also given to the collider when one is
                // present, so the collider matches the drawn shape.
                Mesh m = new Mesh();
                m.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                m.triangles = triangles;
                m.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                m.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                mr.mesh = m;


                MeshCollider mci = AttachObject.GetComponent<MeshCollider>();
                if (mci != null)
                {
                    mci.sharedMesh = m;
                }
                // sign is -1 when opposite. In 2D, z = zPos plus sign times LineBarOffset. In 3D
                // the lock moves the other way by halfZLength minus that offset; for example, a
                // lock that is not opposite gets -(0.04 - LineBarOffset).
                int sign = opposite == true ? -1 : 1;
                double realZ = zPos + sign * VirtualSunHouseHelper.LineBarOffset;

                if (VirtualSunHouseHelper.GALSARENShowMode == Assets.Scripts.ShowMode.ThreeDMode)
                {
                    realZ = zPos - sign * (halfZLength - VirtualSunHouseHelper.LineBarOffset);
                }

                // The vertices lie around the origin, so this position is what places the lock in
                // the scene.
                AttachObject.transform.position = (Vector3)(LockCenterWorld + new Vector3d(0, 0, realZ));
            }
        }

        /// <summary>
        /// Stores the new end points only; call ReCal to rebuild and move the lock.
        /// </summary>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            this.p1M = _p1m;
            this.p2M = _p2m;
        }
    }
}
