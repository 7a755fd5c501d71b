using System;

/// <summary>
/// Stats of one pet level; Cost is the price of reaching it, in pet spells.
/// </summary>
[Serializable]
public class PetLevelInfor
{
    public int HP;
    public int Dmg;
    public int CritPercent;
    public int DmgCrit;
    public int ExtraCharDmg;
    public int Cost;
    public float AttackRange;
    /// <summary>
    /// Seconds between attacks.
    /// </summary>
    public float AttackRate;
}
