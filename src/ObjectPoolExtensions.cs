using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab) { return default; }
    public static GameObject Spawn(this GameObject prefab, Transform parent) { return default; }
    public static GameObject Spawn(this GameObject prefab, Vector3 position) { return default; }
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 localPosition) { return default; }
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation) { return default; }
    public static void Recycle(this GameObject obj) { }
    public static void Recycle<T>(this T obj) where T : Component { }
}
