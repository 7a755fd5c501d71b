using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop cell for one hero: its picture, name and stats, and an unlock button for each currency the
/// hero is sold for (coins, gems). DataManager.UnLockCharacter checks the balance, shows the notice
/// when it falls short and then charges nothing. An owned hero shows its owned marker instead.
/// </summary>
public class CharacterItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtStats;
    [SerializeField] private Image imgIcon;
    [SerializeField] private ButtonBase btnUnlockCoin;
    [SerializeField] private ButtonBase btnUnlockGem;
    [SerializeField] private GameObject owned;

    private CharacterInfor info;

    private void Start()
    {
        btnUnlockCoin.onClick.AddListener(OnButtonUnlockCoinClicked);
        btnUnlockGem.onClick.AddListener(OnButtonUnlockGemClicked);
    }

    /// <summary>
    /// info must be the entry of DataManager.OwnedCharacterData, the list the unlock raises.
    /// </summary>
    public void Init(CharacterInfor info)
    {
        this.info = info;
        gameObject.name = info.Name.Replace(" ", string.Empty);
        txtName.text = info.Name;
        imgIcon.sprite = Global.Instance.SpriteCache.GetCharacterIconSprite(info.ID, info.CurrentSkinId);
        UpdateButton();
    }

    public void UpdateButton()
    {
        if (info == null)
        {
            return;
        }

        // A hero not owned yet shows the stats it will have once unlocked, those of level 0.
        var stats = info.IsOwn ? info.CurrentLevelInfor : info.NextLevelInfor;
        txtStats.text = stats != null ? $"HP {stats.HP}  DMG {stats.Dmg}" : string.Empty;
        owned.SetActive(info.IsOwn);
        SetUpPriceButton(btnUnlockCoin, SMCurreny.Coin, "coin");
        SetUpPriceButton(btnUnlockGem, SMCurreny.Diamond, "gem");
    }

    /// <summary>
    /// The unlock is the step to level 0, so its prices are level 0's. A currency the hero is not
    /// sold for hides its button.
    /// </summary>
    private void SetUpPriceButton(ButtonBase button, SMCurreny currency, string icon)
    {
        var price = info.IsOwn || info.NextLevelInfor == null ? null : info.NextLevelInfor.GetPrice(currency);
        button.gameObject.SetActive(price != null);
        if (price != null)
        {
            var title = price.Cost > 0 ? $"<sprite=\"text_icon\" name=\"{icon}\"/> {price.Cost}" : "FREE";
            button.SetTitle(title, ButtonBase.TitleType.TMP);
        }
    }

    private void OnButtonUnlockCoinClicked()
    {
        Unlock(SMCurreny.Coin);
    }

    private void OnButtonUnlockGemClicked()
    {
        Unlock(SMCurreny.Diamond);
    }

    private void Unlock(SMCurreny currency)
    {
        if (info == null || info.IsOwn)
        {
            return;
        }

        if (DataManager.instance.UnLockCharacter(info, currency))
        {
            NotificationText.Instance.Show($"{info.Name} unlocked!");
            UpdateButton();
        }
    }
}
