// Stand-in for UnityEngine's PlayerPrefs (the engine can't be had here): kept in a JSON file under the persistent data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }

    public class PlayerPrefs
    {
        sealed class Entry
        {
            public string Type;
            public string Value;
        }

        static Dictionary<string, Entry> s_Prefs;
        static string s_LoadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, Entry> Prefs
        {
            get
            {
                string path = FilePath;
                if (s_Prefs == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Prefs = null;
                    if (File.Exists(path))
                    {
                        try { s_Prefs = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path)); }
                        catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
                    }
                    if (s_Prefs == null) s_Prefs = new Dictionary<string, Entry>();
                }
                return s_Prefs;
            }
        }

        static void Set(string key, string type, string value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Prefs[key] = new Entry { Type = type, Value = value };
            // Each call writes the whole file at once, whereas Unity keeps changes in memory and
            // writes them to disk only on Save or when the application quits.
            Save();
        }

        static bool TryGet(string key, string type, out string value)
        {
            value = null;
            if (key == null) return false;
            Entry e;
            if (!Prefs.TryGetValue(key, out e) || e.Type != type) return false;
            value = e.Value;
            return true;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return TryGet(key, "int", out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return TryGet(key, "float", out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return TryGet(key, "string", out v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return key != null && Prefs.ContainsKey(key); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        /// <summary>Writes the preferences to their file.</summary>
        public static void Save()
        {
            if (s_Prefs == null) return;
            string path = FilePath;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(s_Prefs, Formatting.Indented));
            File.Move(tmp, path, true);
        }
    }
}
