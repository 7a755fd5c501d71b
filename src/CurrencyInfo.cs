using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public abstract class CurrencyInfo : UnityEngine.MonoBehaviour
{
    public enum KeyEventType
    {
        Coin,
    }
    protected KeyEventType KeyEvent;
    protected abstract int CurrentValue {get;}
    protected virtual void SetUpKeyEvent() { }
}
