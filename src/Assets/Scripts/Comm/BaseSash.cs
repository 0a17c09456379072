/*
 * Lays out a sliding sash as a row of overlapping leaves along the x axis between P1M and P2M,
 * driven by a hyphen-separated pattern string in _pathWayType. In ReCalSash, each two-digit token
 * becomes a glass or screen SashLeaf placed left to right, overlapping its neighbour by
 * _leafWidthM wherever the second digit changes; each three-digit token becomes an extra leaf over
 * an earlier leaf named by its last digit. ReCalSash rebuilds _sashElementList from the pattern,
 * while UpdateLeaf (reached through UpdateSize) resizes the existing leaves in place, so the list
 * must already match the pattern before UpdateLeaf runs. Both use the same slot-width formula and
 * take each leaf's end point from per-pattern tables for three- and four-slot layouts. ReCal
 * pushes the shared BarJoinType down to every leaf and has each one recalculate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Pairs one leaf object with its sash kind; BaseSash keeps these in an ordered list whose
    /// positions match the tokens of its pattern string.
    /// </summary>
    public struct SashElement
    {
        /// <summary>
        /// Every SashElement built in BaseSash is given 1 here.
        /// </summary>
        public int _length;
        public SashType _sashType;
        /// <summary>
        /// Held as the CCBase base type; BaseSash casts it back to SashLeaf or ScreenLeaf, choosing
        /// by the TypeName string the leaf reports.
        /// </summary>
        public Assets.Scripts.Interface.CCBase _sashLeaf;

        /// <summary>
        /// Shortcut for a glass leaf: the kind is fixed to GlassSash.
        /// </summary>
        public SashElement(int length, SashLeaf sashLeaf)
        {
            this._length = length;
            this._sashType = SashType.GlassSash;
            this._sashLeaf = sashLeaf;
        }
        /// <summary>
        /// General form, used when the caller picks the kind, including SashType.Null for
        /// ScreenLeaf entries.
        /// </summary>
        public SashElement(int length, SashType sashType, Assets.Scripts.Interface.CCBase sashLeaf)
        {
            this._length = length;
            this._sashType = sashType;
            this._sashLeaf = sashLeaf;
        }
    }
    /// <summary>
    /// A composite frame element that owns its leaves: sizing and recalculation requests arriving
    /// through the CCBase overrides are passed on to the leaves in _sashElementList.
    /// </summary>
    public class BaseSash : Assets.Scripts.Interface.CCBase
    {
        public Vector2 _arrowP1M;
        public Vector2 _arrowP2M;
        /// <summary>
        /// Number of slots the span is divided into. It is the divisor in each leaf's width, marks
        /// which token is pinned to P2M, and selects the three- or four-slot end-point table.
        /// </summary>
        int _count;
        /// <summary>
        /// Layout pattern, split on '-'. A two-digit token makes a leaf: its first digit goes to
        /// the leaf's fourth constructor argument and its second digit decides overlap. A
        /// three-digit token's middle digit is the new leaf's third argument, and its last digit is
        /// the list position of an earlier leaf whose bounds it copies.
        /// </summary>
        public string _pathWayType;

        /// <summary>
        /// Join type shared by all leaves: ReCalSash passes it to each new SashLeaf, and ReCal
        /// copies it into every leaf before recalculating.
        /// </summary>
        BarJoinType barJoinType = BarJoinType.Straight45;
        public BarJoinType BarJoinType { get => barJoinType; set => barJoinType = value; }
        /// <summary>
        /// Open direction handed to the ScreenLeaf that ReCalSash creates for the patterns
        /// "01-10-200" and "00-11-201"; SetOpenWay sets it for those patterns.
        /// </summary>
        public LeafOpenWay _leafOpenWay;
        /// <summary>
        /// Overlap between neighbouring leaves. It widens each slot in the perLength formula and
        /// shifts a leaf's start left where an overlap occurs.
        /// </summary>
        public float _leafWidthM;
        /// <summary>
        /// Entry i corresponds to token i of _pathWayType; UpdateLeaf and the three-digit tokens
        /// both address leaves by that position.
        /// </summary>
        public List<SashElement> _sashElementList;
        /// <summary>
        /// Kind given to leaves that ReCalSash builds from two-digit tokens: ScreenSash stays
        /// ScreenSash and any other value gives GlassSash. The constructor's string argument does
        /// not assign this field.
        /// </summary>
        public SashType sashType;

        /// <summary>
        /// Starts with the default two-slot pattern "00-11" and builds both leaves at once, so
        /// UpdateLeaf can run without a prior ReCalSash. Any sashType string other than
        /// "ScreenSash" produces glass leaves.
        /// </summary>
        public BaseSash(Vector2 _p1, Vector2 _p2,float leafWidthM, string sashType)
        {
            // ReCal identifies leaves by this kind of TypeName string rather than by runtime type.
            this.TypeName = "BaseSash";
            this.P1M = _p1;
            this.P2M = _p2;

            // Count and pattern are set together here, as SetCount(2) would set them, so the two
            // leaves below line up with the tokens "00" and "11".
            this._count = 2;
            this._pathWayType = "00-11";
            this._leafWidthM = leafWidthM;
            this._sashElementList = new List<SashElement>();
            // The left leaf runs from P1M to half a leaf width past the midpoint, and the right
            // leaf starts half a leaf width before it, so they overlap by _leafWidthM. With P1M
            // (0,0), P2M (2,1.5) and width 0.05, the left leaf spans x 0 to 1.025 with end point
            // (0.975,0). These values agree with what UpdateLeaf computes for "00-11".
            this._sashElementList.Add(new SashElement(1, sashType == "ScreenSash" ? SashType.ScreenSash : SashType.GlassSash,
                new SashLeaf(this.P1M,
                new Vector2(0.5f *(P1M.x + P2M.x)+ _leafWidthM*0.5f, P2M.y),
                0, 0, LeafOpenWay.RigthPush,BarJoinType.Straight45,
                new Vector2(0.5f * (P1M.x + P2M.x)- _leafWidthM * 0.5f, P1M.y),
                _leafWidthM)));
            // The right leaf spans x 0.975 to 2 with end point P1M. Its LeftPush and the left
            // leaf's RigthPush are the same open ways ReCalSash gives the last and first leaves.
            this._sashElementList.Add(new SashElement(1, sashType == "ScreenSash" ? SashType.ScreenSash : SashType.GlassSash,
                new SashLeaf(new Vector2(0.5f * (P1M.x + P2M.x) - _leafWidthM * 0.5f, P1M.y),
                this.P2M,
                1, 1, LeafOpenWay.LeftPush, BarJoinType.Straight45, this.P1M, _leafWidthM)));
        }
        /// <summary>
        /// Setting Count changes only the count and pattern; the leaves are not rebuilt. Call
        /// ReCalSash before UpdateLeaf, or the list may be shorter than the new pattern.
        /// </summary>
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                this.SetCount(value);
            }
        }
        /// <summary>
        /// Maps 2, 3 and 4 to their default patterns. Any other value updates _count but keeps the
        /// previous pattern, so the pattern and the count can then disagree.
        /// </summary>
        private void SetCount(int count)
        {
            if (count == 2)
            {
                this._pathWayType = "00-11";
            }
            else if (count == 3)
            {
                this._pathWayType = "00-11-20";
            }
            else if (count == 4)
            {
                this._pathWayType = "00-11-21-30";
            }
            this._count = count;
        }
        /// <summary>
        /// Resizes the existing leaves in place to fill the span between the rounded points. It
        /// uses the same placement rules as ReCalSash but creates no objects and changes no open
        /// ways. Token position i goes straight to _sashElementList[i], so the list must hold at
        /// least as many entries as the pattern has tokens, or the indexer throws.
        /// </summary>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2)
        {
            // Rounding happens before both layout passes, so perLength and every end-point table
            // read the rounded P1M and P2M.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
            // An empty pattern splits into one empty token, which neither branch handles, so no
            // leaf is touched.
            string[] leafArray = this._pathWayType.Split('-');
            int linecount = 0;
            int lastEndIndex = -1;
            // The first pass counts overlap seams. Each two-digit token after the first adds one
            // if its second digit differs from the previous two-digit token's. Three-digit tokens
            // are skipped and do not reset the comparison. For "00-11-20" the digits 0,1,0 give 2;
            // for "00-10-21" they give 1.
            for (int i = 0; i < leafArray.Length; i++)
            {
                if (leafArray[i].Length == 2)
                {
                    int endIndex = int.Parse(leafArray[i].Substring(1, 1));
                    // The i != 0 test stops the first token from counting; lastEndIndex starts at
                    // -1, so it would otherwise always differ.
                    if (endIndex != lastEndIndex && i != 0)
                    {
                        linecount++;
                    }
                    lastEndIndex = endIndex;
                }
            }
            // Each slot is widened so that, after the overlaps, the leaves still cover the span
            // exactly. With span 3, width 0.05 and "00-11-20": (3 + 0.05 * 2) / 3 = 1.0333. A
            // Count of 0 gives an infinite float here rather than an exception.
            float perLength = (this.P2M.x - this.P1M.x + this._leafWidthM * linecount) / this._count;
            int lastEndIndex1 = -1;
            Vector2 plastP2M = Vector2.zero;
            // The second pass places the two-digit leaves left to right, carrying the previous
            // leaf's right edge in plastP2M, and then fits each copy token to its source.
            for (int i = 0; i < leafArray.Length; i++)
            {
                if (leafArray[i].Length == 2)
                {
                    int endIndex = int.Parse(leafArray[i].Substring(1, 1));
                    Vector2 p1 = new Vector2(plastP2M.x, P1M.y);
                    // A leaf starts where the previous one ended, pulled left by one leaf width
                    // when its second digit differs from the previous leaf's. Tracing
                    // "00-11-21-30" over span 4 with width 0.05 and perLength 1.025: leaf 0 spans
                    // 0 to 1.025 and leaf 1 starts at 0.975. Leaf 2 starts at 2.0, exactly where
                    // leaf 1 ends, since both carry digit 1. Leaf 3 starts at 2.975 and ends at 4.
                    if (endIndex != lastEndIndex1)
                    {
                        p1 = p1 - new Vector2(_leafWidthM, 0);
                    }
                    // The first leaf is pinned to P1M, discarding the shift, which a two-digit
                    // first token always triggers because lastEndIndex1 starts at -1.
                    if (i == 0)
                    {
                        p1 = this.P1M;
                    }
                    Vector2 p2 = new Vector2(p1.x + perLength, P2M.y);
                    // The token at position _count - 1 is pinned to P2M, so the last leaf ends
                    // exactly on the frame edge despite float error. This picks the last real leaf
                    // only while two-digit tokens come first, as they do in every pattern listed
                    // in the end-point tables.
                    if (i == _count - 1)
                    {
                        p2 = this.P2M;
                    }
                    // Only the x of plastP2M is read by the next leaf.
                    plastP2M = p2;
                    // Default end point for two-slot layouts: P2M.x - perLength for the first leaf
                    // and P1M for the last. With span 2 and perLength 1.025 this is x 0.975, the
                    // value the constructor uses.
                    Vector2 Endp1 = new Vector2(P2M.x - perLength, this.P1M.y);
                    if(i == _count - 1)
                    {
                        Endp1 = new Vector2(P1M.x, this.P1M.y);
                    }
                    // For three or four slots the default is replaced by the pattern's table
                    // entry, which is Vector2.zero when the pattern or index is not listed.
                    if (this._count == 3)
                    {
                        Endp1 = GetEndPointThree(i, perLength);
                    }
                    else if (this._count == 4)
                    {
                        Endp1 = GetEndPointFour(i, perLength);
                    }
                    // SashElement is a struct, so the list entry itself is not modified; the
                    // change goes through the leaf reference it holds.
                    this._sashElementList[i]._sashLeaf.UpdateSize(p1, p2, Endp1);
                    // Updated only for two-digit tokens, so a copy token placed between leaves has
                    // no effect on the overlap decision.
                    lastEndIndex1 = endIndex;
                }
                else if (leafArray[i].Length == 3)
                {
                    // The last digit names the earlier leaf to copy; that leaf was already resized
                    // in this loop, so the copy gets its new bounds. Only the two-point UpdateSize
                    // is called, so a copy's end point is not recomputed here.
                    int startSashIndex = int.Parse(leafArray[i].Substring(2, 1));
                    this._sashElementList[i]._sashLeaf.UpdateSize(
                        this._sashElementList[startSashIndex]._sashLeaf.P1M, this._sashElementList[startSashIndex]._sashLeaf.P2M);
                }
            }
        }
        /// <summary>
        /// Resizing the sash means laying out all leaves again; the incoming points are rounded
        /// inside UpdateLeaf.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            this.UpdateLeaf(_p1, _p2);
        }
        /// <summary>
        /// Rebuilds every leaf from the pattern, assigning open ways and kinds. Call it after
        /// changing Count or _pathWayType so the list length matches the tokens. It uses P1M and
        /// P2M as they stand, without the rounding UpdateLeaf applies.
        /// </summary>
        public void ReCalSash()
        {
            // Because the list is cleared first, a three-digit token can only refer to leaves
            // added earlier in this loop. A last digit that points at its own position or a later
            // one throws from the list indexer.
            this._sashElementList.Clear();
            string[] leafArray = this._pathWayType.Split('-');
            int linecount = 0;
            int lastEndIndex = -1;
            // Same seam count and slot width as in UpdateLeaf, so a rebuild and a later resize
            // place the leaves identically.
            for (int i = 0; i < leafArray.Length; i++)
            {
                if (leafArray[i].Length == 2)
                {
                    int endIndex = int.Parse(leafArray[i].Substring(1, 1));
                    if (endIndex != lastEndIndex && i != 0)
                    {
                        linecount++;
                    }
                    lastEndIndex = endIndex;
                }
            }
            float perLength = (this.P2M.x - this.P1M.x + this._leafWidthM * linecount) / this._count;
            int lastEndIndex1 = -1;
            Vector2 plastP2M = Vector2.zero;
            for (int i = 0; i < leafArray.Length; i++)
            {
                if (leafArray[i].Length == 2)
                {

                    // Middle leaves get LeftRigthPush; the first and last leaves are overridden
                    // below. With a single slot, the first leaf also counts as last and ends up
                    // LeftPush.
                    LeafOpenWay leafOpenWay = LeafOpenWay.LeftRigthPush;
                    // The first digit becomes the leaf's fourth constructor argument; copy tokens
                    // fill that same argument from their source leaf's GlassPosId.
                    int startIndex = int.Parse(leafArray[i].Substring(0, 1));
                    int endIndex = int.Parse(leafArray[i].Substring(1, 1));
                    Vector2 p1 = new Vector2(plastP2M.x, P1M.y);
                    if (endIndex != lastEndIndex1)
                    {
                        p1 = p1 - new Vector2(_leafWidthM, 0);
                    }
                    if (i == 0)
                    {
                        leafOpenWay = LeafOpenWay.RigthPush;
                        // In the two-slot pattern "00-11-201" the first leaf gets no open way, and
                        // its copy token adds a ScreenLeaf over leaf 1.
                        if (this._pathWayType == "00-11-201")
                        {
                            leafOpenWay = LeafOpenWay.None;
                        }
                        p1 = this.P1M;
                    }
                    Vector2 p2 = new Vector2(p1.x + perLength, P2M.y);
                    if (i == _count - 1)
                    {
                        leafOpenWay = LeafOpenWay.LeftPush;
                        // Mirror case: in "01-10-200" the last leaf gets no open way, and the
                        // ScreenLeaf covers leaf 0.
                        if (this._pathWayType == "01-10-200")
                        {
                            leafOpenWay = LeafOpenWay.None;
                        }
                        p2 = this.P2M;
                    }
                    plastP2M = p2;
                    // The end point follows the same rules as in UpdateLeaf, so a rebuild and a
                    // resize agree.
                    Vector2 Endp1 = new Vector2(P2M.x - perLength, P1M.y);
                    if (i == _count - 1)
                    {
                        Endp1 =  new Vector2(P1M.x, P1M.y);
                    }
                    if (this._count == 3)
                    {
                        Endp1 = GetEndPointThree(i, perLength);
                    }else if(this._count == 4)
                    {
                        Endp1 = GetEndPointFour(i, perLength);
                    }
                    // Only a ScreenSash field value yields screen leaves; every other value,
                    // including Null, yields glass.
                    this._sashElementList.Add(new SashElement(1, sashType == SashType.ScreenSash ? SashType.ScreenSash : SashType.GlassSash,
                        new SashLeaf(p1, p2, endIndex, startIndex, leafOpenWay, BarJoinType, Endp1, _leafWidthM)));
                    lastEndIndex1 = endIndex;
                }
                else if (leafArray[i].Length == 3)
                {
                    // The middle digit of a copy token goes into the third constructor argument,
                    // the place where two-digit leaves receive their second digit.
                    int startIndex = int.Parse(leafArray[i].Substring(1, 1));

                    int startSashIndex = int.Parse(leafArray[i].Substring(2, 1));
                    Vector2 Endp1 = Vector2.zero;
                    if (this._count == 2)
                    {
                        // With two slots, the copy reuses the source leaf's stored end point. The
                        // cast holds because two-digit tokens only ever create SashLeaf.
                        Endp1 = ((SashLeaf)this._sashElementList[startSashIndex]._sashLeaf).EndP1M;
                    }
                    else  if (this._count == 3)
                    {
                        Endp1 = GetEndPointThree(i, perLength);
                    }
                    else if (this._count == 4)
                    {
                        Endp1 = GetEndPointFour(i, perLength);
                    }
                    // These two patterns add a ScreenLeaf of kind Null with the open way from
                    // _leafOpenWay; the Endp1 computed above is not passed to it.
                    if (this._pathWayType == "01-10-200" || this._pathWayType == "00-11-201")
                    {
                        this._sashElementList.Add(new SashElement(1, SashType.Null,
                            new ScreenLeaf(this._sashElementList[startSashIndex]._sashLeaf.P1M,
                            this._sashElementList[startSashIndex]._sashLeaf.P2M,
                            this._leafOpenWay, this._leafWidthM)));
                    }
                    else
                    {
                        // Every other copy token makes a ScreenSash SashLeaf over its source. It
                        // takes the source's bounds, GlassPosId and open way, so the screen
                        // matches the leaf it copies.
                        this._sashElementList.Add(new SashElement(1, SashType.ScreenSash,
                            new SashLeaf(this._sashElementList[startSashIndex]._sashLeaf.P1M,
                            this._sashElementList[startSashIndex]._sashLeaf.P2M,
                            startIndex, ((SashLeaf)this._sashElementList[startSashIndex]._sashLeaf).GlassPosId,
                            ((SashLeaf)this._sashElementList[startSashIndex]._sashLeaf).LeafOpenWay,
                            BarJoinType,
                            Endp1, _leafWidthM)));
                    }
                }
            }
        }
        /// <summary>
        /// Copies BarJoinType into each leaf and has it recalculate; run it after changing
        /// BarJoinType or rebuilding the leaves. Leaves whose TypeName is neither "SashLeaf" nor
        /// "ScreenLeaf" are skipped.
        /// </summary>
        public override void ReCal()
        {
            this._sashElementList.ForEach(x =>
            {
                // Dispatch is by TypeName string, so a leaf reporting any other name receives
                // neither the join type nor a ReCal call.
                if (x._sashLeaf.TypeName == "SashLeaf")
                {
                    ((SashLeaf)x._sashLeaf)._frameJoinType = this.BarJoinType; ((SashLeaf)x._sashLeaf).ReCal();
                }
                else if (x._sashLeaf.TypeName == "ScreenLeaf")
                {
                    ((ScreenLeaf)x._sashLeaf).BarJoinType = this.BarJoinType; ((ScreenLeaf)x._sashLeaf).ReCal();
                }
            });
        }
        /// <summary>
        /// End-point table for three-slot layouts, looked up by the exact pattern string and the
        /// token index. Every point lies at height P1M.y: either P1M itself, or P2M.x or P1M.x
        /// moved by whole perLength steps and up to two leaf widths. A pattern or index that is not
        /// listed returns Vector2.zero.
        /// </summary>
        private Vector2 GetEndPointThree(int i, float perLength)
        {
            Vector2 EndP1 = Vector2.zero;
            // Tracing with P1M (0,0), P2M (3,2) and width 0.05: one seam gives perLength 3.05 / 3
            // = 1.0167. Leaf 0 then gets x 0.9667, leaf 1 gets 1.9833, and leaf 2 gets P1M.
            if (this._pathWayType == "00-10-21")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "00-11-20")
            {
                // This is the pattern Count = 3 selects. With span 3, width 0.05 and perLength
                // 1.0333, leaf 0 gets x 0.9833, which is where leaf 1 starts; leaf 1 gets P1M and
                // leaf 2 gets 1.0333.
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + perLength - _leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P1M.x + perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-20-320")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P1M.x + perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - perLength, P1M.y);
                }
                else
                {
                    // Unlike the other branches, this one has a catch-all, so any index of 4 or
                    // more gets the same point as index 3.
                    EndP1 = new Vector2(P2M.x - perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-20-320-422")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P1M.x + perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else
                {
                    // Index 4 is the copy token "422"; its point sits two leaf widths to the right
                    // of index 3's.
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-21")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-21-320")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength + _leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-22")
            {
                // Seams here are 2 (digits 0,1,2); leaves 0 and 1 share the same end point.
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "00-11-22-302")
            {
                // Index 3, the copy of leaf 0, gets a point one leaf width to the right of leaf
                // 0's.
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-22-302-420")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-22-320")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-22-340-431")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-20")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-21")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-21-320")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-21-320-422")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-21-321")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-21-322")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM * 2, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "01-11-20-322")
            {
                // Leaf 2 and its copy at index 3 both end at P1M.
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "01-11-22-302")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "01-12-21-300")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-12-21-301")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-12-21-302")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "01-12-23-301-402")
            {
                // Index 4, the copy of leaf 2, is measured from the left edge as P1M.x + perLength
                // instead of taking leaf 2's P1M.
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-20")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "02-11-20-300")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-20-300-422")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-20-322")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-20-331-442")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
            }
            else if (this._pathWayType == "02-11-21-300")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-22-300-402")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + 2 * this._leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "03-12-21-300-401")
            {
                // Copies get table entries of their own rather than their source's point: index 3,
                // the copy of leaf 0, sits one perLength to the left of leaf 0's.
                if (i == 0)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 2)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            // Callers replace their default end point with this value, zero included.
            return EndP1;
        }
        /// <summary>
        /// End-point table for four-slot layouts, built on the same scheme as GetEndPointThree:
        /// exact pattern string and token index, with Vector2.zero when nothing matches.
        /// </summary>
        private Vector2 GetEndPointFour(int i, float perLength)
        {
            Vector2 EndP1 = Vector2.zero;
            // Default pattern for Count = 4. With span 4 and width 0.05: 2 seams give perLength
            // 4.1 / 4 = 1.025. Leaf 0 then gets x 1.025, leaf 1 P1M, leaf 2 2.975 and leaf 3 1.95.
            if (this._pathWayType == "00-11-21-30")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-21-30-420-523")
            {
                if (i == 0)
                {
                    // The copies at indices 4 and 5 repeat the points of their sources, leaves 0
                    // and 3.
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + this._leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + this._leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-21-30-421-522")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "00-11-22-33")
            {
                // Every index in this pattern gets P1M.
                EndP1 = this.P1M;
            }
            else if (this._pathWayType == "00-12-22-30-411-512")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-20-31")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + this._leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "01-10-20-31-421-522")
            {
                if (i == 0)
                {
                    // Unlike "01-10-20-31", leaves 0 and 3 here get no leaf-width correction.
                    EndP1 = new Vector2(P1M.x + 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "01-12-22-31-401-502")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "02-10-20-32-410-513")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
            }
            else if (this._pathWayType == "02-11-21-32-401-502")
            {
                if (i == 0)
                {
                    EndP1 = new Vector2(P1M.x + 1 * perLength - this._leafWidthM, P1M.y);
                }
                else if (i == 1)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 2)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
                else if (i == 3)
                {
                    EndP1 = new Vector2(P2M.x - 2 * perLength + _leafWidthM, P1M.y);
                }
                else if (i == 4)
                {
                    EndP1 = this.P1M;
                }
                else if (i == 5)
                {
                    EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
                }
            }
            else if (this._pathWayType == "03-12-21-30")
            {
                // Every index in this pattern gets P2M.x - perLength.
                EndP1 = new Vector2(P2M.x - 1 * perLength, P1M.y);
            }
            return EndP1;
        }
        /// <summary>
        /// Sets _leafOpenWay from the pattern: OutwardLeft for "01-10-200" and "00-11-201", None
        /// for any other. ReCalSash hands this field to the ScreenLeaf it builds for exactly those
        /// two patterns.
        /// </summary>
        private void SetOpenWay()
        {
            // Resetting first means a pattern other than those two leaves the field at None.
            this._leafOpenWay = LeafOpenWay.None;
            if (this._pathWayType == "01-10-200" || this._pathWayType == "00-11-201")
            {
                this._leafOpenWay = LeafOpenWay.OutwardLeft;
            }
        }
    }
}
