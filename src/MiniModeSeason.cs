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

    /// <summary>The pref key of a mode's progress this season, TARGET1_AMOUNT to TARGET3_AMOUNT, in the order of the targets.</summary>
    public static string TargetKey(MiniModeType mode)
    {
        return mode == MiniModeType.DEFEND ? "TARGET1_AMOUNT" : mode == MiniModeType.MATRIX ? "TARGET2_AMOUNT" : "TARGET3_AMOUNT";
    }

    /// <summary>The target of a mode: Defend the first, Matrix the second, Jump Quest the third.</summary>
    public int GetTarget(MiniModeType mode)
    {
        switch (mode)
        {
            case MiniModeType.DEFEND:
                return Target1No;
            case MiniModeType.MATRIX:
                return Target2No;
            default:
                return Target3No;
        }
    }
}
