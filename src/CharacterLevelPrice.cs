using System;

/// <summary>
/// The price of one hero level in one currency.
/// </summary>
[Serializable]
public class CharacterLevelPrice
{
    public SMCurreny Currency;
    public int Cost;
}
