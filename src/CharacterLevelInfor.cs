using System;
using System.Collections.Generic;

/// <summary>
/// Stats of one hero level and what reaching it costs; level 0's prices are the unlock prices.
/// </summary>
[Serializable]
public class CharacterLevelInfor
{
    public int Dmg;
    public int HP;
    public List<CharacterLevelPrice> Prices = new List<CharacterLevelPrice>();

    /// <summary>
    /// Null when this level is not sold for that currency.
    /// </summary>
    public CharacterLevelPrice GetPrice(SMCurreny currency)
    {
        return Prices.Find(p => p.Currency == currency);
    }
}
