/*
 * Weapon bag panel. It wires the left info panel's next and previous actions to scroll the weapon
 * list, and it flashes the Sign image when a craft succeeds or is canceled. Awake sets the
 * callbacks and subscribes to both events, and OnDestroy removes the same delegates.
 */
using System;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine.UI;
using UnityEngine;

public class WeaponBagPanel : BagPanelBase
{
    public ScrollListWeapon ScrollListInventory;
    public InventoryLeftPanelInfo InventoryLeftPanelInfo;
    public WeaponExtendContent WeaponExtendContent;

    [SerializeField] private Image Sign;

    /// <summary>
    /// Kept in fields so OnDestroy removes the very delegate instances that Awake added.
    /// </summary>
    private Action onCraftSucceeded;
    private Action onCraftCanceled;

    private void AssignVariable()
    {
        // Next scrolls the list by -1 and previous by +1, both over 0.19 s.
        InventoryLeftPanelInfo.OnNextInventory = () => { ScrollListInventory.OnChangeInventoryClicked(-1, 0.19f); };
        InventoryLeftPanelInfo.OnPreInventory = () => { ScrollListInventory.OnChangeInventoryClicked(1, 0.19f); };
    }

    private void AssignEventButton()
    {
        onCraftSucceeded = () => DoShowAnimSign(2.5f);
        onCraftCanceled = () => DoShowAnimSign(1.8f);
        EventDispatcher.AddListener((int)EventID.CraftSuccessed, onCraftSucceeded);
        EventDispatcher.AddListener((int)EventID.CraftCanceled, onCraftCanceled);
    }
     
    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int)EventID.CraftSuccessed, onCraftSucceeded);
        EventDispatcher.RemoveListener((int)EventID.CraftCanceled, onCraftCanceled);
    }

    private void Awake()
    {
        AssignVariable();
        AssignEventButton();
    }

    /// <summary>
    /// Fades the sign in over time, then out over a third of it: success takes 2.5 s in and about
    /// 0.83 s out, and cancel takes 1.8 s in and 0.6 s out.
    /// </summary>
    void DoShowAnimSign(float time)
    {
        Sign.DOFade(1, time).SetEase(Ease.OutQuad).OnComplete(
            () =>
            {
                Sign.DOFade(0, time / 3).SetEase(Ease.OutQuad);
            });

    }
}
