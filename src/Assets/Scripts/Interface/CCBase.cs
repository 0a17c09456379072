/*
 * Base element for drawn components, holding an axis-aligned box given by a lower-left corner p1M
 * and an upper-right corner p2M in metres, left and right offsets with Pre copies, vertex and line
 * arrays, and owner links. Every millimetre property is a view over the metre fields, multiplying
 * by 1000 on read and by 0.001 on write. Derived classes supply behaviour by overriding ReCal,
 * CheckIn, UpdateSize and the KShow sizes; here those do nothing or return false or 0.
 * UpdateMidHorLenM and UpdateHeart route a new height into UpdateSize, and Render calls ReCal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Interface
{
    public class CCBase : ICCBase
    {
        /// <summary>
        /// Set only through the Guid property; the constructor leaves it at its default.
        /// </summary>
        private System.Guid guid;
        /// <summary>
        /// Protected so derived classes can read and write the metre value directly; the MM
        /// properties store into this same field, so both units share one value.
        /// </summary>
        protected float leftXOffsetM;             ///<左边间距，米//
        protected float rightXOffsetM;            ///<右边间距，米
        /// <summary>
        /// The class itself never reads the Pre offsets beyond their properties; UpdateCmd_Offset
        /// writes them before each offset change.
        /// </summary>
        protected float leftXOffsetMPre;    ///<左边间距，米//
        protected float rightXOffsetMPre;   ///<右边间距，米//
        //
        private Vector2 p1M;//左下角 单位M
        /// <summary>
        /// Nothing here enforces p2M lying above and right of p1M; if the corners are swapped,
        /// WidthM and HeightM turn negative.
        /// </summary>
        private Vector2 p2M;//右上角 单位M

        private List<Vector2> _vertexArray;   ///<顶点数组//
        /// <summary>
        /// Only stored here; the base class never builds the vertex or line arrays.
        /// </summary>
        private Vector3[] lineVertices;
    

        //工具属性，非数据属性
        public GameObject AttachObject;            ///<附属对象//
        public int OwnID;///<所属ID
        public string TypeName;///<类型名
        public CCBase OwnFrame=null;///<所属多边形表面

        public CCBase OwnElement = null;///<所属装配元素对象

        public CCBase()
        {
          
        }

        #region properity
        public Guid Guid
        {
            get
            {
                return guid;
            }

            set
            {
                guid = value;
            }
        }

        public string GuidString
        {
            get
            {
                return guid.ToString();
            }
        }

        public float LeftXOffsetM
        {
            get
            {
                return leftXOffsetM;
            }
            set
            {
                leftXOffsetM = value;
            }
        }
        public float RightXOffsetM
        {
            get
            {
                return rightXOffsetM;
            }
            set
            {
                rightXOffsetM = value;
            }
        }

        /// <summary>
        /// Example: setting 250 stores 0.25f in leftXOffsetM, and reading gives 0.25 * 1000, about
        /// 250 after float rounding.
        /// </summary>
        public float LeftXOffsetMM
        {
            get
            {
                return leftXOffsetM * 1000;
            }
            set
            {
                leftXOffsetM = value * 0.001f;
            }
        }

        public float RightXOffsetMM
        {
            get
            {
                return rightXOffsetM * 1000;
            }
            set
            {
                rightXOffsetM = value * 0.001f;
            }
        }

        public float LeftXOffsetMPre
        {
            get
            {
                return leftXOffsetMPre;
            }

            set
            {
                leftXOffsetMPre = value;
            }
        }

        public float RightXOffsetMPre
        {
            get
            {
                return rightXOffsetMPre;
            }

            set
            {
                rightXOffsetMPre = value;
            }
        }
        public float LeftXOffsetMMPre
        {
            get
            {
                return leftXOffsetMPre * 1000;
            }
            set
            {
                leftXOffsetMPre = value * 0.001f;
            }
        }

        public float RightXOffsetMMPre
        {
            get
            {
                return rightXOffsetMPre * 1000;
            }
            set
            {
                rightXOffsetMPre = value * 0.001f;
            }
        }
        public Vector2 P1M
        {
            get
            {
                return p1M;
            }
            set
            {
                p1M = value;
            }
        }
        public virtual Vector3 P1M3
        {
            get
            {
                return new Vector3(this.p1M.x, this.p1M.y, 0);
            }
        }
        /// <summary>
        /// Virtual, but CenterPtM, WidthM, HeightM, P2M3 and P2MM read the p2M field, so an
        /// override of P2M does not change them.
        /// </summary>
        public virtual Vector2 P2M
        {
            get
            {
                return p2M;
            }
            set
            {
                p2M = value;
            }
        }
        public Vector3 P2M3
        {
            get
            {
                return new Vector3(this.p2M.x, this.p2M.y, 0);
            }
        }

        public Vector2 P1MM
        {
            get
            {
                return p1M * 1000;
            }
            set
            {
                p1M = value * 0.001f;
            }
        }
        public virtual Vector2 P2MM
        {
            get
            {
                return p2M * 1000;
            }
            set
            {
                p2M = value * 0.001f;
            }
        }

        /// <summary>
        /// Midpoint of the two corners; for example p1M (0, 0) and p2M (1.2, 2) give (0.6, 1).
        /// </summary>
        public virtual Vector2 CenterPtM
        {
            get
            {
                return (p1M + p2M)*0.5f;
            }
        }

        public virtual Vector3 CenterPtM3
        {
            get
            {
                return new Vector3(CenterPtM.x, CenterPtM.y, 0);
            }
        }
        /// <summary>
        /// Computed from the fields again rather than from CenterPtM, so an override of CenterPtM
        /// does not carry over to millimetres.
        /// </summary>
        public virtual Vector2 CenterPtMM
        {
            get
            {
                return (p1M + p2M) * 0.5f * 1000;
            }
        }
        /// <summary>
        /// Width passes through VirtualCCHelper.RoundM while HeightM is returned unrounded; WidthMM
        /// scales the rounded value.
        /// </summary>
        public virtual float WidthM
        {
            get
            {
                return VirtualCCHelper.RoundM(p2M.x - p1M.x);
            }
        }
        public virtual float HeightM
        {
            get
            {
                return p2M.y - p1M.y;
            }
        }

        public virtual float WidthMM
        {
            get
            {
                return WidthM * 1000;
            }
        }
        public virtual float HeightMM
        {
            get
            {
                return HeightM * 1000;
            }
        }
        /// <summary>
        /// The base size is 0, so KShowWidthMM and KShowHeightMM are 0 unless a subclass overrides
        /// these.
        /// </summary>
        public virtual float KShowWidth
        {
            get
            {
                return 0;
            }
        }
        public virtual float KShowHeight
        {
            get
            {
                return 0;
            }
        }

        public float KShowWidthMM
        {
            get
            {
                return KShowWidth*1000;
            }
        }
        public float KShowHeightMM
        {
            get
            {
                return KShowHeight * 1000;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list show through
        /// VertexArray.
        /// </summary>
        public List<Vector2> VertexArray
        {
            get
            {
                return _vertexArray;
            }

            set
            {
                _vertexArray = value;

            }
        }

        public Vector3[] LineVertices
        {
            get
            {
                return lineVertices;
            }

            set
            {
                lineVertices = value;
            }
        }

        #endregion


        /// <summary>
        /// Empty in the base; Render relies on overrides of this to do any work.
        /// </summary>
        public virtual void ReCal()
        {

        }
        /// <summary>
        /// The base hit test never reports a touch.
        /// </summary>
        public virtual bool CheckIn(Vector3 touchPt)
        {
            return false;
        }
        /// <summary>
        /// All UpdateSize overloads are empty here, so UpdateMidHorLenM and UpdateHeart change
        /// nothing on an object that does not override the two-point overload.
        /// </summary>
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
        }
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2,float topslope)
        {
        }
        public virtual void UpdateSize(List<Vector2> ptList)
        {
        }
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2, Vector2 _endPt)
        {
        }

        /// <summary>
        /// 竖向构件按新的中部高度(m)调整长度：底点不动，顶点移到底点之上 len 处。经 UpdateSize
        /// 交给各构件自己的尺寸更新；渲染由随后的 Render 完成。
        /// </summary>
        public virtual void UpdateMidHorLenM(float len)
        {
            // Reads P2M through the virtual property. Example: P1M (0, 0.5), P2M (1, 2) and len
            // 1.2 give UpdateSize((0, 0.5), (1, 1.7)).
            UpdateSize(P1M, new Vector2(P2M.x, P1M.y + len));
        }

        /// <summary>
        /// 构件(扇、玻璃)按新的高度(m)调整：底边不动，顶边移到底边之上 height 处。经 UpdateSize
        /// 交给各构件自己的尺寸更新；渲染由随后的 Render 完成。
        /// </summary>
        public virtual void UpdateHeart(float height)
        {
            // Same computation as UpdateMidHorLenM; the x of the top corner stays P2M.x.
            UpdateSize(P1M, new Vector2(P2M.x, P1M.y + height));
        }

        /// <summary>
        /// 按当前尺寸重算并重绘
        /// </summary>
        public virtual void Render()
        {
            ReCal();
        }
    }

}
