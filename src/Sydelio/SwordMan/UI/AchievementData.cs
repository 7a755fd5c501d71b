/*
 * A ScriptableObject asset, made from the GameData/AchievementData create menu, that only holds a
 * list of AchievementInfor entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.SwordMan.UI
{
    [CreateAssetMenu(fileName = "AchievementData", menuName = "GameData/AchievementData", order = 4)]
    public class AchievementData : ScriptableObject
    {
        public List<AchievementInfor> lsAchievementInfor = new List<AchievementInfor>();
    }
}
