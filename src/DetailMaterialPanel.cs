using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class DetailMaterialPanel : UnityEngine.MonoBehaviour
{
    public void UpdateData(MaterialInfor material, int quantity, Action<string, int> onExtract, Action<string, int> onSell) { }
    public void SetValueInTutorial() { }
}
