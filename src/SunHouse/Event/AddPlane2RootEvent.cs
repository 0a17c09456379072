/*
 * Carries a plane GameObject in a public PlaneObj field; unlike AddObject2RootEvent, the field can
 * be reassigned after construction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 将组件添加到根节点上
    /// </summary>
    public class AddPlane2RootEvent : BaseEvent
    {
        public enum Type
        {
            AddPlane2Root,
        }
        public GameObject PlaneObj;

        public AddPlane2RootEvent(Enum type, GameObject planeObj) : base(type)
        {
            this.PlaneObj = planeObj;
        }

    }

}
