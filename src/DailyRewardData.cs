/*
 * ScriptableObject asset listing the daily reward entries that the reward panel shows, one item
 * per entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DailyRewardData : ScriptableObject
{
    public List<DailyRewardInfor> lsDailyReward = new List<DailyRewardInfor>();
}
