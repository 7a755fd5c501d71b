using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The (up to) three materials something needs: icon and needed amount of each, with the amount
/// owned in front of it, red while short. A slot whose material id is empty is hidden.
/// </summary>
public class MaterialPackContent : MonoBehaviour
{
    [SerializeField] private Image imgFirstMaterial;
    [SerializeField] private TextMeshProUGUI txtFirstMaterial;
    [SerializeField] private Image imgSecondMaterial;
    [SerializeField] private TextMeshProUGUI txtSecondMaterial;
    [SerializeField] private Image imgThirdMaterial;
    [SerializeField] private TextMeshProUGUI txtThirdMaterial;
    [SerializeField] private Color colorNotEnough = new Color(0.855f, 0.282f, 0.137f);

    /// <param name="showOwned">Shows "owned/needed" instead of the needed amount alone.</param>
    /// <param name="showName">Puts the material's name before the amounts.</param>
    public void Update3Materials(MaterialCraftInfo need, bool showOwned, bool showName)
    {
        UpdateSlot(imgFirstMaterial, txtFirstMaterial, need.FirstMatId, need.FirstMatQuantity, showOwned, showName);
        UpdateSlot(imgSecondMaterial, txtSecondMaterial, need.SecondMatId, need.SecondMatQuantity, showOwned, showName);
        UpdateSlot(imgThirdMaterial, txtThirdMaterial, need.ThirdMatId, need.ThirdMatQuantity, showOwned, showName);
    }

    private void UpdateSlot(Image icon, TextMeshProUGUI text, string id, int quantity, bool showOwned, bool showName)
    {
        bool used = !string.IsNullOrEmpty(id);
        icon.gameObject.SetActive(used);
        text.gameObject.SetActive(used);
        if (!used)
        {
            return;
        }

        MaterialInfor material = DataManager.instance.MaterialBaseData.GetItem(id);
        int owned = DataManager.instance.GetOwnedMaterialCount(id);
        icon.sprite = Global.Instance.SpriteCache.GetDropItemIcon(id);
        string amount = showOwned ? owned + "/" + quantity : quantity.ToString();
        text.text = showName && material != null ? material.Name + " " + amount : amount;
        text.color = owned >= quantity ? Color.white : colorNotEnough;
    }
}
