/*
 * Carries two points, Start and End, copied from the constructor arguments in that order; no bean
 * is attached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 分割墙体的事件
    /// </summary>

    public class SplitePlaneEvnt:BaseEvent
    {
        public enum Type
        {
            SplitePlane
        }

        public Vector3 Start;

        public Vector3 End;

        public SplitePlaneEvnt(Enum type,Vector3 start,Vector3 end):base(type)
        {
            this.Start = start;
            this.End = end;
        }
    }
}
