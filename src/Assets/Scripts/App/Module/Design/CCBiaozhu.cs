/*
 * Defines two label-turning behaviours and a dimension marker variant that draws its two span
 * segments as thin cube primitives instead of the inherited vector line. Draw repeats the base
 * geometry from the stored points and hides the base line. It then sets and turns the label,
 * attaches LookAtCamera, and sizes, rotates and places both cubes. Cubes and label sit under Root,
 * so destroying the root in the base Dispose removes them too.
 */
using System;
using Assets.Scripts.App.Core;
using UnityEngine;

namespace Assets.Scripts.App.Module.Design
{
    /// <summary>
    /// Each frame turns this object so its forward axis points at the main camera. Camera.main must
    /// resolve on every frame this runs.
    /// </summary>
    class LookAtCamera : MonoBehaviour
    {
        void Update()
        {
            this.transform.LookAt(Camera.main.gameObject.transform);
        }
    }

    /// <summary>
    /// Each frame moves the rotation 10 percent of the remaining way toward Euler(95, 0, 0), so it
    /// eases toward that fixed tilt over several frames.
    /// </summary>
    class LookAtTop : MonoBehaviour
    {
        void Update()
        {
            this.transform.rotation =
                Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(95, 0, 0), 0.1f);
        }
    }

    
    public class CCBiaozhu : Biaozhu
    {
        public GameObject _line1;
        public GameObject _line2;
        public CCBiaozhu(string name = "biaozhu") : base(name)
        {
            _line1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            _line2 = GameObject.CreatePrimitive(PrimitiveType.Cube);

            _line1.transform.parent = Root.transform;
            _line2.transform.parent = Root.transform;

            _line1.transform.gameObject.layer = AppConstant.Layer.Vectrosity;
            _line2.transform.gameObject.layer = AppConstant.Layer.Vectrosity;

            _line1.gameObject.GetComponent<Renderer>().material =
                Resources.Load<Material>("Material/ccbiaozhu");
            _line2.gameObject.GetComponent<Renderer>().material =
                Resources.Load<Material>("Material/ccbiaozhu");

        }

        public override void Draw(float distance = -0.2f, string content = null)
        {
            // Only the base line is switched off and its points are left as they were. The two
            // cubes stand in for the span segments.
            _line.active = false;
            _textInput.gameObject.SetActive(true);

            var dir = _end - _start;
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

            // Vector3.Angle returns an unsigned 0 to 180 value, and Rotate adds it to the current
            // orientation. Once LookAtCamera is attached, its Update sets the rotation again every
            // frame.
            _textInput.transform.Rotate(Vector3.up, Vector3.Angle(_end - _start, Vector3.right));
            _textInput.transform.position = (start + end) / 2;
            // Math.Floor truncates instead of rounding, so an M2MM result of 1234.9 shows as
            // 1234mm, where the base Draw would show 1235mm.
            var conent = Math.Floor(UnitConversion.M2MM(vecDistance)) + "mm";
            if (content != null)
            {
                conent = content;
            }

            if (!conent.Equals(_textInput.Text))
            {
                _textInput.Text = conent;
            }

            var textInputLen = conent.Length* 0.15;
            var step = (float)(vecDistance - textInputLen) / 2;
            // A LookAtCamera is added only once, so repeated draws reuse the same component.
            if (_textInput.gameObject.GetComponent<LookAtCamera>() == null)
                _textInput.gameObject.AddComponent<LookAtCamera>();

            var segment1End = dir.normalized * step + start;

            //计算长度
            float length = Vector3.Distance(start, segment1End);
            //计算旋转
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, _end - _start);
            //调整大小
            float height = 0.01f;
            // FromToRotation aligns each cube's local Y with the span, so Y scale runs along it
            // while X and Z give a 0.01 thickness. Y is half the segment length: for a 1.0 span
            // labelled 1000mm, length is 0.05 and scale is (0.01, 0.025, 0.01).
            Vector3 scale = new Vector3(height, length / 2, height);
            _line1.transform.localScale = scale;
            _line2.transform.localScale = scale;
         
            _line1.transform.rotation = rotation;
            _line2.transform.rotation = rotation;

            var segment2Start = end - dir.normalized * step;
            // Positions use the offset start, so the bars follow the sideways distance applied
            // to the label.
            _line1.transform.position = start + dir.normalized * length / 2;
            // The second bar is centred between segment2Start and the offset end, using the same
            // length as the first.
            _line2.transform.position = segment2Start + dir.normalized * length / 2;
        }
    }
}
