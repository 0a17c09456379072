/*
 * Event carrying one beam GameObject, with AddLiang2Root as its only type value, which is passed
 * on to BaseEvent.
 */
using System;
using UnityEngine;

namespace SunHouse.Event
{
    public class AddLiang2RootEvent : BaseEvent
    {

        public GameObject LiangObj;

        public AddLiang2RootEvent(Enum type, GameObject liangObj) : base(type)
        {
            LiangObj = liangObj;
        }
        public enum Type
        {
            AddLiang2Root
        }
    }


}
