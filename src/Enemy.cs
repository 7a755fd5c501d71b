using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class Enemy : UnityEngine.MonoBehaviour
{
    public void TakeDamage(float damage) { }
    public void FreezeMotion() { }
    public void UnfreezeMotion() { }
}
