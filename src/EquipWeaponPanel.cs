/*
 * A panel for choosing the sword for one of two slots. Show receives a bool (true for slot 1),
 * stores it, sets the slot badge and refreshes every card's rotation, stars and damage color.
 * LoadItems rebuilds the cards from opened weapons and also runs on OnLoadItemsEquipWeaponPanel
 * and OnLoadItemSwordRapidFire. A single selectedBorder is moved under the card of DataManager's
 * current sword for that slot, and under any card that dispatches OnEquippedWeapon.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipWeaponPanel : MonoFrame
{
    [SerializeField] ButtonBase btnQuestion;
    [SerializeField] ButtonBase btnEquip;


    [Header("Image Slot")]
    [SerializeField] Image imgSlotNumber;
    [SerializeField] Sprite slot1Sprite;
    [SerializeField] Sprite slot2Sprite;

    [Header("Other")]
    [SerializeField] Transform itemContainer;
    [SerializeField] Transform selectedBorder;
    [SerializeField] GameObject itemPrefab;

    List<EquipWeaponItem> weaponItems;
    /// <summary>
    /// The slot being edited, set by Show, so that a reload reapplies the same slot.
    /// </summary>
    bool isSlot1;

    void OnWeaponSelected(object weaponItem)
    {
        // A null payload skips reparenting but still resets the border's local position and scale.
        // Being the first sibling keeps the border behind the card's contents.
        EquipWeaponItem item = weaponItem as EquipWeaponItem;

        if (item != null)
        {
            selectedBorder.SetParent(item.transform);
            selectedBorder.gameObject.SetActive(true);
            selectedBorder.SetAsFirstSibling();
        }

        selectedBorder.localPosition = Vector3.zero;
        selectedBorder.localScale = Vector3.one;
    }

    #region Buttons

    private void RegisterButtonListener()
    {
        btnEquip.onClick.AddListener(OnClickEquipButton);
        btnQuestion.onClick.AddListener(OnClickQuestionButton);
    }

    void OnClickQuestionButton()
    {

    }

    void OnClickEquipButton()
    {
        Hide(true);
    }

    #endregion

    protected override void Start()
    {
        base.Start();
        RegisterButtonListener();
        // No initial load happens here. UpdateData builds the cards the first time weaponItems is
        // null.
        EventDispatcher.AddListener(EventID.OnEquippedWeapon, OnWeaponSelected);
        EventDispatcher.AddListener(EventID.OnLoadItemsEquipWeaponPanel, LoadItems);
        EventDispatcher.AddListener(EventID.OnLoadItemSwordRapidFire, LoadItems);
    }

    void OnEnable()
    {
        showCharCard();

    }

    void showCharCard()
    {
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedWeapon, OnWeaponSelected);
        EventDispatcher.RemoveListener(EventID.OnLoadItemsEquipWeaponPanel, LoadItems);
        EventDispatcher.RemoveListener(EventID.OnLoadItemSwordRapidFire, LoadItems);
    }

    public void LoadItems()
    {
        // The border is moved out of the container first, so it is not cleared along with the
        // cards.
        selectedBorder.SetParent(itemContainer.transform.parent);

        itemContainer.ClearChilds();

        if (weaponItems == null)
        {
            weaponItems = new List<EquipWeaponItem>();
        }
        // The list instance is reused and emptied, so it is non-null before UpdateData runs below.
        // This stops UpdateData from calling LoadItems again.
        weaponItems.Clear();

        List<WeaponInfor> swordInfors = DataManager.instance.UserWeaponData.Datas;
        for (int i = 0; i < swordInfors.Count; i++)
        {
            var swordData = swordInfors[i];

            if (!swordData.Opened)
                continue;
            // currentLevel == -1 is for moc items
            if (swordData.currentLevel < 0)
                continue;

            var weaponItem = itemPrefab.Spawn(itemContainer).GetComponent<EquipWeaponItem>();
            weaponItem.transform.localScale = Vector3.one;

            weaponItem.Init(swordData);

            weaponItems.Add(weaponItem);
        }

        // New cards get their rotation, stars, damage color and border only through this call.
        UpdateData(isSlot1);
        showCharCard();
    }

    public override void Show(object arrayData, bool animate)
    {
        base.Show(null, false);
        // arrayData must be a boxed bool; unboxing null or another type throws. base.Show receives
        // null and false whatever was passed.
        isSlot1 = (bool)arrayData;

        UpdateData((bool)arrayData);
    }

    public void UpdateData(bool isSlot1)
    {
        if (weaponItems == null)
            LoadItems();

        imgSlotNumber.sprite = isSlot1 ? slot1Sprite : slot2Sprite;
        imgSlotNumber.SetNativeSize();

        UpdateItemSelectedState(isSlot1);
    }

    public void UpdateItemSelectedState(bool isSlot1)
    {
        // DataManager's current sword for the slot decides both the damage comparison and which
        // card gets the border.
        WeaponInfor selectedSword = isSlot1 ? DataManager.instance.CurrentSword1 : DataManager.instance.CurrentSword2;
        for (int i = 0; i < weaponItems.Count; i++)
        {
            var weapon = weaponItems[i];

            // Each card is rotated for the slot, which also stores the slot and draws its stars,
            // before its damage color is set.
            weapon.ShowSwordImage(isSlot1);
            weapon.UpdateSelectedState(selectedSword);

            if (selectedSword.n_Id == weapon.swordInfo.n_Id)
            {
                OnWeaponSelected(weapon);
            }
        }
    }
}
