using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of one tier of a sword's passive: its icon and value, locked until the sword reaches the
/// tier's level. A tap tells what the passive does at that tier.
/// </summary>
public class WeaponPassiveItem : MonoBehaviour
{
    [SerializeField] private Image imgIcon;
    [SerializeField] private TextMeshProUGUI txtValue;
    [SerializeField] private GameObject lockIcon;

    private string description;

    private void Awake()
    {
        GetComponent<ButtonBase>().onClick.AddListener(ShowDescription);
    }

    /// <param name="unlockLevel">The one-based sword level from which the tier applies.</param>
    public void SetData(PassiveWeaponDataBase passive, int tier, int unlockLevel, bool unlocked)
    {
        float value = passive.GetPassiveValue(tier);
        imgIcon.sprite = Global.Instance.SpriteCache.GetCommonSprite(passive.ImgName);
        txtValue.text = value.ToString();
        lockIcon.SetActive(!unlocked);
        description = string.Format("{0} (LV.{1}): {2}", passive.Name, unlockLevel, string.Format(passive.Description, value));
    }

    private void ShowDescription()
    {
        NotificationText.Instance.Show(description);
    }
}
