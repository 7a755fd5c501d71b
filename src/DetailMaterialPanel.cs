using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Details of the material selected in the bag and a quantity to act on, between 0 and the amount
/// shown in the bag: extract moves that many into the extractor, sell sells them for coins.
/// </summary>
public class DetailMaterialPanel : MonoBehaviour
{
    [SerializeField] private Image imgMaterial;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtGrade;
    [SerializeField] private TextMeshProUGUI txtDescription;
    [SerializeField] private TextMeshProUGUI txtOwned;
    [SerializeField] private TextMeshProUGUI txtSellValue;
    [SerializeField] private TMP_InputField inputQuantity;
    [SerializeField] private ButtonBase btnDecrease;
    [SerializeField] private ButtonBase btnIncrease;
    [SerializeField] private ButtonBase btnMax;
    [SerializeField] private ButtonBase btnExtract;
    [SerializeField] private ButtonBase btnSell;

    private MaterialInfor material;
    private int maxQuantity;
    private int quantity;
    private Action<string, int> onExtract;
    private Action<string, int> onSell;

    private void Awake()
    {
        inputQuantity.onValueChanged.AddListener(OnQuantityTyped);
        btnDecrease.onClick.AddListener(() => SetQuantity(quantity - 1));
        btnIncrease.onClick.AddListener(() => SetQuantity(quantity + 1));
        btnMax.onClick.AddListener(() => SetQuantity(maxQuantity));
        btnExtract.onClick.AddListener(() => onExtract?.Invoke(material.Id, quantity));
        btnSell.onClick.AddListener(() => onSell?.Invoke(material.Id, quantity));
        // Shown once a material is selected.
        gameObject.SetActive(false);
    }

    /// <param name="quantity">The amount the bag shows, the most that can be chosen.</param>
    public void UpdateData(MaterialInfor material, int quantity, Action<string, int> onExtract, Action<string, int> onSell)
    {
        this.material = material;
        maxQuantity = quantity;
        this.onExtract = onExtract;
        this.onSell = onSell;

        gameObject.SetActive(true);
        imgMaterial.sprite = Global.Instance.SpriteCache.GetDropItemIcon(material.Id);
        txtName.text = material.Name;
        txtGrade.text = "GRADE " + material.MatType;
        txtDescription.text = material.Description;
        txtOwned.text = "x" + quantity;
        SetQuantity(Mathf.Min(1, quantity));
    }

    /// <summary>
    /// The tutorial extracts the whole stack, so the quantity is set to all of it.
    /// </summary>
    public void SetValueInTutorial()
    {
        SetQuantity(maxQuantity);
    }

    private void OnQuantityTyped(string text)
    {
        int typed;
        SetQuantity(int.TryParse(text, out typed) ? typed : 0);
    }

    private void SetQuantity(int value)
    {
        quantity = Mathf.Clamp(value, 0, maxQuantity);
        inputQuantity.text = quantity.ToString();
        txtSellValue.text = (material.Price * quantity).ToString();
    }
}
