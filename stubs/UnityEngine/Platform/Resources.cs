// Stand-in for UnityEngine's Resources and TextAsset (the engine can't be had here): reads the files under src/Assets/Resources,
// prefabs from their plain form (PrefabAsset); art that isn't there (prefabs, materials, textures, sprites) comes back as a
// blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes, string name)
        {
            m_Bytes = bytes ?? new byte[0];
            this.name = name;
        }

        public string text
        {
            get
            {
                int offset = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, offset, m_Bytes.Length - offset);
            }
        }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public override string ToString() { return text; }
    }

    public sealed class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] s_PrefabExtensions = { ".prefab" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static string s_Root;

        /// <summary>src/Assets/Resources: EngineLoop.ResourcesRoot, else found by walking up from the current and the program's folder.</summary>
        internal static string Root
        {
            get
            {
                if (!string.IsNullOrEmpty(EngineLoop.ResourcesRoot)) return EngineLoop.ResourcesRoot;
                if (s_Root == null) s_Root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? "";
                return s_Root;
            }
        }

        static string FindRoot(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "src", "Assets", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        static string FindFile(string path, string[] extensions)
        {
            string root = Root;
            if (root.Length == 0 || string.IsNullOrEmpty(path)) return null;
            string baseName = Path.Combine(root, path.Replace('\\', '/'));
            foreach (string ext in extensions)
                if (File.Exists(baseName + ext)) return baseName + ext;
            return null;
        }

        static string LastPart(string path)
        {
            string p = path.TrimEnd('/');
            int i = p.LastIndexOf('/');
            return i < 0 ? p : p.Substring(i + 1);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// A text file (.txt/.json/.bytes/.xml...) gives a TextAsset, an image a Texture2D, a .prefab its GameObject (or, asked for a
        /// component type, that component of its root; the same one either way). Missing art gives a blank placeholder
        /// of the asked type; asked untyped, a path under a Textures/Sprites folder gives a Texture2D and any other a blank
        /// GameObject (a prefab) named after the path's last part. The same path gives the same asset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (systemTypeInstance == null) throw new NullReferenceException("The type argument is null");
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && Object.IsAlive(cached)) return cached;
            Object asset = LoadUncached(path, systemTypeInstance);
            if ((object)asset != null) s_Cache[key] = asset;
            return asset;
        }

        static Object LoadUncached(string path, Type type)
        {
            string name = LastPart(path);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = FindFile(path, s_TextExtensions);
                if (file != null) return new TextAsset(File.ReadAllBytes(file), name);
                if (type == typeof(TextAsset)) return null;
            }
            string prefabFile = FindFile(path, s_PrefabExtensions);
            if (prefabFile != null && type == typeof(GameObject)) return PrefabAsset.Read(prefabFile, name);
            if (prefabFile != null && (type == typeof(Object) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject go = (GameObject)Load(path, typeof(GameObject));
                return type == typeof(Object) ? go : go.GetComponent(type);
            }
            if (type == typeof(Object)) type = GuessArtType(path);
            if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite))
            {
                Texture2D tex = new Texture2D(2, 2);
                string image = FindFile(path, s_ImageExtensions);
                if (image != null) tex.LoadImage(File.ReadAllBytes(image));
                tex.name = name;
                if (type == typeof(Sprite))
                {
                    Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    s.name = name;
                    return s;
                }
                if (!type.IsAssignableFrom(typeof(Texture2D))) return null;
                return tex;
            }
            if (type == typeof(GameObject))
                return new GameObject(name, true);
            if (type == typeof(Material))
            {
                Material m = new Material(Shader.Find("Standard"));
                m.name = name;
                return m;
            }
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                GameObject prefab = new GameObject(name, true);
                return prefab.AddComponent(type);
            }
            return null;
        }

        static Type GuessArtType(string path)
        {
            string lower = path.ToLowerInvariant();
            if (lower.StartsWith("textures/") || lower.StartsWith("texture/") || lower.Contains("/textures/") || lower.StartsWith("images/"))
                return typeof(Texture2D);
            if (lower.StartsWith("sprites/") || lower.Contains("/sprites/")) return typeof(Sprite);
            if (lower.StartsWith("materials/") || lower.Contains("/materials/")) return typeof(Material);
            return typeof(GameObject);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>Every asset of the type in the folder that is here: text files and images (no placeholder for a folder's missing art).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            string root = Root;
            if (root.Length == 0) return result.ToArray();
            string dir = Path.Combine(root, path ?? "");
            if (!Directory.Exists(dir)) return result.ToArray();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".meta") continue;
                string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
                rel = rel.Substring(0, rel.Length - ext.Length);
                Object o = null;
                // A .prefab file is never read here, so asking LoadAll for GameObject or a
                // component type returns nothing, whereas Unity returns the folder's prefabs.
                if (Array.IndexOf(s_TextExtensions, ext) >= 0 && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) o = Load(rel, typeof(TextAsset));
                else if (Array.IndexOf(s_ImageExtensions, ext) >= 0)
                {
                    if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) o = Load(rel, typeof(Texture2D));
                    else if (systemTypeInstance == typeof(Sprite)) o = Load(rel, typeof(Sprite));
                }
                if ((object)o != null) result.Add(o);
            }
            return result.ToArray();
        }

        /// <summary>Assets still in use stay the same objects, as in Unity: nothing is dropped.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // The operation is finished before it is returned, so isDone is already true, whereas
            // Unity's unload completes over later frames.
            op.Finish();
            return op;
        }
    }
}
