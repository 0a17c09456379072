/*
 * Computes where a door lock sits on one hole and builds a flat four-vertex quad for it. Cal finds
 * the hole by guid and picks a hole bar from the opening way: the right bar for left ways, the
 * left bar for right ways, the top bar for down and the bottom bar for up. It takes the midpoint
 * of the hole points nearest that bar's two ends and shifts it half the frame's leaf width into
 * the hole. ReCal reruns Cal and, when a Unity object is attached, replaces its mesh and collider
 * mesh and places it at the lock centre with a Z offset that depends on the show mode. The owning
 * leaf copies its lock's opening way into LeafOpenWay before calling ReCal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 朔料门门锁
    /// </summary>
    public class AnyLeafDoorLock : GALSARENDrawBase
    {
        /// <summary>
        /// 玻璃所属孔洞Guid
        /// </summary>
        protected string holeIndexGuid = string.Empty;
        /// <summary>
        /// 窗扇方向
        /// </summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// 锁Z坐标
        /// </summary>
        private double zPos;
        /// <summary>
        /// 三维模式下Z方向半长
        /// </summary>
        private double halfZLength = 0.04;
        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="_holeIndexGuid"></param>
        /// <param name="_frameBase"></param>
        /// <param name="_leafOpenWay"></param>
        public AnyLeafDoorLock(string _holeIndexGuid, FrameBase _frameBase, LeafOpenWay _leafOpenWay)
        {
            // Fields are stored before Cal, which reads all three.
            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frameBase;
            leafOpenWay = _leafOpenWay;
            typeName = this.GetType().Name;
            Cal();
        }
        #region 属性变量
        /// <summary>
        /// 朔料门门锁中心世界坐标
        /// </summary>
        private Vector3d lockCenter = Vector3d.zero;
        /// <summary>
        /// 朔料门门锁中心世界坐标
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
        /// 尺寸图中心点Z值计算
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            // Pulls the drawing point back along Z by the shared lock and hinge offset, relative
            // to the lock centre.
            get
            {
                //考虑铰链与窗料Z方向的距离
                return LockCenterWorld +
                    new Vector3d(0.0f,
                    0.0f,
                    -VirtualSunHouseHelper.LockHingsOffset
                    );
            }

        }
        /// <summary>
        /// 门窗方向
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
        /// <summary>
        /// Z值
        /// </summary>
        public double ZPos
        {
            get
            {
                return zPos;
            }
            set
            {
                zPos = value;
            }
        }
        #endregion
        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            // A hole with this guid must exist in the frame; its points and side bars drive the
            // placement.
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<Vector2d> ptList = findHole.PtList;

            //底点位置
            Vector2d origin = (VirtualSunHouseHelper.GetHoleLeftDown(ptList));
            Vector3d origin3 = new Vector3d(origin);
            //中心点到维点的位置
            Vector2d diag = VirtualSunHouseHelper.GetHoleCenter(ptList);

            //整个空间长宽
            double length = 2 * (diag.x - origin.x);
            double width = 2 * (diag.y - origin.y);

            double wl = length * 0.5;
            double wh = width * 0.5;
            // New arrays are allocated on every call; normals is not filled anywhere in Cal.
            vertices = new Vector3d[4];
            normals = new Vector3d[4];

            // Two triangles, 0-1-2 and 3-0-2, share the diagonal 0-2 to form the quad.
            triangles = new int[6] { 0, 1, 2, 3, 0, 2 };
            uvs = new Vector2d[] { new Vector2d(1,0), new Vector2d(0,0), new Vector2d(0,1), new Vector2d(1,1) };
            // Sizes in millimetres divided by 1000 give metres; halving again gives ±0.0265 and
            // ±0.158, so the quad measures 0.053 by 0.316 m.
            float halfWidth =  53.0f/1000;
            float halfLength =  316.0f/1000;
            float deepxHalf = 0.5f * halfWidth;
            float deepyHalf = 0.5f * halfLength;
            
            BarBase leftBar = findHole.LeftBar;
            BarBase rightBar = findHole.RightBar;

            //中心点 偏移半个扇型材宽度
            if (leafOpenWay == LeafOpenWay.InwardLeft ||
               leafOpenWay == LeafOpenWay.OutwardLeft ||
              leafOpenWay == LeafOpenWay.InwardLeftDown ||
              leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1) };
                //开门选择-内左
                BarBase targetBar = findHole.RightBar;
                // OrderBy picks the hole point closest to the bar's upper end (v1) and to its
                // lower end (v3). For a right bar from (2,0) to (2,3) with leaf width 0.05, the
                // centre is (2,1.5) moved 0.025 left, giving (1.975,1.5).
                Vector2d v1 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.y > targetBar.P2M.y ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                Vector2d v3 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.y < targetBar.P2M.y ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();

                lockCenter = (0.5 * (v1 + v3) - new Vector2d(ownFrame.LeafWidthM * 0.5, 0));

                // Narrow side along x and long side along y, giving a vertical quad.
                vertices[0] = new Vector3d(deepxHalf, -deepyHalf);
                vertices[1] = new Vector3d(-deepxHalf, -deepyHalf);
                vertices[2] = new Vector3d(-deepxHalf, deepyHalf);
                vertices[3] = new Vector3d(deepxHalf, deepyHalf);
            }
            else if (leafOpenWay == LeafOpenWay.InwardRight ||
                leafOpenWay == LeafOpenWay.OutwardRight ||
               leafOpenWay == LeafOpenWay.InwardRightDown ||
              leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                uvs = new Vector2d[] { new Vector2d(1, 0), new Vector2d(0, 0), new Vector2d(0, 1), new Vector2d(1, 1) };
                //开门选择-内右
                BarBase targetBar = findHole.LeftBar;
                Vector2d v1 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.y > targetBar.P2M.y ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                Vector2d v2 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.y < targetBar.P2M.y ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();

                lockCenter = (0.5 * (v1 + v2) + new Vector2d(ownFrame.LeafWidthM * 0.5, 0));

                vertices[0] = new Vector3d(deepxHalf, -deepyHalf);
                vertices[1] = new Vector3d(-deepxHalf, -deepyHalf);
                vertices[2] = new Vector3d(-deepxHalf, deepyHalf);
                vertices[3] = new Vector3d(deepxHalf, deepyHalf);
            }
            else if (leafOpenWay == LeafOpenWay.InwardDown ||
               leafOpenWay == LeafOpenWay.OutwardDown)
            {
                // The UVs are flipped so that the texture follows the horizontal quad.
                uvs = new Vector2d[] { new Vector2d(0, 1), new Vector2d(1, 1), new Vector2d(1, 0), new Vector2d(0, 0) };
                //开门选择-内下
                BarBase targetBar = findHole.TopBar;
                Vector2d v1 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.x < targetBar.P2M.x ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                Vector2d v3 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.x > targetBar.P2M.x ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                // For down ways the lock sits on the top bar, moved down by half the leaf width.
                lockCenter = (0.5 * (v1 + v3) - new Vector2d(0, ownFrame.LeafWidthM * 0.5));

                // x and y extents are swapped, so the long side lies along x.
                vertices[0] = new Vector3d(-deepyHalf, -deepxHalf);
                vertices[1] = new Vector3d(-deepyHalf, deepxHalf);
                vertices[2] = new Vector3d(deepyHalf, deepxHalf);
                vertices[3] = new Vector3d(deepyHalf, -deepxHalf);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardUp ||
              leafOpenWay == LeafOpenWay.InwardUp)
            {
                uvs = new Vector2d[] { new Vector2d(0, 1), new Vector2d(1, 1), new Vector2d(1, 0), new Vector2d(0, 0) };
                //开门选择-内上
                BarBase targetBar = findHole.BottomBar;
                Vector2d v1 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.x < targetBar.P2M.x ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                Vector2d v2 = findHole.PtList.OrderBy(item => Vector3d.Distance(item, targetBar.P1M.x > targetBar.P2M.x ? targetBar.P1M : targetBar.P2M)).FirstOrDefault();
                // For up ways the lock sits on the bottom bar, moved up by half the leaf width.
                lockCenter = (0.5 * (v1 + v2) + new Vector2d(0, ownFrame.LeafWidthM * 0.5));

                vertices[0] = new Vector3d(-deepyHalf, -deepxHalf);
                vertices[1] = new Vector3d(-deepyHalf, deepxHalf);
                vertices[2] = new Vector3d(deepyHalf, deepxHalf);
                vertices[3] = new Vector3d(deepyHalf, -deepxHalf);
            }
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        public override void ReCal()
        {
            // Ways outside these four groups, such as None, match no branch, so lockCenter keeps
            // its previous value and the new vertex array stays unset.
            Cal();
            if (AttachObject != null)
            {
                // 获取对象的网格
                MeshFilter meshFilter = AttachObject.GetComponent<MeshFilter>();

                // 创建新的Mesh对象
                Mesh mesh = new Mesh();
                // Unity meshes take float vectors, so the double arrays are converted.
                mesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
                mesh.triangles = triangles;
                mesh.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
                mesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);
                // 将原型网格的顶点数组赋给新的Mesh对象
                meshFilter.mesh = mesh;
                // The collider gets the same mesh so that picking matches the new shape.
                MeshCollider meshCollider = AttachObject.GetComponent<MeshCollider>();
                if (meshCollider != null)
                {
                    meshCollider.sharedMesh = mesh;
                }
                // Example: in 2D with zPos 0 the Z is -LineBarOffset; in 3D, 0.04 is added to
                // clear half the depth, so the lock stands out for outward-opening leaves too.
                double zPosT = zPos - VirtualSunHouseHelper.LineBarOffset;
                if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    zPosT = zPos + halfZLength - VirtualSunHouseHelper.LineBarOffset;
                }
                //朝外开模组也需要凸出
                AttachObject.transform.position = LockCenterWorld + new Vector3d(0, 0, zPosT);

            }
        }
    }
}
