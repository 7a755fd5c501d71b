using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class LoadingIcon : UnityEngine.MonoBehaviour
{
    public static LoadingIcon Instance { get; set; }
    public void Show() { }
    public void Hide() { }
}
