using TMPro;
using UnityEngine;

/// <summary>
/// Stats tab of a hero: its level, HP and damage (and those of the next level), and the prices of
/// unlocking it or raising its level in coins, gems or hero spells, one button each.
/// </summary>
public class CharacterStatsContent : MonoBehaviour
{
    [SerializeField] private CharacterBagPanel characterBagPanel;
    [SerializeField] private TextMeshProUGUI txtLevel;
    [SerializeField] private TextMeshProUGUI txtHP;
    [SerializeField] private TextMeshProUGUI txtDmg;
    [SerializeField] private ButtonBase btnUpgradeCoin;
    [SerializeField] private ButtonBase btnUpgradeGem;
    [SerializeField] private ButtonBase btnUpgradeSpells;

    private CharacterInfor charInfor;

    private void Awake()
    {
        btnUpgradeCoin.onClick.AddListener(() => Upgrade(SMCurreny.Coin));
        btnUpgradeGem.onClick.AddListener(() => Upgrade(SMCurreny.Diamond));
        btnUpgradeSpells.onClick.AddListener(() => Upgrade(SMCurreny.CSpells));
    }

    private void OnEnable()
    {
        if (charInfor != null)
        {
            OnChangeInventoryData(charInfor);
        }
    }

    public void OnChangeInventoryData(CharacterInfor infor)
    {
        charInfor = infor;
        // Kept while hidden; OnEnable shows it.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // A locked hero shows the stats of the level it is unlocked at.
        CharacterLevelInfor current = infor.CurrentLevelInfor ?? infor.LevelInfors[0];
        CharacterLevelInfor next = infor.NextLevelInfor;
        CharacterLevelInfor shownNext = infor.IsOwn ? next : null;
        txtLevel.text = infor.IsOwn ? string.Format("LEVEL {0}/{1}", infor.currentLevel + 1, infor.LevelInfors.Count) : "LOCKED";
        txtHP.text = Stat(current.HP, shownNext != null ? shownNext.HP : (int?)null);
        txtDmg.text = Stat(current.Dmg, shownNext != null ? shownNext.Dmg : (int?)null);

        string action = infor.IsOwn ? "UPGRADE" : "UNLOCK";
        UpdatePriceButton(btnUpgradeCoin, next, SMCurreny.Coin, action, "COINS");
        UpdatePriceButton(btnUpgradeGem, next, SMCurreny.Diamond, action, "GEMS");
        UpdatePriceButton(btnUpgradeSpells, next, SMCurreny.CSpells, action, "HERO SPELLS");
    }

    private void Upgrade(SMCurreny currency)
    {
        bool unlocking = !charInfor.IsOwn;
        bool done = unlocking
            ? DataManager.instance.UnLockCharacter(charInfor, currency)
            : DataManager.instance.UpgradeCharacter(charInfor, currency);
        if (!done)
        {
            return;
        }
        OnChangeInventoryData(charInfor);
        characterBagPanel.InventoryCharacterInfo.PlayUpgradeEffect();
        NotificationText.Instance.Show(unlocking ? charInfor.Name + " unlocked" : "Upgrade successfully");
    }

    /// <summary>
    /// A button shows only while the next level is sold in its currency.
    /// </summary>
    private static void UpdatePriceButton(ButtonBase button, CharacterLevelInfor next, SMCurreny currency, string action, string currencyName)
    {
        CharacterLevelPrice price = next != null ? next.GetPrice(currency) : null;
        button.gameObject.SetActive(price != null);
        if (price != null)
        {
            button.SetTitle(price.Cost > 0 ? string.Format("{0} {1} {2}", action, price.Cost, currencyName) : action + " FREE", ButtonBase.TitleType.TMP);
        }
    }

    private static string Stat(int current, int? next)
    {
        return next == null ? current.ToString() : current + " > " + next;
    }
}
