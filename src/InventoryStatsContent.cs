using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventoryStatsContent<T> : UnityEngine.MonoBehaviour
{
    protected ButtonBase btnUpgrade;
    protected GameObject btnSupportPassive;
    protected Transform btnPassiveContainer;
    protected List<GameObject> listBtnPassive;
    public virtual void Awake() { }
    protected virtual void AssignVariable() { }
    protected virtual void SpawnBtnSupportPassive(int count) { }
    protected void IgnoreAllButton(bool ignore) { }
}
