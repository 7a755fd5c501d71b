using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class ServerSetting
{
    [Serializable] public class PackSetting
    {
        public string PackID;
        public string OpenTime;
        public string EndTime;
        public int SavePercent;
    }
    public string Time;
    public string Message;
    public string Version;
    public bool ForceUpdate;
    public string AppAndroidID;
    public string AppIosID;
}
