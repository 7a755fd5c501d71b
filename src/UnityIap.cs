using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class UnityIap : UnityEngine.MonoBehaviour
{
    public LocalPrice GetLocalPrice(string productId, decimal defaultPrice) { return default; }
    public void Buy(string productId, Action onSuccess, Action onFailed = null) { }
}
