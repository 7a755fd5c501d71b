using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MaterialBagItem : UnityEngine.MonoBehaviour
{
    public MaterialInfor data;
    public void Init(MaterialInfor material, int quantity) { }
    public void SetupItem(Sprite icon, int amount, bool flag) { }
    public void SetInteractable(bool interactable) { }
}
