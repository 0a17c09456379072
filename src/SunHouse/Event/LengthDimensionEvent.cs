/*
 * Length-dimension event whose overloaded constructors each pair the bean with at most one extra
 * value: text, offset index, offset distance or the look-at-camera flag. A separate overload
 * carries only a visibility flag with no bean, and another carries only the type. Every value is
 * also reachable through read-write properties, so any of them can be filled after construction.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace SunHouse.Event
{
    /// <summary>
    /// 尺寸事件
    /// </summary>
    public class LengthDimensionEvent : BaseEvent
    {
        public enum Type
        {
            Create,
            Delete,
            UpdateStartEnd,
            SwitchOffset,
            UpdateLengthText,
            UpdateOffsetDis,
            SetNormalColor,
            UpdateLineWidth,
            SetVisable,
            Update,
            SetLookAtCamera,
            SetFontSize,
            SetColorIndex,
        }


        private string lengthText;
        private int offsetIndex;
        /// <summary>
        /// No constructor sets points; it stays null until assigned through Points.
        /// </summary>
        private Vector3[] points;
        private float offsetDis;
        private LengthDimensionBean bean;
        private bool visable;
        private bool isSetLookAtCamera;

        public LengthDimensionEvent(Enum type, LengthDimensionBean bean) : base(type)
        {
            this.bean = bean;
        }
        public LengthDimensionEvent(Enum type, LengthDimensionBean bean, string lengthText) : base(type)
        {
            this.bean = bean;
            this.lengthText = lengthText;
        }

        /// <summary>
        /// Overloads are picked by the C# type of the third argument: 2 selects this int overload
        /// and sets offsetIndex, while 2f selects the float one and sets offsetDis.
        /// </summary>
        public LengthDimensionEvent(Enum type, LengthDimensionBean bean, int offsetIndex) : base(type)
        {
            this.bean = bean;
            this.offsetIndex = offsetIndex;
        }

        public LengthDimensionEvent(Enum type, LengthDimensionBean bean, float offsetDis) : base(type)
        {
            this.bean = bean;
            this.offsetDis = offsetDis;
        }

        /// <summary>
        /// A bool third argument lands here and sets isSetLookAtCamera, not visable.
        /// </summary>
        public LengthDimensionEvent(Enum type, LengthDimensionBean bean, bool isSetLookAtCamera) : base(type)
        {
            this.bean = bean;
            this.isSetLookAtCamera = isSetLookAtCamera;
        }

        public LengthDimensionEvent(Enum type) : base(type)
        {
        }

        /// <summary>
        /// This overload leaves bean null; the event carries only the flag.
        /// </summary>
        public LengthDimensionEvent(Enum type, bool visable) : base(type)
        {
            this.visable = visable;
        }

        public LengthDimensionBean Bean { get => bean; set => bean = value; }
        public string LengthText { get => lengthText; set => lengthText = value; }
        public int OffsetIndex { get => offsetIndex; set => offsetIndex = value; }
        public Vector3[] Points { get => points; set => points = value; }
        public float OffsetDis { get => offsetDis; set => offsetDis = value; }
        public bool Visable { get => visable; set => visable = value; }
        public bool IsSetLookAtCamera { get => isSetLookAtCamera; set => isSetLookAtCamera = value; }
    }
}
