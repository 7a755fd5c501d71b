using TMPro;
using UnityEngine;

/// <summary>
/// Info bubble beside a mini mode's button on MinimodePanel: the mode's name and play time, the
/// season target the mode counts for with the player's progress, and the season reward, which
/// MinimodePanel lets the player claim only once all three targets are met.
/// </summary>
public class MiniModeRewardDialog : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtModeName;
    [SerializeField] private TextMeshProUGUI txtDuration;
    [SerializeField] private TextMeshProUGUI txtTarget;
    [SerializeField] private TextMeshProUGUI txtReward;
    [SerializeField] private TextMeshProUGUI txtClaimState;
    [SerializeField] private GameObject arrowLeft;
    [SerializeField] private GameObject arrowRight;
    [SerializeField] private ButtonBase btnClose;

    private bool opened;

    /// <summary>
    /// The bubble starts closed; Show opens it, and may be what wakes it.
    /// </summary>
    private void Awake()
    {
        if (!opened)
        {
            gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        btnClose.onClick.AddListener(OnButtonCloseClicked);
    }

    /// <summary>
    /// Opens the bubble at target: to its right with the arrow on the bubble's left side, or, when
    /// onLeft is set, to its left with the arrow on the right side.
    /// </summary>
    public void Show(MiniModeType mode, RectTransform target, bool onLeft)
    {
        opened = true;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        var rect = (RectTransform) transform;
        rect.pivot = new Vector2(onLeft ? 1f : 0f, 0.5f);
        rect.position = target.position;
        arrowLeft.SetActive(!onLeft);
        arrowRight.SetActive(onLeft);

        txtModeName.text = GetModeName(mode);
        var season = DataManager.instance.CurrentSeason;
        if (season == null)
        {
            txtDuration.text = string.Empty;
            txtTarget.text = "Season ended";
            txtReward.text = string.Empty;
            txtClaimState.text = string.Empty;
            return;
        }

        txtDuration.text = $"Time: {GetDuration(season, mode):0}s";
        txtTarget.text = $"Target: {PrefData.GetCurrentSeasonAmount(MiniModeSeason.TargetKey(mode))}/{season.GetTarget(mode)}";
        txtReward.text = "Season reward: " + GetRewardName(season.Reward);

        var met = 0;
        foreach (MiniModeType m in System.Enum.GetValues(typeof(MiniModeType)))
        {
            if (PrefData.GetCurrentSeasonAmount(MiniModeSeason.TargetKey(m)) >= season.GetTarget(m))
            {
                met++;
            }
        }
        txtClaimState.text = met == 3
            ? "All targets met: claim the season reward!"
            : $"Meet all 3 targets to claim it ({met}/3 met)";
    }

    private void OnButtonCloseClicked()
    {
        gameObject.SetActive(false);
    }

    private static string GetModeName(MiniModeType mode)
    {
        switch (mode)
        {
            case MiniModeType.DEFEND:
                return "Cuisine Sprint";
            case MiniModeType.MATRIX:
                return "Sky Labyrinth";
            default:
                return "Frosty Leap";
        }
    }

    private static float GetDuration(MiniModeSeason season, MiniModeType mode)
    {
        switch (mode)
        {
            case MiniModeType.DEFEND:
                return season.DefendDuration;
            case MiniModeType.MATRIX:
                return season.MatrixDuration;
            default:
                return season.JumpDuration;
        }
    }

    private static string GetRewardName(MiniModeReward reward)
    {
        if (reward.Type == RewardType.CHEST)
        {
            var chest = DataManager.instance.GetChestInfo(reward.RewardId);
            return chest != null ? chest.Name : "Chest";
        }
        return reward.Type == RewardType.EGG ? "Egg" : reward.Type.ToString();
    }
}
