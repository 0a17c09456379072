/*
 * Splits the rectangle between two points into a head bar and a side bar, each placed relative to
 * the group's own origin. For Left and Right joints each bar takes half the width; for Top each
 * takes half the height. The constructor creates both CornerBars, and UpdateSize just stores new
 * points. ReCal resizes and recalculates both bars, then moves the "Line" and "CValue" children of
 * AttachAngleInfoObject to show the corner angle. ReCalHorizontalOffset separately places
 * AttachObject at OriPtM3. Head bars get angle 0 and side bars the signed corner angle.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Interface;
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 两根铝合金材组合成一个转角件
    /// 注意每根转角铝材的位置，方向信息
    /// </summary>
    public class CornerBarGroup : CCBase
    {
        private float cornerAngle;//转角角度,默认0，j角度为360-cornerAngle
        /// <summary>
        /// Chooses the bar layout in the constructor and in ReCal, and the orientation used by
        /// IsVertical, IsHorizontal and OriPtM3.
        /// </summary>
        private FrameJoinPos frameJoinPos;//物体在父物体的哪个位置=======（与NearFrameType重复，等待合并）转角件的位置属性
        /// <summary>
        /// Both bars stay null for any join position other than Left, Right or Top.
        /// </summary>
        private CornerBar headCornerBar;
        private CornerBar sideCornerBar;
        public List<CCBase> FrameList;
        public Frame ParentFrame;
        public GameObject AttachAngleInfoObject;
        FrameJoinType joinType;
        public CornerBarGroup(Vector2 _p1, Vector2 _p2, CornerBarPosition cornerBarPosition, FrameJoinPos _frameJoinPos, float _cornerAngle, FrameJoinType _joinType)
        {
            this.TypeName = "CornerBarGroup";//注意，用typeName的技灵活，例如有时gameObject名和物体名不一样，但typeName一样便轻易知道这物体
            P1M = _p1;
            P2M = _p2;
            this.cornerAngle = _cornerAngle;
            this.frameJoinPos = _frameJoinPos;
            joinType = _joinType;
            FrameList = new List<CCBase>();

            if (frameJoinPos == FrameJoinPos.Left)
            {
                // Left: with P1M (0,0) and P2M (0.1,2), the head bar spans (0,0)-(0.05,2), the
                // right half, and the side bar spans (-0.05,0)-(0,2), the left half, with angle
                // -_cornerAngle.
                headCornerBar = new CornerBar(Vector2.zero, new Vector2(.5f * (P2M - P1M).x, P2M.y - P1M.y), cornerBarPosition, VirtualCCHelper.AroundCornerHeadWidthM, 0
                    );//zero为自己的坐标，记住大的坐标就是父物体的坐标，减去就是自己的
                sideCornerBar = new CornerBar(new Vector2(.5f * (P1M - P2M).x, P1M.y), new Vector2(0, P2M.y - P1M.y), cornerBarPosition, VirtualCCHelper.AroundCornerSideWidthM, -_cornerAngle);
            }
            else if (frameJoinPos == FrameJoinPos.Right)
            {
                // Right swaps the roles: the side bar takes the right half with +_cornerAngle and
                // the head bar the left half with angle 0.
                sideCornerBar = new CornerBar(Vector2.zero, new Vector2(.5f * (P2M - P1M).x, P2M.y - P1M.y), cornerBarPosition, VirtualCCHelper.AroundCornerHeadWidthM, _cornerAngle);
                headCornerBar = new CornerBar(new Vector2(.5f * (P1M - P2M).x, P1M.y), new Vector2(0, P2M.y - P1M.y), cornerBarPosition, VirtualCCHelper.AroundCornerSideWidthM, 0);
            }
            else if (frameJoinPos == FrameJoinPos.Top)
            {
                //Left和Right是2个Bar从左向右、上向下排，Top则是从下往上排
                sideCornerBar = new CornerBar(new Vector2(0, 0), new Vector2((P2M - P1M).x, (P2M.y - P1M.y) * 0.5f), cornerBarPosition, VirtualCCHelper.AroundCornerHeadWidthM, _cornerAngle);
                // Top stacks the bars along y: with P2M - P1M = (1,0.1), the side bar spans y 0 to
                // 0.05 and the head bar y -0.05 to 0, both at full width.
                headCornerBar = new CornerBar(new Vector2(0, -(P2M.y - P1M.y) * 0.5f), new Vector2((P2M - P1M).x, 0), cornerBarPosition, VirtualCCHelper.AroundCornerSideWidthM, 0);
            }
        }
        //本物体应该放置在父物体的中心点，由于是两根铝材，放置在本物体的下方，与父物体居中对齐，两根铝材偏移
        #region 2018-5-17裁剪铝材，将Left、Right、Top都统一使用headBar放左，sideBar放右
        public CornerBar HeadCornerBar
        {
            get
            {
                return this.headCornerBar;
            }

            set
            {
                this.headCornerBar = value;
            }
        }
        public CornerBar SideCornerBar
        {
            get
            {
                return this.sideCornerBar;
            }

            set
            {
                this.sideCornerBar = value;
            }
        }
        #endregion
        public override Vector2 CenterPtM
        {
            get
            {
                return (P1M + P2M) * 0.5f;
            }
        }

        /// <summary>
        /// 获取初始点
        /// </summary>
        public Vector3 OriPtM3
        {
            get
            {
                // Left and Right groups anchor at the horizontal centre of the bottom edge, so P1M
                // (0,0) and P2M (0.1,2) give (0.05,0,0). Top anchors at the left edge, halfway up.
                if (frameJoinPos == FrameJoinPos.Left || frameJoinPos == FrameJoinPos.Right)
                {
                    return new Vector3(CenterPtM.x, P1M.y, 0);
                }
                else if (frameJoinPos == FrameJoinPos.Top)
                {
                    return new Vector3(P1M.x, CenterPtM.y, 0);
                }
                return new Vector3(CenterPtM.x, CenterPtM.y, 0);
            }
        }
        /// <summary>
        /// 每个Bar长度
        /// </summary>
        /// <returns></returns>
        public float LengthM
        {
            get
            {
                return GetBarlenghtM();
            }
        }
        public float LengthMM
        {
            get
            {
                return GetBarlenghtM()*1000f;
            }
        }
        /// <summary>
        /// Signed length along the group's axis: the height for Left and Right, the width for Top,
        /// 0 otherwise.
        /// </summary>
        public float GetBarlenghtM()
        {
            if (IsVertical())
            {
                return P2M.y - P1M.y;
            }
            else if (IsHorizontal())
            {
                return P2M.x - P1M.x;
            }
            return 0;
        }
        /// <summary>
        /// Group是否为竖直方向
        /// Group内部框靠左右
        /// </summary>
        /// <returns></returns>
        public bool IsVertical()
        {
            if (frameJoinPos == FrameJoinPos.Left || frameJoinPos == FrameJoinPos.Right)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Group是否为水平方向
        /// 卧轨
        /// </summary>
        /// <returns></returns>
        public bool IsHorizontal()
        {
            if (frameJoinPos == FrameJoinPos.Top)
            {
                return true;
            }
            return false;
        }

        public float CornerAngle
        {
            get
            {
                return cornerAngle;
            }

            set
            {
                cornerAngle = value;
            }
        }

        public FrameJoinType JoinType
        {
            get
            {
                return joinType;
            }

            set
            {
                joinType = value;
            }
        }
        #region 窗分体联动
        //======================================================联动相关
        /// <summary>
        /// 根据水平距离调整，由于鼠标拖动墙体时，只是修正了墙的位置，所以拖动的时候在墙长度不变的情况下，转角件长度不变，只调整水平位置
        /// 水平距离改变导致初始点改变
        /// </summary>
        public virtual void ReCalHorizontalOffset()
        {
            // Without an attached object nothing moves; the call only logs.
            if (AttachObject == null)
            {
                Debug.Log("FROM CornerBarGroup:AttactObject is null");
                return;
            }
            AttachObject.transform.localPosition = OriPtM3;//由于attactObject和AttachPanel是父子关系，所以attactObject的偏移量相对于父物体就行
        }
        #endregion

        /// <summary>
        /// Stores the points only; ReCal must run before the bars take the new size.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            P1M = _p1;
            P2M = _p2;
        }
        public override void ReCal()
        {
            // Each branch gives both bars new points derived from P1M and P2M, then recalculates
            // them, which also refreshes their meshes and materials.
            if (frameJoinPos == FrameJoinPos.Left)
            {
                //调2个morebar大小
                headCornerBar.UpdateSize(new Vector2(0,P1M.y), new Vector2(.5f * (P2M - P1M).x, P2M.y));
                // Both bars keep the length P2M.y - P1M.y; only their x ranges differ, one on each
                // side of zero.
                sideCornerBar.UpdateSize(new Vector2(.5f * (P1M - P2M).x, P1M.y), new Vector2(0, P2M.y));
                headCornerBar.ReCal();
                sideCornerBar.ReCal();
            }
            else if (frameJoinPos == FrameJoinPos.Right)
            {
                sideCornerBar.UpdateSize(new Vector2(0, P1M.y), new Vector2(.5f * (P2M - P1M).x, P2M.y));
                headCornerBar.UpdateSize(new Vector2(.5f * (P1M - P2M).x, P1M.y), new Vector2(0, P2M.y));
                headCornerBar.ReCal();
                sideCornerBar.ReCal();
            }
            else if (frameJoinPos == FrameJoinPos.Top)
            {
                // The Top halves are derived from P1M and P2M exactly as in the constructor.
                sideCornerBar.UpdateSize(new Vector2(0, 0), new Vector2((P2M - P1M).x, (P2M.y - P1M.y) * 0.5f));
                headCornerBar.UpdateSize(new Vector2(0, -(P2M.y - P1M.y) * 0.5f), new Vector2((P2M - P1M).x, 0));
                headCornerBar.ReCal();
                sideCornerBar.ReCal();
            }
            // The angle marker is a vertical segment 0.1 long, running down from (0, P1M.y); with
            // P1M.y = 0 it ends at (0,-0.1).
            Vector3[] cPositions = new Vector3[]
            {
                new Vector3(0,P1M.y,0),new Vector3(0,P1M.y-0.1f,0)
            };
            if (AttachAngleInfoObject != null)
            {
                // Children are matched by exact name and others are ignored. A "Line" child
                // without a LineRenderer gets no positions, and a "CValue" child without a
                // TextMesh still moves.
                for (int i = 0; i < AttachAngleInfoObject.transform.childCount; i++)
                {
                    Transform childTransform = AttachAngleInfoObject.transform.GetChild(i);
                    if (childTransform.name == "Line")
                    {
                        LineRenderer lineRenderer = childTransform.GetComponent<LineRenderer>();
                        if (lineRenderer != null)
                        {
                            lineRenderer.SetPositions(cPositions);
                        }
                    }
                    if (childTransform.name == "CValue")
                    {
                        // The label sits 0.05 below the segment's end, at (0,-0.15) in the example
                        // above.
                        childTransform.localPosition = cPositions[1] + new Vector3(0, -0.05f, 0);
                        TextMesh textMesh = childTransform.GetComponent<TextMesh>();
                        if (textMesh != null)
                        {
                            // Shows the stored angle, so a value of 90 reads "转角90°".
                            textMesh.text = "转角"+ this.CornerAngle + "°";
                        }
                    }
                }
            }
        }
    }
}
