using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class RemoteData
{
    public static RemoteData Instance { get; set; }
    public int AdsFinishStoryPercent;
    public List<string> TriggerKey;
    public void AddDefaultData() { }
    public void LoadAsyncData() { }
}
