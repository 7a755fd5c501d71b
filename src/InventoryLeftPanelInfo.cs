using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Left side of a bag page: the focused item's name, level and picture, the skin it is shown in,
/// the previous / next arrows, and a hero's model.
/// </summary>
public class InventoryLeftPanelInfo : MonoBehaviour
{
    public Action OnNextInventory;
    public Action OnPreInventory;

    [SerializeField] private ButtonBase btnNext;
    [SerializeField] private ButtonBase btnPre;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtLevel;
    [SerializeField] private TextMeshProUGUI txtSkinName;
    [SerializeField] private Image imgInventory;
    [SerializeField] private Transform skeletonParent;
    [SerializeField] private GameObject upgradeEffect;

    private void Awake()
    {
        btnNext.onClick.AddListener(() => OnNextInventory?.Invoke());
        btnPre.onClick.AddListener(() => OnPreInventory?.Invoke());
        upgradeEffect.SetActive(false);
    }

    /// <summary>
    /// level is one-based; 0 means the item is not owned yet.
    /// </summary>
    public void UpdateWeaponInfo(InventoryPageType page, int level, string name, Sprite image)
    {
        txtName.text = name;
        if (level > 0)
        {
            txtLevel.text = "LV." + level;
        }
        else
        {
            txtLevel.text = page == InventoryPageType.Hero ? "LOCKED" : "NOT CRAFTED";
        }
        txtSkinName.gameObject.SetActive(false);
        ShowImage(image);
    }

    public void PlayUpgradeEffect()
    {
        upgradeEffect.SetActive(true);
        imgInventory.transform.DOKill(true);
        imgInventory.transform.DOScale(1.2f, 0.15f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            imgInventory.transform.DOScale(1f, 0.15f).SetEase(Ease.InQuad).OnComplete(() => upgradeEffect.SetActive(false));
        });
    }

    /// <summary>
    /// Shows a pet skin: its name and picture.
    /// </summary>
    public void ChangeSkinInventory(string name, Sprite image)
    {
        ShowSkinName(name);
        ShowImage(image);
    }

    /// <summary>
    /// Shows a hero skin, found by its image name: its name, icon and model.
    /// </summary>
    public void ChangeSkinInventory(string name, string imageName)
    {
        ShowSkinName(name);
        foreach (CharacterInfor character in DataManager.instance.OwnedCharacterData.Datas)
        {
            CharacterSkin skin = character.ListSkin.Find(s => s.ImageName == imageName);
            if (skin != null)
            {
                ShowImage(Global.Instance.SpriteCache.GetCharacterIconSprite(character.ID, skin.Id));
                Global.Instance.PrefabCache.UpdateCharacterUI(skeletonParent, character.ID, skin.Id);
                return;
            }
        }
    }

    /// <summary>
    /// Shows the model of the hero in use, in its current skin.
    /// </summary>
    public void SpawnSkeletonAnimation()
    {
        CharacterInfor character = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
        if (character == null)
        {
            return;
        }
        Global.Instance.PrefabCache.UpdateCharacterUI(skeletonParent, character.ID, character.CurrentSkinId);
    }

    private void ShowSkinName(string name)
    {
        txtSkinName.text = name;
        txtSkinName.gameObject.SetActive(true);
    }

    private void ShowImage(Sprite image)
    {
        imgInventory.sprite = image;
        imgInventory.gameObject.SetActive(image != null);
    }
}
