/*
 * Wraps one FlumeBean in a public field, set by the single constructor, for the create, update,
 * remove and Add2Root types.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 管道事件
    /// </summary>
    public class FlumeEvent : BaseEvent
    {
        public enum Type
        {
            Create,
            Update,
            Remove,
            Add2Root,
        }
        public FlumeBean FlumeBean;
        public FlumeEvent(Enum type, FlumeBean flumeBean) : base(type)
        {
            this.FlumeBean = flumeBean;
        }
    }

}
