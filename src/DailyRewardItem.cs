/*
 * Shows one day of the daily reward list and handles claiming it. Init sets the day label. It then
 * picks a state (claimed, claimable or next day) from the saved claim count, the saved check-in
 * date and the server time. It also sets the sprite and the amount text, and UpdateClaimableState
 * styles the item and binds its click. A click runs GetReward, which refetches missing server
 * settings or rejects any item that is not claimable today. Otherwise it grants coin, gem or chest
 * rewards, advances the saved count and date, and asks the panel to re-init every item.
 */
using System;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DailyRewardItem : MonoBehaviour
{
    [SerializeField] ButtonBase button;
    [SerializeField] Image imgReward;
    [SerializeField] Image imgTick;
    [SerializeField] TMP_Text txtReward;
    [SerializeField] TMP_Text txtDay;

    [Header("Color Settings")]
    [SerializeField] Color claimedColor;
    [SerializeField] Color claimableColor;

    /// <summary>
    /// Only the first reward of an entry is used; any later rewards in lsReward are neither shown
    /// nor granted.
    /// </summary>
    private DailyRewardReward rewardInfo;
    private bool claimable;
    private RewardState rewardState;
    /// <summary>
    /// CLAIMED items are greyed and ticked; CLAIMABLE and NEXTDAY both stay clickable, and
    /// GetReward turns NEXTDAY clicks away with a popup.
    /// </summary>
    enum RewardState
    {
        CLAIMED,
        CLAIMABLE,
        NEXTDAY
    }

    /// <summary>
    /// Set by Init. The panel puts its selection border on the item where this is true, and
    /// GetReward requires it.
    /// </summary>
    public bool IsCurrentDay { get; private set; }

    /// <summary>
    /// The panel passes today as savedDay + 1 and date as the last check-in. Example with savedDay
    /// 3: day 3 is CLAIMED; day 5 is NEXTDAY; day 4 is CLAIMABLE only if the server date is later
    /// than the check-in date, and NEXTDAY on the same date.
    /// </summary>
    public void Init(DailyRewardInfor info, int today, int savedDay, DateTime date)
    {
        // Each entry needs at least one reward, or this index throws.
        rewardInfo = info.lsReward[0];
        txtDay.text = info.day.ToString();

        //case not login yet
        if (savedDay == 0)
        {
            // With nothing claimed yet, every day is CLAIMABLE. Only the day equal to today (1, as
            // the panel passes it) is current, so the others are still rejected in GetReward.
            IsCurrentDay = info.day == today;
            rewardState = RewardState.CLAIMABLE;
        }
        else
        {
            // Without server settings no item counts as current, so nothing can be claimed until
            // they load.
            IsCurrentDay = (info.day == today) && DataManager.instance.ServerSetting != null && DataManager.instance.ServerSetting.Time.ToDateTime().Date >= date.Date;

            if (info.day <= savedDay)
            {
                rewardState = RewardState.CLAIMED;
            }
            else
            {
                // The day right after the last claim opens only once the server date has passed
                // the saved check-in date, so one claim is allowed per server day.
                if (info.day - 1 == savedDay && DataManager.instance.ServerSetting != null && DataManager.instance.ServerSetting.Time.ToDateTime().Date > date.Date)
                    rewardState = RewardState.CLAIMABLE;
                else
                    rewardState = RewardState.NEXTDAY;
            }
        }

        var reward = info.lsReward[0];

        // Passes value minus 6 as the sprite hint. GetRewardSprite reads it only for chests and
        // falls back to the oak chest outside 1 to 4. For example, value 8 gives 2, which picks
        // the maple chest.
        button.SetSprite(Menu.Instance.DailyRewardPanel.GetRewardSprite(reward.type, reward.value - 6));

        // A chest always shows "1". Types not listed here show "???".
        switch (reward.type)
        {
            case RewardType.CHEST:
                txtReward.text = "1";
                break;
            case RewardType.COIN:
                txtReward.text = reward.value.ToString();
                break;
            case RewardType.GEM:
                txtReward.text = reward.value.ToString();
                break;
            default:
                txtReward.text = "???";
                break;
        }

        UpdateClaimableState();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clickable items get claimableColor on the button, reward text and day text, and claimed ones
    /// get claimedColor plus the tick.
    /// </summary>
    public void UpdateClaimableState()
    {
        button.interactable =
            rewardState == RewardState.CLAIMABLE
            || rewardState == RewardState.NEXTDAY;
        button.SetImageColor(
            button.interactable
            ? claimableColor
            : claimedColor);

        imgTick.enabled = !button.interactable;

        txtReward.color = (button.interactable
            ? claimableColor
            : claimedColor);
        txtDay.color = (button.interactable
            ? claimableColor
            : claimedColor);

        // Init runs again on the same items after each refresh, so the old listener is cleared
        // first to keep a single GetReward handler per click.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(GetReward);
    }

    void GetReward()
    {
        // Without server time the claim cannot be dated, so the settings are fetched again and the
        // claim is retried through the callback, after the panel has dated its items again (the
        // callbacks run newest first).
        if (DataManager.instance.ServerSetting == null)
        {
            Popup.Instance.ShowConfirmPopup(
                null, "Oops! Please check your connection!", true, string.Empty, true);
            DataManager.instance.UpdateServerSetting(GetReward, Menu.Instance.DailyRewardPanel.UpdateData);
            return;
        }

        // Days that are not yet open or not current only get the "be patient" popup and record
        // nothing.
        if (rewardState != RewardState.CLAIMABLE || !IsCurrentDay)
        {
            Popup.Instance.ShowConfirmPopup(
                null, "Oops! You can get it next days. Be patient!", true, string.Empty, true);
            return;
        }

        // EGG, MATERIAL, SWORD and the MULTI types add nothing here but still count as a claim
        // below; an unlisted type throws before anything is recorded.
        switch (rewardInfo.type)
        {
            case RewardType.CHEST:
                Popup.Instance.ShowPopup<OpenChestPopup>(
                    Global.Instance.PrefabCache.OpenChestPopup, DataManager.instance.GetChestInfo(rewardInfo.value));
                break;

            case RewardType.EGG:
                break;

            case RewardType.MATERIAL:
                break;

            case RewardType.COIN:
                PrefData.UpdateCoin(rewardInfo.value);
                NotificationText.Instance.Show(string.Format("You got {0} {1}", rewardInfo.value, "<sprite=\"text_icon\" name=\"coin\"/>"));
                break;

            case RewardType.GEM:
                PrefData.UpdateGem(rewardInfo.value);
                NotificationText.Instance.Show(string.Format("You got {0} {1}", rewardInfo.value,
                    "<sprite=\"text_icon\" name=\"gem\"/>"));
                break;

            case RewardType.SWORD:
                break;

            case RewardType.MULTI_COIN:
                break;

            case RewardType.MULTI_DROP_RATE_S:
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // Advancing the count and stamping the server time is what turns this day CLAIMED and the
        // next one NEXTDAY when UpdateData re-inits the items.
        PrefData.DailyRewardChecked++;
        PrefData.DailyRewardCheckinDate = DataManager.instance.ServerSetting.Time.ToDateTime();
        Menu.Instance.DailyRewardPanel.UpdateData();

        // If HomeScene is absent, the error is only logged; the claim has already been saved.
        if (HomeScene.Instance != null)
            HomeScene.Instance.CheckDailyLogin();
        else Logs.LogError("HomeScene is null");
    }

}
