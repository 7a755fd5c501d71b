/*
 * Lists coin and gem shop offers in a ScriptableObject. Each offer has display text, an image, its
 * type and event, the amount received, a cost, two int values, a vertical position and an isOn
 * flag that starts true.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SMShopCoinGemData", menuName = "GameData/SMShopCoinGemData", order = 2)]
public class SMShopCoinGemData : ScriptableObject
{
    public List<SMShopCoinGem> ListGemCoin = new List<SMShopCoinGem>();
}

[System.Serializable]
public class SMShopCoinGem
{
    public string Id;
    public string Name;
    public string Title;
    public string Image;
    public CoinGemType type;
    public SMEventType EventType;
    public int receiveValue;
    public float cost;
    public int IntValue1;
    public int IntValue2;
    public float yPos;
    public bool isOn = true;
}
