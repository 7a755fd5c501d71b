/*
 * Serializable data shapes for a gift-code reward response: a status plus a GiftReward payload
 * that lists currencies, characters, swords and materials to grant.
 */
using System;

[Serializable]
public class GiftCodeRewardData
{
    public int Status;
    public GiftReward Data;
}

[Serializable]
public class GiftReward
{
    public GiftCurrencyInfo[] Currencies;
    public CharacterSimpleInfo[] Characters;
    public WeaponSimpleInfo[] Swords;
    public MaterialSimpleInfo[] Materials;
}

[Serializable]
public class GiftCurrencyInfo
{
    public SMCurreny Currency;
    public int Value;

    public GiftCurrencyInfo(SMCurreny currency, int value)
    {
        this.Currency = currency;
        this.Value = value;
    }

}
