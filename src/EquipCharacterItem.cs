/*
 * A selectable card in the character list that shows a character's name, damage, preview and star
 * level. Clicking the card saves the character's ID as the current character and broadcasts
 * OnEquippedCharacter with the card itself as the payload. While it is enabled, each card listens
 * for that event and recolors its damage text by comparing its own damage with the picked
 * character's damage. Init must run before the card can receive the event, because the handler
 * reads characterInfo.
 */
using DG.Tweening;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipCharacterItem : MonoBehaviour
{
    [SerializeField] Image bg;
    [SerializeField] ButtonBase mainButton;
    [SerializeField] Image[] starsLevel;
    [SerializeField] TMP_Text name;
    [SerializeField] TMP_Text damageText;
    [SerializeField] Transform characterParent;

    [SerializeField] Color smallerDamageColor;
    [SerializeField] Color greaterDamageColor;

    /// <summary>
    /// Set only by Init. UpdateSelectedState dereferences it, so it must not be null by the time
    /// the card receives the event.
    /// </summary>
    public CharacterInfor characterInfo { get; private set; }

    /// <summary>
    /// The card subscribes only while active and unsubscribes in OnDisable, so hidden cards ignore
    /// selection changes.
    /// </summary>
    private void OnEnable()
    {
        EventDispatcher.AddListener(EventID.OnEquippedCharacter, OnCharacterSelectedChange);
    }

    void OnDisable()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedCharacter, OnCharacterSelectedChange);
    }

    /// <summary>
    /// The payload is the card that was clicked. Its info becomes the reference used for the
    /// comparison.
    /// </summary>
    void OnCharacterSelectedChange(object characterItem)
    {
        EquipCharacterItem charItem = characterItem as EquipCharacterItem;
        UpdateSelectedState(charItem.characterInfo);
    }

    public void Init(CharacterInfor characterInfo)
    {
        // Null input returns early, leaving the card's visibility and contents as they were.
        if (characterInfo == null)
            return;
        gameObject.SetActive(true);
        this.characterInfo = characterInfo;

        name.text = characterInfo.Name;

        damageText.text = characterInfo.CurrentLevelInfor.Dmg.ToString();

        // The listener is cleared first so that calling Init again on the same card does not stack
        // click handlers.
        mainButton.onClick.RemoveAllListeners();
        mainButton.onClick.AddListener(OnButtonSelectClicked);

        Global.Instance.PrefabCache.UpdateCharacterUI(characterParent, characterInfo.ID, characterInfo.CurrentSkinId, null);

        ShowStarLevel(characterInfo.currentLevel);
    }

    public void SetInteractable(bool interactable)
    {
        mainButton.interactable = interactable;
    }

    public void ShowStarLevel(int currentLevel)
    {
        for (int i = 0; i < starsLevel.Length; i++)
        {
            // Star i gets material 0 when i <= currentLevel and material 1 otherwise. For example,
            // with five stars and level 2, stars 0–2 get 0 and stars 3–4 get 1.
            starsLevel[i].material = Global.Instance.PrefabCache.GetMaterialColor(i <= currentLevel ? 0 : 1);
        }
    }

    public void UpdateSelectedState(CharacterInfor selectedCharacter)
    {
        bool equiped = selectedCharacter.ID == characterInfo.ID;
        // The equipped card shows white. For any other card, if the selected damage is 50, a card
        // with 40 gets smallerDamageColor and a card with 60 gets greaterDamageColor. Equal damage
        // also gives smallerDamageColor.
        damageText.color = equiped ? Color.white : selectedCharacter.CurrentLevelInfor.Dmg >= characterInfo.CurrentLevelInfor.Dmg ? smallerDamageColor : greaterDamageColor;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnButtonSelectClicked()
    {
        // The ID is saved before dispatching, so listeners that read PrefData.CurrentCharacter see
        // the new choice.
        PrefData.CurrentCharacter = characterInfo.ID;
        EventDispatcher.Dispatch(EventID.OnEquippedCharacter, this);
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
        // Uses the first SkeletonGraphic found under characterParent, which UpdateCharacterUI in
        // Init is expected to have placed there.
        characterParent.GetComponentInChildren<Spine.Unity.SkeletonGraphic>().color = color;


        for (int i = 0; i < starsLevel.Length; i++)
        {
            // The material is copied so that setting _EffectAmount changes only this star, not
            // other images sharing the material. Stars are split into 0 and 1 at the level, the
            // same way as in ShowStarLevel.
            var starMat = Material.Instantiate(starsLevel[i].material);
            starMat.SetFloat("_EffectAmount", i <= characterInfo.currentLevel ? 0 : 1);
            starsLevel[i].material = starMat;
        }
    }
}
