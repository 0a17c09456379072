/*
 * Wraps one DownpipeBean in a lowercase public field named bean, for the create, update, remove
 * and Add2Root types.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 落水管事件
    /// </summary>
    public class DownpipeEvent : BaseEvent
    {
        public enum Type
        {
            Create,
            Update,
            Remove,
            Add2Root,
        }
        public DownpipeBean bean;
        public DownpipeEvent(Enum type, DownpipeBean bean) : base(type)
        {
            this.bean = bean;
        }
    }

}
