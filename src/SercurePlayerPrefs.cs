using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class SercurePlayerPrefs
{
    public static bool GetBool(string key, bool defaultValue) { return default; }
    public static void SetBool(string key, bool value) { }
    public static int GetInt(string key, int defaultValue) { return default; }
    public static void SetInt(string key, int value) { }
    public static DateTime GetDateTime(string key, DateTime defaultValue) { return default; }
    public static void SetDateTime(string key, DateTime value) { }
}
