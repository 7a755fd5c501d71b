using System;
using System.Collections.Generic;

namespace Sydelio.SwordMan.UI
{
    /// <summary>
    /// One step of an achievement: reached when its counter gets to neededValue, then claimed once.
    /// </summary>
    [Serializable]
    public class AchievementStateInfor
    {
        public int Id;
        public string name;
        public string description;
        public string iconId;
        public int neededValue;
        public List<DailyRewardReward> lsReward = new List<DailyRewardReward>();
    }
}
