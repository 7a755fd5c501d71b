using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class TextDamage : UnityEngine.MonoBehaviour
{
    public int number;
    public float delay;
    public void init(int number, float delay, Vector3 scale) { }
}
