using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 吸附工具：拖动或绘制时，把坐标吸到附近已有顶点的坐标上
/// </summary>
public static class AdsorptionUtil
{
    /// <summary>
    /// 在候选值中取离 value 最近、且与 value 不同的一个；没有这样的候选时返回 value 本身。
    /// 候选里可以包含 value 自己（CanvasBean 会放进去），它不会挡住吸附。
    /// 例如 value = 1.05，候选 {1.05, 1.0, 1.2} 得 1.0。
    /// </summary>
    public static float GetAdsorption(float value, List<float> candidates)
    {
        if (candidates == null || candidates.Count == 0)
        {
            return value;
        }
        float result = value;
        float minDistance = float.MaxValue;
        for (int i = 0; i < candidates.Count; i++)
        {
            float candidate = candidates[i];
            if (candidate == value)
            {
                continue;
            }
            float distance = Mathf.Abs(candidate - value);
            if (distance < minDistance)
            {
                minDistance = distance;
                result = candidate;
            }
        }
        return result;
    }
}
