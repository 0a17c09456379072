/*
 * Computes the three-point marker that shows which way a folding leaf opens and passes it to the
 * scene objects. Cal puts an apex at the middle of one vertical edge and runs both legs to the
 * corners of the opposite edge. It also records whether the line is solid (inward ways) or not
 * (outward ways). ReCal runs the base refresh, copies the points, point count and line style to an
 * AnyOpenWaySelfMgr in the attached object's children, and hides its LineRenderer in 3D mode.
 * Update only stores the corners and opening way.
 */
using DestMath;
using DG.Tweening;
using Assets.Scripts.Comm;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 带锁任意窗-折叠扇转向标记
    /// </summary>

    public class AnyFixedLeafOpenWay : GALSARENDrawBase
    {
       
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// Marker points, built from the corners. The array has six slots, but Cal fills only the
        /// first openWayPtLength of them.
        /// </summary>
        private Vector3d[] openWayVertices;
        private int openWayPtLength = 3;
        /// <summary>
        /// True for the inward ways and false for the outward ways; ReCal passes it on as FullLine.
        /// </summary>
        private bool fullLine;

        public AnyFixedLeafOpenWay(Vector2d _p1m, Vector2d _p2m, FrameBase _frameBase,LeafOpenWay _leafOpenWay)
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

        /// <summary>
        /// 局部坐标系内的全部开验证方向
        /// </summary>
       public Vector3d[] OpenWayVertices
        {
            get
            {
                return openWayVertices;
            }
            set
            {
                openWayVertices = value;
            }
        }

        public int OpenWayPtLength
        {
            get
            {
                return openWayPtLength;
            }
            set
            {
                openWayPtLength = value;
            }
        }

        public bool FullLine
        {
            get
            {
                return fullLine;
            }
            set
            {
                fullLine = value;
            }
        }

        public override Vector3d DrawCenterPt3
        {
            get
            {
                // The marker points take their x and y straight from the corners, so this adds
                // only a z offset.
                return new Vector3d(0f, 0f, VirtualSunHouseHelper.OutOpenWayLineOffset);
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
            
            openWayPtLength = 3;
            // The array is reallocated on each call. For an opening way outside the four handled
            // values, every slot stays zero and fullLine keeps its last value.
            openWayVertices = new Vector3d[6];

			 // Example with p1M (0, 0) and p2M (1, 2): InwardLeft gives (1, 0), (0, 1), (1, 2), an
			 // apex on the left edge with legs to the right-hand corners.
			 if(leafOpenWay == LeafOpenWay.InwardLeft)
            {
                openWayPtLength = 3;
                fullLine = true;
                openWayVertices[0] = new Vector2d(p2M.x, p1M.y);
                openWayVertices[1] = new Vector2d(p1M.x, centerPt.y);
                openWayVertices[2] = p2M;
            }
            else if(leafOpenWay  == LeafOpenWay.InwardRight)
            {
                // InwardRight mirrors it: (0, 0), (1, 1), (0, 2), with the apex on the right edge.
                openWayPtLength = 3;
                fullLine = true;
                openWayVertices[0] = p1M;
                openWayVertices[1] = new Vector2d(p2M.x, centerPt.y);
                openWayVertices[2] = new Vector2d(p1M.x, p2M.y);
            }
            else if(leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                // Same points as InwardLeft; only the line style differs.
                openWayPtLength = 3;
                fullLine = false;
                openWayVertices[0] = new Vector2d(p2M.x, p1M.y);
                openWayVertices[1] = new Vector2d(p1M.x, centerPt.y);
                openWayVertices[2] = p2M;
            }
            else if(leafOpenWay == LeafOpenWay.OutwardRight)
            {
                openWayPtLength = 3;
                fullLine = false;
                openWayVertices[0] = p1M;
                openWayVertices[1] = new Vector2d(p2M.x, centerPt.y);
                openWayVertices[2] = new Vector2d(p1M.x, p2M.y);
            }
        }

        public override void ReCal()
        {
            base.ReCal ();
            //转向
            if(AttachObject != null)
			{
				// Both lookups also search the children, and each step is skipped when its
				// component is missing.
				var open =AttachObject.GetComponentInChildren<AnyOpenWaySelfMgr> ();
				if (open != null)
				{
					open.FullLine = this.FullLine;
					open.OpenWayLength = this.OpenWayPtLength;
					open.Vertices = OpenWayVertices; 
				}
				var render =AttachObject.GetComponentInChildren<LineRenderer>();
				if(render != null)
				{
					// The flat line is shown only outside 3D mode.
					if(VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
					{
						render.enabled = false;
					}
					else
					{
						render.enabled = true;
					}
					
				}
			}
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        /// <param name="_leafOpenWay">开启方式</param>
        public void Update(Vector2d _p1m, Vector2d _p2m, LeafOpenWay _leafOpenWay)
        {
            // Stores the values only; Cal turns them into points.
            p1M = _p1m;
            p2M = _p2m;
            leafOpenWay = _leafOpenWay;
        }
	}
}
