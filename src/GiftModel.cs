/*
 * Serializable gift payload: a status number, plus an event name, gems, coins, materials and skin
 * ids.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GiftModel
{
    public int status;
    public Gifts data;
}

[System.Serializable]
public class Gifts
{
    public string Event;
    public int Gem;
    public int Coin;
    public List<MaterialSimpleInfo> Materials;
    public string[] Skins;
}
