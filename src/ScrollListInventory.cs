using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class ScrollListInventory<T> : UnityEngine.MonoBehaviour
{
    protected GameObject btnInventory;
    protected RectTransform myRect;
    protected List<RectTransform> listBtnInventory;
    protected float spacing;
    protected GameObject selectCard;
    public virtual void LoadItemData() { }
    protected virtual void Start() { }
    protected void AssignVariable() { }
    protected void OnMoveListInventory(float amount, float time) { }
    protected void OnRecycleInventory(int direction, float time) { }
    protected void OnFocusInventoryCenter(float time, float timeDelay) { }
    protected virtual IEnumerator OnFocusInvntoryCenterDelay(float time, float timeDelay = 0) { return default; }
    public void OnChangeInventoryClicked(int direction, float time) { }
}
