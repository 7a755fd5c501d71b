using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class ButtonBase : UnityEngine.UI.Button
{
    public enum TitleType
    {
        Text,
        TMP,
    }
    public void SetTitle(string title, TitleType type) { }
    public void SetState(bool active) { }
    public void SetNotification(bool show, string text) { }
    public void SetSprite(Sprite sprite) { }
    public void SetImageColor(Color color) { }
}
