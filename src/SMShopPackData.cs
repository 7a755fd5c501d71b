/*
 * Keeps the shop's limited and Christmas pack definitions and applies server settings to them.
 * UpdateFromServer matches each setting's PackID against limited packs first, then Christmas
 * packs. The matched pack overwrites its id, open and end times and save percent.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[CreateAssetMenu(fileName = "SMShopPackData", menuName = "GameData/SMShopPackData")]
public class SMShopPackData : ScriptableObject
{
    public LimitedPackInfo[] limitedPacks;
    public XmasPackInfo[] xmasPacks;

    public void UpdateFromServer(ServerSetting.PackSetting[] setting)
    {
        // A null or empty settings array leaves every pack unchanged, and a setting that matches
        // no pack is ignored.
        if (setting == null || setting.Length == 0) return;
        for (int i = 0; i < setting.Length; i++)
        {
            var s = setting[i];
            var pack = GetLimitedPack(s.PackID);
            if (pack != null)
            {
                pack.UpdateFromServer(s);
            }
            else
            {
                var xmasspack = GetXmasPack(s.PackID);
                if (xmasspack != null)
                {
                    xmasspack.UpdateFromServer(s);
                }
            }
        }
    }

    /// <summary>
    /// Array.Find returns null when no pack has that id.
    /// </summary>
    public LimitedPackInfo GetLimitedPack(string id)
    {
        return Array.Find(limitedPacks, i => i.packID == id);
    }

    public XmasPackInfo GetXmasPack(string id)
    {
        return Array.Find(xmasPacks, i => i.packID == id);
    }
}

[Serializable]
public class BasePackInfo
{
    public string packID;
    public string name;
    public ProductType packType;
    public string openTime;
    public string endTime;
    public float price;
    public int savePercent;
    public SMCurreny currency = SMCurreny.IAP;

    /// <summary>
    /// Name, price, product type and currency are untouched by server settings; the times are kept
    /// as strings.
    /// </summary>
    public void UpdateFromServer(ServerSetting.PackSetting setting)
    {
        if (setting == null) return;
        packID = setting.PackID;
        openTime = setting.OpenTime;
        endTime = setting.EndTime;
        savePercent = setting.SavePercent;
    }
}

[Serializable]
public class LimitedPackInfo : BasePackInfo
{
    public Sprite mainIcon;
    public Vector2 anchorPos;
    public MaterialResource material;
    public int materialValue;
    public bool hasBonusChest;
    public int characterID = -1;
    public SMChestType bonusChest = SMChestType.Normal;
}

[Serializable]
public class XmasPackInfo : BasePackInfo
{
    public int[] swordID;
    public int gemBonus;
    public Sprite mainIcon;
    public int skinID = -1;
}
