/*
 * Switches the scene's skybox to one of the materials under Resources/Skybox/Scene, chosen by name
 * or by position in the loaded array.
 */
using UnityEngine;
/// <summary>
/// 天空盒工厂
/// </summary>
public static class SkyFactory
{
    /// <summary>
    /// 通过名称修改天空盒
    /// </summary>
    /// <param name="skyName"></param>
    public static void ChangeSky(string skyName)
    {
        Material[] skyMaterial = Resources.LoadAll<Material>("Skybox/Scene");
        for (int i = 0; i < skyMaterial.Length; i++)
        {
            // With duplicate names the last match wins; an unknown name leaves the skybox
            // unchanged.
            if (skyMaterial[i].name == skyName)
            {
                RenderSettings.skybox = skyMaterial[i];
            }
        }
    }
    /// <summary>
    /// 通过索引修改天空盒
    /// </summary>
    /// <param name="index"></param>
    public static void ChangeSky(int index)
    {
        Material[] skyMaterial = Resources.LoadAll<Material>("Skybox/Scene");
        // An index outside the loaded array throws IndexOutOfRangeException.
        RenderSettings.skybox = skyMaterial[index];
    }

    /// <summary>
    /// 卸载天空盒
    /// </summary>
    public static void UnLoad()
    {
        
    }
}
