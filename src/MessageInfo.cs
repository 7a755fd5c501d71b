using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MessageInfo
{
    public string ID;
    public string Title;
    public string Description;
    public string Time;
    public MailType Type;
    public bool IsClaim;
    public GiftReward Data;
}
