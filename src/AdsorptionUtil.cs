using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 吸附工具：拖动或绘制时，把坐标吸到附近已有顶点的坐标上
/// </summary>
public static class AdsorptionUtil
{
    /// <summary>
    /// 在候选值中取离 value 最近的一个；候选为空时返回 value。
    /// 候选里等于 value 的第一个值是调用方放进去的原始值（CanvasBean 把原值放在列表里），不参与比较；
    /// 再有等于 value 的候选（正好对齐的顶点）则距离为 0，返回 value。
    /// 例如 value = 1.05，候选 {1.05, 1.0, 1.2} 得 1.0；候选 {1.05, 1.05, 1.0} 得 1.05。
    /// </summary>
    public static float GetAdsorption(float value, List<float> candidates)
    {
        if (candidates == null || candidates.Count == 0)
        {
            return value;
        }
        float result = value;
        float minDistance = float.MaxValue;
        bool skippedRaw = false;
        for (int i = 0; i < candidates.Count; i++)
        {
            float candidate = candidates[i];
            if (candidate == value && !skippedRaw)
            {
                skippedRaw = true;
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
