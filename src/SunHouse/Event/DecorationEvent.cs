/*
 * Carries a DecorationBean and, from the three-argument constructor, a CloneInfo; both are private
 * fields behind read-write properties. The class has no access modifier, so it is internal to its
 * assembly.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 装修事件
    /// </summary>
    class DecorationEvent : BaseEvent
    {
        public enum Type
        {
            Create,
            Remove,
            ShowDirecBtns,
            UpdatePos,
            Rotate,
            UpdateHeight,
            Scale,
        }
        DecorationBean decorationBean;
        CloneInfo cloneInfo;
        public DecorationEvent(Enum type,DecorationBean decorationBean,CloneInfo cloneInfo) : base(type)
        {
            this.decorationBean = decorationBean;
            this.cloneInfo = cloneInfo;
        }

        /// <summary>
        /// This overload leaves cloneInfo null.
        /// </summary>
        public DecorationEvent(Enum type, DecorationBean decorationBean) : base(type)
        {
            this.decorationBean = decorationBean;
        }

        public DecorationBean DecorationBean { get => decorationBean; set => decorationBean = value; }
        public CloneInfo CloneInfo { get => cloneInfo; set => cloneInfo = value; }
    }
}
