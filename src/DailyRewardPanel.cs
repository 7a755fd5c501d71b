/*
 * Daily reward panel. Each Show calls UpdateData, which builds one DailyRewardItem per rewardData
 * entry on the first call and re-inits the same items by index afterwards. Each item gets the
 * saved claim count and check-in date from PrefData, and selectedBorder moves onto whichever item
 * reports itself as the current day. Items also call UpdateData after a claim and pass it as a
 * server-settings callback, and they fetch their sprites through GetRewardSprite.
 */
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class DailyRewardPanel : MonoFrame
{
    public int CheckedDay;

    [Header("Reward Data")]
    [SerializeField] DailyRewardData rewardData;

    [Header("Reward UIs")]
    [SerializeField] RectTransform listContent;
    [SerializeField] Transform selectedBorder;

    [Header("Reward Prefab")]
    [SerializeField] GameObject rewardPrefab;

    [Header("Reward Sprites")]
    [SerializeField] Sprite coinSprite;
    [SerializeField] Sprite gemSprite;
    [SerializeField] Sprite oakChestSprite;
    [SerializeField] Sprite ironChestSprite;
    [SerializeField] Sprite mapleChestSprite;
    [SerializeField] Sprite specialChestSprite;

    /// <summary>
    /// Filled after the first build; while it holds items, UpdateData re-inits them in place
    /// instead of respawning.
    /// </summary>
    DailyRewardItem[] rewardItems;
    public override void Show(object arrayData = null, bool animate = true)
    {
        base.Show(arrayData, animate);
        UpdateData();
    }

    /// <summary>
    /// additionInfo matters only for CHEST: 1 oak, 2 maple, 3 iron, 4 special, any other value oak.
    /// MULTI_COIN reuses the coin sprite, and the remaining types return null.
    /// </summary>
    public Sprite GetRewardSprite(RewardType type, int additionInfo)
    {
        switch (type)
        {
            case RewardType.CHEST:
                switch (additionInfo)
                {
                    case 1:
                        return oakChestSprite;
                    case 2:
                        return mapleChestSprite;
                    case 3:
                        return ironChestSprite;
                    case 4:
                        return specialChestSprite;
                    default:
                        return oakChestSprite;
                }
            case RewardType.EGG:
                return null;
            case RewardType.MATERIAL:
                return null;
            case RewardType.COIN:
                return coinSprite;
            case RewardType.GEM:
                return gemSprite;
            case RewardType.SWORD:
                return null;

            case RewardType.MULTI_COIN:
                return coinSprite;
            case RewardType.MULTI_DROP_RATE_S:
                return null;
            default:
                return null;
        }
    }

    public void UpdateData()
    {
        var savedCheckedDay = PrefData.DailyRewardChecked;
        var savedDate = PrefData.DailyRewardCheckinDate;
        // First call (or an empty cache): clear the list and spawn one item per entry.
        if (rewardItems == null || rewardItems.Length == 0)
        {
            listContent.ClearChilds();
            for (int i = 0; i < rewardData.lsDailyReward.Count; i++)
            {
                var reward = rewardData.lsDailyReward[i];
                var itemObject = rewardPrefab.Spawn(listContent);
                itemObject.transform.localScale = Vector3.one;
                var item = itemObject.GetComponent<DailyRewardItem>();
                // Today is one past the saved count; for example, with 2 claims saved, day 3 is
                // today.
                item.Init(reward, savedCheckedDay + 1, savedCheckedDay, savedDate);

                // When no item is current, for instance before server settings load, the border is
                // not moved.
                if (item.IsCurrentDay)
                {
                    selectedBorder.gameObject.SetActive(true);
                    selectedBorder.SetParent(item.transform);
                    selectedBorder.SetAsFirstSibling();
                    selectedBorder.transform.localScale = Vector3.one;
                    selectedBorder.localPosition = Vector3.zero;
                }
            }

            // The refresh branch pairs rewardItems[i] with lsDailyReward[i], so the child order
            // must match the data order.
            rewardItems = listContent.GetComponentsInChildren<DailyRewardItem>();
        }else
        {
            for (int i = 0; i < rewardItems.Length; i++)
            {
                // Passing false keeps the border's local values, so it sits on the new item the
                // same way it sat on the old one.
                rewardItems[i].Init(rewardData.lsDailyReward[i],savedCheckedDay + 1, savedCheckedDay, savedDate);
                if (rewardItems[i].IsCurrentDay)
                {
                    // The border keeps the local place and scale it was given on the first build.
                    selectedBorder.SetParent(rewardItems[i].transform, false);
                    selectedBorder.SetAsFirstSibling();
                }
            }
        }
    }
}
