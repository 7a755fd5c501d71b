using System;

/// <summary>
/// What a mini-mode season gives when its three targets are met; RewardId is the chest id for
/// CHEST.
/// </summary>
[Serializable]
public class MiniModeReward
{
    public RewardType Type;
    public int RewardId;
}
