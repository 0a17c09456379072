/*
 * Carries a SunHouseLiangBean and a MoveDir vector, both set by the single constructor from its
 * arguments.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 移动梁
    /// </summary>
    public class MoveLiangEvent : BaseEvent
    {
        public enum Type
        {
            MoveLiang
        }
        public SunHouseLiangBean SunHouseLiangBean;

        /// <summary>
        /// Spelled with the full UnityEngine prefix, but it is the same Vector3 type the
        /// constructor takes.
        /// </summary>
        public UnityEngine.Vector3 MoveDir;

       
        public MoveLiangEvent(Enum type, SunHouseLiangBean sunHouseLiangBean, Vector3 movedir) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
            this.MoveDir = movedir;
        }
    }
}
