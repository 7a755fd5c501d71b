using System;
using System.Collections.Generic;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens a chest (the Show data, an SMChest): draws its materials grade by grade, adds them to the
/// player's materials and lists them. Every Show is a new opening, so a caller pays for the chest
/// before showing this popup.
/// </summary>
public class OpenChestPopup : MonoFrame
{
    [SerializeField] private TextMeshProUGUI txtChestName;
    [SerializeField] private Image imgChest;
    [SerializeField] private RectTransform rewardContainer;
    [SerializeField] private GameObject rewardItemPrefab;

    public override void Show(object data = null, bool animated = true)
    {
        var chest = data as SMChest;
        if (chest == null)
        {
            // GetChestInfo gives null for an unknown chest id: there is nothing to open.
            Utilities.Log("No chest to open");
            Hide(false);
            return;
        }

        base.Show(data, animated);
        txtChestName.text = chest.Name;
        imgChest.sprite = Global.Instance.SpriteCache.GetShopUISprite(chest.ImageName);

        var rewards = DrawRewards(chest);
        // Copies go into the inventory, so later changes there do not alter the listed amounts.
        DataManager.instance.OwnedMaterials.AddItems(rewards.ConvertAll(m => m.CloneWithCount(m.Count)));
        ShowRewards(rewards);
        Events.Log("open_chest_" + chest.Id);
    }

    /// <summary>
    /// The chest's S, A and B materials: each grade draws one material per turn (SMatTurns...),
    /// the turn's amount taken from ListSMatAmount... in order.
    /// </summary>
    private static List<MaterialInfor> DrawRewards(SMChest chest)
    {
        var rewards = new List<MaterialInfor>();
        DrawGrade(rewards, chest.SMatTurns, chest.ListSMatAmount, chest.SMaterialAmount,
            (count, exclude) => DataManager.instance.GetRandomSMaterial(count, -1, false, exclude));
        DrawGrade(rewards, chest.AMatTurns, chest.ListAMatAmount, chest.AMaterialAmount,
            (count, exclude) => DataManager.instance.GetRandomAMaterial(count, -1, false, exclude));
        DrawGrade(rewards, chest.BMatTurns, chest.ListBMatAmount, chest.BMaterialAmount,
            (count, exclude) => DataManager.instance.GetRandomBMaterial(count, -1, false, exclude));
        return rewards;
    }

    /// <summary>
    /// A turn missing from the amount list gets an even share of the grade's total amount. The
    /// materials drawn so far are excluded, so each turn gives another material unless the grade
    /// has run out and the draw falls back to its fixed material; then the amounts are merged.
    /// </summary>
    private static void DrawGrade(List<MaterialInfor> rewards, int turns, List<int> amounts, int totalAmount,
        Func<int, string[], MaterialInfor> draw)
    {
        for (var i = 0; i < turns; i++)
        {
            var count = amounts != null && i < amounts.Count ? amounts[i] : totalAmount / turns;
            if (count <= 0)
            {
                continue;
            }

            var material = draw(count, rewards.ConvertAll(m => m.Id).ToArray());
            var same = rewards.Find(m => m.Id == material.Id);
            if (same != null)
            {
                same.Count += material.Count;
            }
            else
            {
                rewards.Add(material);
            }
        }
    }

    private void ShowRewards(List<MaterialInfor> rewards)
    {
        rewardContainer.ClearChilds();
        foreach (var reward in rewards)
        {
            var go = rewardItemPrefab.Spawn(rewardContainer);
            go.transform.localScale = Vector3.one;
            go.GetComponent<MaterialRewardItem>().Init(reward.Id, reward.Count);
        }
    }
}
