/*
 * Drives the victory screen. On showing it may unlock the next level, may play an interstitial,
 * lays out content for the game mode and sets the won state. Callers fill it through UpdateRewards
 * and UpdateMissions, which spawn reward and mission cells from prefabs. The buttons go home,
 * replay, or advance the saved zone and level before going home, and a rewarded video grants the
 * coin and material rewards a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameWinPanel : MonoFrame
{
    [SerializeField] private ButtonBase btnReplay;
    [SerializeField] private ButtonBase btnNext;
    [SerializeField] private ButtonBase btnHome;
    [SerializeField] private ButtonBase btnX2Reward;
    [SerializeField] private GameObject line;

    [Header("Mission list")] [SerializeField]
    private RectTransform missionListContainer;

    [SerializeField] private GameObject missionItemPrefab; //bien hien thi cac nhiem vu
    private List<MissionItem> ListMissionCell = new List<MissionItem>(); //danh sach cac nhiem vu

    /// <summary>
    /// Holds the reward area's original offsetMax, captured in Start so normal modes can restore it
    /// after special mode zeroes it.
    /// </summary>
    [Header("Reward List")] private Vector2 offsetMaxReward;
    [SerializeField] private RectTransform rewardListContent;
    [SerializeField] private GameObject rewardItemPrefab;

    [SerializeField] private TextMeshProUGUI txtLevel;
    [SerializeField] private TextMeshProUGUI txtCoin;

    private int countWin = 0;
    private int coinValue = 0;
    private List<MaterialRewardItem> rewardItems;
    private List<MaterialInfor> collectedDropItems;

    protected override void Start()
    {
        ListMissionCell = new List<MissionItem>();
        btnReplay.onClick.AddListener(OnButtonReplayClicked);
        btnNext.onClick.AddListener(OnButtonNextClicked);
        btnHome.onClick.AddListener(OnButtonHomeClicked);
        btnX2Reward.onClick.AddListener(OnButtonX2RewardClicked);
        offsetMaxReward = rewardListContent.parent.rectTransform().offsetMax;
    }

    /// <summary>
    /// Runs the base frame show with the given arguments, then the parameterless Show, which shows
    /// the base frame again without animation.
    /// </summary>
    public override void Show(object arrayData = null, bool animated = false)
    {
        base.Show(arrayData, animated);
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        countWin++;
        UnlockNextLevel();
        // Players without NoAds may get an interstitial, gated by the remote percentage.
        if (!PrefData.NoAds)
        {
            Ads.ShowInterstitialWithPercent(RemoteData.Instance.AdsFinishStoryPercent, string.Empty, null, 0d);
        }

        SetShowContent();
        btnX2Reward.gameObject.SetActive(true);
        Global.Instance.SetGameState(GameState.WinGame);
        GameManager.Instance.ButtonController.Hide();
        Reset();
        base.Show(null, false);
        countWin = 0;
    }

    private void SetShowContent()
    {
        var isSpecialMode = Global.Instance.GameMode == GameMode.SpecialMode;
        btnReplay.gameObject.SetActive(!isSpecialMode);
        line.gameObject.SetActive(!isSpecialMode);
        missionListContainer.gameObject.SetActive(!isSpecialMode);
        // Special mode hides replay, the divider line and missions, and centers rewards across the
        // whole parent by zeroing offsetMax; other modes restore the captured offset and align
        // rewards top-left.
        if (isSpecialMode)
        {
            rewardListContent.GetComponent<GridLayoutGroup>().childAlignment = TextAnchor.MiddleCenter;
            rewardListContent.parent.rectTransform().offsetMax = Vector2.zero;
        }
        else
        {
            rewardListContent.GetComponent<GridLayoutGroup>().childAlignment = TextAnchor.UpperLeft;
            rewardListContent.parent.rectTransform().offsetMax = offsetMaxReward;
        }
    }

    public override void Back(bool animate = true)
    {
        OnButtonHomeClicked();
    }

    private void UnlockNextLevel()
    {
        // The level-changed event is dispatched in every mode. An unlock follows only outside
        // special mode and only when neither the current zone nor the current level is behind the
        // unlocked one, so replaying an older level unlocks nothing.
        EventDispatcher.Dispatch(EventID.LevelChanged);

        if (GameManager.Instance.gameMode == GameMode.SpecialMode)
            return;

        if (PrefData.CurrentZone < PrefData.UnlockedZone)
            return;

        if (PrefData.CurrentLevel < PrefData.UnlockedLevel)
            return;

        DataManager.instance.UnlockLevel(PrefData.CurrentLevel);
    }

    public void ShowMiniMode()
    {
        Global.Instance.SetGameState(GameState.WinGame);
        GameManager.Instance.ButtonController.Hide();
        Reset();
        Sydelio.Common.Events.Log("Complete_Mini");
        base.Show(null, false);
    }

    public void UpdateRewards(List<MaterialInfor> collectedDropItems, int coin)
    {
        coinValue = coin;
        txtLevel.text = $"{PrefData.GetZoneName(PrefData.CurrentZone)}\n{PrefData.CurrentZone}-{PrefData.CurrentLevel}";
        txtCoin.text = coin.ToString();
        // ToList copies the list, so later changes by the caller do not alter what the doubled
        // reward adds; ToList throws on null, so callers must pass a list even when nothing
        // dropped.
        this.collectedDropItems = collectedDropItems.ToList();
        rewardListContent.ClearChilds();
        ListMissionCell.Clear();
        rewardItems = new List<MaterialRewardItem>();

        if (collectedDropItems != null && collectedDropItems.Count > 0)
        {
            for (int i = 0; i < collectedDropItems.Count; i++)
            {
                // Each collected item gets one spawned reward cell, set up with its id and count
                // and kept for the doubling.
                var item = rewardItemPrefab.Spawn(rewardListContent);
                item.transform.localScale = Vector3.one;
                var rewardItem = item.GetComponent<MaterialRewardItem>();
                rewardItem.Init(collectedDropItems[i].Id, collectedDropItems[i].Count);
                rewardItems.Add(rewardItem);
            }
        }
    }

    public void UpdateMissions()
    {
        missionListContainer.ClearChilds();
        // Mission data is indexed by 1-based zone and level: zone 2 level 3 reads
        // ListMissionData[1].ListLevelMission[2].
        var data = DataManager.instance.MissionData.ListMissionData[PrefData.CurrentZone - 1]
            .ListLevelMission[PrefData.CurrentLevel - 1];
        foreach (var t in data.ListMission)
        {
            var go = missionItemPrefab.Spawn(missionListContainer);
            go.transform.localScale = Vector3.one;
            var item = go.GetComponent<MissionItem>();
            item.Init(t);
        }
    }

    private void StartMissionList()
    {
        foreach (var mission in ListMissionCell)
        {
            mission.UpdateCurrentState();
        }
    }

    public void Reset()
    {
        ListMissionCell = new List<MissionItem>();
    }

    public void OnButtonReplayClicked()
    {
        // Replay passes true to GoHome, while the home button passes false.
        Hide();
        GameManager.Instance.GoHome(true);
    }

    public void OnButtonNextClicked()
    {
        Hide();
        // Zone 4 level 10 wraps to 1-1. In a zone before the unlocked one, level 10 moves to level
        // 1 of the next zone, capped at UnlockedZone, and lower levels step by one. In the
        // furthest zone the level steps by one but never past UnlockedLevel. For example, zone 2
        // level 10 with UnlockedZone 3 becomes zone 3 level 1.
        if (PrefData.CurrentZone == 4 && PrefData.CurrentLevel == 10)
        {
            PrefData.CurrentZone = 1;
            PrefData.CurrentLevel = 1;
        }
        else if (PrefData.CurrentZone < PrefData.UnlockedZone)
        {
            if (PrefData.CurrentLevel < 10)
            {
                PrefData.CurrentLevel++;
            }
            else
            {
                PrefData.CurrentLevel = 1;
                PrefData.CurrentZone = Mathf.Min(PrefData.CurrentZone + 1, PrefData.UnlockedZone);
            }
        }
        else
        {
            PrefData.CurrentLevel = Mathf.Min(PrefData.CurrentLevel + 1, PrefData.UnlockedLevel);
        }


        GameManager.Instance.GoHome(true);
    }

    public void OnButtonHomeClicked()
    {
        Hide();
        GameManager.Instance.GoHome(false);
    }

    private void OnButtonX2RewardClicked()
    {
        // A failed or closed video does nothing, so the button stays visible.
        Ads.ShowRewardVideo("Story_result", () =>
        {
            btnX2Reward.gameObject.SetActive(false);
            OnRewardX2Successfully();
        }, () => { });
    }

    private void OnRewardX2Successfully()
    {
        // Shows twice the coin amount but adds one more coinValue to the saved coins, and adds the
        // stored materials once more; UpdateRewards must have run first, since this reuses its
        // coin value, cells and item list.
        txtCoin.text = $"{coinValue * 2}";
        PrefData.UpdateCoin(coinValue);

        //Update UI
        foreach (var item in rewardItems)
        {
            item.UpdateWithX2();
        }

        DataManager.instance.OwnedMaterials.AddItems(collectedDropItems);
    }
}
