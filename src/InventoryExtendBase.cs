using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventoryExtendBase : UnityEngine.MonoBehaviour
{
    protected RectTransform[] contents;
    protected bool useTestMode;
    public virtual void AssignEventToButton() { }
    public virtual void AssignVariable() { }
    public virtual void Awake() { }
    public void OnTheBtnTabSelected(int index) { }
    public void OnOpenCurrentContent() { }
}
