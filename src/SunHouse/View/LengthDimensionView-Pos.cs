/*
 * Recomputes the dimension geometry from the bean's two endpoints. The segment is shifted along a
 * chosen offset direction, and the shifted points feed six vector lines and place the text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{
    public partial class LengthDimensionView
    {
        /// <summary>
        /// 端部短斜线的长度（米）
        /// </summary>
        private const float ArrowLength = 0.05f;

        /// <summary>
        /// 按 Bean 刷新标注线和文字的位置。
        /// 标注线是起点到终点的连线沿偏移方向平移 OffsetDis 得到的：
        /// 偏移方向取 OffsetVecs[OffsetIndex]（下标超出时取模），再绕连线方向转 OffsetRotaion 度；
        /// 没有偏移方向时向上偏移。
        /// 两条对齐线从端点引到标注线，两条主体线从中点各指向一端，两端各画一条短斜线；
        /// 文字在中点，沿连线方向书写，IsTurnRound 为 -1 时反向，IsFlip 为 -1 时翻到另一面；
        /// 文字跟随相机时不改它的朝向。
        /// </summary>
        public void UpdatePos()
        {
            // Without both endpoints nothing moves, and the previous geometry stays.
            if (bean == null || bean.Start == null || bean.End == null)
            {
                return;
            }
            Vector3 start = bean.Start.Point;
            Vector3 end = bean.End.Point;
            // Coinciding endpoints give a zero dir, which skips both the rotation about the
            // segment and the text orientation below.
            Vector3 dir = (end - start).normalized;

            Vector3 offsetDir = Vector3.up;
            List<Vector3> offsetVecs = bean.OffsetVecs;
            if (offsetVecs != null && offsetVecs.Count > 0)
            {
                // C# remainder keeps the sign of the dividend, so a negative index is wrapped; for
                // example, -1 with 3 vectors stays -1, then becomes 2.
                int index = bean.OffsetIndex % offsetVecs.Count;
                if (index < 0)
                {
                    index += offsetVecs.Count;
                }
                offsetDir = offsetVecs[index].normalized;
            }
            if (bean.OffsetRotaion != 0 && dir != Vector3.zero)
            {
                offsetDir = (Quaternion.AngleAxis(bean.OffsetRotaion, dir) * offsetDir).normalized;
            }

            Vector3 offset = offsetDir * bean.OffsetDis;
            Vector3 s = start + offset;
            Vector3 e = end + offset;
            Vector3 middle = (s + e) / 2;

            // Each alignment line runs from an original endpoint to ArrowLength beyond the shifted
            // one.
            SetPoints(leftAlign, start, s + offsetDir * ArrowLength);
            SetPoints(rightAlign, end, e + offsetDir * ArrowLength);
            SetPoints(startBodyLine, middle, s);
            SetPoints(endBodyLine, middle, e);
            // The tick leans halfway between the segment and the offset; dir (1,0,0) with offset
            // (0,1,0) gives ticks along (0.707,0.707,0) times 0.05.
            Vector3 tick = (dir + offsetDir).normalized * ArrowLength;
            SetPoints(leftArrowLine, s - tick, s + tick);
            SetPoints(rightArrowLine, e - tick, e + tick);

            if (textInput != null)
            {
                textInput.transform.position = middle + offsetDir * ArrowLength;
                var lookAtCamera = textInput.gameObject.GetComponent<Assets.Scripts.App.Module.Design.LookAtCamera>();
                if ((lookAtCamera == null || !lookAtCamera.enabled) && dir != Vector3.zero)
                {
                    Vector3 right = dir * (bean.IsTurnRound < 0 ? -1 : 1);
                    // The double cross product removes the part of offsetDir along dir, leaving up
                    // perpendicular to the text baseline; it is zero when the two are parallel,
                    // hence the fallback.
                    Vector3 up = Vector3.Cross(Vector3.Cross(dir, offsetDir), dir).normalized;
                    if (up == Vector3.zero)
                    {
                        up = offsetDir;
                    }
                    // The cross product of right and up faces the text, and a negative IsFlip
                    // reverses it.
                    Vector3 forward = Vector3.Cross(right, up) * (bean.IsFlip < 0 ? -1 : 1);
                    textInput.transform.rotation = Quaternion.LookRotation(forward, up);
                }
            }
        }

        private static void SetPoints(Vectrosity.VectorLine line, Vector3 from, Vector3 to)
        {
            if (line == null)
            {
                return;
            }
            // Each call replaces the line's points with a new two-point list.
            line.points3 = new List<Vector3>() { from, to };
        }
    }
}
