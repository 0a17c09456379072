/*
 * Models one fixed sash between two opposite corners p1M and p2M. Cal builds an outer rectangle
 * and an inner rectangle inset by leafWidthM, then creates four LeafBar edges from them. It also
 * creates a panel on the inner rectangle and two lock markers from the outer one, all at
 * CurrentZPos. That depth comes from the second character of each entry in the sash info strings,
 * which splits the total depth into stacked path ways. ReCal rewrites the corner lists in place
 * and passes corners to the children through Update. It then sets each child's Z and calls its
 * ReCal. Update only stores corners, so ReCal must follow it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 固定肩 窗扇
    /// </summary>
    public class AnySashFixedLeaf : GALSARENDrawBase
    {
        /// <summary>
        /// 原始规则
        /// </summary>
        private string sashInfo;

        /// <summary>
        /// 当前窗扇规则
        /// </summary>
        private string currentSashInfo;

        /// <summary>
        /// 窗格类对象
        /// </summary>
        private AnySashFixedGlass anyGlass;        

        /// <summary>
        /// 横向固定锁点
        /// </summary>
        private AnySashFixedLock anyLeafLock;

        /// <summary>
        /// 横向固定锁点 门
        /// </summary>
        private AnySashDoorFixedLock anyDoorLock;

        /// <summary>
        /// 所有窗扇对象集合
        /// </summary>
        private List<LeafBar> anyLeafBarList;

        /// <summary>
        /// 外侧矩形  ori_bottomLeft ori_topLeft ori_topRight ori_bottomRight
        /// </summary>
        private List<Vector2d> ptOutList;

        /// <summary>
        /// 内侧矩形  fixedleaf_ori_bottomLeft  fixedleaf_ori_topLeft   fixedleaf_ori_topRight   fixedleaf_ori_bottomRight
        /// </summary>
        private List<Vector2d> ptInList;

        /// <summary>
        /// 平开窗的开启方向
        /// </summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// Total depth shared by all path ways. With 2 ways each gets half of 0.045, i.e. a half
        /// thickness of 0.0225.
        /// </summary>
        double totalZLength = 0.09f;

        /// <summary>
        /// 偏移
        /// </summary>
        private double xOffset;

        /// <summary>
        /// Inset from the outer to the inner rectangle and the edge width given to each LeafBar;
        /// the constructor replaces the default.
        /// </summary>
        double leafWidthM = 0.05f;




        /// <summary>
        /// 边连接类型
        /// </summary>
        private BarJoinType frameJoinType = BarJoinType.Straight45;

        /// <summary>
        /// Cal runs here while HGT and VGT are still 0, so the panel starts without a lattice.
        /// Values set later reach it only through ReCal.
        /// </summary>
        public AnySashFixedLeaf(Vector2d _p1M, Vector2d _p2M, FrameBase _frm, double _leafWidthM, string _sashType, string _currentSashInfo, LeafOpenWay _leafOpenWay, double _xOffset)
        {
            typeName = this.GetType().Name;
            p1M = _p1M;
            p2M = _p2M;
            XOffset = _xOffset;
            leafOpenWay = _leafOpenWay;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            sashInfo = _sashType;
            currentSashInfo = _currentSashInfo;
            Cal();
        }


        /// <summary>
        /// 横向格子数
        /// </summary>
        public int HGT { get; set; }

        /// <summary>
        /// 竖向格子数
        /// </summary>
        public int VGT { get; set; }

        /// <summary>
        /// 当前Z轴位置
        /// </summary>
        public int CurrentPathWay//0减小Z轴 +间距
        {
            get
            {
                // Reads the single digit at index 1 of currentSashInfo. A string shorter than 2
                // characters, or a non-digit there, throws.
                return System.Int32.Parse(currentSashInfo.Substring(1, 1));
            }
        }

        /// <summary>
        /// 共有几路
        /// </summary>
        public int TotalPathWay
        {
            get
            {
                // Splits on "-" and collects the distinct digits at index 1 of every piece of 2 or
                // more characters. For example, pieces with second characters 0, 1 and 1 count as
                // 2 ways.
                List<string> strs = sashInfo.Split(new string[] { "-" }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                List<int> ways = new List<int>();
                strs.ForEach(item =>
                {
                    if (item.Length >= 2)
                    {
                        int currentWay = System.Int32.Parse(item.Substring(1, 1));
                        if (!ways.Contains(currentWay))
                        {
                            ways.Add(currentWay);
                        }
                    }
                });
                return ways.Count;
            }
        }

        /// <summary>
        /// 当前窗扇Z值
        /// </summary>
        public double CurrentZPos
        {
            get
            {
                if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    // Ways are stacked from +0.045 downward. Example with 2 ways (HalfZLength
                    // 0.0225): way 0 gives 0.045 - 0.0225 = 0.0225, and way 1 gives 0.0225 - 0.045
                    // = -0.0225, filling -0.045 to +0.045.
                    return (totalZLength * 0.5f - HalfZLength) - CurrentPathWay * 2 * HalfZLength;
                }
                else
                {
                    // In flat mode each way only steps back by 0.0025, so way 1 sits at -0.0025.
                    return -0.0025f * CurrentPathWay;
                }
            }
        }

        /// <summary>
        /// 窗扇厚度
        /// </summary>
        public double HalfZLength
        {
            // Divides the half depth by the way count. Since the arithmetic is in double, a count
            // of 0 yields infinity instead of throwing.
            get { return totalZLength * 0.5f / TotalPathWay; }
        }

        /// <summary>
        /// 窗扇边的集合
        /// </summary>
        public List<LeafBar> LeafBarList
        {
            get { return anyLeafBarList; }
            set { anyLeafBarList = value; }
        }

        /// <summary>
        /// 窗扇上的格子
        /// </summary>
        public AnySashFixedGlass AnyGlass
        {
            get { return anyGlass; }
            set { anyGlass = value; }
        }

        /// <summary>
        /// 窗扇的横向开启方式
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            get { return leafOpenWay; }
            set { leafOpenWay = value; }
        }

        
        /// <summary>
        /// 横向的锁点 
        /// </summary>
        public AnySashFixedLock AnyLeafLock
        {
            get { return anyLeafLock; }
            set { anyLeafLock = value; }
        }

        /// <summary>
        /// 连个折弯的组合
        /// </summary>
        public BarJoinType BarJoinType
        {
            get { return frameJoinType; }
            set { frameJoinType = value; }
        }


        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Both modes place the attached object at the origin, although centerPt is set to
                // p1M.
                if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
                {
                    return new Vector3d(0, 0, 0);
                }
                else
                {
                    return new Vector3d(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// 横向的锁点 门样式
        /// </summary>
        public AnySashDoorFixedLock AnyDoorLock
        {
            get { return anyDoorLock; }
            set { anyDoorLock = value; }
        }

        /// <summary>
        /// 修正量
        /// </summary>
        public double XOffset
        {
            get { return xOffset; }
            set { xOffset = value; }
        }

        /// <summary>
        /// 是否是玻璃
        /// </summary>
        public bool IsGlass
        {
            get
            {
                // Only a currentSashInfo of exactly 2 characters counts as glass.
                return currentSashInfo.Length == 2 ? true : false;
            }
        }

        public override void Cal()
        {
            //主框起点
            centerPt = p1M;
            anyLeafBarList = new List<LeafBar>();
            //ori_bottomLeft ori_topLeft ori_topRight ori_bottomRight
            ptOutList = new List<Vector2d>();
            //fixedleaf_ori_bottomLeft  fixedleaf_ori_topLeft   fixedleaf_ori_topRight   fixedleaf_ori_bottomRight
            ptInList = new List<Vector2d>();

            //外侧矩形  ori_bottomLeft ori_topLeft ori_topRight ori_bottomRight
            ptOutList.Add(p1M);
            // Outer corners in the order bottom-left, top-left, top-right, bottom-right, assuming
            // p1M is bottom-left and p2M top-right.
            ptOutList.Add(new Vector2d(p1M.x, p2M.y));
            ptOutList.Add(p2M);
            ptOutList.Add(new Vector2d(p2M.x, p1M.y));

            //内腔的矩形
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM));
            // Example: p1M (0,0), p2M (1,2) and leafWidthM 0.05 give inner corners (0.05,0.05),
            // (0.05,1.95), (0.95,1.95), (0.95,0.05).
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM));

            //ori_bottomLeft  fixedleaf_ori_bottomLeft 
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 0, 1, 0, leafWidthM, CurrentZPos, HalfZLength));

            //ori_topLeft   fixedleaf_ori_topLeft
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 1, 2, 0, leafWidthM, CurrentZPos, HalfZLength));
            //ori_topRight   fixedleaf_ori_topRight   
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 2, 3, 0, leafWidthM, CurrentZPos, HalfZLength));
            //ori_bottomRight   fixedleaf_ori_bottomRight
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 3, 0, 0, leafWidthM, CurrentZPos, HalfZLength));
            //处理边框
            anyLeafBarList.ForEach(item =>
            {
                // Each edge joins outer and inner corners i and i+1, with 3 wrapping to 0. With
                // the corner order above they form the left, top, right and bottom edges, all at
                // CurrentZPos with HalfZLength.
                item.Cal();
            });

            //生成玻璃
            anyGlass = new AnySashFixedGlass(ptInList[0], ptInList[2], ownFrame, CurrentZPos, HalfZLength * 0.5f);

            // The panel gets half of HalfZLength as its own half thickness, so it is thinner than
            // the edges. Both lock kinds are always created from the outer corners with the full
            // HalfZLength.
            anyLeafLock = new AnySashFixedLock(ptOutList[0], ptOutList[2], ownFrame, LeafOpenWay, CurrentZPos, HalfZLength);


            // The door-style lock is built alongside the window lock from the same corners and Z.
            anyDoorLock = new AnySashDoorFixedLock(ptOutList[0], ptOutList[2], ownFrame, LeafOpenWay, CurrentZPos, HalfZLength);

            // The panel receives HGT and VGT only when this sash counts as glass; otherwise its
            // lattice counts are forced to 0.
            if (IsGlass)
            {
                anyGlass.HGT = HGT;
                anyGlass.VGT = VGT;
                anyGlass.IsGlass = true;
            }
            else
            {
                anyGlass.HGT = 0;
                anyGlass.VGT = 0;
                anyGlass.IsGlass = false;
            }
        }

        public override void ReCal()
        {
            //主框起点
            centerPt = p1M;

            // Guards against lists that Cal did not fill with four points each, since the indexed
            // writes below need exactly four.
            if (ptOutList.Count != 4 || ptInList.Count != 4)
            {
                return;
            }
            //外侧矩形  ori_bottomLeft ori_topLeft ori_topRight ori_bottomRight
            ptOutList[0] = p1M;
            // The lists are overwritten in place rather than replaced, so the same list instances
            // handed to the LeafBar edges in Cal carry the new points.
            ptOutList[1] = new Vector2d(p1M.x, p2M.y);
            ptOutList[2] = p2M;
            ptOutList[3] = new Vector2d(p2M.x, p1M.y);

            //内腔的矩形
            ptInList[0] = new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM);
            ptInList[1] = new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM);
            ptInList[2] = new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM);
            // The children receive the new corners through Update below. Update only stores them,
            // so the ReCal calls further down do the rebuilding.
            ptInList[3] = new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM);


            ///2窗格玻璃跟随变化
            ///窗格玻璃起点
            anyGlass.Update(ptInList[0], ptInList[2]);

            ///3主体跟随改变
            ///锁点 起点窗扇 
            anyLeafLock.Update(ptOutList[0], ptOutList[2]);
            ///锁点 门
            anyDoorLock.Update(ptOutList[0], ptOutList[2]);

            //中心点
            if (AttachObject != null)
            {
                // DrawCenterPt3 is the origin in both modes, so this resets any offset on the
                // attached object.
                AttachObject.transform.position = DrawCenterPt3;
            }

            //1.1修改 窗扇边框
            anyLeafBarList.ForEach(item =>
            {
                // Each edge picks up the current depth before it recalculates, which lets a change
                // of path way move the whole frame along Z.
                item.ZPos = this.CurrentZPos;
                item.ReCal();
            });

            if (IsGlass)
            {
                // The glass flags must be set before the panel's ReCal, which reads IsGlass, HGT
                // and VGT to rebuild its lattice.
                anyGlass.HGT = HGT;
                anyGlass.VGT = VGT;
                anyGlass.IsGlass = true;
            }
            else
            {
                anyGlass.HGT = 0;
                anyGlass.VGT = 0;
                anyGlass.IsGlass = false;
            }

            //玻璃z后现
            anyGlass.ZPos = this.CurrentZPos;
            // The panel moves to the sash depth before it recalculates, and it passes that depth
            // on to its press group.
            anyGlass.ReCal();

            //中心纵向线全量Z锁点 
            anyLeafLock.ZPos = this.CurrentZPos;
            // Both locks take the sash depth and then rebuild their meshes and positions in their
            // ReCal.
            anyLeafLock.ReCal();

            //铰链
            anyDoorLock.ZPos = this.CurrentZPos;
            anyDoorLock.ReCal();
        }

        /// <summary>
        /// 更新坐标
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        public void Update(Vector2d _p1m, Vector2 _p2m)
        {
            // The second corner arrives as a float Vector2 and is stored as p2M; nothing is
            // rebuilt until ReCal.
            p1M = _p1m;
            p2M = _p2m;
        }
    }
}
