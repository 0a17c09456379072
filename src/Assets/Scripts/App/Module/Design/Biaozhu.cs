/*
 * Draws a dimension marker between two stored points. The marker is a black Vectrosity line in
 * Discrete mode, made of two gapped segments and four arrowhead strokes, plus a TextInput label at
 * the midpoint. Callers call SetPoint and then Draw, which rebuilds every point. Hide switches
 * both parts off, and the next Draw switches them on again.
 */
using System;
using System.Collections.Generic;
using Vectrosity;
using DestMath;
using Assets.Scripts.App.Core;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.App.Module.Design
{
    public class Biaozhu : IDisposable
    {
        protected VectorLine _line;
        protected GameObject _root;
        protected TextInput _textInput;

        protected Vector3 _start;
        protected Vector3 _end;
        public object Data;

        /// <summary>
        /// ArrowAngle is in degrees: each arrowhead stroke turns this far about the Y axis from the
        /// span direction. ArrowLength is the stroke length in world units.
        /// </summary>
        public float ArrowAngle = 30;

        public float ArrowLength = 0.1f;

        public readonly GameObject Root;

        public Biaozhu(string name = "biaozhu")
        {
            _root = new GameObject(name);
            Root = _root;
            // Discrete mode reads points in pairs, each pair one separate segment, so Draw must
            // always add points two at a time.
            _line = new VectorLine("biaozhu", new List<Vector3>(), 1, LineType.Discrete)
            {
                color = Color.black
            };

            _textInput = TextInput.Create();
            SetLayer(AppConstant.Layer.Vectrosity);
            _textInput.gameObject.SetActive(false);
            _textInput.gameObject.transform.parent = _root.transform;
        }

        public TextInput GetTextInput()
        {
            return _textInput;
        }

        public void SetParent(Transform parent)
        {
            Root.transform.parent = parent;
        }

        public void SetLayer(int layer)
        {
            _textInput.SetLayer(layer);
            _line.layer = layer;
        }

        public float Length()
        {
            return Vector3.Distance(_start, _end);
        }

        public void SetPoint(Vector3 start, Vector3 end)
        {
            _start = start;
            _end = end;
        }

        public virtual void Draw(float distance = -0.2f, string content = null)
        {
            _textInput.gameObject.SetActive(true);
            _line.active = true;
            var dir = _end - _start;
            // Rotating the span 90 degrees about Y gives a horizontal perpendicular. Both ends
            // move by the same offset, so the shifted span keeps the length that Length() returns.
            var line = Quaternion.Euler(0, 90, 0) * dir;
            var start = _start + line.normalized * distance;
            var end = _end + line.normalized * distance;

            var arrowOffset = dir.normalized * ArrowLength;
            var arrowStart1 = Quaternion.Euler(0, ArrowAngle, 0) * arrowOffset + start;
            var arrowStart2 = Quaternion.Euler(0, -ArrowAngle, 0) * arrowOffset + start;

            var arrowOffset2 = -dir.normalized * ArrowLength;
            var arrowEnd1 = Quaternion.Euler(0, ArrowAngle, 0) * arrowOffset2 + end;
            var arrowEnd2 = Quaternion.Euler(0, -ArrowAngle, 0) * arrowOffset2 + end;

            var vecDistance = Vector3.Distance(end, start);

            _textInput.transform.position = (start + end) / 2;
            // Adding 0.5 before the int cast rounds non-negative values to the nearest integer: an
            // M2MM result of 1234.5 becomes 1235, and 1234.4 becomes 1234. A non-null content
            // argument replaces this text.
            var conent = ((int)(UnitConversion.M2MM(vecDistance) + 0.5f)) + "mm";
            if (content != null)
            {
                conent = content;
            }

            if (!conent.Equals(_textInput.Text))
            {
                _textInput.Text = conent;
            }

            // Each character is budgeted 0.15 world units, and step is each visible segment after
            // that gap is cut from the middle. For a 1.0 span labelled 1000mm, 6 characters give
            // 0.9, so step is 0.05. A label wider than the span makes step negative, and the
            // segments then run outward from the ends.
            var textInputLen = conent.Length * 0.15;
            var step = (float)(vecDistance - textInputLen) / 2;

            _line.points3.Clear();
            _line.points3.Add(start);
            _line.points3.Add(dir.normalized * step + start);

            _line.points3.Add(end);
            _line.points3.Add(end - dir.normalized * step);

            _line.points3.Add(start);
            _line.points3.Add(arrowStart1);

            _line.points3.Add(start);
            _line.points3.Add(arrowStart2);

            _line.points3.Add(end);
            _line.points3.Add(arrowEnd1);

            _line.points3.Add(end);
            _line.points3.Add(arrowEnd2);

            _line.Draw3DAuto();
            // The line's transform joins the root only after the first Draw.
            _line.rectTransform.parent = _root.transform;
        }

        public void Hide()
        {
            _textInput.gameObject.SetActive(false);
            _line.active = false;
        }


        public void Dispose()
        {
            // The line is destroyed on its own, then the root, which takes the label with it.
            VectorLine.Destroy(ref _line);
            UnityEngine.Object.Destroy(_root);
        }
    }
}
