/*
 * A popup that grants a gift-code reward and displays it. Show takes a GiftReward and clears both
 * containers. For each non-null entry it first writes the item to player data and then spawns a
 * display cell. Characters and swords go into the big container; materials and currencies go into
 * the small one. Containers left empty are hidden. Hide destroys the popup object, so every reward
 * needs a new instance.
 */
using UnityEngine;
using Sydelio.Common;
using System.Linq;

public class GiftCodeRewardPopup : MonoFrame
{

    [Header("Scrollrect")]
    [SerializeField] private RectTransform bigContainer;
    [SerializeField] private RectTransform smallContainer;

    [Header("Cell prefabs")]
    [SerializeField] private GameObject swordCell;
    [SerializeField] private GameObject characterCell;
    [SerializeField] private GameObject materialCell;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    public override void Show(object arrayData, bool animate)
    {
        if (arrayData == null) Hide(false);
        base.Show(null, false);
        // Any argument that is not a GiftReward becomes null here and closes the popup.
        GiftReward reward = (arrayData as GiftReward);
        if (reward == null)
        {
            Hide(false);
            return;
        }

        //clear
        bigContainer.ClearChilds();
        smallContainer.ClearChilds();

        //show data
        if (reward.Characters != null)
        {
            foreach (CharacterSimpleInfo character in reward.Characters)
            {
                if (character == null) continue;
                // The character is saved before its cell is built, because Init below looks it up
                // in the owned list.
                DataManager.instance.SaveCharacter(character.ID, character.SkinID, character.CurrentLevel);
                GameObject clone = characterCell.Spawn(bigContainer);
                // Spawned cells are reset to unit scale under the container.
                clone.transform.localScale = Vector3.one;

                EquipCharacterItem info = clone.GetComponent<EquipCharacterItem>();
                if (info)
                {
                    // The owned entry is found by ID. If no entry matches, Init receives null.
                    info.Init(DataManager.instance.OwnedCharacterData.Datas.Find(i => i.ID == character.ID));
                    info.SetInteractable(false);
                }
            }
        }

        if (reward.Swords != null)
        {
            foreach (WeaponSimpleInfo sword in reward.Swords)
            {
                if (sword == null) continue;
                // The same save-then-find order applies to swords, matched on n_Id.
                DataManager.instance.SaveWeaponOwned(sword.ID, sword.SkinID, sword.CurrentLevel);
                GameObject clone = swordCell.Spawn(bigContainer);
                clone.transform.localScale = Vector3.one;

                EquipWeaponItem info = clone.GetComponent<EquipWeaponItem>();
                if (info)
                {
                    info.Init(DataManager.instance.UserWeaponData.Datas.Find(i => i.n_Id == sword.ID));
                    info.ShowSwordImage(false);
                    info.SetInteractable(false);
                }
            }
        }

        if (reward.Materials != null)
        {
            foreach (MaterialSimpleInfo material in reward.Materials)
            {
                // A material needs a non-empty Id both to be stored and to be displayed.
                if (material == null || string.IsNullOrEmpty(material.Id)) continue;
                DataManager.instance.OwnedMaterials.AddItem(material.Id, material.Amount);
                GameObject clone = materialCell.Spawn(smallContainer);
                clone.transform.localScale = Vector3.one;
                (clone.transform as RectTransform).sizeDelta = Vector2.one * 105;
                MaterialBagItem materialItem = clone.GetComponent<MaterialBagItem>();
                if (materialItem)
                {
                    MaterialInfor m = DataManager.instance.OwnedMaterials.GetItem(material.Id);
                    // The cell receives the owned entry but shows the amount just granted, not the
                    // owned total.
                    materialItem.Init(m, material.Amount);
                    materialItem.SetInteractable(false);
                }
            }
        }

        if (reward.Currencies != null)
        {
            foreach (GiftCurrencyInfo currency in reward.Currencies)
            {
                if (currency == null) continue;
                Sprite icon = null;
                bool skip = false;
                // Each known currency is credited and given an icon. Any other currency, such as
                // IAP, is skipped and gets no cell.
                switch (currency.Currency)
                {
                    case SMCurreny.Coin:
                        PrefData.UpdateCoin(currency.Value, false);
                        icon = Global.Instance.SpriteCache.GetCommonSprite("icon_coin");
                        break;

                    case SMCurreny.Diamond:
                        PrefData.UpdateGem(currency.Value, false);
                        icon = Global.Instance.SpriteCache.GetCommonSprite("icon_gem");
                        break;

                    case SMCurreny.WSpells:
                        PrefData.UpdateSpellsSword(currency.Value, true);
                        icon = Global.Instance.SpriteCache.GetCommonSprite("spell_sword");
                        break;

                    case SMCurreny.CSpells:
                        PrefData.UpdateSpellsHero(currency.Value, true);
                        icon = Global.Instance.SpriteCache.GetCommonSprite("spell_hero");
                        break;

                    case SMCurreny.PSpells:
                        PrefData.UpdateSpellsPet(currency.Value, true);
                        icon = Global.Instance.SpriteCache.GetCommonSprite("spell_pet");
                        break;
                        
                    default:
                        skip = true;
                        break;
                }
                if (skip) 
                { 
                    continue; 
                }
                
                // Currencies reuse the material cell, filled directly with an icon and a value.
                GameObject clone = materialCell.Spawn(smallContainer);
                clone.transform.localScale = Vector3.one;
                (clone.transform as RectTransform).sizeDelta = Vector2.one * 105;
                MaterialBagItem materialItem = clone.GetComponent<MaterialBagItem>();
                if (materialItem)
                {
                    materialItem.SetupItem(icon, currency.Value, false);
                    materialItem.SetInteractable(false);
                }
            }
        }

        // A container with no cells is hidden.
        bigContainer.gameObject.SetActive(bigContainer.childCount > 0);
        smallContainer.gameObject.SetActive(smallContainer.childCount > 0);
    }

    public override void Hide(bool animated = true)
    {
        base.Hide(animated);
        // The popup is destroyed after base.Hide.
        Destroy(gameObject);
    }
}
