/*
 * Lazily created MonoBehaviour that persists across scene loads and offers helpers that destroy a
 * GameObject's children, or one named descendant, at once and then ask Unity to unload unused
 * assets. The first access to Instance builds the host GameObject.
 */
using UnityEngine;

public class AsyncGameObjectSingleton : MonoBehaviour {

    static AsyncGameObjectSingleton _instance;

    public static AsyncGameObjectSingleton GetInstance()
    {
        return Instance;
    }
    public static AsyncGameObjectSingleton Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as null, so a new
            // host is created in that case.
            if (_instance == null)
            {
                GameObject obj = new GameObject("AsyncGameObjectSingleton");
                _instance = obj.AddComponent<AsyncGameObjectSingleton>();
                DontDestroyOnLoad(obj);
            }
            return _instance;
        }
    }

    public void DestroyObject(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        // The loop runs from the last child down because DestroyImmediate removes each child at
        // once, which shifts the indices of the later children.
        for (int i = target.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(target.transform.GetChild(i).gameObject);
        }
        Resources.UnloadUnusedAssets();
    }

    public void DestroyObject(Transform target)
    {
        if (target == null)
        {
            return;
        }
        for (int i = target.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(target.GetChild(i).gameObject);
        }
        Resources.UnloadUnusedAssets();
    }


    public void DestroyTarget(Transform targetRoot, string path)
    {
        if (targetRoot == null)
        {
            return;
        }
        // Find takes a relative, slash-separated path; if nothing matches, the method returns
        // without unloading assets.
        Transform target = targetRoot.Find(path);
        if (target == null)
        {
            return;
        }
        DestroyImmediate(target.gameObject);
        Resources.UnloadUnusedAssets();
    }
}
