using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class BossHPBar : UnityEngine.MonoBehaviour
{
    public void setName(string name) { }
    public void Hide() { }
    public void setCurrentHP(float current, int max) { }
}
