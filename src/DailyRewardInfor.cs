using System;
using System.Collections.Generic;

/// <summary>
/// One day of the daily login table.
/// </summary>
[Serializable]
public class DailyRewardInfor
{
    public int day;
    public List<DailyRewardReward> lsReward = new List<DailyRewardReward>();
}
