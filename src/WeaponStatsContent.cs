/*
 * Stats tab for the selected weapon. OnChangeInventoryData stores the weapon and, while the tab is
 * active, refreshes the detail panel, shows the upgrade button only below the top level and blocks
 * buttons for unowned weapons. Craft success and cancel events, and re-enabling the tab, repeat
 * that refresh for the stored weapon. The upgrade button calls DataManager.UpgradeWeapon and, on
 * success, updates the info panel and the detail panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine;

public class WeaponStatsContent : InventoryStatsContent<WeaponInfor>
{
    [Header("Extend Panel")]
    [SerializeField] private WeaponBagPanel weaponBagPanel;
    [SerializeField] private DetailWeaponPanel detailWeaponPanel;

    [SerializeField] private List<int> listPassiveIsEquiped;


    private WeaponInfor weaponInfor;

    private Action reloadInventoryAction;


    private GWeaponData weaponData
    {
        get
        {
            return DataManager.instance.UserWeaponData;
        }
    }


    public void OnChangeInventoryData(WeaponInfor weaponInfor)
    {
        // Stored even while inactive, so OnEnable can apply it once the tab is shown.
        this.weaponInfor = weaponInfor;
        if (!gameObject.activeInHierarchy)
            return;
        detailWeaponPanel.UpdateContent(weaponInfor);
        // With 5 levels the button is visible for currentLevel up to 3 and hidden at 4.
        btnUpgrade.gameObject.SetActive(weaponInfor.currentLevel < weaponInfor.LevelInfors.Count - 1);
        // When listPassiveIsEquiped is null, the owned check below is skipped.
        if (listPassiveIsEquiped == null)
            return;
        IgnoreAllButton(!weaponInfor.IsOwn);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int)EventID.CraftSuccessed, reloadInventoryAction);
        EventDispatcher.RemoveListener((int)EventID.CraftCanceled, reloadInventoryAction); 
    }

    public override void Awake()
    {
        // The lambda reads the field when the event fires, so it always refreshes the weapon
        // selected last.
        reloadInventoryAction = () => { ReloadInventoryData(weaponInfor); };
        EventDispatcher.AddListener((int)EventID.CraftSuccessed, reloadInventoryAction);
        EventDispatcher.AddListener((int)EventID.CraftCanceled, reloadInventoryAction); 
        base.Awake();
    }

    private void OnEnable()
    {
        if(weaponInfor != null)
            ReloadInventoryData(weaponInfor);
    }

    protected override void AssignVariable()
    {
        base.AssignVariable();
        btnUpgrade.onClick.AddListener(OnUpgrade);
    }

    protected override void SpawnBtnSupportPassive(int count)
    {
        base.SpawnBtnSupportPassive(count);
        for (int i = 0; i < count; i++)
        {
            // Each new passive button is tracked in listBtnPassive, after whatever the base call
            // sets up.
            GameObject newBtnPassive = Instantiate(btnSupportPassive, btnPassiveContainer);
            var itemWeapon = newBtnPassive.GetComponent<WeaponPassiveItem>();
            listBtnPassive.Add(newBtnPassive);
        }
    }

    void OnUpgrade()
    {
        bool isSuccess = DataManager.instance.UpgradeWeapon(weaponInfor);
        // A failed upgrade leaves the panels and button untouched.
        if (!isSuccess)
            return;
        // The info panel shows one past currentLevel, matching the level shown by the weapon list.
        weaponBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Sword, weaponInfor.currentLevel + 1, weaponInfor.Name, Global.Instance.SpriteCache.GetSwordSprite(weaponInfor.Id));
        detailWeaponPanel.UpdateContent(weaponInfor);
        if(weaponInfor.currentLevel >= weaponInfor.LevelInfors.Count - 1)
        {
            btnUpgrade.gameObject.SetActive(false);
        }
        weaponBagPanel.InventoryLeftPanelInfo.PlayUpgradeEffect();
        NotificationText.Instance.Show("Upgrade successfully");
    }

    void ReloadInventoryData(WeaponInfor weaponInfor)
    {
        OnChangeInventoryData(weaponInfor);
    }
}
