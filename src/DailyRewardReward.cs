using System;

/// <summary>
/// One reward: an amount of coins or gems, or a chest id for CHEST.
/// </summary>
[Serializable]
public class DailyRewardReward
{
    public RewardType type;
    public int value;
}
