/*
 * Drives the mini mode season screen: season dates, progress on three targets, the reward picture,
 * mode buttons, info dialogs and reward claim. Show calls UpdateData, which reads the current
 * season from DataManager and progress from PrefData. UpdateData enables or disables the buttons
 * to match. Play buttons record the chosen mode and open the equipment minimode panel. Info
 * buttons toggle the reward dialog, sharing currentMode with the play buttons. Claiming a chest
 * subtracts each target from its progress, opens the chest popup, and refreshes the screen.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MinimodePanel : MonoFrame
{
    [Header("UI References")]
    [SerializeField]
    private TMP_Text txtDateRemain;
    [SerializeField]
    private Image imgReward;

    [Space(5)]
    [SerializeField]
    private MiniModeRewardDialog rewardDialog;

    [Space(5)]
    [SerializeField]
    private ButtonBase btnDefendMode;
    [SerializeField]
    private ButtonBase btnDefendModeInfo;

    [SerializeField]
    private ButtonBase btnMatrixMode;
    [SerializeField]
    private ButtonBase btnMatrixModeInfo;


    [SerializeField]
    private ButtonBase btnJumpQuestMode;
    [SerializeField]
    private ButtonBase btnJumpQuestModeInfo;

    [Header("UI Bottom References")]
    [SerializeField]
    private TMP_Text txtTarget1;
    [SerializeField]
    private TMP_Text txtTarget2;
    [SerializeField]
    private TMP_Text txtTarget3;
    [SerializeField]
    private ButtonBase btnClaim;

    [Header("Dialog Anchor position")]
    [SerializeField]
    private RectTransform rectP1;
    [SerializeField]
    private RectTransform rectP2;
    [SerializeField]
    private RectTransform rectP3;

    [Space(5)]
    [SerializeField]
    private Sprite _eggRewardSprite;
    /// <summary>
    /// Fixed on-screen height of the reward picture; its width is derived from the sprite's aspect
    /// ratio.
    /// </summary>
    [SerializeField]
    [Range(50, 200)]
    private float _rewardHeight = 87;

    /// <summary>
    /// Last mode picked by either a play or an info button; the info toggles compare against it.
    /// </summary>
    public MiniModeType currentMode { get; private set; }

    protected override void Start()
    {
        base.Start();
        btnDefendModeInfo.onClick.AddListener(OnButtonDefendInfoClicked);
        btnMatrixModeInfo.onClick.AddListener(OnButtonMatrixInfoClicked);
        btnJumpQuestModeInfo.onClick.AddListener(OnButtonJQInfoClicked);

        btnDefendMode.onClick.AddListener(OnButtonDefendClicked);
        btnMatrixMode.onClick.AddListener(OnButtonMatrixClicked);
        btnJumpQuestMode.onClick.AddListener(OnButtonJQClicked);
        btnClaim.onClick.AddListener(OnButtonClaimClicked);
    }

    /// <summary>
    /// Refreshes the season before reading it, so a null season shows "Season ended", "???/???"
    /// targets, hides the reward and disables every action button.
    /// </summary>
    private void UpdateData()
    {
        DataManager.instance.UpdateCurrentSeason();
        if (DataManager.instance.CurrentSeason == null)
        {
            txtDateRemain.text = "Season ended";
            txtTarget1.text = "???/???";
            txtTarget2.text = "???/???";
            txtTarget3.text = "???/???";
            imgReward.enabled = false;
            btnClaim.SetState(false);
            btnDefendMode.SetState(false);
            btnMatrixMode.SetState(false);
            btnJumpQuestMode.SetState(false);
        }
        else
        {
            // Convert.ToDateTime parses the stored strings with the current culture's date rules.
            var date = System.Convert.ToDateTime(DataManager.instance.CurrentSeason.FromDate);
            var date2 = System.Convert.ToDateTime(DataManager.instance.CurrentSeason.ToDate);
            // In custom date formats "/" prints the current culture's date separator.
            txtDateRemain.text = string.Format("{0:dd/MM} - {1:dd/MM/yyyy}", date,date2);
            var amount1 = PrefData.GetCurrentSeasonAmount("TARGET1_AMOUNT");
            var amount2 = PrefData.GetCurrentSeasonAmount("TARGET2_AMOUNT");
            var amount3 = PrefData.GetCurrentSeasonAmount("TARGET3_AMOUNT");
            txtTarget1.text = string.Format("{0}/{1}", amount1, DataManager.instance.CurrentSeason.Target1No);
            txtTarget2.text = string.Format("{0}/{1}", amount2, DataManager.instance.CurrentSeason.Target2No);
            txtTarget3.text = string.Format("{0}/{1}", amount3, DataManager.instance.CurrentSeason.Target3No);

            btnDefendMode.SetState(true);
            btnMatrixMode.SetState(true);
            btnJumpQuestMode.SetState(true);

            // Claim is enabled only when all three targets are reached; meeting two of three keeps
            // it disabled.
            btnClaim.SetState(amount1 >= DataManager.instance.CurrentSeason.Target1No &&
                                amount2 >= DataManager.instance.CurrentSeason.Target2No &&
                                amount3 >= DataManager.instance.CurrentSeason.Target3No);

            // For reward types other than egg or chest, the reward picture is left as it was.
            if (DataManager.instance.CurrentSeason.Reward.Type == RewardType.EGG)
            {
                UpdateRewardImage(_eggRewardSprite);
            }
            else if (DataManager.instance.CurrentSeason.Reward.Type == RewardType.CHEST)
            {
                // An unknown chest id shows the egg picture.
                var chestInfo = DataManager.instance.ChestBaseData.ListChest.Find(c => c.Id.Equals(DataManager.instance.CurrentSeason.Reward.RewardId));
                var chestSprite = chestInfo != null ? Global.Instance.SpriteCache.GetShopUISprite(chestInfo.ImageName) : null;
                UpdateRewardImage(chestSprite ?? _eggRewardSprite);
            }
        }
    }

    /// <summary>
    /// Scales the image to the fixed height while keeping the sprite's proportions. A 200 by 100
    /// sprite at height 87 gets width 87 * 200 / 100 = 174.
    /// </summary>
    void UpdateRewardImage(Sprite sprite)
    {
        var originalSize = new Vector2(sprite.rect.width, sprite.rect.height);
        var width = _rewardHeight * originalSize.x / originalSize.y;
        imgReward.rectTransform.sizeDelta = new Vector2(width, _rewardHeight);
        imgReward.sprite = sprite;
        imgReward.enabled = true;
    }

    public override void Show(object arrayData, bool animated)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        UpdateData();
        Events.LogOpenScreen("mini_mode");
    }

    /// <summary>
    /// Maps target 1 and 2 to their keys; any other number uses the third target's key.
    /// </summary>
    private void ChangeRewardAmount(int target, int amount)
    {
        if (DataManager.instance.CurrentSeason == null)
            return;
        var key = (target == 1) ? "TARGET1_AMOUNT" : (target == 2) ? "TARGET2_AMOUNT" : "TARGET3_AMOUNT";
        PrefData.AddCurrentSeasonAmount(key, amount);
    }

    /// <summary>
    /// Only chest rewards can be claimed here; an unknown chest ID returns before any progress
    /// changes and without refreshing.
    /// </summary>
    private void OnButtonClaimClicked()
    {
        if (DataManager.instance.CurrentSeason.Reward.Type == RewardType.CHEST)
        {
            var chest = DataManager.instance.GetChestInfo(DataManager.instance.CurrentSeason.Reward.RewardId);
            if(chest == null)
            {
                return;
            }
            // Passes each target negated, so progress of 12 on a target of 10 calls
            // AddCurrentSeasonAmount with -10.
            ChangeRewardAmount(1, -DataManager.instance.CurrentSeason.Target1No);
            ChangeRewardAmount(2, -DataManager.instance.CurrentSeason.Target2No);
            ChangeRewardAmount(3, -DataManager.instance.CurrentSeason.Target3No);
            Popup.Instance.ShowPopup<OpenChestPopup>(Global.Instance.PrefabCache.OpenChestPopup, chest);
        }
        else
            Utilities.Log("Not chest reward!!!!");

        // Re-reads progress so the claim button reflects the lowered amounts.
        UpdateData();
    }

    /// <summary>
    /// Each play button records its mode, opens the equipment minimode panel for it and logs its
    /// own screen name.
    /// </summary>
    private void OnButtonDefendClicked()
    {
        currentMode = MiniModeType.DEFEND;
        Menu.Instance.ShowEquipmentMiniMode(MiniModeType.DEFEND);
        Events.LogOpenScreen("mini_mode_1");
    }

    private void OnButtonMatrixClicked()
    {
        currentMode = MiniModeType.MATRIX;
        Menu.Instance.ShowEquipmentMiniMode(MiniModeType.MATRIX);
        Events.LogOpenScreen("mini_mode_2");
    }

    private void OnButtonJQClicked()
    {
        currentMode = MiniModeType.JUMPQUEST;
        Menu.Instance.ShowEquipmentMiniMode(MiniModeType.JUMPQUEST);
        Events.LogOpenScreen("mini_mode_3");
    }

    /// <summary>
    /// The info button acts as a toggle: if this mode's dialog is already open it closes, otherwise
    /// the dialog opens at this button's anchor.
    /// </summary>
    private void OnButtonDefendInfoClicked()
    {
        // Because play buttons also set currentMode, an open dialog closes on this click whenever
        // the current mode is this one, even if it was set by a play button.
        if (currentMode == MiniModeType.DEFEND && rewardDialog.gameObject.activeSelf)
        {
            rewardDialog.gameObject.SetActive(false);
            return;
        }
        currentMode = MiniModeType.DEFEND;
        rewardDialog.Show(MiniModeType.DEFEND, rectP1, false);
    }

    private void OnButtonMatrixInfoClicked()
    {
        if (currentMode == MiniModeType.MATRIX && rewardDialog.gameObject.activeSelf)
        {
            rewardDialog.gameObject.SetActive(false);
            return;
        }
        currentMode = MiniModeType.MATRIX;
        rewardDialog.Show(MiniModeType.MATRIX, rectP2, true);
    }

    private void OnButtonJQInfoClicked()
    {
        if (currentMode == MiniModeType.JUMPQUEST && rewardDialog.gameObject.activeSelf)
        {
            rewardDialog.gameObject.SetActive(false);
            return;
        }
        currentMode = MiniModeType.JUMPQUEST;
        rewardDialog.Show(MiniModeType.JUMPQUEST, rectP3, true);
    }
}
