using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class TextDamageController : UnityEngine.MonoBehaviour
{
    public static TextDamageController instance;
    public void ShowDamage(float[] damages, DamageTextType[] crits, Transform target, Vector3 scale) { }
}
