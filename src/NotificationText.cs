using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class NotificationText : UnityEngine.MonoBehaviour
{
    public enum NoticeType
    {
        Info,
        Error,
    }
    public static NotificationText Instance { get; set; }
    public void Show(string text, NoticeType type = NoticeType.Info) { }
}
