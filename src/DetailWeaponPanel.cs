using TMPro;
using UnityEngine;

/// <summary>
/// Details of the focused sword in its stats tab: the stats of its level and of the next, its
/// skill, its passive with one button for each tier, and what the next upgrade costs.
/// </summary>
public class DetailWeaponPanel : MonoBehaviour
{
    /// <summary>
    /// The zero-based sword levels from which each passive tier applies, as
    /// PassiveWeaponDataBase.GetPassiveViaLevel reads them.
    /// </summary>
    private static readonly int[] PassiveTierLevels = { 1, 4, 7 };

    [SerializeField] private TextMeshProUGUI txtDamage;
    [SerializeField] private TextMeshProUGUI txtCrit;
    [SerializeField] private TextMeshProUGUI txtCritDamage;
    [SerializeField] private TextMeshProUGUI txtExtraHP;
    [SerializeField] private TextMeshProUGUI txtSkill;
    [SerializeField] private TextMeshProUGUI txtPassive;
    [SerializeField] private TextMeshProUGUI txtUpgradeCost;
    [SerializeField] private MaterialPackContent upgradeMaterials;
    [SerializeField] private Color colorNotEnoughSpells = new Color(0.855f, 0.282f, 0.137f);

    public void UpdateContent(WeaponInfor weapon)
    {
        // A sword not crafted yet shows the stats it will have at its first level.
        WeaponLevelInfor current = weapon.GetCurrentLevelInfor() ?? weapon.LevelInfors[0];
        WeaponLevelInfor next = weapon.IsOwn ? weapon.GetNextLevelInfor() : null;

        txtDamage.text = Stat(current.DmgMin + "-" + current.DmgMax, next != null ? next.DmgMin + "-" + next.DmgMax : null);
        txtCrit.text = Stat(current.CritPercent + "%", next != null ? next.CritPercent + "%" : null);
        txtCritDamage.text = Stat(current.DmgCrit + "%", next != null ? next.DmgCrit + "%" : null);
        txtExtraHP.text = Stat("+" + current.ExtraHP, next != null ? "+" + next.ExtraHP : null);
        txtSkill.text = weapon.SkillInfo.Name + ": " + weapon.SkillInfo.EffectDescription;

        UpdatePassive(weapon);

        txtUpgradeCost.gameObject.SetActive(next != null);
        upgradeMaterials.gameObject.SetActive(next != null);
        if (next != null)
        {
            txtUpgradeCost.text = next.Cost.ToString();
            txtUpgradeCost.color = next.Cost <= PrefData.CurrentSpellsSword ? Color.white : colorNotEnoughSpells;
            upgradeMaterials.Update3Materials(weapon.UpgradeMaterial, true, true);
        }
    }

    private void UpdatePassive(WeaponInfor weapon)
    {
        PassiveWeaponDataBase passive = DataManager.instance.UserWeaponData.GetPassiveWeapon(weapon.n_Id);
        WeaponPassiveItem[] tierButtons = GetTierButtons();
        txtPassive.gameObject.SetActive(passive != null);
        for (int i = 0; i < tierButtons.Length; i++)
        {
            tierButtons[i].gameObject.SetActive(passive != null && i < PassiveTierLevels.Length);
        }
        if (passive == null)
        {
            return;
        }

        float? value = passive.GetPassiveViaLevel();
        txtPassive.text = passive.Name + ": " + string.Format(passive.Description, value ?? passive.GetPassiveValue(0));
        if (value == null)
        {
            txtPassive.text += string.Format(" (from LV.{0})", PassiveTierLevels[0] + 1);
        }
        for (int i = 0; i < tierButtons.Length && i < PassiveTierLevels.Length; i++)
        {
            tierButtons[i].SetData(passive, i, PassiveTierLevels[i] + 1, weapon.currentLevel >= PassiveTierLevels[i]);
        }
    }

    /// <summary>
    /// The passive buttons of the stats tab this panel belongs to.
    /// </summary>
    private WeaponPassiveItem[] GetTierButtons()
    {
        InventoryStatsContent<WeaponInfor> statsContent = GetComponentInParent<InventoryStatsContent<WeaponInfor>>();
        return statsContent != null ? statsContent.GetComponentsInChildren<WeaponPassiveItem>(true) : new WeaponPassiveItem[0];
    }

    private static string Stat(string current, string next)
    {
        return next == null ? current : current + " > " + next;
    }
}
