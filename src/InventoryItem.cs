using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class InventoryItem<T> : UnityEngine.MonoBehaviour
{
    protected Image mainIcon;
    protected Image blackMaskIcon;
}
