// Stand-in for UnityEngine's AssetBundle (the engine can't be had here): a missing file gives null, as in Unity; a present
// file can't be read without the engine, so its assets are the blank placeholders Resources gives for missing art. A
// placeholder bundle (as the file host serves) is a text file naming its assets, one a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly string m_Path;
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        AssetBundle(string path)
        {
            m_Path = path;
            name = Path.GetFileName(path);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            foreach (AssetBundle b in s_Loaded)
            {
                if (b.m_Path == path)
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            }
            AssetBundle bundle = new AssetBundle(path);
            s_Loaded.Add(bundle);
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + "|" + name;
            Object asset;
            if (m_Assets.TryGetValue(key, out asset)) return asset;
            string last = Path.GetFileNameWithoutExtension(name);
            if (type == typeof(GameObject)) asset = new GameObject(last, true);
            else if (type == typeof(TextAsset)) asset = new TextAsset(new byte[0], last);
            else asset = Resources.Load(name, type);
            m_Assets[key] = asset;
            return asset;
        }

        /// <summary>Each asset the bundle names, as a blank placeholder of the type (a font's file: a blank TextAsset).</summary>
        public T[] LoadAllAssets<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (string line in File.ReadAllLines(m_Path))
                if (line.Trim().Length > 0 && LoadAsset(line.Trim(), typeof(T)) is T t) list.Add(t);
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Assets.Values) o.m_Destroyed = true;
            m_Assets.Clear();
            s_Loaded.Remove(this);
            m_Destroyed = true;
        }
    }
}
