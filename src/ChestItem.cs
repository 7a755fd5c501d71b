using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class ChestItem : UnityEngine.MonoBehaviour
{
    public SMChest chestInfo;
    public void Init(SMChest info) { }
    public void Shake() { }
    public void UpdateButtonStatus() { }
}
