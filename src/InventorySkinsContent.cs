using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventorySkinsContent : UnityEngine.MonoBehaviour
{
    protected List<ButtonBase> listBtnSkinItem;
    protected Image imgSelectedCard;
    protected ButtonBase btnUnlockGem;
    protected ButtonBase btnUnlockCoin;
    public virtual void Awake() { }
    public virtual void AssignEventToButton() { }
    protected virtual void SelectCard(ButtonBase btnSkin) { }
    protected void SpawnBtnSkinItem(int count) { }
}
