/*
 * Abstract root for every frame element. It holds identity (a Guid and a type name), two endpoint
 * positions in metres, a second pair of endpoint vectors, and minimum and maximum lengths.
 * Subclasses supply the behaviour through Cal, two CheckIn overloads for hit testing a mouse
 * point, and ReCal, which is meant to re-run calculation with current parameters. All fields are
 * protected and exposed through plain get/set properties with no validation, so callers must keep
 * the endpoints and length limits consistent themselves.
 */
using DestMath;
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>MCC构件抽象基类(可绘出模型，也可用于计算封闭外圈型线点坐标</summary>
    public abstract class GALSARENBase
    {
        #region 成员
        /// <summary>
        /// Identity of the element; nothing here assigns it, so it stays empty until set through
        /// the property.
        /// </summary>
        protected Guid guid;
        protected string typeName;
        /// <summary>构件的左上坐标点(m)</summary>
        protected Vector2d p1M;
        /// <summary>构件的右下坐标点(m)</summary>
        protected Vector2d p2M;
        /// <summary>构件的左上坐标点向量(m)</summary>
        protected Vector2d p1MVector;
        /// <summary>构件的右下坐标点向量(m)</summary>
        protected Vector2d p2MVector;

        protected Vector2d p1AM;
        protected Vector2d p2AM;
        /// <summary>最小长度(m)</summary>
        protected double minLengthM;
        /// <summary>最大长度(m)</summary>
        protected double maxLengthM;

        #endregion

        /// <summary>
        /// Protected so the class can only be created through a subclass.
        /// </summary>
        protected GALSARENBase() { }

        #region 属性

        /// <summary> Guid </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>构件类型名(全Name)</summary>
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        /// <summary> p0(m) </summary>
        public Vector2d P1M
        {
            get { return p1M; }
            set { p1M = value; }
        }
        /// <summary> p1(m) </summary>
        public Vector2d P2M
        {
            get { return p2M; }
            set { p2M = value; }
        }
        /// <summary>P1M</summary>
        public Vector3d P1M3
        {
            // Lifts the 2D point into 3D with z fixed at 0.
            get { return new Vector3d(p1M.x,p1M.y,0); }
            // Only x and y are kept; the z of the assigned value is discarded.
            set { p1M = new Vector2d( value.x , value.y) ; }
        }
        /// <summary>P2M</summary>
        public Vector3d P2M3
        {
            get { return new Vector3d(p2M.x,p2M.y,0); }
            set { p2M = new Vector2d( value.x , value.y) ; }
        }
        /// <summary>外框向量 p1M(m)</summary>
        public Vector2d P1MVector
        {
            get { return p1MVector; }
            set { p1MVector = value; }
        }
        /// <summary>外框向量 p2M(m)</summary>
        public Vector2d P2MVector
        {
            get { return p2MVector; }
            set { p2MVector = value; }
        }

        /// <summary>最小长度(m)</summary>
        public double MinLengthM
        {
            get { return minLengthM; }
            set { minLengthM = value; }
        }
        /// <summary>最大长度(m)</summary>
        public double MaxLengthM
        {
            get { return maxLengthM; }
            set { maxLengthM = value; }
        }

        #endregion

        #region 方法

        /// <summary>构件计算</summary>
        abstract public void Cal();

        /// <summary>检查选中点是否在该构件绘出后的内部包围盒或允许操作框范围内</summary>
        /// <param name="mousePt">鼠标点击的世界坐标(m)</param>
        abstract public bool CheckIn(Vector3d mousePt);

        /// <summary>检查选中点是否在该构件绘出后的内部包围盒或允许操作框范围内</summary>
        /// <param name="mousePt">鼠标点击的世界坐标(m)</param>
        /// <param name="commandType">进行检查的操作命令类型</param>
        abstract public bool CheckIn(Vector3d mousePt, SHCommandType commandType);

        /// <summary>根据最新参数重新计算构件尺寸和位置状态(如果有渲染体，该函数执行后，渲染体已经重绘)</summary>
        abstract public void ReCal();

        #endregion
    }
}
