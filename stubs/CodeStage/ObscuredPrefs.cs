// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredPrefs: the same calls as PlayerPrefs, stored
// unencrypted through UnityEngine.PlayerPrefs under the same keys; a bool is stored as the int 0 or 1.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

        public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

        public static bool GetBool(string key, bool defaultValue = false) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;

        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);

        public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);

        /// <summary>Deletes every pref, the plain PlayerPrefs ones included (they share one store).</summary>
        public static void DeleteAll() => PlayerPrefs.DeleteAll();
    }
}
