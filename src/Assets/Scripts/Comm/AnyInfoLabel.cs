/*
 * Computes the drawing geometry for dimension labels between two points given relative to a frame.
 * Both classes convert their two points to absolute positions through the owning frame. They then
 * place a dimension line offset from the points by a base distance plus a per-level step chosen by
 * the label type. AnyInfoLabel handles axis-aligned labels pointing up, down, left or right.
 * AnyInfoLabelArcBar places the line alongside an arbitrary segment and exposes radius, length and
 * height read from an attached FrameBar. In each class, the start and end point arrays hold the
 * tick ends, the line ends and the edges of the gap left for the text, and CenterPos marks where
 * the text goes.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意标示信息
    /// </summary>
    public class AnyInfoLabel : GALSARENDrawBase
    {
        /// <summary>
        /// The arrays are sized to four before CalVertices runs, because CalVertices writes into
        /// their fixed slots and does not create them.
        /// </summary>
        public AnyInfoLabel(FrameBase _frame, Vector2d _p1MVector, Vector2d _p2MVector, AnyInfoLabelType infoLabelType, AnyInfoLabelDirection infoLabelDirection)
        {
            typeName = this.GetType().Name;
            ownFrame = _frame;
            p1MVector = _p1MVector;
            p2MVector = _p2MVector;
            infoType = infoLabelType;
            infoDir = infoLabelDirection;
            sLineArray = new Vector3d[4];
            eLineArray = new Vector3d[4];
            CalVertices();
        }
        /// <summary>
        /// 偏移量替代中心点
        /// </summary>
        public Vector2d PosOffset2M { get { return ( P2M +  P1M) * 0.5f; } }
        /// <summary>
        /// 偏移量替代中心点
        /// </summary>
        public Vector2d PosOffset3M { get { return new Vector3d(PosOffset2M.x, PosOffset2M.y ,0); } }

        /// <summary>
        /// P1 点和P2 点之间的距离
        /// </summary>
        public double ValueM { get { return Vector2d.Distance(P1M, P2M); } }
        /// <summary>
        /// P1 点和P2 点之间的距离
        /// </summary>
        public double ValueMM { get { return ValueM * 1000; } }

        private Vector3d centerPos;
        public Vector3d CenterPos { get => centerPos; set => centerPos = value; }


        private AnyInfoLabelType infoType;
        /// <summary>
        /// 信息类型
        /// </summary>
        public AnyInfoLabelType InfoType { get => infoType; set => infoType = value; }

        private AnyInfoLabelDirection infoDir;
        /// <summary>
        /// 信息指向
        /// </summary>
        public AnyInfoLabelDirection InfoDir { get => infoDir; set => infoDir = value; }
        private Vector3d[] sLineArray;
        /// <summary>
        /// 开始点集合
        /// </summary>
        public Vector3d[] SLineArray { get => sLineArray; set => sLineArray = value; }
        private Vector3d[] eLineArray;
        /// <summary>
        /// 结束点集合
        /// </summary>
        public Vector3d[] ELineArray { get => eLineArray; set => eLineArray = value; }
        /// <summary>
        /// z轴低一点，显示其他东西浮在前面
        /// </summary>
        double zPos = -0.001f;


        private BarBase attachMinBar;
        /// <summary>
        /// 所属最小高度的 框料
        /// </summary>
        public BarBase AttachMinBar { get => attachMinBar; set => attachMinBar = value; }

        private BarBase attachMaxBar;
        /// <summary>
        /// 所属最大高度的 框料
        /// </summary>
        public BarBase AttachMaxBar { get => attachMaxBar; set => attachMaxBar = value; }

        private string valueName;
        /// <summary>
        /// 高地的显示名称
        /// </summary>
        public string ValueName { get => valueName; set => valueName = value; }


        /// <summary>
        /// Recomputes every vertex from p1MVector and p2MVector, so it must run again whenever the
        /// frame or those vectors change. In each branch, slots 0 and 1 are tick ends at plus and
        /// minus AnyInfoLabelHeight, and slot 2 is the line end at the point. Slot 3 is the edge of
        /// a gap of AnyInfoLabelTextWidth centred between the points, split into a start half and
        /// an end half.
        /// </summary>
        public void CalVertices()
        {
            p1M = ownFrame.TransVectorToAbsolute(p1MVector);
            p2M = ownFrame.TransVectorToAbsolute(p2MVector);
            
            // 向下情况
            if (infoDir == AnyInfoLabelDirection.HorizentalDown)
            {
                // The line sits below P1 by AnyInfoLabelBase plus one AnyInfoLabelUniform step per
                // level of the label type. A type whose integer value is 2 therefore adds two
                // steps. Both ends use this same y, taken from P1 alone, so the line is horizontal
                // even when P2 sits at a different height.
                double tempY = p1M.y - (VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform);

                sLineArray[0] = new Vector3d(P1M.x, tempY + VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                sLineArray[1] = new Vector3d(P1M.x, tempY - VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                sLineArray[2] = new Vector3d(P1M.x, tempY, zPos);
                // The left edge of the text gap: the x midpoint minus half the text width.
                // eLineArray[3] is the matching right edge.
                sLineArray[3] = new Vector3d((P1M.x + P2M.x) * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, tempY, zPos);

                eLineArray[3] = new Vector3d((P1M.x + P2M.x) * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, tempY, zPos);
                eLineArray[2] = new Vector3d(P2M.x, tempY, zPos);
                eLineArray[1] = new Vector3d(P2M.x, tempY - VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                eLineArray[0] = new Vector3d(P2M.x, tempY + VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                
                // The text centre is the x midpoint on the offset line.
                CenterPos = new Vector3d((P1M.x + P2M.x) * 0.5, tempY, zPos);
            }
            else if (infoDir == AnyInfoLabelDirection.HorizentalUp)
            {
                // 向上情况
                double tempY = p1M.y + (VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform);

                sLineArray[0] = new Vector3d(P1M.x, tempY + VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                sLineArray[1] = new Vector3d(P1M.x, tempY - VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                sLineArray[2] = new Vector3d(P1M.x, tempY, zPos);
                sLineArray[3] = new Vector3d((P1M.x + P2M.x) * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, tempY, zPos);

                eLineArray[3] = new Vector3d((P1M.x + P2M.x) * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, tempY, zPos);
                eLineArray[2] = new Vector3d(P2M.x, tempY, zPos);
                eLineArray[1] = new Vector3d(P2M.x, tempY - VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                eLineArray[0] = new Vector3d(P2M.x, tempY + VirtualSunHouseHelper.AnyInfoLabelHeight, zPos);
                
                CenterPos = new Vector3d((P1M.x + P2M.x) * 0.5, tempY, zPos);
            }
            else if (infoDir == AnyInfoLabelDirection.VerticalRight)
            {
                // 向右情况
                double tempX = p1M.x + (VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform);

                // The vertical cases mirror the horizontal ones with the axes swapped. The line x
                // is taken from P1 alone, and the ticks extend along x.
                sLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[2] = new Vector3d(tempX, P1M.y, zPos);
                sLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);

                eLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);
                eLineArray[2] = new Vector3d(tempX, P2M.y, zPos);
                eLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);
                eLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);

                CenterPos = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5, zPos);
            }
            else if (infoDir == AnyInfoLabelDirection.VerticalLeft)
            {
                // 向左情况
                double tempX = p1M.x - (VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform);

                // The tick and gap layout is the same as the rightward case. Only the offset is
                // subtracted from x.
                sLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[2] = new Vector3d(tempX, P1M.y, zPos);
                sLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);

                eLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);
                eLineArray[2] = new Vector3d(tempX, P2M.y, zPos);
                eLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);
                eLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);

                CenterPos = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5, zPos);
            }
            else
            {
                // 默认左
                double tempX = p1M.x - (VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform);

                // Any other direction value falls back to the same leftward placement as
                // VerticalLeft.
                sLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P1M.y, zPos);
                sLineArray[2] = new Vector3d(tempX, P1M.y, zPos);
                sLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);

                eLineArray[3] = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth * 0.5, zPos);
                eLineArray[2] = new Vector3d(tempX, P2M.y, zPos);
                eLineArray[1] = new Vector3d(tempX - VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);
                eLineArray[0] = new Vector3d(tempX + VirtualSunHouseHelper.AnyInfoLabelHeight, P2M.y, zPos);

                CenterPos = new Vector3d(tempX, (P1M.y + P2M.y) * 0.5, zPos);
            }
        }

        /// <summary>
        /// Recalculation is only CalVertices. The AttachObject check has no further effect after
        /// it.
        /// </summary>
        public override void ReCal()
        {
            CalVertices();

            if (AttachObject == null)
            {
                return;
            }

        }
    }

    // 圆弧专用说明
    public class AnyInfoLabelArcBar : GALSARENDrawBase
    {
        /// <summary>
        /// This label always uses AnyInfoLabelType.Level1, so its offset is the base distance plus
        /// one step of that level. FrameBar is not set here and must be assigned before any Arc
        /// property is read.
        /// </summary>
        public AnyInfoLabelArcBar(FrameBase _frame, Vector2d _p1MVector, Vector2d _p2MVector)
        {
            typeName = this.GetType().Name;
            ownFrame = _frame;
            p1MVector = _p1MVector;
            p2MVector = _p2MVector;
            infoType = AnyInfoLabelType.Level1;

            sLineArray = new Vector3d[4];
            eLineArray = new Vector3d[4];
            CalVertices();
        }
        /// <summary>
        /// 偏移量替代中心点
        /// </summary>
        public Vector2d PosOffset2M { get { return (P2M + P1M) * 0.5f; } }
        /// <summary>
        /// 偏移量替代中心点
        /// </summary>
        public Vector2d PosOffset3M { get { return new Vector3d(PosOffset2M.x, PosOffset2M.y, 0); } }

        /// <summary>
        /// P1 点和P2 点之间的距离
        /// </summary>
        public double ValueM { get { return Vector2d.Distance(P1M, P2M); } }
        /// <summary>
        /// P1 点和P2 点之间的距离
        /// </summary>
        public double ValueMM { get { return ValueM * 1000; } }

        private Vector3d centerPos;
        public Vector3d CenterPos { get => centerPos; set => centerPos = value; }


        private AnyInfoLabelType infoType;
        /// <summary>
        /// 信息类型
        /// </summary>
        public AnyInfoLabelType InfoType { get => infoType; set => infoType = value; }
        private Vector3d[] sLineArray;
        /// <summary>
        /// 开始点集合
        /// </summary>
        public Vector3d[] SLineArray { get => sLineArray; set => sLineArray = value; }
        private Vector3d[] eLineArray;
        /// <summary>
        /// 结束点集合
        /// </summary>
        public Vector3d[] ELineArray { get => eLineArray; set => eLineArray = value; }
        /// <summary>
        /// z轴低一点，显示其他东西浮在前面
        /// </summary>
        double zPos = -0.001f;

        /// <summary>
        /// 扇料对应的 圆弧半径
        /// </summary>
        public double ArcRadiusM { get => frameBar.OutRadiusM; }
        /// <summary>
        /// 扇料对应的 圆弧长度
        /// </summary>
        public double ArcLengthM { get => frameBar.MaxArcLengthM; }
        /// <summary>
        /// 扇料对应的 圆弧半径 mm
        /// </summary>
        public double ArcRadiusMM { get => ArcRadiusM * 1000; }
        /// <summary>
        /// 扇料对应的 圆弧长度 mm
        /// </summary>
        public double ArcLengthMM { get => frameBar.MaxArcLengthM * 1000; }
        /// <summary>
        /// 扇料对应的 圆弧高度M
        /// </summary>
        public double ArcHeightM { get => frameBar.HeightM; }
        /// <summary>
        /// 扇料对应的 圆弧高度MM
        /// </summary>
        public double ArcHeightMM { get => ArcHeightM * 1000; }
        /// <summary>
        /// 圆弧旋转角度
        /// </summary>
        public double ZRotation { get => frameBar.ZRotation; }


        private FrameBar frameBar;
        public FrameBar FrameBar { get => frameBar; set => frameBar = value; }

        /// <summary>
        /// Unlike AnyInfoLabel, this places every point alongside the direction of the p1-p2
        /// segment through GetLineUpPt, so the segment may be at any angle.
        /// </summary>
        public void CalVertices()
        {
            p1M = ownFrame.TransVectorToAbsolute(p1MVector);
            p2M = ownFrame.TransVectorToAbsolute(p2MVector);
            double height = VirtualSunHouseHelper.AnyInfoLabelHeight;
            // The offset is the base distance plus one level step for the fixed Level1 type. Ticks
            // are drawn at this offset plus and minus the label height.
            double offset = VirtualSunHouseHelper.AnyInfoLabelBase + (int)infoType * VirtualSunHouseHelper.AnyInfoLabelUniform;
            // 计算文字所在的 S 到 E 的长度
            double valueHL = Vector2d.Distance(p1M, p2M);
            // The text gap runs from valueHL/2 - TextWidth to valueHL/2 + TextWidth along the
            // segment, so it is twice the text width wide. Example: valueHL = 1 and TextWidth =
            // 0.1 give fractions 0.4 and 0.6 of p2M - p1M. The segment must have non-zero length,
            // since valueHL is a divisor.
            Vector2d p1MN = p1M + (valueHL * 0.5 - VirtualSunHouseHelper.AnyInfoLabelTextWidth) / valueHL * (p2M - p1M);
            Vector2d p2MN = p1M + (valueHL * 0.5 + VirtualSunHouseHelper.AnyInfoLabelTextWidth) / valueHL * (p2M - p1M);


            // The start side gives the tick ends at offset ± height, the line end at offset, and
            // the gap edge at offset. Each of these is measured from p1M against the p1-p2 line.
            sLineArray[0] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p1M, offset + height), zPos);
            sLineArray[1] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p1M, offset - height), zPos);
            sLineArray[2] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p1M, offset), zPos);
            sLineArray[3] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p1MN, offset), zPos);

            // The end side mirrors the start side, measured from p2MN and p2M.
            eLineArray[3] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p2MN, offset), zPos);
            eLineArray[2] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p2M, offset), zPos);
            eLineArray[1] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p2M, offset - height), zPos);
            eLineArray[0] = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, p2M, offset + height), zPos);

            // The text centre is the segment midpoint carried out by the same offset.
            CenterPos = Vector2dTo3d(VirtualSunHouseHelper.GetLineUpPt(p1M, p2M, 0.5 * (p1M + p2M), offset), zPos);
        }

        /// <summary>
        /// Lifts a 2D point into 3D at the given z.
        /// </summary>
        private Vector3d Vector2dTo3d(Vector2d _value, double z) { return new Vector3d(_value.x, _value.y, z); }

        /// <summary>
        /// Recalculation is only CalVertices. The AttachObject check has no further effect after
        /// it.
        /// </summary>
        public override void ReCal()
        {
            CalVertices();

            if (AttachObject == null)
            {
                return;
            }

        }
    }
}
