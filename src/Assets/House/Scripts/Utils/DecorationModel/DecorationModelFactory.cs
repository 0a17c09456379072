/*
 * Creates furniture models in two ways. Create makes an instance of a prefab found in Resources
 * under Plants and places it. Load reads an asset bundle from disk and returns the model asset
 * inside it. The bundle stays in one static field, so each Load first unloads the previous bundle
 * while keeping the assets already loaded from it. UnLoad releases the current bundle and every
 * asset loaded from it.
 */
using UnityEngine;

namespace Assets.House.Scripts.Utils.DecorationModel
{
    /// <summary>
    /// 家具模型工厂
    /// </summary>
    public static class DecorationModelFactory
    {
        private static AssetBundle myLoadForm;
        private static GameObject obj;
        /// <summary>
        /// 创建家具
        /// </summary>
        /// <param name="id">家具id*</param>
        /// <param name="position">摆放位置*</param>
        /// <param name="rotation">旋转位置*</param>
        /// <param name="scale">缩放倍数*</param>
        public static GameObject Create(string id,Vector3 position, Quaternion rotation, float scale)
        {
            // An id with no matching prefab yields an empty GameObject rather than null, so Create
            // always returns an object.
            if (Resources.Load<GameObject>("Plants/" + id) == null)
            {
                return new GameObject();
            }
            GameObject build = Resources.Load<GameObject>("Plants/" + id);
            obj = GameObject.Instantiate(build);
            obj.name = "model";
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            // Scale is uniform: a scale of 2 gives a localScale of (2, 2, 2).
            obj.transform.localScale = Vector3.one * scale;
            return obj;
        }

        /// <summary>
        /// 模型加载
        /// </summary>
        /// <param name="objName">模型名称</param>
        /// <returns></returns>
        public static GameObject Load(string objName)
        {
            string path = Application.dataPath + "/House/Resources/Plants/" + objName;
            
            if (myLoadForm!=null)
            {
                myLoadForm.Unload(false);
            }
            // The bundle file has the same name as the object and sits under the project's data
            // folder at House/Resources/Plants.
            myLoadForm = AssetBundle.LoadFromFile(path);
            if (myLoadForm == null)
            {
                Debug.LogError("加载错误");
                return null;
            }
            // Inside the bundle the asset is addressed by a path with an .fbx extension; for
            // example, objName chair looks up assets/plants/chair.fbx.
            string prefabName = "assets/plants/" + objName+".fbx";
            GameObject tempMeshObject = myLoadForm.LoadAsset<GameObject>(prefabName);
            return  tempMeshObject;
        }

        /// <summary>
        /// 模型卸载
        /// </summary>
        public static void UnLoad()
        {
            if (myLoadForm != null)
            {
                // Passing true also destroys every asset already loaded from this bundle, so
                // anything still using those assets loses them.
                myLoadForm.Unload(true);
            }
        }

    }
}
