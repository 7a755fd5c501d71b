using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class GameObjectExtensions
{
    public static bool CompareLayer(this GameObject go, string layerName) { return default; }
    public static void SetImage(this Image image, Sprite sprite) { }
    public static void PlaySE(this AudioSource source, AudioClip clip) { }
}
