using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of one pet form: its picture and name, a lock until the pet reaches the form's level.
/// </summary>
public class PetSkinsItem : MonoBehaviour
{
    public PetSkin Data;

    [SerializeField] private Image imgSkin;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtUnlockLevel;
    [SerializeField] private GameObject lockIcon;
    [SerializeField] private GameObject selectedMark;

    private void Awake()
    {
        selectedMark.SetActive(false);
    }

    /// <param name="showUnlockLevel">Shows the level the form is reached at while it is not.</param>
    public void UpdateStateButton(PetSkin skin, bool isOwn, bool showUnlockLevel, string name)
    {
        Data = skin;
        txtName.text = name;
        imgSkin.sprite = Global.Instance.SpriteCache.GetPetSprite(skin.ImgName);
        lockIcon.SetActive(!isOwn);
        txtUnlockLevel.gameObject.SetActive(showUnlockLevel && !isOwn);
        txtUnlockLevel.text = "LV." + (skin.UnlockLevel + 1);
    }

    public void SelectButton(bool selected)
    {
        selectedMark.SetActive(selected);
    }
}
