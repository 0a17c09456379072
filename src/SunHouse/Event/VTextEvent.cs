/*
 * Carries an optional VTextBean through an auto-property; the type-only constructor leaves Bean
 * null until it is set through the property.
 */
using SunHouse.Bean;
using System;

namespace SunHouse.Event
{
    public class VTextEvent : BaseEvent
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public enum Type
        {
            Create,
            UpdatePos,
            Rotate,
            UpdateSize,
            UpdateDepth,
            UpdateMaterial,
            UpdateFont,
            UpdateText,
            Delete,
            UpdateAll
        }

      

        public VTextEvent(Enum type) : base(type)
        {

        }

        public VTextEvent(Enum type, VTextBean bean) : base(type)
        {
            this.Bean = bean;
        }

        public VTextBean Bean { get; set; }
    }
}
