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
    public class AchievementInfor
    {
        public int Id;
        public string Name;
        public string PrefKey;
        public List<AchievementStateInfor> lsState;
        public bool CanClaim() { return default; }
    }
}
