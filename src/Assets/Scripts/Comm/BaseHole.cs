/*
 * Describes one hole cut in a glass pane: the corner it is measured from, whether it is round or
 * rectangular, and its offset from that corner. The offset is stored in metres and also exposed in
 * millimetres, and the render object is kept alongside. CircleHole derives from it to add a
 * radius.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃上的孔洞。位置是从所靠的玻璃角向内的偏移(m)：AttachPt 0 左下、1 左上、2 右下、3 右上
    /// (见 Glass.GetHolePosM)；HoleType 0 圆孔、1 矩形孔。
    /// </summary>
    public class BaseHole
    {
        protected int attachPt;
        protected int holeType;
        protected Vector2 offsetM;

        /// <summary>渲染对象</summary>
        public GameObject AttachObject;

        public BaseHole(int _attachPt, int _holeType, Vector2 _offsetM)
        {
            attachPt = _attachPt;
            holeType = _holeType;
            offsetM = _offsetM;
        }

        /// <summary>所靠的玻璃角</summary>
        public int AttachPt
        {
            get { return attachPt; }
            set { attachPt = value; }
        }

        /// <summary>0 圆孔，1 矩形孔</summary>
        public int HoleType
        {
            get { return holeType; }
            set { holeType = value; }
        }

        /// <summary>偏移(m)</summary>
        public Vector2 OffsetM
        {
            get { return offsetM; }
            set { offsetM = value; }
        }

        /// <summary>偏移(mm)</summary>
        public Vector2 OffsetMM
        {
            // Millimetre view of the stored metre offset: (0.05, 0.12) m reads as (50, 120) mm,
            // and setting (50, 120) stores (0.05, 0.12).
            get { return offsetM * 1000; }
            set { offsetM = value * 0.001f; }
        }
    }
}
