using Sydelio.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// Cell of one sword in the sword bag: its icon in its current skin, masked until crafted. While a
/// timed craft runs it counts down, and it finishes the craft when the time is up.
/// </summary>
public class InventoryWeaponItem : InventoryItem<WeaponInfor>
{
    public WeaponInfor Data;

    [SerializeField] private TextMeshProUGUI txtTime;
    [SerializeField] private GameObject lockPassiveIcon;

    public void SetData(WeaponInfor data, string time)
    {
        Data = data;
        txtTime.text = time;
        ReloadStateUnlock();
    }

    public void OnItemSelected(bool selected, RectTransform selectCard = null)
    {
        if (!selected || selectCard == null)
        {
            return;
        }
        selectCard.SetParent(transform, false);
        selectCard.SetAsFirstSibling();
        selectCard.anchoredPosition = Vector2.zero;
        selectCard.localScale = Vector3.one;
        selectCard.gameObject.SetActive(true);
    }

    public void UnLockPassive()
    {
        lockPassiveIcon.SetActive(false);
    }

    public void OnLockPassive()
    {
        lockPassiveIcon.SetActive(true);
    }

    public void ReloadStateUnlock()
    {
        mainIcon.sprite = Global.Instance.SpriteCache.GetSwordSprite(Data.n_Id, Data.CurrentSkinId);
        blackMaskIcon.gameObject.SetActive(!Data.IsOwn);
        txtTime.gameObject.SetActive(IsCrafting());
        if (IsCrafting())
        {
            UpdateCraftingTime();
        }
    }

    private void Update()
    {
        if (Data == null)
        {
            return;
        }
        // A craft can start while the cell is shown, so its countdown appears without a reload.
        bool crafting = IsCrafting();
        if (txtTime.gameObject.activeSelf != crafting)
        {
            txtTime.gameObject.SetActive(crafting);
        }
        if (crafting)
        {
            UpdateCraftingTime();
        }
    }

    private bool IsCrafting()
    {
        return !Data.IsOwn && PrefData.HasWeaponCrafting(Data.n_Id);
    }

    private void UpdateCraftingTime()
    {
        int remain = Mathf.CeilToInt(Data.CraftDuration) - Data.GetTimeFromCraftingToNow();
        if (remain > 0)
        {
            txtTime.text = string.Format("{0:00}:{1:00}:{2:00}", remain / 3600, remain / 60 % 60, remain % 60);
            return;
        }
        DataManager.instance.ForceCraft(Data, () => EventDispatcher.Dispatch((int)EventID.CraftSuccessed));
    }
}
