/*
 * Shows what crafting a pet gives at its first level, and crafts the pet when the button is
 * clicked. The cached pet is drawn again whenever the panel is enabled. A successful craft
 * refreshes the stats tab, switches the extend panel to tab 0, updates the left info panel and
 * opens a success popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PetCraftContent : MonoBehaviour
{
    [SerializeField] private SuccessCraftingPanel successPanel;
    [SerializeField] private Color colorNotEnoughSpells;
    [SerializeField] private PetBagPanel petBagPanel;
    [SerializeField] private ButtonBase btnCraft;

    [Header("Infors")]
    [SerializeField] private TextMeshProUGUI txtDescription;
    [SerializeField] private TextMeshProUGUI txtHP;
    [SerializeField] private TextMeshProUGUI txtDmg;
    [SerializeField] private TextMeshProUGUI txtCost;
    [SerializeField] private MaterialPackContent materialPackContent;

    private PetInfor petInfor;

    private void OnEnable()
    {
        if (petInfor != null)
        {
            ReloadPetInfor(petInfor);
        }
    }

    public void ReloadPetInfor(PetInfor petInfor)
    {
        OnUpdatePetInfor(petInfor);
    }

    public void OnUpdatePetInfor(PetInfor infor)
    {
        petInfor = infor;
        txtDescription.text = petInfor.Description;
        // Crafting shows level 0 stats. The cost text is white when the cost is at most the
        // current pet spells; for example, cost 50 with 40 spells uses colorNotEnoughSpells.
        PetLevelInfor level = petInfor.LevelInfos[0];
        txtHP.text = "+ " + level.HP + " max HP";
        txtDmg.text = "+ " + level.Dmg + " DMG";
        txtCost.text = level.Cost.ToString();
        txtCost.color = level.Cost <= PrefData.CurrentSpellsPet ? Color.white : colorNotEnoughSpells;

        materialPackContent.Update3Materials(infor.MaterialNeedNext, true, false);
    }


    void OnCraftClicked()
    {
        // A failed craft leaves every view unchanged.
        if (!DataManager.instance.CraftPet(petInfor))
        {
            return;
        }
        petBagPanel.PetExtendWeapon.StatsContent.OnChangeInventoryData(petInfor);
        petBagPanel.PetExtendWeapon.OnTheBtnTabSelected(0);
        // currentLevel is zero-based, so the panel shows it plus one.
        petBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Pet, petInfor.currentLevel + 1, petInfor.Name, Global.Instance.SpriteCache.GetPetSprite(petInfor.ImgName));
        ShowSuccess();
    }

    void AssignButtonEvent()
    {
        btnCraft.onClick.AddListener(OnCraftClicked);
    }

    private void Awake()
    {
        AssignButtonEvent();    
    }


    private void ShowSuccess()
    {
        Sprite iconPet = Global.Instance.SpriteCache.GetPetSprite(petInfor.ImgName);
        Popup.Instance.ShowPopup<SuccessCraftingPanel>(successPanel.gameObject, new SuccessCraftingPanel.Params(iconPet, petInfor.Name), null, true);
    }
}
