using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventoryWeaponItem : InventoryItem<WeaponInfor>
{
    public WeaponInfor Data;
    public void SetData(WeaponInfor data, string time) { }
    public void OnItemSelected(bool selected, RectTransform selectCard = null) { }
    public void UnLockPassive() { }
    public void OnLockPassive() { }
    public void ReloadStateUnlock() { }
}
