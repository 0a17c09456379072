/*
 * Models a rectangular leaf frame as four bars laid inside a corner-to-corner rectangle held in
 * meters. The constructor converts the millimetre origin and size of a FrameParameter into P1M and
 * P2M. CalFrame then creates the left, right, top and bottom bars, lists them and marks this
 * object as their owner. To resize, UpdateFrame replaces the rectangle, join type and bar width,
 * and ReCal reshapes the same bar objects from those values before recalculating each bar. The
 * join type decides which bars run the full length and which are cut short between the others.
 */
using Assets.Scripts.Interface;
using DestMath;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm {
    /// <summary>
    /// 扇窗框组件基类
    /// </summary>
    public class LeafFrame : CCBase {
        #region==============================字段与属性==================================
        /// <summary>
        /// Created by CalFrame and only reshaped by ReCal, so they stay null until CalFrame has
        /// run.
        /// </summary>
        public Bar topBar, bottomBar, leftBar, rightBar;
        /// <summary>
        /// Holds the bars in the order left, right, top, bottom once CalFrame appends them; ReCal
        /// recalculates every bar in this list.
        /// </summary>
        public List<Bar> FrameBarList;
        /// <summary>
        /// Second corner pair in meters, reached through the Pre properties; neither the
        /// constructor nor the methods here assign them, so they read (0,0) until set through a Pre
        /// property.
        /// </summary>
        protected Vector2 p1MPre, p2MPre;
        /// <summary>
        /// Used as the thickness of every bar: each bar rectangle reaches this many meters in from
        /// the outer edge of its side.
        /// </summary>
        protected float _leafWidthM;//窗框扇+边框的面宽
        /// <summary>
        /// Selects the corner layout in CalFrame and ReCal and is exposed through FrameBarJoinType.
        /// </summary>
        protected BarJoinType BarJoinType;
        public FrameJoinType FrmJoinType;
        public FrameJoinPos FrmJoinPos;//扇的位置关系
        public FrameType FrameType;
        public DoorWindowType DoorWindowType;
        public float LeafWidthM {
            get {
                return _leafWidthM;
            }
        }
        /// <summary>
        /// Width of the Pre rectangle in meters, rounded by RoundM; with both Pre corners left at
        /// default it is 0.
        /// </summary>
        public float WidthMPre {
            get {
                return VirtualCCHelper.RoundM(P2MPre.x - P1MPre.x);
            }
        }
        /// <summary>
        /// Converts the base-class WidthM to millimetres, so 1.2 m gives 1200 after RoundMM.
        /// </summary>
        public float WidthMM {
            get {
                return VirtualCCHelper.RoundMM(WidthM * 1000f);
            }
        }
        public float HeightMM {
            get {
                return VirtualCCHelper.RoundMM(HeightM * 1000f);
            }
        }
        public float HeightMPre {
            get {
                return VirtualCCHelper.RoundM(P2MPre.y - P1MPre.y);
            }
        }
        /// <summary>
        /// Millimetre view of the stored meter corner: the getter multiplies by 1000 and the setter
        /// by 0.001, rounding each way, so setting (1500, 600) stores (1.5, 0.6).
        /// </summary>
        public Vector2 P1MMPre {
            get {
                return VirtualCCHelper.RoundMM(p1MPre * 1000f);
            }
            set {
                this.p1MPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }
        public Vector2 P2MMPre {
            get {
                return VirtualCCHelper.RoundMM(p2MPre * 1000f);
            }
            set {
                this.p2MPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }
        /// <summary>
        /// Meter view of the same field, rounded with RoundM in both directions, so P1MPre and
        /// P1MMPre read and write one value.
        /// </summary>
        public Vector2 P1MPre {
            get {
                return VirtualCCHelper.RoundM(p1MPre);
            }
            set {
                this.p1MPre = VirtualCCHelper.RoundM(value);
            }
        }
        public Vector2 P2MPre {
            get {
                return VirtualCCHelper.RoundM(p2MPre);
            }
            set {
                this.p2MPre = VirtualCCHelper.RoundM(value);
            }
        }

        /// <summary>
        /// Setting this moves no bar; ReCal must run before a new join type changes the bar layout.
        /// </summary>
        public BarJoinType FrameBarJoinType {
            get {
                return this.BarJoinType;
            }
            set {
                this.BarJoinType = value;
            }
        }

        /// <summary>
        /// 显示宽
        /// </summary>
        public override float KShowWidth {
            get {
                return this.WidthM;
            }
        }
        /// <summary>
        /// 显示高
        /// </summary>
        public override float KShowHeight {
            get {
                return this.HeightM;
            }
        }
        #endregion==============================字段与属性==================================
        #region ==========================构造函数=========================
        /// <summary>
        /// Creates no bars; CalFrame has to be called after construction and before ReCal.
        /// </summary>
        public LeafFrame(FrameParameter frameParameter, BarJoinType _barJoinType, float leafWidthM) {
            this.TypeName = "LeafFrame";
            // FrameParameter carries millimetres while the frame stores meters, so P1MM (200, 0)
            // becomes P1M (0.2, 0).
            this.P1M = new Vector2(frameParameter.P1MM.x * 0.001f, frameParameter.P1MM.y * 0.001f);
            // P2M is the opposite corner: with that origin and a 1000 by 1500 mm size it becomes
            // (1.2, 1.5).
            this.P2M = new Vector2(this.P1M.x + frameParameter.WidthMM * 0.001f,
                this.P1M.y + frameParameter.HeightMM * 0.001f);
            this.BarJoinType = _barJoinType;
            this.FrmJoinType = frameParameter.FrmJoinType;
            this.FrmJoinPos = frameParameter.FrmJoinPos;
            this.FrameType = frameParameter.FrameType;
            this.DoorWindowType = frameParameter.DoorWindowType;
            FrameBarList = new List<Bar>();
            _leafWidthM = leafWidthM;
        }
        #endregion ==========================构造函数=========================
#region 计算与更新窗框外边
        /// <summary>
        /// 创建四条边框
        /// </summary>
        public virtual void CalFrame() {
            #region

            // Maps the join type to a cut: Straight45 gives a 45° cut, StraightH and Straight give
            // a 90° cut, and any other join type keeps the Cut45 default.
            BarCutType barCutType = BarCutType.Cut45;
            if (this.BarJoinType == BarJoinType.Straight45) {
                barCutType = BarCutType.Cut45;
            }
            else if (this.BarJoinType == BarJoinType.StraightH) {
                barCutType = BarCutType.Cut90;
            }
            else if (this.BarJoinType == BarJoinType.Straight) {
                barCutType = BarCutType.Cut90;
            }
            if (barCutType == BarCutType.Cut45)//45°
            {
                // With 45° cuts every bar spans the full outer length of its side, so neighbouring
                // rectangles overlap in corner squares whose side is _leafWidthM.
                leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _leafWidthM, P2M.y), _leafWidthM);
                rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _leafWidthM, P1M.y), P2M, _leafWidthM);
                topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _leafWidthM), P2M, _leafWidthM);
                bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _leafWidthM), _leafWidthM);
            }
            else if (barCutType == BarCutType.Cut90)//直接90°咬口
            {
                if (this.BarJoinType == BarJoinType.StraightH)
                {
                    // StraightH: top and bottom run the full width and the side bars fit between
                    // them; with P1M (0,0), P2M (1,1.5) and width 0.06 the left bar spans (0,0.06)
                    // to (0.06,1.44).
                    leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + _leafWidthM), new Vector2(P1M.x + _leafWidthM, P2M.y - _leafWidthM), _leafWidthM);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _leafWidthM, P1M.y + _leafWidthM), new Vector2(P2M.x, P2M.y - _leafWidthM), _leafWidthM);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _leafWidthM), P2M, _leafWidthM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _leafWidthM), _leafWidthM);
                }
                else if (this.BarJoinType == BarJoinType.Straight)
                {
                    // Straight: the side bars run the full height and top and bottom fit between
                    // them; in the same example the top bar spans (0.06,1.44) to (0.94,1.5).
                    leftBar = new Bar(BarPosition.Left, barCutType,P1M, new Vector2(P1M.x + _leafWidthM, P2M.y), _leafWidthM);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _leafWidthM, P1M.y), P2M, _leafWidthM);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x + _leafWidthM, P2M.y - _leafWidthM), new Vector2(P2M.x - _leafWidthM, P2M.y), _leafWidthM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + _leafWidthM, P1M.y), new Vector2(P2M.x - _leafWidthM, P1M.y + _leafWidthM), _leafWidthM);
                }
                else
                {
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _leafWidthM, P2M.y), _leafWidthM);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _leafWidthM, P1M.y), P2M, _leafWidthM);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _leafWidthM), P2M, _leafWidthM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _leafWidthM), _leafWidthM);
                }
            }
#endregion
            // Appends to the list without clearing it, in the order left, right, top, bottom.
            FrameBarList.Add(this.leftBar);
            FrameBarList.Add(this.rightBar);
            FrameBarList.Add(this.topBar);
            FrameBarList.Add(this.bottomBar);
            // Gives each bar a back reference to this frame.
            FrameBarList.ForEach(x => { x.OwnElement = this; });
        }
        /// <summary>
        /// 更新窗框尺寸与参数
        /// </summary>
        public virtual void UpdateFrame(FrameParameter frameSize, BarJoinType _barJoinType, float barWidth)
        {
            // Same millimetre-to-meter conversion as the constructor; FrmJoinType, FrmJoinPos,
            // FrameType and DoorWindowType keep their constructor values.
            this.P1M = new Vector2(frameSize.P1MM.x * 0.001f, frameSize.P1MM.y * 0.001f);
            this.P2M = new Vector2(this.P1M.x + frameSize.WidthMM * 0.001f,
                this.P1M.y + frameSize.HeightMM * 0.001f);
            this.BarJoinType = _barJoinType;
            // Only stores the new values; the bars keep their old geometry until ReCal runs.
            _leafWidthM = barWidth;
        }
        /// <summary>
        ///计算全部
        /// </summary>
        public override void ReCal()
        {
            #region
            // Same join-type-to-cut mapping as CalFrame, so the two methods have to change
            // together for their layouts to match.
            BarCutType barCutType = BarCutType.Cut45;
            if (this.BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (this.BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (this.BarJoinType == BarJoinType.Straight)
            {
                barCutType = BarCutType.Cut90;
            }
            var leafWidthM = _leafWidthM;
            if (barCutType == BarCutType.Cut45)//45°
            {
                // Reuses the bar objects created by CalFrame, so it throws a
                // NullReferenceException if CalFrame has not run; each rectangle matches the one
                // CalFrame builds for the same join type.
                leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + leafWidthM, P2M.y));
                rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - leafWidthM, P1M.y), P2M);
                topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - leafWidthM), P2M);
                bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + leafWidthM));
            }
            else if (barCutType == BarCutType.Cut90)//直接90°
            {
                if (this.BarJoinType == BarJoinType.StraightH)
                {
                    leftBar.UpdateBar (BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + leafWidthM), new Vector2(P1M.x + leafWidthM, P2M.y - leafWidthM));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - leafWidthM, P1M.y + leafWidthM), new Vector2(P2M.x, P2M.y - leafWidthM));
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - leafWidthM), P2M);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + leafWidthM));
                }
                else if(this.BarJoinType== BarJoinType.Straight)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + leafWidthM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - leafWidthM, P1M.y), P2M);
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + leafWidthM, P2M.y - leafWidthM), new Vector2(P2M.x - leafWidthM, P2M.y));
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + leafWidthM, P1M.y), new Vector2(P2M.x - leafWidthM, P1M.y + leafWidthM));
                }
                else
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + leafWidthM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - leafWidthM, P1M.y), P2M);
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - leafWidthM), P2M);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + leafWidthM));
                }
            }
            #endregion

            // Recalculates each bar only after all four have been given their new rectangles.
            FrameBarList.ForEach(x => { x.ReCal(); });
        }
#endregion
    }
}
