using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MiniModeRewardDialog : UnityEngine.MonoBehaviour
{
    public void Show(MiniModeType mode, RectTransform target, bool flag) { }
}
