using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Prefs of purchases and the daily login: bools, ints and dates stored through PlayerPrefs.
/// </summary>
public static class SercurePlayerPrefs
{
    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static DateTime GetDateTime(string key, DateTime defaultValue)
    {
        string text = PlayerPrefs.GetString(key, string.Empty);
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime value) ? value : defaultValue;
    }

    /// <summary>Kept in the round-trip ("o") form, so the date reads back exactly.</summary>
    public static void SetDateTime(string key, DateTime value)
    {
        PlayerPrefs.SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
    }
}
