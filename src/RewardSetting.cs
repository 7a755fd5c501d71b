using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loot of a barrel, chest or gift box: each item drops with a chance of Percent percent.
/// </summary>
[Serializable]
public class RewardSetting
{
    public List<Item> Items = new List<Item>();

    [Serializable]
    public class Item
    {
        public DropItemType Type;
        /// <summary>
        /// Coins, HP, candies or materials to drop.
        /// </summary>
        public int Value;
        [Range(0, 100)]
        public int Percent;
    }
}
