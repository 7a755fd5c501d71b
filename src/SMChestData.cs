/*
 * Stores chest definitions in a ScriptableObject list. Each SMChest carries its cost, a gem-cost
 * flag, and material amounts and turns for each grade; GetChests filters the list by chest type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SMChestData", menuName = "GameData/ChestData", order = 2)]
public class SMChestData : ScriptableObject
{
    public List<SMChest> ListChest = new List<SMChest>();

    /// <summary>
    /// Returns a new array in list order, empty when no chest has that type.
    /// </summary>
    public SMChest[] GetChests(SMChestType type)
    {
        return ListChest.FindAll(c => c.Type == type).ToArray();
    }
}

[Serializable]
public class SMChest
{
    public int Id;
    public bool SpecialChest;
    public string Name;
    public string Description;
    public string ItemTypes;
    public string ImageName;
    public SMChestType Type;
    public int Cost;
    public bool IsGemCost;
    public int SMaterialAmount;
    public int AMaterialAmount;
    public int BMaterialAmount;
    public int SMatTurns;
    public int AMatTurns;
    public int BMatTurns;
    public List<int> ListSMatAmount = new List<int>();
    public List<int> ListAMatAmount = new List<int>();
    public List<int> ListBMatAmount = new List<int>();
}
