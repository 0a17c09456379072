namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A simple pair of double coordinates, kept apart from Unity's vector types.
    /// </summary>
    public class Point
    {
        //点坐标
        public Double X;
        public Double Y;
        public Point(Double x, Double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// 圆类
    /// </summary>
    public class Circle
    {
        private Vector2d pt;   //-圆心
        private double r;  //-半径

        public Circle(Vector2d _center, double R)
        {
            this.pt = _center;
            this.r = R;
        }
        public Circle(double x, double y, double R)
        {
            this.pt = new Vector2d(x, y);
            this.r = R;
        }
        /// <summary>
        /// 圆心
        /// </summary>
        public Vector2d Pt
        {
            get { return pt; }
            set { pt = value; }
        }
        /// <summary>
        /// 半径
        /// </summary>
        public double R
        {
            get { return r; }
            set { r = value; }
        }
        /// <summary>
        /// //! brief 半径判断运算符起过载
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(Circle left, Circle right)
        {
            return !(left == right);
        }

        /// <summary>
        /// //! brief 半径判断运算符起过载
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(Circle left, Circle right)
        {
            // Two circles are equal when their centres and radii each differ by less than
            // FloatEpsilon. This compares through Vector2, so the centres lose double precision,
            // and a null operand equals only null.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }
            if (Vector2.Distance(left.pt,right.pt)< VirtualSunHouseHelper.FloatEpsilon&&Math.Abs(left.r - right.r) < VirtualSunHouseHelper.FloatEpsilon)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 重载判等函数
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {

            if (obj is Circle)
            {
                // Equality is tolerance-based while GetHashCode uses object identity, so equal
                // circles can hash differently in dictionaries and sets.
                return this == (Circle)obj;

            }
            else
            {
                return false;
            }

        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Bo自定义树
    /// </summary>
    public class BoTree<T>
    {
        /// <summary>
        /// 父节点
        /// </summary>
        private BoTree<T> parent;

        /// <summary>
        /// 子节点
        /// </summary>
        private List<BoTree<T>> nodes;

        /// <summary>
        /// 基类构造函数
        /// </summary>
        public BoTree()
        {
            this.nodes = new List<BoTree<T>>();
            this.ReleationData = new List<BoTree<T>>();
        }

        /// <summary>
        /// 基类构造函数
        /// </summary>
        public BoTree(T data)
        {
            this.Data = data;
            this.nodes = new List<BoTree<T>>();
            this.ReleationData = new List<BoTree<T>>();
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public BoTree<T> Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// 关联数据
        /// </summary>
        public List<BoTree<T>> ReleationData { get; set; }

        /// <summary>
        /// 子节点
        /// </summary>
        public List<BoTree<T>> Nodes
        {
            get
            {
                return nodes;
            }
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="node"></param>
        public void AddNode(BoTree<T> node)
        {
            // A node already among the children is ignored, so adding it twice does not create a
            // duplicate or reassign its parent.
            if (!this.nodes.Contains(node))
            {
                node.parent = this;
                nodes.Add(node);
            }
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="node"></param>
        public void AddNode(List<BoTree<T>> nodes)
        {
            foreach (BoTree<T> node in nodes)
            {
                if (!this.nodes.Contains(node))
                {
                    // Re-parenting a node does not remove it from its previous parent's child
                    // list.
                    node.parent = this;
                    this.nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="node"></param>
        public void Remove(BoTree<T> node)
        {
            // Removing a node leaves its parent reference in place, and RemoveAll does the same
            // for every child.
            if (this.nodes.Contains(node))
            {
                nodes.Remove(node);
            }
        }

        public void RemoveAll()
        {
            nodes.Clear();
        }
    }

    /// <summary>
    /// MCC结构体
    /// </summary>
    public class GALSARENBaseStruct
    {
        /// <summary>
        /// 图元
        /// </summary>
        public GALSARENBase ccBase;
        /// <summary>
        /// 图元绘制
        /// </summary>
        public List<GALSARENDrawBase> releationlist;

        /// <summary>
        /// Pairs a drawing element with the draw objects that belong to it.
        /// </summary>
        public GALSARENBaseStruct(GALSARENBase _ccBase, List<GALSARENDrawBase> _releationlist)
        {
            this.ccBase = _ccBase;
            this.releationlist = _releationlist;
        }
    }
}
