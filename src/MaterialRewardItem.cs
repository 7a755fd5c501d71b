using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward cell: a material's icon and name with the amount received.
/// </summary>
public class MaterialRewardItem : MonoBehaviour
{
    [SerializeField] private Image imgIcon;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtCount;

    private int count;

    public void Init(string materialId, int count)
    {
        this.count = count;
        var material = DataManager.instance.MaterialBaseData.GetItem(materialId);
        txtName.text = material != null ? material.Name : materialId;
        imgIcon.sprite = Global.Instance.SpriteCache.GetDropItemIcon(materialId);
        ShowCount(count);
    }

    /// <summary>
    /// Shows double the amount received, once the ×2 reward has granted as many again. A second
    /// call still shows double, not four times.
    /// </summary>
    public void UpdateWithX2()
    {
        ShowCount(count * 2);
    }

    private void ShowCount(int value)
    {
        txtCount.text = "x" + value;
    }
}
