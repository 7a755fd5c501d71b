using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class StaticParam
{
    public static int CountRevive;
    public static string ServerAPI;
    public static string AppAndroidId;
    public static string AppiOSId;
}
