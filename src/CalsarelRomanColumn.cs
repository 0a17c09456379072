using UnityEngine;

/// <summary>
/// Calsarel 罗马柱预制体（Prefab/Calsarel/CalsarelRomanColumn）上的脚本：
/// 把柱子立在两点之间并换材质。预制体的柱子沿本地 y 轴从 0 到 ModelHeight。
/// </summary>
public class CalsarelRomanColumn : MonoBehaviour
{
    /// <summary>
    /// 预制体里柱子模型的原始高度（米）
    /// </summary>
    public float ModelHeight = 1f;

    /// <summary>
    /// 柱底放在 start，本地 y 轴指向 end，高度按两点距离沿 y 轴缩放，截面大小不变
    /// </summary>
    public void Create(Vector3 start, Vector3 end)
    {
        Vector3 dir = end - start;
        float height = dir.magnitude;
        transform.position = start;
        if (height > 0)
        {
            transform.rotation = Quaternion.FromToRotation(Vector3.up, dir);
        }
        float modelHeight = ModelHeight > 0 ? ModelHeight : 1f;
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, height / modelHeight, scale.z);
    }

    /// <summary>
    /// 所有子物体的渲染器都用这个材质
    /// </summary>
    public void SetMaterial(Material material)
    {
        foreach (var meshRenderer in GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.material = material;
        }
    }
}
