/*
 * Computes and displays a dimension label for the segment P1M–P2M. CalVertices builds two
 * three-point polylines that run from the measured extent out to an offset row and stop short of
 * the centre, leaving a gap of InfoLabelTextWidth for the value text at CenterPos. Horizontal
 * directions fill LLineArray and RLineArray, and vertical ones fill BLineArray and TLineArray.
 * UpdateLabel only stores rounded endpoints, so ReCal must follow it. ReCal recomputes the points
 * and pushes them, by child name, to the attached object's LineRenderers and CValue TextMesh.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class InfoLabel : CCBase
    {
        #region Constructor
        public InfoLabel(Vector2 _p1, Vector2 _p2, InfoLabelType infoLabelType, InfoLabelDirection infoLabelDirection)
        {
            TypeName = "InfoLabel";
            P1M = _p1;
            P2M = _p2;
            _infoType = infoLabelType;
            _infoDir = infoLabelDirection;
            // All four arrays get three points before CalVertices writes into them in place; each
            // direction fills only one pair, so the other pair stays at Vector3.zero.
            LLineArray = new Vector3[3];
            RLineArray = new Vector3[3];
            BLineArray = new Vector3[3];
            TLineArray = new Vector3[3];
            CalVertices();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Shared z for every label point, keeping lines and text just off the z = 0 plane; where
        /// P1M3 itself is the base point, this is added to P1M3's own z.
        /// </summary>
        private static float zPos = -0.001f;

        public InfoLabelType _infoType;

        public InfoLabelDirection _infoDir;

        public Vector3[] LLineArray;

        public Vector3[] RLineArray;

        public Vector3[] TLineArray;

        public Vector3[] BLineArray;

        public Vector3 CenterPos;

        /// <summary>
        /// These are signed spans, not magnitudes: WidthM is negative when P2M lies left of P1M,
        /// and HeightM is negative when P2M lies below it.
        /// </summary>
        public override float WidthM
        {
            get
            {
                return this.P2M.x - this.P1M.x;
            }
        }

        public override float HeightM
        {
            get
            {
                return this.P2M.y - this.P1M.y;
            }
        }

        public Vector2 PosOffset2M
        {
            get
            {
                return (this.P2M + this.P1M) * 0.5f;
            }
        }

        public Vector2 PosOffset3M
        {
            get
            {
                return new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }

        /// <summary>
        /// Unsigned straight-line length, e.g. P1M (0,0) and P2M (0.3,0.4) give 0.5; ReCal displays
        /// the signed axis span instead.
        /// </summary>
        public float Value
        {
            get
            {
                return Vector2.Distance(this.P1M, this.P2M);
            }
        }

        #endregion
        #region 功能
        public void CalVertices()
        {

            if (_infoDir == InfoLabelDirection.HorizentalDown)
            {
                // Rows stack away from the segment by InfoLabelBase + type index × InfoLabelWidth;
                // with, say, base 0.1, width 0.2, type index 1 and P1M.y = 0, the row sits at y =
                // -0.3.
                float labelOffset = this.P1M3.y - (VirtualCCHelper.InfoLabelBase + (int)_infoType * VirtualCCHelper.InfoLabelWidth);
                // Left polyline goes down from P1, inset by half the line width so the stroke
                // stays inside the extent, then along the row, and stops half a text width short
                // of the midpoint.
                this.LLineArray[0] = this.P1M3 + new Vector3(VirtualCCHelper.InfoLabelLineWidth * 0.5f, 0, zPos);
                this.LLineArray[1] = new Vector3(P1M3.x + VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.LLineArray[2] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f - VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);

                // Right polyline mirrors the left: it starts half a text width past the midpoint
                // and drops back to P1M.y, not P2M.y, at the P2 end.
                this.RLineArray[0] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f + VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[1] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[2] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, this.P1M.y, zPos);
                CenterPos = new Vector3((this.P1M.x + this.P2M.x) * 0.5f, labelOffset, zPos);
            }
            else if (_infoDir == InfoLabelDirection.HorizentalUp)
            {
                // Same layout above the segment: the row sits above P2M.y, and both polylines
                // return to P2M.y.
                float labelOffset = this.P2M3.y + (VirtualCCHelper.InfoLabelBase + (int)_infoType * VirtualCCHelper.InfoLabelWidth);
                this.LLineArray[0] = new Vector3(P1M3.x + VirtualCCHelper.InfoLabelLineWidth * 0.5f, P2M3.y, zPos);
                this.LLineArray[1] = new Vector3(P1M3.x + VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.LLineArray[2] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f - VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);

                this.RLineArray[0] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f + VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[1] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[2] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, this.P2M.y, zPos);
                CenterPos = new Vector3((this.P1M.x + this.P2M.x) * 0.5f, labelOffset, zPos);
            }
            else if (_infoDir == InfoLabelDirection.VerticalRight)
            {
                // Vertical layout builds bottom and top polylines out to a column right of P2M.x,
                // with the text gap centred on the segment's mid y.
                float labelOffset = this.P2M3.x + (VirtualCCHelper.InfoLabelBase + (int)_infoType * VirtualCCHelper.InfoLabelWidth);

                this.BLineArray[0] = new Vector3(P2M3.x, P1M3.y + VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.BLineArray[1] = new Vector3(labelOffset, P1M3.y + VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.BLineArray[2] = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f - VirtualCCHelper.InfoLabelTextWidth * 0.5f, zPos);

                this.TLineArray[0] = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f + VirtualCCHelper.InfoLabelTextWidth * 0.5f, zPos);
                this.TLineArray[1] = new Vector3(labelOffset, P2M3.y - VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.TLineArray[2] = new Vector3(P2M3.x, P2M3.y - VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                CenterPos = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f, zPos);
            }
            else if (_infoDir == InfoLabelDirection.VerticalLeft)
            {
                // Column lies left of P1M.x, and both polylines start and end at P1M.x.
                float labelOffset = this.P1M3.x - (VirtualCCHelper.InfoLabelBase + (int)_infoType * VirtualCCHelper.InfoLabelWidth);

                this.BLineArray[0] = new Vector3(P1M3.x, P1M3.y + VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.BLineArray[1] = new Vector3(labelOffset, P1M3.y + VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.BLineArray[2] = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f - VirtualCCHelper.InfoLabelTextWidth * 0.5f, zPos);

                this.TLineArray[0] = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f + VirtualCCHelper.InfoLabelTextWidth * 0.5f, zPos);
                this.TLineArray[1] = new Vector3(labelOffset, P2M3.y - VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                this.TLineArray[2] = new Vector3(P1M3.x, P2M3.y - VirtualCCHelper.InfoLabelLineWidth * 0.5f, zPos);
                CenterPos = new Vector3(labelOffset, (this.P1M.y + this.P2M.y) * 0.5f, zPos);
            }
            else
            {
                // Any other direction is laid out exactly as HorizentalDown.
                float labelOffset = this.P1M3.y - (VirtualCCHelper.InfoLabelBase + (int)_infoType * VirtualCCHelper.InfoLabelWidth);
                this.LLineArray[0] = this.P1M3 + new Vector3(VirtualCCHelper.InfoLabelLineWidth * 0.5f, 0, zPos);
                this.LLineArray[1] = new Vector3(P1M3.x + VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.LLineArray[2] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f - VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);

                this.RLineArray[0] = new Vector3((this.P1M.x + this.P2M.x) * 0.5f + VirtualCCHelper.InfoLabelTextWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[1] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, labelOffset, zPos);
                this.RLineArray[2] = new Vector3(P2M.x - VirtualCCHelper.InfoLabelLineWidth * 0.5f, this.P1M.y, zPos);
                CenterPos = new Vector3((this.P1M.x + this.P2M.x) * 0.5f, labelOffset, zPos);
            }
        }

        public void UpdateLabel(Vector2 _p1, Vector2 _p2)
        {
            // Endpoints are rounded through RoundM and stored only; the point arrays and children
            // stay stale until ReCal runs.
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }
        public override void ReCal()
        {

            // Points are recomputed even when nothing is attached, so the arrays and CenterPos
            // stay current.
            CalVertices();
            if (this.AttachObject == null)
            {
                return;
            }
            // Children are matched by exact name; a missing name is simply not updated, and a
            // child without a LineRenderer is skipped.
            for (int i = 0; i < this.AttachObject.transform.childCount; i++)
            {
                if ((this.AttachObject.transform.GetChild(i)).name == "LLine")
                {
                    LineRenderer lr = this.AttachObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(LLineArray);
                    }
                }
                else if (this.AttachObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer lr = this.AttachObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(RLineArray);
                    }
                }
                else if (this.AttachObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer lr = this.AttachObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(TLineArray);
                    }
                }
                else if (this.AttachObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer lr = this.AttachObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(BLineArray);
                    }
                }
                else if (this.AttachObject.transform.GetChild(i).name == "CValue")
                {
                    (this.AttachObject.transform.GetChild(i)).transform.position = CenterPos;
                    // The shown number is the signed axis span in millimetres (x for horizontal
                    // directions, y for vertical), rounded by RoundMM and formatted with
                    // MMAccuracy; the CValue child is expected to carry a TextMesh.
                    float infoLabelValue = 0;
                    if (_infoDir == InfoLabelDirection.HorizentalDown || _infoDir == InfoLabelDirection.HorizentalUp)
                    {
                        infoLabelValue = VirtualCCHelper.RoundMM(P2MM.x - P1MM.x);
                    }
                    else if (_infoDir == InfoLabelDirection.VerticalLeft || _infoDir == InfoLabelDirection.VerticalRight)
                    {
                        infoLabelValue = VirtualCCHelper.RoundMM(P2MM.y - P1MM.y);
                    }
                    else
                    {
                        infoLabelValue = VirtualCCHelper.RoundMM(P2MM.x - P1MM.x);
                    }
                    (this.AttachObject.transform.GetChild(i).transform).GetComponent<TextMesh>().text = infoLabelValue.ToString(VirtualCCHelper.MMAccuracy);
                }
            }
        }

        #endregion
    }

}
