using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cell of the material bag (and of reward lists): an icon with an amount, and the material's grade
/// when it shows a material. A tap selects it in the bag.
/// </summary>
public class MaterialBagItem : MonoBehaviour
{
    public MaterialInfor data;

    [SerializeField] private ButtonBase btnSelect;
    [SerializeField] private Image imgIcon;
    [SerializeField] private TextMeshProUGUI txtAmount;
    [SerializeField] private TextMeshProUGUI txtGrade;

    private void Awake()
    {
        btnSelect.onClick.AddListener(() => EventDispatcher.Dispatch((ushort)GameEvent.INVENTORY_MATERIAL_SELECTED, this));
    }

    public void Init(MaterialInfor material, int quantity)
    {
        data = material;
        // Named after the material, so the bag's cell for an id can be found by name.
        name = material.Id;
        SetupItem(Global.Instance.SpriteCache.GetDropItemIcon(material.Id), quantity, true);
        txtGrade.text = material.MatType.ToString();
    }

    /// <param name="showGrade">Shows the grade mark, which only a material has.</param>
    public void SetupItem(Sprite icon, int amount, bool showGrade)
    {
        imgIcon.sprite = icon;
        txtAmount.text = "x" + amount;
        txtGrade.gameObject.SetActive(showGrade);
    }

    public void SetInteractable(bool interactable)
    {
        btnSelect.interactable = interactable;
    }
}
