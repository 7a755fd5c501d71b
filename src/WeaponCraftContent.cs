/*
 * Shows one sword at a time, cached by OnUpdateWeaponInfo, which redraws the cost, duration,
 * materials and button states. OnEnable repeats that redraw, and Update refreshes the countdown
 * while PrefData records a craft for the sword. The craft button checks coming-soon, sword spells
 * and materials in that order before calling DataManager.CraftWeapon. The skip button pays the
 * gems and has DataManager.ForceCraft dispatch CraftSuccessed, the same event an instant craft
 * dispatches directly, so both paths end in OnCraftSucceeded.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// Craft tab of a sword not owned yet: what crafting it costs in sword spells and materials, and
/// how long it takes. A timed craft counts down here and can be finished at once with gems; when
/// the focused sword is crafted, its stats tab opens.
/// </summary>
public class WeaponCraftContent : MonoBehaviour
{
    [SerializeField] private WeaponBagPanel weaponBagPanel;
    [SerializeField] private SuccessCraftingPanel successPanel;
    [SerializeField] private ButtonBase btnCraft;
    [SerializeField] private ButtonBase btnSkip;
    [SerializeField] private TextMeshProUGUI txtCost;
    [SerializeField] private TextMeshProUGUI txtDuration;
    [SerializeField] private TextMeshProUGUI txtTimeRemain;
    [SerializeField] private MaterialPackContent materialPackContent;
    [SerializeField] private Color colorNotEnoughSpells = new Color(0.855f, 0.282f, 0.137f);

    /// <summary>
    /// Null until the first OnUpdateWeaponInfo. IsCrafting and IsComingSoon read it without a
    /// check, hence the null guards in OnEnable and Update.
    /// </summary>
    private WeaponInfor weaponInfor;

    private void Awake()
    {
        btnCraft.onClick.AddListener(OnCraftClicked);
        btnSkip.onClick.AddListener(OnSkipClicked);
        // Added in Awake and removed in OnDestroy, so the handler also runs while the tab is
        // hidden; OnCraftSucceeded checks activeInHierarchy itself.
        EventDispatcher.AddListener((int)EventID.CraftSuccessed, OnCraftSucceeded);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int)EventID.CraftSuccessed, OnCraftSucceeded);
    }

    private void OnEnable()
    {
        if (weaponInfor != null)
        {
            OnUpdateWeaponInfo(weaponInfor);
        }
    }

    private void Update()
    {
        if (weaponInfor != null && IsCrafting())
        {
            UpdateTimeRemain();
        }
    }

    public void OnUpdateWeaponInfo(WeaponInfor weapon)
    {
        weaponInfor = weapon;
        bool crafting = IsCrafting();
        bool comingSoon = IsComingSoon();

        int cost = weapon.LevelInfors[0].Cost;
        txtCost.text = cost.ToString();
        // Tinted when the player can't pay: a cost of 500 with 300 spells gets
        // colorNotEnoughSpells.
        txtCost.color = cost <= PrefData.CurrentSpellsSword ? Color.white : colorNotEnoughSpells;
        // Rounded up to whole seconds: 90.2 becomes 91, shown as 00:01:31. Zero or less reads
        // INSTANT.
        txtDuration.text = weapon.CraftDuration > 0 ? FormatTime(Mathf.CeilToInt(weapon.CraftDuration)) : "INSTANT";
        materialPackContent.Update3Materials(weapon.UnlockMaterial, true, true);

        btnCraft.gameObject.SetActive(!crafting);
        btnCraft.SetTitle(comingSoon ? "COMING SOON" : "CRAFT", ButtonBase.TitleType.TMP);
        btnCraft.SetState(!comingSoon);
        btnSkip.gameObject.SetActive(crafting);
        txtTimeRemain.gameObject.SetActive(crafting);
        if (crafting)
        {
            UpdateTimeRemain();
        }
    }

    private void OnCraftClicked()
    {
        if (IsComingSoon())
        {
            NotificationText.Instance.Show("COMING SOON", NotificationText.NoticeType.Error);
            return;
        }
        if (PrefData.CurrentSpellsSword < weaponInfor.LevelInfors[0].Cost)
        {
            NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH SWORD SPELLS!", NotificationText.NoticeType.Error);
            return;
        }
        // Besides the materials, this refuses the swords that are never crafted here (1, and 6
        // outside the tutorial).
        if (!weaponInfor.CheckCraftable())
        {
            NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH MATERIALS!", NotificationText.NoticeType.Error);
            return;
        }

        DataManager.instance.CraftWeapon(weaponInfor);
        // If the sword is owned right after CraftWeapon, the craft finished at once. Otherwise the
        // redraw picks up the new crafting state and swaps in the countdown and skip button.
        if (weaponInfor.IsOwn)
        {
            EventDispatcher.Dispatch((int)EventID.CraftSuccessed);
        }
        else
        {
            OnUpdateWeaponInfo(weaponInfor);
        }
    }

    private void OnSkipClicked()
    {
        if (!IsCrafting())
        {
            return;
        }
        int gems = weaponInfor.GetGemRemainToSkip();
        if (PrefData.CurrentGem < gems)
        {
            NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH GEMS!", NotificationText.NoticeType.Error);
            return;
        }
        // Gems are taken before ForceCraft runs; the success event is dispatched from its
        // callback.
        PrefData.UpdateGem(-gems);
        DataManager.instance.ForceCraft(weaponInfor, () => EventDispatcher.Dispatch((int)EventID.CraftSuccessed));
    }

    /// <summary>
    /// A craft finished (here, by its timer or with gems): if it is the sword shown, its stats tab
    /// opens and the success popup shows.
    /// </summary>
    private void OnCraftSucceeded()
    {
        // Reacts only when the cached sword is owned and this tab is visible. The event carries no
        // sword, so ownership is the only sign the craft was this one.
        if (weaponInfor == null || !weaponInfor.IsOwn || !gameObject.activeInHierarchy)
        {
            return;
        }
        WeaponExtendContent extendContent = weaponBagPanel.WeaponExtendContent;
        extendContent.StatsContent.OnChangeInventoryData(weaponInfor);
        extendContent.SkinsContent.OnChangeInventoryData(weaponInfor);
        extendContent.OnTheBtnTabSelected(0);
        Sprite icon = Global.Instance.SpriteCache.GetSwordSprite(weaponInfor.n_Id, weaponInfor.CurrentSkinId);
        // The level is shown as currentLevel + 1, as PutOn in WeaponSkinsContent also does.
        weaponBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Sword, weaponInfor.currentLevel + 1, weaponInfor.Name, icon);
        Popup.Instance.ShowPopup<SuccessCraftingPanel>(successPanel.gameObject, new SuccessCraftingPanel.Params(icon, weaponInfor.Name), null, true);
    }

    private bool IsCrafting()
    {
        // An owned sword never counts as crafting, whatever PrefData still records for its id.
        return !weaponInfor.IsOwn && PrefData.HasWeaponCrafting(weaponInfor.n_Id);
    }

    private bool IsComingSoon()
    {
        return !weaponInfor.Opened || weaponInfor.UnlockType == WeaponUnlockType.ComingSoon;
    }

    private void UpdateTimeRemain()
    {
        // Seconds elapsed past the duration give a negative remain, which is clamped to 0: 3600 -
        // 3700 shows 00:00:00.
        int remain = Mathf.CeilToInt(weaponInfor.CraftDuration) - weaponInfor.GetTimeFromCraftingToNow();
        txtTimeRemain.text = FormatTime(Mathf.Max(remain, 0));
        btnSkip.SetTitle(weaponInfor.GetGemRemainToSkip().ToString(), ButtonBase.TitleType.TMP);
    }

    private static string FormatTime(int seconds)
    {
        // Hours don't wrap: 3725 gives 01:02:05 and 90000 gives 25:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
