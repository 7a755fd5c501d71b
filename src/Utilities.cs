using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class Utilities
{
    public static void Log(object message) { }
    public static string GetGameVersion(bool full = false) { return default; }
    public static void ShowAppInStore() { }
    public static bool IsNetworkAvailable() { return default; }
    public static bool GetDecision(float percent) { return default; }
    public static int GetCurrentUnixTime() { return default; }
    public static Color hexToColor(string hex) { return default; }
    public static ScreenRatio GetRatio() { return default; }
    public static string GetCurrentDateTime(string format) { return default; }
    public static string ConvertToTimeFormat3(double seconds) { return default; }
    public static int GetPercent(decimal price, decimal originalPrice) { return default; }
    public static void Swap<T>(ref T a, ref T b) { }
    public static void SaveUserDataToLocal(string json, string folder, string fileName) { }
    public static void RestartApplication() { }
    public static void ClearServerUserData() { }
    public static bool ShowDebugLogPanel;
}
