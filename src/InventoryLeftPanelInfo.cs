using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventoryLeftPanelInfo : UnityEngine.MonoBehaviour
{
    public Action OnNextInventory;
    public Action OnPreInventory;
    public void UpdateWeaponInfo(InventoryPageType page, int level, string name, Sprite image) { }
    public void PlayUpgradeEffect() { }
    public void ChangeSkinInventory(string name, Sprite image) { }
    public void ChangeSkinInventory(string name, string imageName) { }
    public void SpawnSkeletonAnimation() { }
}
