/*
 * Horizontal weapon picker for the bag. LoadItemData spawns one button per user weapon in a
 * left-to-right row. Start centres the row on weapon id 6, force-finishes crafts whose time has
 * run out and listens for craft success. Each time the base class finishes centring, the override
 * finds the button within half a slot of the middle and marks it selected. It then fills the left
 * info panel and, on the Sword page, opens the stats or craft tab. Lock states are reloaded after
 * every centring and every successful craft.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using static System.Math;
public class ScrollListWeapon : ScrollListInventory<WeaponInfor>
{
    [SerializeField] protected WeaponBagPanel weaponBagPanel;
    /// <summary>
    /// The button for weapon id 6; OnFocusBommerange reads it in Start, so the data must contain
    /// that weapon.
    /// </summary>
    RectTransform bommerang;
    /// <summary>
    /// Last centred item, deselected when another button becomes the centre.
    /// </summary>
    protected InventoryWeaponItem preCenterItem;
    
    public override void LoadItemData()
    {
        base.LoadItemData();
        List<WeaponInfor> dataInventory = DataManager.instance.UserWeaponData.Datas;
        SpawnBtnInventory(dataInventory);
    }

    protected override void Start()
    {
        AssignVariable();
        // Same move, recycle and focus sequence as a button click, with slightly longer timings:
        // 0.2 s move, then 0.21 s recycle and focus.
        OnFocusBommerange();
        UpdateStateWhenOpenGame();

        EventDispatcher.AddListener((int) EventID.CraftSuccessed, ReloadLockStateItem);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int) EventID.CraftSuccessed, ReloadLockStateItem);
    }

    private void SpawnBtnInventory(List<WeaponInfor> inventoryInforsBase)
    {
        List<WeaponInfor> dataInventory = new List<WeaponInfor>(inventoryInforsBase);
        listBtnInventory = new List<RectTransform>();
        for (int i = 0; i < dataInventory.Count; i++)
        {
            RectTransform newBtnInventory = Instantiate(btnInventory, myRect).GetComponent<RectTransform>();
            var id = i;
            newBtnInventory.GetComponent<ButtonBase>().onClick.AddListener(() =>
            {
                // Distance from this button's centre to the middle of the list. For example, with
                // width 1000 and x 300 it is 200, positive, so the list moves right and the
                // recycle direction is 1. The recycle and focus steps use 0.11 s, just after the
                // 0.1 s move.
                float moveToAmount = (myRect.sizeDelta.x / 2 - newBtnInventory.anchoredPosition.x);
                OnMoveListInventory(moveToAmount, 0.1f);
                OnRecycleInventory(moveToAmount > 0 ? 1 : -1, 0.11f);
                OnFocusInventoryCenter(0, 0.11f);
            });
                
            //Button Assign Data "Item"
            var inventoryItem = newBtnInventory.GetComponent<InventoryWeaponItem>();
            inventoryItem.SetData(dataInventory[i], "00");
            //Move btn item in list
            newBtnInventory.anchorMin = Vector2.up;
            newBtnInventory.anchorMax = Vector2.up;
            // Anchored at the top-left, slot i is centred at i × (width + spacing) + width / 2 and
            // half the list height down. For example, width 200 and spacing 20 put slot 2 at x
            // 540.
            newBtnInventory.anchoredPosition = new Vector2(i * (newBtnInventory.sizeDelta.x + spacing) + newBtnInventory.sizeDelta.x / 2,
                -(myRect.sizeDelta.y / 2));

            listBtnInventory.Add(newBtnInventory);
            if (dataInventory[i].n_Id == 6)
            {
                bommerang = newBtnInventory;
            }
        }
    }

    void OnFocusBommerange()
    {
        var moveToAmount = (myRect.sizeDelta.x / 2 - bommerang.anchoredPosition.x);
        OnMoveListInventory(moveToAmount, 0.2f);
        OnRecycleInventory(moveToAmount > 0 ? 1 : -1, 0.21f);
        OnFocusInventoryCenter(0, 0.21f);
    }

    /// <summary>
    /// Runs after the base centring. A button counts as centred when its offset is under half a
    /// slot; with width 200 and spacing 20 that means under 110. Only the first such button is
    /// handled.
    /// </summary>
    protected override IEnumerator OnFocusInvntoryCenterDelay(float time, float timeDelay = 0)
    {
        yield return base.OnFocusInvntoryCenterDelay(time, timeDelay);
        for (int i = 0; i < listBtnInventory.Count; i++)
        {
            var moveToAmount = myRect.sizeDelta.x / 2 - listBtnInventory[i].anchoredPosition.x;
            //IsCenter
            if (Abs(moveToAmount) < listBtnInventory[i].sizeDelta.x / 2 + spacing / 2)
            {
                if (preCenterItem != null)
                {
                    preCenterItem.OnItemSelected(false);
                }
                InventoryWeaponItem inventoryWeaponItem = listBtnInventory[i].GetComponent<InventoryWeaponItem>();
                inventoryWeaponItem.OnItemSelected(true, selectCard.GetComponent<RectTransform>());
                preCenterItem = inventoryWeaponItem;
                // Reads the live entry from UserWeaponData by id, so the panel shows current level
                // and skin rather than what the button was spawned with.
                var weaponInfor = DataManager.instance.UserWeaponData.Datas.Find(w => w.n_Id == inventoryWeaponItem.Data.n_Id);
                // Shows the next level, capped at the level count. With 5 levels, currentLevel 2
                // shows 3, and currentLevel 5 would give 6 but shows 5.
                var level = weaponInfor.currentLevel + 1;
                if (level > weaponInfor.LevelInfors.Count)
                {
                    level = weaponInfor.LevelInfors.Count;
                }
                weaponBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(
                    weaponBagPanel.InventoryPageType, level, weaponInfor.Name,
                    Global.Instance.SpriteCache.GetSwordSprite(weaponInfor.n_Id, weaponInfor.CurrentSkinId));

                OpenTabFlexiableWithLevelWeapon(weaponInfor, inventoryWeaponItem);
                // Snaps the remaining offset so the chosen button ends exactly centred.
                OnMoveListInventory(moveToAmount, time);
                break;
            }
        }
        ReloadLockStateItem();
    }
    
    /// <summary>
    /// A currentLevel above -1 means the weapon has been crafted, so stats and skins open.
    /// Otherwise the craft tab opens.
    /// </summary>
    void OpenTabFlexiableWithLevelWeapon(WeaponInfor weaponInfor, InventoryWeaponItem inventoryWeaponItem)
    {
        // Only the Sword page updates the tabs.
        if (weaponBagPanel.InventoryPageType == InventoryPageType.Sword)
        {
            // mean crafted!
            if (weaponInfor.currentLevel > -1)
            {
                weaponBagPanel.WeaponExtendContent.StatsContent.OnChangeInventoryData(weaponInfor);
                weaponBagPanel.WeaponExtendContent.SkinsContent.OnChangeInventoryData(weaponInfor);
                weaponBagPanel.WeaponExtendContent.OnOpenCurrentContent();
            }else // not craft yet
            {
                weaponBagPanel.WeaponExtendContent.BeganContent.OnUpdateWeaponInfo(weaponInfor);
                weaponBagPanel.WeaponExtendContent.OpenBeganContent();
            }
        }
    }

    /// <summary>
    /// Every item is unlocked first, and then those whose id is in the list are locked again, so
    /// the list alone decides the final passive lock state.
    /// </summary>
    public void ReloadWhenPassiveChange(List<int> listPassiveIsEquied)
    {
        for (int i = 0; i < listBtnInventory.Count; i++)
        {
            var inventoryItem = listBtnInventory[i].GetComponent<InventoryWeaponItem>();
            inventoryItem.UnLockPassive();
            for (int j = 0; j < listPassiveIsEquied.Count; j++)
            {
                if (inventoryItem.Data.n_Id == listPassiveIsEquied[j])
                {
                    inventoryItem.OnLockPassive();
                }
            }
        }
    }

    void ReloadLockStateItem()
    {
        foreach (var btn in listBtnInventory)
        {
            var item = btn.GetComponent<InventoryWeaponItem>();
            item.ReloadStateUnlock();
        }
    }

    private void UpdateStateWhenOpenGame()
    {
        foreach (var btn in listBtnInventory)
        {
            var item = btn.GetComponent<InventoryWeaponItem>();
            var weaponInfor = item.Data;
            int minuteSinceCrafting = weaponInfor.GetTimeFromCraftingToNow();
            // A weapon is crafted here only when its elapsed minutes reach CraftDuration, PrefData
            // records a craft in progress for it, and it is not yet owned.
            if (minuteSinceCrafting >= weaponInfor.CraftDuration && PrefData.HasWeaponCrafting(weaponInfor.n_Id) &&
                !weaponInfor.IsOwn)
            {
                DataManager.instance.ForceCraft(weaponInfor);
            }
        }
    }
}
