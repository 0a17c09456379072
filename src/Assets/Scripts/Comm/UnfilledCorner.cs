/*
 * Holds one corner's shape, sizes, corner point and the bars built for it, and turns them into two
 * edge end offsets. Both offset properties are recomputed on every read from unfilledCornerType,
 * attachPos, widthM and heightM, so changing any of these takes effect at once. Nothing here
 * clears or rebuilds the bar fields when the shape or sizes change.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 不填角外框(FrameUC)的一个角。外框四边按 左下→左上→右上→右下 顺时针连接，每条边从前一个角的
    /// RightPtOffsetM 点画到后一个角的 LeftPtOffsetM 点；缺角时这两点分别退到进入边和离开边上
    /// 距角 WidthM(水平边)或 HeightM(竖直边)处，未缺角(Null)时都在角点上。
    /// 缺角处的梃(矩形缺角的横竖两梃、斜边梃或弧梃)由 FrameUC 生成后存在这里。
    /// </summary>
    public class UnfilledCorner
    {
        /// <summary>缺角形状</summary>
        public UnfilledCornerType unfilledCornerType;
        /// <summary>矩形缺角的横梃</summary>
        public Bar rectangleHBar;
        /// <summary>矩形缺角的竖梃</summary>
        public Bar rectangleVBar;
        /// <summary>斜边缺角的梃</summary>
        public Bar bevelEdgeBar;
        /// <summary>弧形缺角的梃</summary>
        public ArcBar arcBar;

        private UnfilledCornerAttachPos attachPos;
        private Vector2 pos;
        private float widthM;
        private float heightM;
        /// <summary>
        /// Neither offset property reads this value; the edge end points depend only on width and
        /// height, whatever the shape.
        /// </summary>
        private float arcHeightM;

        /// <summary>未缺角</summary>
        public UnfilledCorner(UnfilledCornerAttachPos _attachPos, Vector2 _pos)
            : this(_attachPos, _pos, UnfilledCornerType.Null, 0f, 0f, 0f)
        {
        }

        /// <summary>
        /// Sizes are stored as given with no range check; the shorter constructor passes Null and
        /// zeros.
        /// </summary>
        public UnfilledCorner(UnfilledCornerAttachPos _attachPos, Vector2 _pos, UnfilledCornerType _type, float _widthM, float _heightM, float _arcHeightM)
        {
            attachPos = _attachPos;
            pos = _pos;
            unfilledCornerType = _type;
            widthM = _widthM;
            heightM = _heightM;
            arcHeightM = _arcHeightM;
        }

        /// <summary>所在的角</summary>
        public UnfilledCornerAttachPos AttachPos
        {
            get { return attachPos; }
            set { attachPos = value; }
        }

        /// <summary>角点(外框原角的世界坐标, m)</summary>
        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        /// <summary>缺角水平方向尺寸(m)</summary>
        public float WidthM
        {
            get { return widthM; }
            set { widthM = value; }
        }

        /// <summary>缺角竖直方向尺寸(m)</summary>
        public float HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }

        /// <summary>弧形缺角的拱高(m)</summary>
        public float ArcHeightM
        {
            get { return arcHeightM; }
            set { arcHeightM = value; }
        }

        /// <summary>进入边上的缺角端点相对角点的偏移(m)</summary>
        public Vector2 LeftPtOffsetM
        {
            get
            {
                // Because the type is tested first, sizes left over from an earlier shape are
                // ignored once the type is Null.
                if (unfilledCornerType == UnfilledCornerType.Null)
                {
                    return Vector2.zero;
                }
                switch (attachPos)
                {
                    // E.g. for a LeftDown corner with width 0.3 and height 0.2, the bottom edge
                    // ends 0.3 to the right of Pos, and the left edge starts 0.2 above it.
                    case UnfilledCornerAttachPos.LeftDown: return new Vector2(widthM, 0);
                    case UnfilledCornerAttachPos.LeftUp: return new Vector2(0, -heightM);
                    case UnfilledCornerAttachPos.RightUp: return new Vector2(-widthM, 0);
                    case UnfilledCornerAttachPos.RightDown: return new Vector2(0, heightM);
                    // An attachPos of Null gives a zero offset even when a shape is set.
                    default: return Vector2.zero;
                }
            }
        }

        /// <summary>离开边上的缺角端点相对角点的偏移(m)</summary>
        public Vector2 RightPtOffsetM
        {
            get
            {
                if (unfilledCornerType == UnfilledCornerType.Null)
                {
                    return Vector2.zero;
                }
                switch (attachPos)
                {
                    // Mirrors LeftPtOffsetM on the other edge, each vector pointing from the
                    // corner along its edge; e.g. RightUp at (2,1.5) with width 0.3 and height 0.2
                    // gives (2,1.3) here and (1.7,1.5) on the top edge.
                    case UnfilledCornerAttachPos.LeftDown: return new Vector2(0, heightM);
                    case UnfilledCornerAttachPos.LeftUp: return new Vector2(widthM, 0);
                    case UnfilledCornerAttachPos.RightUp: return new Vector2(0, -heightM);
                    case UnfilledCornerAttachPos.RightDown: return new Vector2(-widthM, 0);
                    default: return Vector2.zero;
                }
            }
        }
    }
}
