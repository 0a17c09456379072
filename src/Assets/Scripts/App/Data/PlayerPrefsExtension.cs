/*
 * Stores booleans in PlayerPrefs as the int 1 or 0.
 */
using UnityEngine;

namespace Assets.Scripts.App.Data
{
    /// <summary>
    /// PlayerPrefs 没有 bool，存为 int：1 为 true，0 为 false
    /// </summary>
    public static class PlayerPrefsExtension
    {
        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }
            // Any nonzero int reads as true, for example a stored 2; a missing key gives
            // defaultValue instead of GetInt's 0.
            return PlayerPrefs.GetInt(key) != 0;
        }
    }
}
