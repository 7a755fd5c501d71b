using System.Collections.Generic;
using Sydelio.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// The extractor beside the material bag: materials moved into it from the bag are turned into the
/// spells of the chosen tab (sword, hero or pet). A material slot tapped goes back to the bag.
/// </summary>
public class MaterialLeftExtractPanel : MonoBehaviour
{
    [SerializeField] private MaterialShowUpPanel showUpPanel;
    [SerializeField] private ButtonBase btnWeaponSpells;
    [SerializeField] private ButtonBase btnHeroSpells;
    [SerializeField] private ButtonBase btnPetSpells;
    [SerializeField] private ButtonBase btnAutoFill;
    [SerializeField] private ButtonBase btnExtract;
    [SerializeField] private GameObject extractSlotPrefab;
    [SerializeField] private Transform slotContainer;
    [SerializeField] private TextMeshProUGUI txtSpellsValue;
    [SerializeField] private GameObject refundPanel;
    [SerializeField] private TextMeshProUGUI txtRefund;
    [SerializeField] private ButtonBase btnCloseRefund;
    /// <summary>
    /// A material extracts into as many spells as its sale price buys at this rate (at least one).
    /// </summary>
    [SerializeField] private int coinsPerSpell = 10;

    private readonly Dictionary<string, int> extractMaterials = new Dictionary<string, int>();
    private readonly Dictionary<string, ButtonBase> slots = new Dictionary<string, ButtonBase>();
    private InventoryPageType currentTab = InventoryPageType.Sword;

    private void Awake()
    {
        btnWeaponSpells.onClick.AddListener(() => ShowTab(InventoryPageType.Sword));
        btnHeroSpells.onClick.AddListener(() => ShowTab(InventoryPageType.Hero));
        btnPetSpells.onClick.AddListener(() => ShowTab(InventoryPageType.Pet));
        btnAutoFill.onClick.AddListener(showUpPanel.OnAutoFill);
        btnExtract.onClick.AddListener(OnExtractClicked);
        btnCloseRefund.onClick.AddListener(() => refundPanel.SetActive(false));
        refundPanel.SetActive(false);
        ShowTab(currentTab);
    }

    /// <summary>
    /// Empties the extractor without giving anything back: the bag reloads its counts from the
    /// stored materials, which extraction has not touched yet.
    /// </summary>
    public void ReloadAll()
    {
        extractMaterials.Clear();
        foreach (ButtonBase slot in slots.Values)
        {
            Destroy(slot.gameObject);
        }
        slots.Clear();
        UpdateSpellsValue();
    }

    public void ShowTab(InventoryPageType tab)
    {
        // The chosen kind shows in the spells label. Its tab stays tappable: the tutorial has the
        // player tap the sword tab that the bag opens on.
        currentTab = tab;
        UpdateSpellsValue();
    }

    public void AddMaterial(MaterialBagItem item, int quantity)
    {
        string id = item.data.Id;
        int inExtractor;
        extractMaterials.TryGetValue(id, out inExtractor);
        extractMaterials[id] = inExtractor + quantity;

        ButtonBase slot;
        if (!slots.TryGetValue(id, out slot))
        {
            slot = Instantiate(extractSlotPrefab, slotContainer).GetComponent<ButtonBase>();
            slot.name = id;
            slot.transform.localScale = Vector3.one;
            slot.SetSprite(Global.Instance.SpriteCache.GetDropItemIcon(id));
            slot.onClick.AddListener(() => RemoveMaterial(id));
            slots.Add(id, slot);
        }
        slot.SetTitle(item.data.Name + " x" + extractMaterials[id], ButtonBase.TitleType.TMP);
        UpdateSpellsValue();
    }

    /// <summary>
    /// Gives a material's whole slot back to the bag.
    /// </summary>
    private void RemoveMaterial(string id)
    {
        int quantity = extractMaterials[id];
        extractMaterials.Remove(id);
        Destroy(slots[id].gameObject);
        slots.Remove(id);
        if (showUpPanel.GetMaterialInfor(id) == null)
        {
            // The bag no longer lists it (the rest was sold): it is rebuilt from the stored
            // materials, which still hold what was in the extractor.
            EventDispatcher.Dispatch((ushort)GameEvent.MATERIAL_RELOAD_DATA);
            return;
        }
        showUpPanel.RelocateItem(id, quantity);
        UpdateSpellsValue();
    }

    private void OnExtractClicked()
    {
        if (extractMaterials.Count == 0)
        {
            NotificationText.Instance.Show("Put some materials in the extractor first", NotificationText.NoticeType.Error);
            return;
        }

        int spells = GetSpellsValue();
        foreach (KeyValuePair<string, int> material in extractMaterials)
        {
            DataManager.instance.OwnedMaterials.DecreaseAmount(material.Key, material.Value);
        }
        switch (currentTab)
        {
            case InventoryPageType.Sword:
                PrefData.UpdateSpellsSword(spells);
                break;
            case InventoryPageType.Hero:
                PrefData.UpdateSpellsHero(spells);
                break;
            case InventoryPageType.Pet:
                PrefData.UpdateSpellsPet(spells);
                break;
        }

        ReloadAll();
        txtRefund.text = string.Format("+{0} {1} SPELLS", spells, SpellsName(currentTab));
        refundPanel.SetActive(true);
        EventDispatcher.Dispatch((ushort)GameEvent.SPELLS_UPDATED);
        EventDispatcher.Dispatch((ushort)GameEvent.MATERIAL_RELOAD_DATA);
    }

    private int GetSpellsValue()
    {
        int spells = 0;
        foreach (KeyValuePair<string, int> material in extractMaterials)
        {
            MaterialInfor info = DataManager.instance.MaterialBaseData.GetItem(material.Key);
            spells += Mathf.Max(1, info.Price / coinsPerSpell) * material.Value;
        }
        return spells;
    }

    private void UpdateSpellsValue()
    {
        txtSpellsValue.text = string.Format("{0} {1} SPELLS", GetSpellsValue(), SpellsName(currentTab));
    }

    private static string SpellsName(InventoryPageType tab)
    {
        switch (tab)
        {
            case InventoryPageType.Hero:
                return "HERO";
            case InventoryPageType.Pet:
                return "PET";
            default:
                return "SWORD";
        }
    }
}
