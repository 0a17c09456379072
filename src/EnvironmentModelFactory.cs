/*
 * Places environment models and loads scene bundles. UpdateEnv makes an instance of a prefab from
 * Resources under Prefab, scales it, applies an offset and a rotation, and adds adjustments for
 * the ground. Load opens a bundle from the platform's streaming-assets folder and returns the
 * prefab inside it. It keeps the bundle in a static field, and UnLoad releases that bundle
 * together with its loaded assets.
 */
using UnityEngine;
/// <summary>
/// 环境模型工厂
/// </summary>
public static class EnvironmentModelFactory
{

    private static AssetBundle myLoadForm;

    /// <summary>
    /// 修改环境
    /// </summary>
    /// <param name="id">环境名称</param>
    /// <param name="offset">添加位置的偏移值</param>
    /// <param name="rotation">旋转角度</param>
    /// <param name="scale">缩放倍数</param>
    /// <returns></returns>
    public static GameObject UpdateEnv(string id, Vector3 offset, Vector3 rotation, float scale)
    {
        // A missing prefab gives an empty GameObject instead of null.
        if (Resources.Load<GameObject>("Prefab/" + id) == null)
        {
            return new GameObject();
        }
        GameObject build = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/" + id));
        build.transform.localScale = Vector3.one * scale;
        if (id == "Ground")
        {
            // This changes the shared Canvas material asset, so every renderer using it is
            // affected. Its texture tiling follows the ground scale: a scale of 2 gives 120 by 120
            // repeats.
            Resources.Load<Material>("Material/Canvas").mainTextureScale = new Vector2(60 * scale, 60 * scale);
            // The ground is lowered 0.05 units below the prefab position before the offset is
            // added.
            build.transform.position -= new Vector3(0, 0.05f, 0);
        }
        if (id == "Ground" || id == "BigScene" || id == "LargestScene")
        {
            // For these three ids the offset is reversed, so an offset of (1, 0, 2) moves them by
            // (-1, 0, -2).
            offset = -offset;
        }
        build.transform.position += offset;
        // Rotate takes Euler angles in degrees around the object's own axes.
        build.transform.Rotate(rotation);
        build.name = "地板";
        return build;
    }

    /// <summary>
    /// 场景加载
    /// </summary>
    /// <param name="objName">场景名称</param>
    /// <returns></returns>
    public static GameObject Load(string objName)
    {
        string basePath = string.Empty;
        // Any other platform leaves basePath empty, so the path becomes the relative Scene/name.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            basePath = string.Format("{0}/StreamingAssets/", Application.dataPath) ;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Debug.LogError("Android");
            // On Android dataPath is the APK path, and the !/assets/ suffix points at the
            // streaming assets packed inside it.
            basePath = string.Format("{0}!/assets/", Application.dataPath);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.LogError("IOS");
            basePath = string.Format("{0}/Raw/", Application.dataPath);
        }
        string path = basePath + "Scene/" + objName;
        myLoadForm = AssetBundle.LoadFromFile(path);
        if (myLoadForm == null)
        {
            Debug.Log("加载错误");
            return null;
        }
        // For example, objName Room looks up assets/Room.prefab inside the bundle.
        string prefabName = "assets/" + objName+".prefab";
        return myLoadForm.LoadAsset<GameObject>(prefabName);
    }

    /// <summary>
    /// 场景卸载
    /// </summary>
    public static void UnLoad()
    {
        if (myLoadForm != null)
        {
            myLoadForm.Unload(true); 
        }
    }
}
