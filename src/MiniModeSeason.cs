using System;

/// <summary>
/// One mini-mode season: its dates (read with Convert.ToDateTime, so written as "yyyy-MM-dd
/// HH:mm:ss"), the three targets, the play time of each mode in seconds and the reward.
/// </summary>
[Serializable]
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
