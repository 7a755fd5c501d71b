using System;
using System.Collections.Generic;

namespace Sydelio.SwordMan.UI
{
    /// <summary>
    /// One achievement: the counter under PrefKey and its steps in order.
    /// </summary>
    [Serializable]
    public class AchievementInfor
    {
        public int Id;
        public string Name;
        public string PrefKey;
        public List<AchievementStateInfor> lsState = new List<AchievementStateInfor>();

        /// <summary>
        /// True when a step is reached and not yet claimed.
        /// </summary>
        public bool CanClaim()
        {
            int value = GetCurrentValue();
            foreach (var state in lsState)
            {
                if (value >= state.neededValue && !PrefData.IsPassedAchievement(PrefKey, state.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The weapon counters are read from the weapon data, every other counter from its pref, as
        /// AchievementItem shows them. DataManager.HasAchievementClaimable may ask before the
        /// weapons are loaded; the weapon counters are 0 until then.
        /// </summary>
        private int GetCurrentValue()
        {
            var weapons = DataManager.instance.UserWeaponData;
            switch (PrefKey)
            {
                case AchievementPanel.CRAFT_TIMES_PREF:
                    return weapons != null ? weapons.GetTotalCraftTimes() : 0;
                case AchievementPanel.UPGRADE_TIMES_PREF:
                    return weapons != null ? weapons.GetTotalUpgradeTimes() : 0;
                case AchievementPanel.UPGRADE_LV2_TIMES_PREF:
                    return weapons != null ? weapons.Getlv2Weapons() : 0;
                case AchievementPanel.UPGRADE_LV5_TIMES_PREF:
                    return weapons != null ? weapons.Getlv5Weapons() : 0;
                case AchievementPanel.UPGRADE_LV8_TIMES_PREF:
                    return weapons != null ? weapons.Getlv8Weapons() : 0;
                default:
                    return PrefData.GetInt(PrefKey);
            }
        }
    }
}
