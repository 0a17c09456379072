/*
 * Plain data for where one end of a mullion meets another bar; the parameterless constructor
 * leaves enable false, all three points at zero and attachBar null.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 中梃一端搭接的三个点(沿中梃宽度方向的一侧、中线、另一侧)及所搭的梃。
    /// 默认(无参构造)为未启用，表示该端没有找到可搭的梃。
    /// </summary>
    public class AnyBarPtGroup
    {
        /// <summary>是否找到搭接</summary>
        public bool enable;
        /// <summary>一侧搭接点</summary>
        public Vector2 leftPt;
        /// <summary>中线搭接点</summary>
        public Vector2 centerPt;
        /// <summary>另一侧搭接点</summary>
        public Vector2 rightPt;
        /// <summary>所搭的梃</summary>
        public Bar attachBar;

        /// <summary>
        /// Used for an end with no attachment.
        /// </summary>
        public AnyBarPtGroup()
        {
        }

        /// <summary>
        /// Sets all five fields from the arguments as given; nothing is checked.
        /// </summary>
        public AnyBarPtGroup(bool _enable, Vector2 _leftPt, Vector2 _centerPt, Vector2 _rightPt, Bar _attachBar)
        {
            enable = _enable;
            leftPt = _leftPt;
            centerPt = _centerPt;
            rightPt = _rightPt;
            attachBar = _attachBar;
        }
    }
}
