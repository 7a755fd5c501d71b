using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class DropItemSystem : UnityEngine.MonoBehaviour
{
    public static DropItemSystem Instance { get; set; }
    public void DropRewards(Vector3 position, RewardSetting setting) { }
    public void DropIngameReward(IngameRewardType type, Vector3 position, int coinValue) { }
    public void DropMaterials(Boss boss) { }
    public void SpawnCoin(Boss boss, int coinValue) { }
    public void SpawnCandy(Vector3 position, int amount) { }
    public void SpawnBonusCoin(Transform from, Dictionary<CoinType, int> coins) { }
}
