using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Helpers shared by the game: logging, version and store, chance, time and formatting, local files.
/// </summary>
public static class Utilities
{
    /// <summary>When set, log lines are also shown on screen in the debug log panel.</summary>
    public static bool ShowDebugLogPanel;

    private const string StoreUrl = "https://store.example.com/apps/";

    #region Log

    public static void Log(object message)
    {
        Debug.Log(message);
        if (ShowDebugLogPanel)
        {
            DebugLogPanel.Instance.ShowLog(message?.ToString() ?? "Null");
        }
    }

    #endregion

    #region Application

    /// <summary>The dotted app version; the full form adds the platform.</summary>
    public static string GetGameVersion(bool full = false)
    {
        return full ? $"{Application.version} ({Application.platform})" : Application.version;
    }

    /// <summary>Opens the app's page in the store of this platform (the ids come from the server settings).</summary>
    public static void ShowAppInStore()
    {
        string id = Application.platform == RuntimePlatform.IPhonePlayer ? StaticParam.AppiOSId : StaticParam.AppAndroidId;
        if (string.IsNullOrEmpty(id))
        {
            id = Application.identifier;
        }
        Application.OpenURL(StoreUrl + Uri.EscapeDataString(id));
    }

    public static bool IsNetworkAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>The game cannot start itself again: it quits, with the prefs saved, and is opened anew.</summary>
    public static void RestartApplication()
    {
        Debug.Log("Restarting the application");
        PlayerPrefs.Save();
        Application.Quit();
    }

    /// <summary>Asks the game server to delete this player's saved data.</summary>
    public static void ClearServerUserData()
    {
        string user = GameCenter.Instance != null ? GameCenter.Instance.GetUserId() : SystemInfo.deviceUniqueIdentifier;
        string url = "https://v2.gamestudio.example/api/swordman/userdata/clear?device=" + Uri.EscapeDataString(user ?? string.Empty);
        Log("Clear server user data: " + url);
        new WWW(url);
    }

    /// <summary>Writes json to folder/fileName in the game's data folder (GAME_DATA_DIR).</summary>
    public static void SaveUserDataToLocal(string json, string folder, string fileName)
    {
        string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (string.IsNullOrEmpty(dir))
        {
            dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
        }
        dir = Path.Combine(dir, folder);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, fileName), json);
    }

    /// <summary>The aspect class of the screen, the nearest of 4:3, 16:9, 18:9 and 19:9.</summary>
    public static ScreenRatio GetRatio()
    {
        float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
        ScreenRatio[] ratios = { ScreenRatio.Ratio4x3, ScreenRatio.Ratio16x9, ScreenRatio.Ratio18x9, ScreenRatio.Ratio19x9 };
        float[] values = { 4f / 3f, 16f / 9f, 18f / 9f, 19f / 9f };
        int nearest = 0;
        for (int i = 1; i < values.Length; i++)
        {
            if (Mathf.Abs(ratio - values[i]) < Mathf.Abs(ratio - values[nearest]))
            {
                nearest = i;
            }
        }
        return ratios[nearest];
    }

    #endregion

    #region Values

    /// <summary>True with the given chance in percent (0 never, 100 always).</summary>
    public static bool GetDecision(float percent)
    {
        if (percent <= 0f)
        {
            return false;
        }
        return percent >= 100f || UnityEngine.Random.Range(0f, 100f) < percent;
    }

    /// <summary>Seconds since 1970-01-01 UTC by the system clock.</summary>
    public static int GetCurrentUnixTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static string GetCurrentDateTime(string format)
    {
        return DateTime.Now.ToString(format);
    }

    /// <summary>A colour from "RRGGBB" or "RRGGBBAA" hex, with or without a leading '#'.</summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        byte r = Convert.ToByte(hex.Substring(0, 2), 16);
        byte g = Convert.ToByte(hex.Substring(2, 2), 16);
        byte b = Convert.ToByte(hex.Substring(4, 2), 16);
        byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>A countdown: "hh:mm:ss", with the days in front ("2d 03:04:05") from one day on.</summary>
    public static string ConvertToTimeFormat3(double seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
        string time = $"{t.Hours:00}:{t.Minutes:00}:{t.Seconds:00}";
        return t.Days > 0 ? $"{t.Days}d {time}" : time;
    }

    /// <summary>How many percent price is below originalPrice, rounded.</summary>
    public static int GetPercent(decimal price, decimal originalPrice)
    {
        if (originalPrice <= 0)
        {
            return 0;
        }
        return (int)Math.Round((1 - price / originalPrice) * 100, MidpointRounding.AwayFromZero);
    }

    public static void Swap<T>(ref T a, ref T b)
    {
        T temp = a;
        a = b;
        b = temp;
    }

    #endregion
}
