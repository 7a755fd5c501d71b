/*
 * Shows one achievement row. Its steps in lsState are claimed in order. UpdateProgress reads the
 * current count from UserWeaponData for the five weapon keys and from PrefData otherwise. It walks
 * the steps to the first unclaimed one and sets the name, stars, progress bar, reward text, claim
 * button and sort priority. Claiming grants the step's first reward, marks the step passed,
 * recomputes and re-sorts the panel. The row flagged as last also re-sorts the panel after each
 * layout.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Sydelio.SwordMan.UI
{
    public class AchievementItem : MonoBehaviour
    {
        /// <summary>
        /// Copied from the data in UpdateUI; used as the secondary sort key.
        /// </summary>
        public int Id;
        /// <summary>
        /// Returned by GetPrioty for sorting. UpdateProgress sets it to 3 after the last step is
        /// claimed.
        /// </summary>
        [SerializeField] private int priotyId;// 1: Cho finish - 2: Chua finish - 3: Da finish

        [Header("Complete")] [SerializeField] private GameObject txtComplete;
        [SerializeField] private GameObject bgComplete;

        [Header("Text")]
        [Space(5)]
        [SerializeField] private TextMeshProUGUI txtName;
        [SerializeField] private TextMeshProUGUI txtDes;
        [SerializeField] private TMP_Text txtRewardValue;

        [Header("Icon")]
        [Space(5)]
        [SerializeField] private RectTransform imgIconFrame;
        [SerializeField] private Image imgIcon;
        [SerializeField] private AspectRatioFitter imgIconAspect;

        [Header("Progress")] 
        [SerializeField] private RectTransform transProgressFull;
        [SerializeField] private RectTransform transProgress;

        [Header("Button Claim")]
        [Space(5)]
        [SerializeField] private ButtonBase btnClaim;
        [SerializeField] private Sprite inactiveSprite;
        [SerializeField] private Sprite activeSprite;

        [SerializeField] private ButtonBase btnAdd;
        [SerializeField] private ButtonBase btnRemove;
        [SerializeField] private ButtonBase btnReset;

        [Space(5)]
        [SerializeField] private AchievementStarGroup sGroup;
        
        [Space(5)]
        [SerializeField] private Color32 coinColor;
        [Space(5)]
        [SerializeField] private Color32 gemColor;

        private AchievementInfor _achievementInfo;
        /// <summary>
        /// The count last read by UpdateProgress. The add and remove handlers build on it.
        /// </summary>
        private int currentValue;
        /// <summary>
        /// The step that the claim button grants, set by SetUpUncomplete.
        /// </summary>
        private int currentStateIndex;
        /// <summary>
        /// Replaced on every UpdateProgress by the full bar width minus 6.
        /// </summary>
        private float progressWidth = 795f;
        private AspectRatioFitter iconAspectRatio;

        private bool isLastItem;

        private void OnEnable()
        {
            if (_achievementInfo == null) return;
            UpdateUI();
        }

        private void Awake()
        {
            // On 4:3 screens the icon fits by width; on other ratios it fits by height.
            imgIconAspect.aspectMode = Global.Instance.ScreenRatio.Equals(ScreenRatio.Ratio4x3) ? AspectRatioFitter.AspectMode.WidthControlsHeight : AspectRatioFitter.AspectMode.HeightControlsWidth;
            imgIconAspect.enabled = true;
        }

        private void Start()
        {
            btnAdd.gameObject.SetActive(false);
            btnRemove.gameObject.SetActive(false);
            btnReset.gameObject.SetActive(false);
        }

        public void InitData(AchievementInfor info, bool isLastCell = false)
        {
            _achievementInfo = info;
            isLastItem = isLastCell;
            // The first layout runs 0.1 s later. Rows sorted before then still carry their old
            // priority, which is why the last row re-sorts the panel.
            Invoke(nameof(UpdateUI), 0.1f);
        }

        public void UpdateUI()
        {
            if (_achievementInfo == null) return;
            Id = _achievementInfo.Id;
            txtName.text = _achievementInfo.Name;
            // The first step's icon is set here. SetUpUncomplete replaces it, so a fully complete
            // row keeps this one.
            imgIcon.sprite = Global.Instance.SpriteCache.GetAchievementIcon(_achievementInfo.lsState[0].iconId);
            imgIcon.SetNativeSize();
            UpdateIconImage();
            UpdateProgress();
        }

        private void OnComplete(bool state)
        {
            txtComplete.SetActive(state);
            bgComplete.SetActive(state);
            btnClaim.GetComponent<Image>().enabled = !state;
            txtRewardValue.gameObject.SetActive(!state);
        }

        private void UpdateProgress()
        {
            progressWidth = transProgressFull.rect.width - 6f;
            if (_achievementInfo.PrefKey.Equals(AchievementPanel.CRAFT_TIMES_PREF))
            {
                currentValue = DataManager.instance.UserWeaponData.GetTotalCraftTimes();
            }
            else if (_achievementInfo.PrefKey.Equals(AchievementPanel.UPGRADE_TIMES_PREF))
            {
                currentValue = DataManager.instance.UserWeaponData.GetTotalUpgradeTimes();
            }
            else if (_achievementInfo.PrefKey.Equals(AchievementPanel.UPGRADE_LV2_TIMES_PREF))
            {
                currentValue = DataManager.instance.UserWeaponData.Getlv2Weapons();
            }
            else if (_achievementInfo.PrefKey.Equals(AchievementPanel.UPGRADE_LV5_TIMES_PREF))
            {
                currentValue = DataManager.instance.UserWeaponData.Getlv5Weapons();
            }
            else if (_achievementInfo.PrefKey.Equals(AchievementPanel.UPGRADE_LV8_TIMES_PREF))
            {
                currentValue = DataManager.instance.UserWeaponData.Getlv8Weapons();
            }
            else
            {
                // Negative stored counts are written back as 0.
                currentValue = PrefData.GetInt(_achievementInfo.PrefKey);

                if (currentValue < 0)
                {
                    PrefData.SetInt(_achievementInfo.PrefKey, 0);
                    currentValue = 0;
                }
            }

            // Example with steps needing 10, 50 and 100 and a count of 60. If step 0 is claimed,
            // the loop continues. At step 1, 60 ≥ 50 and the step is unclaimed, so it is shown as
            // claimable. If step 1 were also claimed, step 2 would show 60/100, not claimable. A
            // reached but unclaimed step stops the walk. An empty lsState changes nothing.
            for (int i = 0; i < _achievementInfo.lsState.Count; i++)
            {
                if (currentValue >= _achievementInfo.lsState[i].neededValue)
                {
                    bool isFinished = PrefData.IsPassedAchievement(_achievementInfo.PrefKey, _achievementInfo.lsState[i].Id);
                    if (isFinished)
                    {
                        priotyId = 3;
                        if (i == _achievementInfo.lsState.Count - 1)
                        {
                            SetUpComplete();
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        SetUpUncomplete(i, true);
                        break;
                    }
                }
                else
                {
                    SetUpUncomplete(i, false);
                    break;
                }
            }
        }

        private void SetUpComplete()
        {
            // A finished row shows the last step's name and description.
            txtName.text = _achievementInfo.lsState[_achievementInfo.lsState.Count - 1].name;
            txtDes.text = _achievementInfo.lsState[_achievementInfo.lsState.Count - 1].description;
            // Every step is done, so every star is lit.
            sGroup.SetStar(_achievementInfo.lsState.Count, _achievementInfo.lsState.Count);
            // The pair ends in the complete look: the complete text and background on, the claim
            // image and reward text off.
            OnComplete(false);
            OnComplete(true);
            if (isLastItem)
                Menu.Instance.AchievementPanel.SortCells();
        }
        
        private void SetUpUncomplete(int progressIndex, bool claimable)
        {
            currentStateIndex = progressIndex;
            txtName.text = _achievementInfo.lsState[progressIndex].name;
            sGroup.SetStar(progressIndex, _achievementInfo.lsState.Count);
            
            // Example: count 30 of 50 gives w = 0.6. With a width of 795, pW = 795 − 477 + 8 =
            // 326, so the bar's right edge sits at −326. At w = 1 the edge is −8. Counts above the
            // need are clamped to a full bar.
            float w = (float) currentValue / _achievementInfo.lsState[progressIndex].neededValue;
            if (w > 1) w = 1;
            float pW = progressWidth - (progressWidth * w) + 8;
            transProgress.offsetMax = new Vector2(pW < 8 ? -8 : -pW, transProgress.offsetMax.y);
            imgIcon.sprite = Global.Instance.SpriteCache.GetAchievementIcon(_achievementInfo.lsState[progressIndex].iconId);
            txtDes.text = $"{_achievementInfo.lsState[progressIndex].description} ({currentValue}/{_achievementInfo.lsState[progressIndex].neededValue})";
            // Only the first reward is shown. Coin and gem set colored rich text; the other listed
            // types leave the reward text as it was, and any other value throws.
            switch (_achievementInfo.lsState[progressIndex].lsReward[0].type)
            {
                case RewardType.CHEST:
                    break;
                case RewardType.EGG:
                    break;
                case RewardType.MATERIAL:
                    break;
                case RewardType.COIN:
                    txtRewardValue.color = coinColor;
                    txtRewardValue.text = $"<sprite=\"text_icon\" name=\"coin\"> <font=\"Clash-Regular SDF\" material=\"Clash-Regular-Outline-Orange\">{_achievementInfo.lsState[progressIndex].lsReward[0].value}</font>";
                    break;
                case RewardType.GEM:
                    txtRewardValue.color = gemColor;
                    txtRewardValue.text = $"<sprite=\"text_icon\" name=\"gem\"> <font=\"Clash-Regular SDF\" material=\"Clash-Regular-Outline-Blue\">{_achievementInfo.lsState[progressIndex].lsReward[0].value}</font>";
                    break;
                case RewardType.SWORD:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            // Claimable rows sort first with 1, unfinished rows second with 2, and finished rows
            // last with 3.
            priotyId = claimable ? 1 : 2;
            btnClaim.interactable = claimable;
            btnClaim.SetSprite(claimable ? activeSprite : inactiveSprite );
            // Clearing first keeps repeated refreshes from stacking handlers, so each click grants
            // once.
            btnClaim.onClick.RemoveAllListeners();
            btnClaim.onClick.AddListener(OnButtonClaimClick);

            // The pair ends in the unfinished look, with the claim image and reward text visible.
            OnComplete(true);
            OnComplete(false);

            if (isLastItem)
                Menu.Instance.AchievementPanel.SortCells();
        }

        /// <summary>
        /// Only coin and gem rewards add currency. Every type still marks the step passed, so the
        /// next UpdateProgress advances to the following step.
        /// </summary>
        private void OnButtonClaimClick()
        {
            switch (_achievementInfo.lsState[currentStateIndex].lsReward[0].type)
            {
                case RewardType.CHEST:
                    break;
                case RewardType.EGG:
                    break;
                case RewardType.MATERIAL:
                    break;
                case RewardType.COIN:
                    PrefData.UpdateCoin(_achievementInfo.lsState[currentStateIndex].lsReward[0].value);
                    break;
                case RewardType.GEM:
                    PrefData.UpdateGem(_achievementInfo.lsState[currentStateIndex].lsReward[0].value);
                    break;
                case RewardType.SWORD:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            PrefData.SetPassedAchievement(_achievementInfo.PrefKey, _achievementInfo.lsState[currentStateIndex].Id, true);
            UpdateProgress();
            Menu.Instance.AchievementPanel.SortCells();
        }

        /// <summary>
        /// The stored count rises by one. UpdateProgress reads the five weapon keys from weapon
        /// data, so only PrefData-backed rows show the change.
        /// </summary>
        private void OnButtonAddClick()
        {
            PrefData.SetInt(_achievementInfo.PrefKey, currentValue + 1);
            UpdateProgress();
        }

        private void OnButtonRemoveClick()
        {
            // The count is floored at 0.
            PrefData.SetInt(_achievementInfo.PrefKey, currentValue > 0 ? currentValue - 1 : 0);
            UpdateProgress();
        }

        private void OnButtonResetClick()
        {
            // The passed flag of every step is cleared, and the count is zeroed, returning the row
            // to step 0.
            foreach (var state in _achievementInfo.lsState)
            {
                PrefData.SetPassedAchievement(_achievementInfo.PrefKey, state.Id, false);
            }
            PrefData.SetInt(_achievementInfo.PrefKey, 0);
            UpdateProgress();
        }

        private void UpdateIconImage()
        {
            // Only 4:3 screens shrink the icon; other ratios keep the native size set in UpdateUI.
            if (Global.Instance.ScreenRatio.Equals(ScreenRatio.Ratio4x3))
            {
                imgIcon.rectTransform.SetSizeByPercent(75f);
            }
        }

        public int GetPrioty()
        {
            return priotyId;
        }
    }
}
