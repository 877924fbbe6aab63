// Stand-in for the ZPlayerPrefs encrypted-prefs script (no encryption here): the same keys and values go straight
// into PlayerPrefs; the password and salt are ignored.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static void Initialize(string newPassword, string newSalt)
    {
    }

    public static int GetInt(string key, int defaultValue, bool isDecrypt) => PlayerPrefs.GetInt(key, defaultValue);

    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

    public static string GetString(string key, string defaultValue) => PlayerPrefs.GetString(key, defaultValue);

    public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

    public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
}
