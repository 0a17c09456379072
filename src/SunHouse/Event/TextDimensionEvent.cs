/*
 * Text-dimension event carrying a TextDimensionBean, a visibility flag or an integer isEditable
 * value, set through three constructors and exposed through read-write properties.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace SunHouse.Event
{
    public class TextDimensionEvent : BaseEvent
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public enum Type
        {
            Create,
            Update,
            UpdateTextPos,
            EditText,
            Delete,
            SetVisable
        }

        /// <summary>
        /// Static, so it belongs to the class rather than to any one event; it has a public getter
        /// and an assembly-internal setter, and no constructor here assigns it.
        /// </summary>
        public static Enum UpdateText { get; internal set; }

        private TextDimensionBean bean;
        private bool visable;
        /// <summary>
        /// An int, not a bool; it stays 0 unless the three-argument overload or the property sets
        /// it.
        /// </summary>
        private int isEditable;


        public TextDimensionEvent(Enum type, TextDimensionBean bean) : base(type)
        {
            this.bean = bean;
        }
        public TextDimensionEvent(Enum type, bool visable) : base(type)
        {
            this.bean = bean;
            this.visable = visable;
        }
        public TextDimensionEvent(Enum type, TextDimensionBean bean, int isEditable) : base(type)
        {
            this.bean = bean;
            this.isEditable = isEditable;
        }

        public TextDimensionBean Bean { get => bean; set => bean = value; }
        public bool Visable { get => visable; set => visable = value; }
        public int IsEditable { get => isEditable; set => isEditable = value; }
    }
}
