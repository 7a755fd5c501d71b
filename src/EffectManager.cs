using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class EffectManager : UnityEngine.MonoBehaviour
{
    public static EffectManager Instance { get; set; }
    public void ShowHitEffect(Vector3 position) { }
    public void ShowHitBloodEffect(Vector3 position, Vector3 scale) { }
    public void ShowAppearEffect(Vector3 position) { }
}
