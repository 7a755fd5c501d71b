using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MaterialLeftExtractPanel : UnityEngine.MonoBehaviour
{
    public void ReloadAll() { }
    public void ShowTab(InventoryPageType tab) { }
    public void AddMaterial(MaterialBagItem item, int quantity) { }
}
