/*
 * Shows one hero at a time from the heroes marked IsShow in the owned roster. Show rebuilds that
 * list and opens on the hero whose ID matches PrefData.CurrentCharacter, or else the first one.
 * The left panel's arrows step the index by one through ShowCharacter, which wraps it and passes
 * the hero to the left panel and to the stats, skins and story tabs. Unlock and save events redraw
 * the current hero while the panel is active, and the listeners added in Awake are removed in
 * OnDestroy.
 */
using System.Collections.Generic;
using Sydelio.Common;
using UnityEngine;

/// <summary>
/// The hero bag: one hero at a time, browsed with the arrows of the left panel, with its stats,
/// skins and story tabs. It opens on the hero in use.
/// </summary>
public class CharacterBagPanel : BagPanelBase
{
    public CharacterLeftPanelInfo InventoryCharacterInfo;

    [SerializeField] private CharacterExtendContent characterExtendContent;

    private List<CharacterInfor> characters = new List<CharacterInfor>();
    private int currentIndex;

    private void Awake()
    {
        InventoryCharacterInfo.OnNextInventory = () => ShowCharacter(currentIndex + 1);
        InventoryCharacterInfo.OnPreInventory = () => ShowCharacter(currentIndex - 1);
        EventDispatcher.AddListener((int)GameEvent.UnlockCharacter, OnCharacterDataChanged);
        EventDispatcher.AddListener((int)GameEvent.SaveCharacter, OnCharacterDataChanged);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int)GameEvent.UnlockCharacter, OnCharacterDataChanged);
        EventDispatcher.RemoveListener((int)GameEvent.SaveCharacter, OnCharacterDataChanged);
    }

    public override void Show(object data = null, bool animated = true)
    {
        base.Show(data, animated);
        characters = DataManager.instance.OwnedCharacterData.Datas.FindAll(c => c.IsShow);
        int inUse = characters.FindIndex(c => c.ID == PrefData.CurrentCharacter);
        ShowCharacter(inUse < 0 ? 0 : inUse);
    }

    private void ShowCharacter(int index)
    {
        // With no listed hero nothing is redrawn, and currentIndex keeps its old value.
        if (characters.Count == 0)
        {
            return;
        }
        // C#'s % keeps the sign of the left side, so the count is added back: with 3 heroes, index
        // -1 gives (-1 % 3 + 3) % 3 = 2, and index 3 gives 0.
        currentIndex = (index % characters.Count + characters.Count) % characters.Count;
        CharacterInfor character = characters[currentIndex];
        UpdateLeftPanel(character);
        characterExtendContent.StatsContent.OnChangeInventoryData(character);
        characterExtendContent.SkinsContent.OnChangeInventoryData(character);
        characterExtendContent.StoryContent.OnChangeInventoryData(character);
    }

    /// <summary>
    /// A hero was unlocked or upgraded, or a skin bought: the page shows the new state, and the
    /// skins tab is told through OnUpdateCharacterData.
    /// </summary>
    private void OnCharacterDataChanged()
    {
        // The lines below read characters[currentIndex], so an empty list must return here.
        if (!IsActive || characters.Count == 0)
        {
            return;
        }
        CharacterInfor character = characters[currentIndex];
        UpdateLeftPanel(character);
        characterExtendContent.StatsContent.OnChangeInventoryData(character);
        characterExtendContent.StoryContent.OnChangeInventoryData(character);
        EventDispatcher.Dispatch(EventKey.OnUpdateCharacterData);
    }

    private void UpdateLeftPanel(CharacterInfor character)
    {
        // currentLevel is zero-based, with -1 for a hero not owned, so a locked hero shows level 0
        // and level 0 shows as 1.
        InventoryCharacterInfo.UpdateWeaponInfo(InventoryPageType.Hero, character.currentLevel + 1, character.Name,
            Global.Instance.SpriteCache.GetCharacterIconSprite(character.ID, character.CurrentSkinId));
        // A CurrentSkinId missing from ListSkin leaves the panel's skin display as it was.
        CharacterSkin skin = character.ListSkin.Find(s => s.Id == character.CurrentSkinId);
        if (skin != null)
        {
            InventoryCharacterInfo.ChangeSkinInventory(skin.Name, skin.ImageName);
        }
    }
}
