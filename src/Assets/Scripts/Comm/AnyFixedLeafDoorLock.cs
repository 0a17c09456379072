/*
 * Builds the door lock handle as a flat quad 0.053 wide and 0.316 tall, centred on its own origin.
 * It places the handle on the side opposite the hinges: on the right edge for left open ways and
 * on the left edge for right ones, moved inward by half the frame's LeafWidthM and set at the
 * leaf's vertical midpoint. Cal computes the quad, UVs and lockCenter. ReCal reruns Cal, then, if
 * an object is attached, builds a new Unity Mesh, assigns it to the MeshFilter and to any
 * MeshCollider, and positions the object at lockCenter with a z offset that depends on the show
 * mode. Update only stores the corners.
 */
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门锁
    /// </summary>
    public class AnyFixedLeafDoorLock : GALSARENDrawBase
    {
        /// <summary>
        /// 开扇方式
        /// </summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// 门锁中心坐标
        /// </summary>
        private Vector3d lockCenter = Vector3d.zero;
        /// <summary>
        /// 半Z长度
        /// </summary>
        private double halfZLength = 0.04d;
        /// <summary>
        /// 门锁中心坐标
        /// </summary>
        public Vector3d LockCenterWorld { get => lockCenter; set => lockCenter = value; }
        /// <summary>
        /// 绘制中心
        /// </summary>
        /// <returns></returns>
        public override Vector3d DrawCenterPt3 { get { return LockCenterWorld + new Vector3d(0, 0, -VirtualSunHouseHelper.LockHingsOffset); } }
        /// <summary>
        /// 方向
        /// </summary>
        public LeafOpenWay LeafOpenWay { get => leafOpenWay; set => leafOpenWay = value; }
        /// <summary>
        /// z坐标
        /// </summary>
        private double zPos;
        /// <summary>
        /// Z坐标
        /// </summary>
        public double ZPos { get => zPos; set => zPos = value; }
        public AnyFixedLeafDoorLock(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase, LeafOpenWay _leafOpenWay)
        {
            p1M = _p1m;
            p2M = _p2m;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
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
            uvs = new Vector2d[]
            {
                new Vector2d(1, 0),
                new Vector2d(0, 0),
                new Vector2d(0, 1),
                new Vector2d(1,1)
            };
            //
            float zw = 0.053f;
            float zh = 0.316f;
            float hzw = 0.5f * zw;
            float hzh = 0.5f * zh;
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
                this.lockCenter = (Vector3d)(new Vector2d(p2M.x, centerPt.y) - new Vector2d(ownFrame.LeafWidthM * 0.5, 0d));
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
                this.lockCenter = (Vector3d)(new Vector2d(p1M.x, centerPt.y) + new Vector2d(ownFrame.LeafWidthM * 0.5, 0d));
                vertices[0] = new Vector3d(hzw, -hzh);
                vertices[1] = new Vector3d(-hzw, -hzh);
                vertices[2] = new Vector3d(-hzw, hzh);
                vertices[3] = new Vector3d(hzw, hzh);
            }


        }
        /// <summary>
        /// 计算
        /// </summary>
        public override void ReCal()
        {
            Cal();
            if (AttachObject != null)
            {

                // A new Mesh is built on every call from the double-precision arrays converted to
                // Unity vectors.
                MeshFilter mf = AttachObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                mesh.triangles = triangles;
                mesh.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                mesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                mf.mesh = mesh;
                //
                MeshCollider meshCollider = AttachObject.GetComponent<MeshCollider>();
                // The collider is updated only when the object has one, so clicks match the new
                // shape.
                if (meshCollider != null)
                {
                    meshCollider.sharedMesh = mesh;
                }
                // In 2D the lock sits at ZPos - LineBarOffset. In 3D it is moved halfZLength
                // further, so with ZPos 0 it sits at 0.04 - LineBarOffset.
                var nextZPos = zPos - VirtualSunHouseHelper.LineBarOffset;
                if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    nextZPos = zPos + halfZLength- VirtualSunHouseHelper.LineBarOffset;
                }
                AttachObject.transform.position = LockCenterWorld + new Vector3d(0, 0, nextZPos);
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2d _p2m)
        {
            // Only stores the corners; ReCal, which runs Cal, applies them.
            p1M = _p1m;
            p2M = _p2m;
        }
    }
}
