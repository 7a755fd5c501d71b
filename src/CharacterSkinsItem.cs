using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of one hero skin: its icon and name, a lock while it is not owned.
/// </summary>
public class CharacterSkinsItem : MonoBehaviour
{
    public CharacterSkin Data;

    [SerializeField] private Image imgSkin;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtPrice;
    [SerializeField] private GameObject lockIcon;
    [SerializeField] private GameObject selectedMark;

    private void Awake()
    {
        selectedMark.SetActive(false);
    }

    /// <param name="showPrice">Shows the price on the button while the skin is not owned.</param>
    public void UpdateStateButton(CharacterSkin skin, bool isOwn, bool showPrice, string name)
    {
        Data = skin;
        txtName.text = name;
        bool owned = isOwn || skin.IsDefaultSkin;
        lockIcon.SetActive(!owned);
        txtPrice.gameObject.SetActive(showPrice && !owned);
        txtPrice.text = skin.Cost.ToString();

        CharacterInfor character = DataManager.instance.OwnedCharacterData.Datas.Find(c => c.ListSkin.Contains(skin));
        if (character != null)
        {
            imgSkin.sprite = Global.Instance.SpriteCache.GetCharacterIconSprite(character.ID, skin.Id);
        }
    }

    public void SelectButton(bool selected)
    {
        selectedMark.SetActive(selected);
    }
}
