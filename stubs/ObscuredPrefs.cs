// Stand-in for CodeStage Anti-Cheat's ObscuredPrefs: the int is stored obscured (xor with a
// constant) in PlayerPrefs under the same key.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const int Mask = 0x5A3C96E1;

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static int GetInt(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) ^ Mask : 0; }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value ^ Mask); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
