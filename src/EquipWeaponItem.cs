/*
 * A card in the two-slot sword picker that shows a weapon's name, maximum damage, sprite and star
 * level. The panel tells each card which slot is being edited through ShowSwordImage, which
 * rotates the sprite, stores the slot and draws the stars. Clicking the card rewrites the slot
 * pair in PrefData, reloads DataManager's current swords and broadcasts OnEquippedWeapon with the
 * card. While enabled, each card recolors its damage text against the chosen sword.
 */
using DG.Tweening;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipWeaponItem : MonoBehaviour
{
    [SerializeField] Image bg;
    [SerializeField] Image[] starsLevel;
    [SerializeField] TMP_Text name;
    [SerializeField] TMP_Text damageText;
    [SerializeField] Image imgSword;
    [SerializeField] ButtonBase mainButton;

    [SerializeField] Color smallerDamageColor;
    [SerializeField] Color greaterDamageColor;

    public WeaponInfor swordInfo { get; private set; }
    /// <summary>
    /// Set only by ShowSwordImage. Until then it is false, so a click edits slot 2.
    /// </summary>
    public bool isSlot1 { get; private set; }

    [Header("Slot 1 or 2 ?")]
    [SerializeField] int slot1SwordRotation = 110;
    [SerializeField] int slot2SwordRotation = 70;

    private void OnEnable()
    {
        EventDispatcher.AddListener(EventID.OnEquippedWeapon, OnWeaponSelectedChange);

    }

    private void OnDisable()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedWeapon, OnWeaponSelectedChange);
    }

    void OnWeaponSelectedChange(object weaponItem)
    {
        // The payload is the clicked card, and its sword becomes the comparison reference.
        EquipWeaponItem item = weaponItem as EquipWeaponItem;
        UpdateSelectedState(item.swordInfo);
    }

    public void Init(WeaponInfor swordInfo)
    {
        gameObject.SetActive(true);
        this.swordInfo = swordInfo;

        name.text = swordInfo.Name;

        // Shows the weapon's maximum damage, the same value UpdateSelectedState compares.
        damageText.text = swordInfo.GetDamageMax().ToString();

        mainButton.onClick.RemoveAllListeners();
        mainButton.onClick.AddListener(OnButtonSelectClicked);

        imgSword.sprite = Global.Instance.SpriteCache.GetSwordSprite(swordInfo.n_Id, swordInfo.CurrentSkinId);
        // The sprite is set to native size first, then FitSizeTool adjusts it to the card.
        imgSword.SetNativeSize();
        imgSword.GetComponent<FitSizeTool>().OnFitSize();
    }

    public void SetInteractable(bool interactable)
    {
        mainButton.interactable = interactable;
    }

    public void ShowSwordImage(bool isSlot1)
    {
        this.isSlot1 = isSlot1;

        // The rotation is reset before Rotate, because Rotate adds to the current rotation.
        // Without the reset, repeated calls would accumulate angles.
        imgSword.transform.rotation = Quaternion.identity;
        imgSword.transform.Rotate(Vector3.forward, isSlot1 ? slot1SwordRotation : slot2SwordRotation);
        ShowStarLevel(swordInfo.currentLevel);
    }

    void ShowStarLevel(int currentLevel)
    {
        for (int i = 0; i < starsLevel.Length; i++)
        {
            // Material 0 is used for i <= currentLevel and material 1 above it. Stars are drawn
            // here and from ShowSwordImage, not from Init.
            starsLevel[i].material = Global.Instance.PrefabCache.GetMaterialColor(i <= currentLevel ? 0 : 1);
        }
    }

    public void UpdateSelectedState(WeaponInfor selectedWeapon)
    {
        bool equiped = selectedWeapon.n_Id == swordInfo.n_Id;
        // The chosen sword shows white. For other cards, if the chosen maximum damage is greater
        // than or equal to this card's, smallerDamageColor is used; otherwise greaterDamageColor.
        damageText.color = equiped ? Color.white : selectedWeapon.GetDamageMax() >= swordInfo.GetDamageMax() ? smallerDamageColor : greaterDamageColor;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnButtonSelectClicked()
    {
        OnButtonSelectWeapon();
    }

    void OnButtonSelectWeapon()
    {
        int s1 = PrefData.CurrentSword1;
        int s2 = PrefData.CurrentSword2;

        // Both slots are read, updated together and written back, then DataManager reloads before
        // the dispatch so listeners see the new pair.
        DoSelectSword(ref s1, ref s2);

        PrefData.CurrentSword1 = s1;
        PrefData.CurrentSword2 = s2;
        DataManager.instance.LoadCurrentSwords();

        EventDispatcher.Dispatch(EventID.OnEquippedWeapon, this);
    }

    /// <summary>
    /// Keeps one sword from filling both slots. With s1=3 and s2=5, picking 5 for slot 1 swaps the
    /// slots to s1=5 and s2=3. Picking 7 gives s1=7 and s2=5. Picking 3 leaves the pair unchanged.
    /// Slot 2 works the same way in mirror.
    /// </summary>
    void DoSelectSword(ref int s1, ref int s2)
    {
        if (isSlot1)
        {
            if (swordInfo.n_Id == s2)
            {
                Utilities.Swap(ref s1, ref s2);
            }
            else
            {
                s1 = swordInfo.n_Id;
            }
        }
        else
        {
            if (swordInfo.n_Id == s1)
            {
                Utilities.Swap(ref s1, ref s2);
            }
            else
            {
                s2 = swordInfo.n_Id;
            }
        }
    }

    public void SetHighlightCharCard(bool state)
    {
        if (state)
        {
            setHighlightCharCard(Color.white, state);

        }
        else
        {
            setHighlightCharCard(Color.gray, state);
        }
    }

    private void setHighlightCharCard(Color color, bool state)
    {
        bg.color = color;
        imgSword.color = color;


        for (int i = 0; i < starsLevel.Length; i++)
        {
            // The material is copied so that _EffectAmount, which is 0 at or below the level and 1
            // above it, changes only this star.
            var starMat = Material.Instantiate(starsLevel[i].material);
            starMat.SetFloat("_EffectAmount", i <= swordInfo.currentLevel ? 0 : 1);
            starsLevel[i].material = starMat;
        }
    }
}
