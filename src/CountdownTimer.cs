using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class CountdownTimer : UnityEngine.MonoBehaviour
{
    public void Init(float seconds) { }
    public void Reset() { }
}
