/*
 * Carries a SunHousePlaneBean and a MoveDir vector, both set by the single constructor; the vector
 * is stored exactly as passed.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 移动墙体
    /// </summary>
    public class MovePlaneEvent : BaseEvent
    {
        public enum Type
        {
            MovePlane
        }
        public SunHousePlaneBean SunHousePlaneBean;
        public Vector3 MoveDir;
        public MovePlaneEvent(Enum type, SunHousePlaneBean sunHousePlaneBean, Vector3 movedir) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
            this.MoveDir = movedir;
        }
    }

}
