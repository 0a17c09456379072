/*
 * Models a rectangular frame between P1M and P2M with evenly spaced horizontal bars inside its
 * border. Construction builds a LeafFrame in local coordinates sized from WidthMM and HeightMM,
 * and the four-argument constructor also creates the bars. UpdateSize only stores rounded corners.
 * ReCal then moves the attached object to P1M, pushes the new size into the same LeafFrame, and
 * either resizes the bars or rebuilds the list when SecurityFrameCount has changed. ReCal also
 * writes to SecurityListGameObject, so that must be assigned once AttachObject is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm{

    public class SecurityFrame : Interface.CCBase
    {

        /// <summary>
        /// Created once in CalFrame; ReCal updates this instance rather than replacing it.
        /// </summary>
        public LeafFrame _frame;

        /// <summary>
        /// Number of bars; the two-point constructor keeps the default of 3 but builds no bars, so
        /// the first ReCal sees a count mismatch and creates them.
        /// </summary>
        private int securityFrameCount = 3;

        private BarJoinType frameJoinType = BarJoinType.Straight45;

        /// <summary>
        /// Border width in metres, inset on every side before bars are placed; zero unless the
        /// four-argument constructor sets it.
        /// </summary>
        public float _securityFrameLeafWidthM;

        private List<Bar> securityBarList;

        public GameObject SecurityListGameObject;

        public SecurityFrame(Vector2 p1, Vector2 p2)
        {
            TypeName = "SecurityFrame";

            P1M = p1;
            P2M = p2;

            securityBarList = new List<Bar>();

            CalFrame();

        }

        public SecurityFrame(Vector2 p1, Vector2 p2 ,float leafWidthM , int _count)
        {
            TypeName = "SecurityFrame";

            P1M = p1;
            P2M = p2;

            _securityFrameLeafWidthM = leafWidthM;
         
            securityBarList = new List<Bar>();

            securityFrameCount = _count;


            CalFrame();

            CalSecurityBar();
        }

        public override float WidthM
        {
            get
            {
                // Signed difference, so it is negative if P2M lies left of P1M; the frame size
                // uses it unchanged.
                return P2M.x - P1M.x;
            }
        }

        public override float HeightM
        {
            get
            {
                return P2M.y - P1M.y;
            }
        }

        public override float WidthMM
        {
            get
            {
                return WidthM * 1000;
            }
        }

        public override float HeightMM
        {
            get
            {
                return HeightM * 1000;
            }
        }

        public Vector2 PosOffset2M
        {
            get
            {
                return GetOffset2M();
            }
        }

        public Vector3 PosOffset3M
        {
            get
            {
                return new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }

        public BarJoinType BarJoinType
        {
            get
            {
                return frameJoinType;
            }
            set
            {
                frameJoinType = value;
            }
        }

        /// <summary>
        /// The frame is built at the origin, so the whole object is placed by moving it to corner
        /// P1M.
        /// </summary>
        Vector2 GetOffset2M()
        {
            return P1M;
        }
        
        public override Vector3 P1M3
        {
            get
            {
                return new Vector3(P1M.x, P1M.y, 0);
            }
        }

        public int SecurityFrameCount
        {
            get
            {
                return securityFrameCount;
            }
            set
            {
                securityFrameCount = value;
            }
        }

        /// <summary>
        /// Fixed vertical thickness in metres of every bar, used both in the spacing formula and
        /// for each Bar.
        /// </summary>
        public float SecurityFrameHeight
        {
            get
            {
                return 0.02f;
            }

        }

        public List<Bar> SecurityBarList
        {
            get
            {
                return securityBarList;
            }

            set
            {
                securityBarList = value;
            }
        }

        void CalSecurityBar()
        {
            for (int i = 0; i < securityFrameCount; i++)
            {
                Bar securityFrame = new Bar(BarPosition.Horizental, BarCutType.Cut90, GetP1MBySecurityFrameID(i), GetP2MBySecurityFrameID(i), SecurityFrameHeight);
                securityBarList.Add(securityFrame);
            }
        }

        void CalFrame()
        {
            // Origin is zero because the frame is laid out in the object's local space; the size
            // goes in as millimetres.
            FrameParameter frameParameter = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);

            _frame = new LeafFrame(frameParameter, BarJoinType, _securityFrameLeafWidthM);

            _frame.CalFrame();
        }

        public void UpdateLeaf(Vector2 _p1 , Vector2 _p2)
        {
            // Only stores the rounded corners; frame and bars keep their old geometry until ReCal
            // runs.
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateLeaf(_p1, _p2);
        }

        public override void ReCal()
        {
            if (AttachObject == null)
                return;

            //将本地坐标直接设置到门窗整体对象It上
            AttachObject.transform.localPosition = PosOffset3M;

            FrameParameter frameParameter = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);

            _frame.UpdateFrame(frameParameter, BarJoinType , _securityFrameLeafWidthM);

            _frame.ReCal();

            // Sets the bar container's world position, not a local one.
            SecurityListGameObject.transform.position = Vector3.zero;

            // Same count: the existing bars are resized to the new layout and then recalculated.
            if (SecurityFrameCount == securityBarList.Count)
            {
                for (int i = 0; i < securityFrameCount; i++)
                {
                    securityBarList[i].UpdateSize(GetP1MBySecurityFrameID(i), GetP2MBySecurityFrameID(i));
                }
                securityBarList.ForEach(item =>
                {
                    item.ReCal();
                });
            }
            else
            {
                // The list is rebuilt for the new count and the bars are not recalculated in this
                // pass.
                securityBarList.Clear();
                for (int i = 0; i < securityFrameCount; i++)
                {
                    Bar securityFrame = new Bar(BarPosition.Horizental, BarCutType.Cut90, GetP1MBySecurityFrameID(i), GetP2MBySecurityFrameID(i), SecurityFrameHeight);
                    securityBarList.Add(securityFrame);
                }
            }
        }

        public Vector2 GetP1MBySecurityFrameID(int _id)
        {
            // Gap between bars: inner height minus both borders and all bar thicknesses, split
            // into count + 1 equal parts. Example: P1M.y 0, P2M.y 1.2, border 0.05 and 3 bars of
            // 0.02 give (1.2 - 0.1 - 0.06) / 4 = 0.26, so bar 0 starts at 0.05 + 0.26 = 0.31 and
            // bar 1 at 0.05 + 0.52 + 0.02 = 0.59.
            float y3 = (P2M.y - P1M.y - 2 * _securityFrameLeafWidthM - securityFrameCount * SecurityFrameHeight) / (securityFrameCount + 1);
            Vector2 p1M2 = new Vector2(P1M.x + _securityFrameLeafWidthM, P1M.y + _securityFrameLeafWidthM + (_id + 1) * y3 + _id * SecurityFrameHeight);
            return p1M2;
        }

        public Vector2 GetP2MBySecurityFrameID(int _id)
        {
            float y3 = (P2M.y - P1M.y - 2 * _securityFrameLeafWidthM - securityFrameCount * SecurityFrameHeight) / (securityFrameCount + 1);
            // Top edge of bar _id: one gap plus one thickness per bar up to this one, above the
            // inner bottom; x runs from the inner right edge. Bar 0 in the example ends at 0.05 +
            // 0.28 = 0.33, and bar 2 ends at 0.89, leaving a top gap of 1.15 - 0.89 = 0.26.
            Vector2 p1M2 = new Vector2(P2M.x - _securityFrameLeafWidthM, P1M.y + _securityFrameLeafWidthM + (_id + 1) * (y3 + SecurityFrameHeight));
            return p1M2;
        }

    }
}
