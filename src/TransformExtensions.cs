using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class TransformExtensions
{
    public static RectTransform rectTransform(this Component c) { return default; }
    public static void ClearChilds(this Transform t) { }
    public static void SetFullStretchOffset(this RectTransform rt) { }
    public static void SetFullStretchAnchorPreset(this RectTransform rt) { }
    public static void SetSizeByPercent(this RectTransform rt, float percent) { }
}
