using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.SwordMan.UI
{
    public class AchievementStateInfor
    {
        public int Id;
        public string name;
        public string description;
        public string iconId;
        public int neededValue;
        public List<DailyRewardReward> lsReward;
    }
}
