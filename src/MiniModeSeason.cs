using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MiniModeSeason
{
    public int SeasonId;
    public string SeasonName;
    public string FromDate;
    public string ToDate;
    public int Target1No;
    public int Target2No;
    public int Target3No;
    public float DefendDuration;
    public float MatrixDuration;
    public float JumpDuration;
    public MiniModeReward Reward;
}
