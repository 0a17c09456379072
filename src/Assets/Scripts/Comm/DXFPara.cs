/*
 * Holds the section and cutting parameters of the frame, mullion, leaf and glass profiles: widths,
 * depths, offsets along the depth and extra cut lengths. Every value lives in a private millimetre
 * field, and each metre property multiplies it by 0.001 on read, so the two views cannot drift
 * apart. Like any struct, a fresh instance starts with every field at 0, and no setter checks its
 * input.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 型材截面(DXF)参数：外框、中梃、扇、玻璃的宽、厚、厚度方向偏移与下料加长。
    /// 以毫米设置，以米读取(M = MM / 1000)。是值类型，外框直接在自己的字段上逐项设置；
    /// 第 3、4 轨扇的偏移没有设置处，恒为 0。
    /// </summary>
    public struct DXFPara
    {
        /// <summary>
        /// Assigning a DXFPara copies every field, so changing a copy leaves the source untouched.
        /// Example: FrameWidthMM = 60 makes FrameWidthM read 0.06.
        /// </summary>
        private float frameWidthMM;
        /// <summary>外框型材宽(mm)</summary>
        public float FrameWidthMM
        {
            get { return frameWidthMM; }
            set { frameWidthMM = value; }
        }
        /// <summary>外框型材宽(m)</summary>
        public float FrameWidthM
        {
            // The factor 0.001f is not exact in binary floating point, so a metre value can differ
            // from the decimal figure in its last digits.
            get { return frameWidthMM * 0.001f; }
        }

        /// <summary>
        /// Depth pairs with the matching width to give a profile's section; FrameDepthMM = 80 reads
        /// as FrameDepthM 0.08.
        /// </summary>
        private float frameDepthMM;
        /// <summary>外框型材厚(mm)</summary>
        public float FrameDepthMM
        {
            get { return frameDepthMM; }
            set { frameDepthMM = value; }
        }
        /// <summary>外框型材厚(m)</summary>
        public float FrameDepthM
        {
            get { return frameDepthMM * 0.001f; }
        }

        /// <summary>
        /// Mullion values follow the same millimetre-in, metre-out pattern as the frame values
        /// above.
        /// </summary>
        private float mullionWidthMM;
        /// <summary>中梃型材宽(mm)</summary>
        public float MullionWidthMM
        {
            get { return mullionWidthMM; }
            set { mullionWidthMM = value; }
        }
        /// <summary>中梃型材宽(m)</summary>
        public float MullionWidthM
        {
            get { return mullionWidthMM * 0.001f; }
        }

        /// <summary>
        /// Mullion depth: 70 mm set here reads back through MullionDepthM as 0.07 m.
        /// </summary>
        private float mullionDepthMM;
        /// <summary>中梃型材厚(mm)</summary>
        public float MullionDepthMM
        {
            get { return mullionDepthMM; }
            set { mullionDepthMM = value; }
        }
        /// <summary>中梃型材厚(m)</summary>
        public float MullionDepthM
        {
            get { return mullionDepthMM * 0.001f; }
        }

        /// <summary>
        /// Leaf profile width and depth. Like every field here they stay 0 until set, and 0 reads
        /// as 0 in both views.
        /// </summary>
        private float leafWidthMM;
        /// <summary>扇型材宽(mm)</summary>
        public float LeafWidthMM
        {
            get { return leafWidthMM; }
            set { leafWidthMM = value; }
        }
        /// <summary>扇型材宽(m)</summary>
        public float LeafWidthM
        {
            get { return leafWidthMM * 0.001f; }
        }

        private float leafDepthMM;
        /// <summary>扇型材厚(mm)</summary>
        public float LeafDepthMM
        {
            get { return leafDepthMM; }
            set { leafDepthMM = value; }
        }
        /// <summary>扇型材厚(m)</summary>
        public float LeafDepthM
        {
            get { return leafDepthMM * 0.001f; }
        }

        /// <summary>
        /// This offset, like the leaf-into-mullion extra length further down, is offered only
        /// through millimetre properties.
        /// </summary>
        private float mullionDepthOffsetMM;
        /// <summary>中梃厚度方向偏移(mm)</summary>
        public float MullionDepthOffsetMM
        {
            get { return mullionDepthOffsetMM; }
            set { mullionDepthOffsetMM = value; }
        }

        /// <summary>
        /// General leaf offset along the depth; the per-track offsets for individual tracks come at
        /// the end of the struct.
        /// </summary>
        private float leafDepthOffsetMM;
        /// <summary>扇厚度方向偏移(mm)</summary>
        public float LeafDepthOffsetMM
        {
            get { return leafDepthOffsetMM; }
            set { leafDepthOffsetMM = value; }
        }
        /// <summary>扇厚度方向偏移(m)</summary>
        public float LeafDepthOffsetM
        {
            get { return leafDepthOffsetMM * 0.001f; }
        }

        /// <summary>
        /// Glass set in a leaf has its own depth, offset and extra length, separate from the
        /// fixed-glass values below.
        /// </summary>
        private float glassLeafDepthMM;
        /// <summary>扇玻璃厚(mm)</summary>
        public float GlassLeafDepthMM
        {
            get { return glassLeafDepthMM; }
            set { glassLeafDepthMM = value; }
        }
        /// <summary>扇玻璃厚(m)</summary>
        public float GlassLeafDepthM
        {
            get { return glassLeafDepthMM * 0.001f; }
        }

        /// <summary>
        /// Offset of leaf glass along the depth, independent of the leaf's own LeafDepthOffsetMM.
        /// </summary>
        private float glassLeafDepthOffsetMM;
        /// <summary>扇玻璃厚度方向偏移(mm)</summary>
        public float GlassLeafDepthOffsetMM
        {
            get { return glassLeafDepthOffsetMM; }
            set { glassLeafDepthOffsetMM = value; }
        }
        /// <summary>扇玻璃厚度方向偏移(m)</summary>
        public float GlassLeafDepthOffsetM
        {
            get { return glassLeafDepthOffsetMM * 0.001f; }
        }

        private float glassDepthMM;
        /// <summary>固定玻璃厚(mm)</summary>
        public float GlassDepthMM
        {
            get { return glassDepthMM; }
            set { glassDepthMM = value; }
        }
        /// <summary>固定玻璃厚(m)</summary>
        public float GlassDepthM
        {
            get { return glassDepthMM * 0.001f; }
        }

        /// <summary>
        /// No setter limits the sign, so a negative offset is kept as given and reads as a negative
        /// metre value, e.g. −5 mm gives −0.005 m.
        /// </summary>
        private float glassDepthOffsetMM;
        /// <summary>固定玻璃厚度方向偏移(mm)</summary>
        public float GlassDepthOffsetMM
        {
            get { return glassDepthOffsetMM; }
            set { glassDepthOffsetMM = value; }
        }
        /// <summary>固定玻璃厚度方向偏移(m)</summary>
        public float GlassDepthOffsetM
        {
            get { return glassDepthOffsetMM * 0.001f; }
        }

        /// <summary>
        /// Hinge offset along the depth, scaled the same way: 12 mm gives 0.012 m.
        /// </summary>
        private float hingeDepthOffsetMM;
        /// <summary>合页厚度方向偏移(mm)</summary>
        public float HingeDepthOffsetMM
        {
            get { return hingeDepthOffsetMM; }
            set { hingeDepthOffsetMM = value; }
        }
        /// <summary>合页厚度方向偏移(m)</summary>
        public float HingeDepthOffsetM
        {
            get { return hingeDepthOffsetMM * 0.001f; }
        }

        /// <summary>
        /// Extra cut lengths start here. Each is a plain addend stored in millimetres;
        /// AddFrameLengthMM = 5 gives AddFrameLengthM 0.005.
        /// </summary>
        private float addFrameLengthMM;
        /// <summary>外框型材加长(mm)</summary>
        public float AddFrameLengthMM
        {
            get { return addFrameLengthMM; }
            set { addFrameLengthMM = value; }
        }
        /// <summary>外框型材加长(m)</summary>
        public float AddFrameLengthM
        {
            get { return addFrameLengthMM * 0.001f; }
        }

        private float addMullionLengthMM;
        /// <summary>中梃型材加长(mm)</summary>
        public float AddMullionLengthMM
        {
            get { return addMullionLengthMM; }
            set { addMullionLengthMM = value; }
        }
        /// <summary>中梃型材加长(m)</summary>
        public float AddMullionLengthM
        {
            get { return addMullionLengthMM * 0.001f; }
        }

        private float addLeafLengthMM;
        /// <summary>扇型材加长(mm)</summary>
        public float AddLeafLengthMM
        {
            get { return addLeafLengthMM; }
            set { addLeafLengthMM = value; }
        }
        /// <summary>扇型材加长(m)</summary>
        public float AddLeafLengthM
        {
            get { return addLeafLengthMM * 0.001f; }
        }

        /// <summary>
        /// Extra length for a mullion where it enters the frame, kept apart from the general
        /// mullion addition above.
        /// </summary>
        private float addMullionFrameLengthMM;
        /// <summary>中梃插外框加长(mm)</summary>
        public float AddMullionFrameLengthMM
        {
            get { return addMullionFrameLengthMM; }
            set { addMullionFrameLengthMM = value; }
        }
        /// <summary>中梃插外框加长(m)</summary>
        public float AddMullionFrameLengthM
        {
            get { return addMullionFrameLengthMM * 0.001f; }
        }

        /// <summary>
        /// Extra length for the leaf frame, separate from AddLeafLengthMM.
        /// </summary>
        private float addLeafFrameLengthMM;
        /// <summary>扇框加长(mm)</summary>
        public float AddLeafFrameLengthMM
        {
            get { return addLeafFrameLengthMM; }
            set { addLeafFrameLengthMM = value; }
        }
        /// <summary>扇框加长(m)</summary>
        public float AddLeafFrameLengthM
        {
            get { return addLeafFrameLengthMM * 0.001f; }
        }

        private float addLeafMullionLengthMM;
        /// <summary>扇插中梃加长(mm)</summary>
        public float AddLeafMullionLengthMM
        {
            get { return addLeafMullionLengthMM; }
            set { addLeafMullionLengthMM = value; }
        }

        private float addGlassLeafLengthMM;
        /// <summary>扇玻璃加长(mm)</summary>
        public float AddGlassLeafLengthMM
        {
            get { return addGlassLeafLengthMM; }
            set { addGlassLeafLengthMM = value; }
        }
        /// <summary>扇玻璃加长(m)</summary>
        public float AddGlassLeafLengthM
        {
            get { return addGlassLeafLengthMM * 0.001f; }
        }

        /// <summary>
        /// Fixed-glass extra length, the counterpart of AddGlassLeafLengthMM for glass in a leaf.
        /// </summary>
        private float addGlassFrameLengthMM;
        /// <summary>固定玻璃加长(mm)</summary>
        public float AddGlassFrameLengthMM
        {
            get { return addGlassFrameLengthMM; }
            set { addGlassFrameLengthMM = value; }
        }
        /// <summary>固定玻璃加长(m)</summary>
        public float AddGlassFrameLengthM
        {
            get { return addGlassFrameLengthMM * 0.001f; }
        }

        /// <summary>
        /// Track offsets are numbered from 0 in code while the comments count tracks from 1. For
        /// example, Leaf1WayDepthOffsetMM = 30 sets the second track, which reads as 0.03 m.
        /// </summary>
        private float leaf0WayDepthOffsetMM;
        /// <summary>第 1 轨扇厚度方向偏移(mm)</summary>
        public float Leaf0WayDepthOffsetMM
        {
            get { return leaf0WayDepthOffsetMM; }
            set { leaf0WayDepthOffsetMM = value; }
        }
        /// <summary>第 1 轨扇厚度方向偏移(m)</summary>
        public float Leaf0WayDepthOffsetM
        {
            get { return leaf0WayDepthOffsetMM * 0.001f; }
        }

        private float leaf1WayDepthOffsetMM;
        /// <summary>第 2 轨扇厚度方向偏移(mm)</summary>
        public float Leaf1WayDepthOffsetMM
        {
            get { return leaf1WayDepthOffsetMM; }
            set { leaf1WayDepthOffsetMM = value; }
        }
        /// <summary>第 2 轨扇厚度方向偏移(m)</summary>
        public float Leaf1WayDepthOffsetM
        {
            get { return leaf1WayDepthOffsetMM * 0.001f; }
        }

        private float leaf2WayDepthOffsetMM;
        /// <summary>第 3 轨扇厚度方向偏移(m)</summary>
        public float Leaf2WayDepthOffsetM
        {
            get { return leaf2WayDepthOffsetMM * 0.001f; }
        }

        private float leaf3WayDepthOffsetMM;
        /// <summary>第 4 轨扇厚度方向偏移(m)</summary>
        public float Leaf3WayDepthOffsetM
        {
            get { return leaf3WayDepthOffsetMM * 0.001f; }
        }
    }
}
