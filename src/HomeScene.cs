/*
 * Drives the home screen's buttons and their notification badges. Start caches the Menu singleton
 * and binds each button to a handler that either opens a Menu panel or shows a Coming Soon notice.
 * It also subscribes to achievement and new-message events so those badges refresh when the events
 * fire. The daily reward badge compares the stored check-in count and date with the server time,
 * fetching server settings first when none are loaded.
 */
using Sydelio.Common;
using UnityEngine;

public class HomeScene : MonoBehaviour
{
    #region Instance
    /// <summary>
    /// Set by the first HomeScene to wake; later instances leave it unchanged. The utilities
    /// panel's daily-login reset reaches this screen through it.
    /// </summary>
    public static HomeScene Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
    #endregion

    [Header("===== Top Group =====")]
    [SerializeField] private ButtonBase btnSetting;
    [SerializeField] private ButtonBase btnMailBox;
    [SerializeField] private ButtonBase btnDailyReward;

    [Header("===== Bottom Group =====")]
    [SerializeField] private ButtonBase btnMonsterPedia;
    [SerializeField] private ButtonBase btnEvent;
    [SerializeField] private ButtonBase btnAchievement;
    [SerializeField] private ButtonBase btnMaterialBag;
    [SerializeField] private ButtonBase btnPetBag;
    [SerializeField] private ButtonBase btnSwordBag;
    [SerializeField] private ButtonBase btnCharacterBag;
    [SerializeField] private ButtonBase btnShop;

    [Header("Minimode")]
    [SerializeField] private ButtonBase btnMinimodePanel;

    /// <summary>
    /// Cached in Start; every panel-opening handler calls through it.
    /// </summary>
    private Menu menu;

    private void Start()
    {
        menu = Menu.Instance;

        RegisterButtonListener();

        // The same method groups are removed in OnDestroy, so the dispatcher drops them when this
        // object is destroyed.
        EventDispatcher.AddListener(EventKey.OnUpdateAchievement, UpdateAchievementNoti);
        EventDispatcher.AddListener(EventKey.OnGotNewMessage, UpdateMailboxNoti);

        UpdateButtonNoti();
        CheckDailyLogin();
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventKey.OnUpdateAchievement, UpdateAchievementNoti);
        EventDispatcher.RemoveListener(EventKey.OnGotNewMessage, UpdateMailboxNoti);
    }

    public void UpdateButtonNoti()
    {
        UpdateMailboxNoti();
        UpdateAchievementNoti();
    }

    private void UpdateAchievementNoti()
    {
        btnAchievement.SetNotification(DataManager.instance.HasAchievementClaimable(), string.Empty);
    }
    
    public void CheckDailyLogin()
    {
        // Without server settings there is no server time to compare against, so the method passes
        // itself to UpdateServerSetting as the callback and stops here.
        if (DataManager.instance.ServerSetting == null)
        {
            DataManager.instance.UpdateServerSetting(CheckDailyLogin);
            return;
        }

        var dailyRewardChecked = PrefData.DailyRewardChecked;
        var dailyRewardCheckinDate = PrefData.DailyRewardCheckinDate;

        // On the first day of a month, a stored count above 1, say 5, is cleared to 0 with the
        // date set to MinValue and the badge shown. A count of exactly 1 shows the badge only if
        // that check-in fell before today's server date, and 0 or less shows it.
        if (DataManager.instance.ServerSetting.Time.ToDateTime().Day.Equals(1))
        {
            if (dailyRewardChecked > 1)
            {
                PrefData.DailyRewardChecked = 0;
                PrefData.DailyRewardCheckinDate = System.DateTime.MinValue;
                btnDailyReward.SetNotification(true, string.Empty);
            }
            else if (dailyRewardChecked == 1)
                btnDailyReward.SetNotification(
                    dailyRewardCheckinDate < DataManager.instance.ServerSetting.Time.ToDateTime().Date, string.Empty);
            else
                btnDailyReward.SetNotification(true, string.Empty);
            return;
        }

        // On other days, a zero count or a MinValue date means no check-in is stored, so the badge
        // shows; otherwise it shows only when the stored check-in day is earlier than the server's
        // current day.
        if (dailyRewardChecked == 0 || dailyRewardCheckinDate == System.DateTime.MinValue)
        {
            btnDailyReward.SetNotification(true, string.Empty);
        }
        else
        {
            btnDailyReward.SetNotification(
                dailyRewardCheckinDate.Date < DataManager.instance.ServerSetting.Time.ToDateTime().Date,
                string.Empty);
        }
    }

    public void UpdateMailboxNoti()
    {
        // The badge follows only whether the stored unread-mail string is non-empty.
        btnMailBox.SetNotification(!string.IsNullOrEmpty(PrefData.UnreadMail), string.Empty);
    }
    

    private void RegisterButtonListener()
    {
        btnSetting.onClick.AddListener(OnClickSettingBtn);
        btnMailBox.onClick.AddListener(OnClickMailBoxBtn);
        btnAchievement.onClick.AddListener(OnClickAchievementBtn);
        btnDailyReward.onClick.AddListener(OnClickDailyRewardBtn);
        btnMonsterPedia.onClick.AddListener(OnClickMonsterPediaBtn);
        btnSwordBag.onClick.AddListener(OnClickSwordBagBtn);
        btnMaterialBag.onClick.AddListener(OnClickMaterialBagBtn);
        btnPetBag.onClick.AddListener(OnClickPetBagBtn);
        btnCharacterBag.onClick.AddListener(OnClickCharacterBagBtn);
        btnShop.onClick.AddListener(OnClickShopBtn);
        btnEvent.onClick.AddListener(OnClickEventBtn);
        btnMinimodePanel.onClick.AddListener(OnClickMinimodeBtn);
    }

    private void OnClickSettingBtn()
    {
        menu.ShowSettingPanel();
    }

    private void OnClickMailBoxBtn()
    {
        menu.ShowMailBoxPanel();
    }

    private void OnClickAchievementBtn()
    {
        menu.ShowAchievementPanel();
    }

    private void OnClickDailyRewardBtn()
    {
        menu.ShowDailyRewardPanel();
    }

    /// <summary>
    /// The monster pedia, pet bag and event buttons open no panel and show a Coming Soon notice of
    /// the error type instead.
    /// </summary>
    private void OnClickMonsterPediaBtn()
    {
        NotificationText.Instance.Show("Coming Soon", NotificationText.NoticeType.Error);
    }

    private void OnClickSwordBagBtn()
    {
        menu.ShowSwordBagPanel();
    }

    private void OnClickMaterialBagBtn()
    {
        // Opens the material panel on its Sword page.
        menu.ShowMaterialBagPanel(InventoryPageType.Sword);
    }

    private void OnClickPetBagBtn()
    {
        NotificationText.Instance.Show("Coming Soon", NotificationText.NoticeType.Error);
    }

    private void OnClickCharacterBagBtn()
    {
        menu.ShowCharacterBagPanel();
    }

    private void OnClickShopBtn()
    {
        // The shop opens on its Chest tab.
        menu.ShowShopPanel(ShopPanel.Tab.Chest);
    }

    private void OnClickEventBtn()
    {
        NotificationText.Instance.Show("Coming Soon", NotificationText.NoticeType.Error);
    }

    private void OnClickMinimodeBtn()
    {
        menu.ShowMinimodePanel();
    }
}
