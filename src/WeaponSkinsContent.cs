/*
 * Fills InventorySkinsContent's skin buttons and selection frame for one sword.
 * OnChangeInventoryData caches the sword, grows the button list to its skin count, titles each
 * button and selects the remembered or equipped skin. SelectCard moves the frame onto the tapped
 * button, then either equips an owned skin at once or shows only the buy button for the price's
 * currency. Buying and equipping go through DataManager, after which PutOn refreshes the bag's
 * left panel and redraws this tab. currentSkinID keeps the selection between redraws until the tab
 * is disabled or another sword arrives.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Skins tab of an owned sword: an owned skin is put on when tapped, another one shows its price
/// and is bought with the button of its currency, then put on.
/// </summary>
public class WeaponSkinsContent : InventorySkinsContent
{
    [SerializeField] private WeaponBagPanel weaponBagPanel;
    [SerializeField] private Color colorNotEnough = new Color(0.855f, 0.282f, 0.137f);
    /// <summary>
    /// A sword skin has one price and no currency of its own: prices from this one up are in
    /// coins, lower ones in gems.
    /// </summary>
    [SerializeField] private int minCoinPrice = 1000;

    private WeaponInfor weaponInfor;
    /// <summary>
    /// -1 means no skin has been chosen yet; the redraw then selects the equipped skin.
    /// </summary>
    private int currentSkinID = -1;

    private void OnEnable()
    {
        if (weaponInfor != null)
        {
            OnChangeInventoryData(weaponInfor);
        }
    }

    private void OnDisable()
    {
        currentSkinID = -1;
    }

    public override void AssignEventToButton()
    {
        base.AssignEventToButton();
        btnUnlockCoin.onClick.AddListener(() => BuySkin(SMCurreny.Coin));
        btnUnlockGem.onClick.AddListener(() => BuySkin(SMCurreny.Diamond));
    }

    public void OnChangeInventoryData(WeaponInfor weapon)
    {
        // A new sword drops the old choice, since that skin id belongs to the previous sword.
        if (weapon != weaponInfor)
        {
            currentSkinID = -1;
        }
        weaponInfor = weapon;
        // Kept while hidden; OnEnable shows it.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Buttons are only ever added. Those beyond this sword's skin count are hidden by the loop
        // below, so button i stays matched to skin i.
        int missing = weapon.ListWeaponSkin.Count - listBtnSkinItem.Count;
        if (missing > 0)
        {
            SpawnBtnSkinItem(missing);
        }
        for (int i = 0; i < listBtnSkinItem.Count; i++)
        {
            bool used = i < weapon.ListWeaponSkin.Count;
            listBtnSkinItem[i].gameObject.SetActive(used);
            if (used)
            {
                WeaponSkin skin = weapon.ListWeaponSkin[i];
                listBtnSkinItem[i].SetSprite(Global.Instance.SpriteCache.GetSwordSprite(weapon.n_Id, skin.Id));
                listBtnSkinItem[i].SetTitle(SkinTitle(skin), ButtonBase.TitleType.TMP);
            }
        }

        int selectedSkin = currentSkinID != -1 ? currentSkinID : weapon.CurrentSkinId;
        int index = weapon.ListWeaponSkin.FindIndex(s => s.Id == selectedSkin);
        // An id not in the list falls back to the first button, so the sword needs at least one
        // skin.
        SelectCard(listBtnSkinItem[index < 0 ? 0 : index]);
    }

    protected override void SelectCard(ButtonBase btnSkin)
    {
        base.SelectCard(btnSkin);
        WeaponSkin skin = weaponInfor.ListWeaponSkin[listBtnSkinItem.IndexOf(btnSkin)];
        currentSkinID = skin.Id;

        imgSelectedCard.transform.SetParent(btnSkin.transform, false);
        imgSelectedCard.transform.SetAsFirstSibling();
        imgSelectedCard.transform.localPosition = Vector3.zero;
        imgSelectedCard.transform.localScale = Vector3.one;
        imgSelectedCard.gameObject.SetActive(true);

        if (skin.IsOwn)
        {
            btnUnlockCoin.gameObject.SetActive(false);
            btnUnlockGem.gameObject.SetActive(false);
            // PutOn redraws, which selects this same skin again. The recursion ends only because
            // CurrentSkinId then equals skin.Id.
            if (skin.Id != weaponInfor.CurrentSkinId)
            {
                PutOn(skin);
            }
            return;
        }

        // With the default minCoinPrice of 1000, a cost of 1500 shows 1.5K on the coin button, and
        // a cost of 250 shows 250 on the gem button.
        bool inCoins = skin.Cost >= minCoinPrice;
        ButtonBase btnBuy = inCoins ? btnUnlockCoin : btnUnlockGem;
        btnUnlockCoin.gameObject.SetActive(inCoins);
        btnUnlockGem.gameObject.SetActive(!inCoins);
        TMP_Text txtPrice = btnBuy.GetComponentInChildren<TMP_Text>();
        txtPrice.text = inCoins ? (skin.Cost / 1000f) + "K" : skin.Cost.ToString();
        int balance = inCoins ? PrefData.CurrentCoin : PrefData.CurrentGem;
        txtPrice.color = balance >= skin.Cost ? Color.white : colorNotEnough;
    }

    private void BuySkin(SMCurreny currency)
    {
        // The currency is the one of the button tapped; a false result leaves the tab as it is.
        if (!DataManager.instance.UnlockWeaponSkin(weaponInfor.n_Id, currentSkinID, currency))
        {
            return;
        }
        NotificationText.Instance.Show("New skin unlocked");
        PutOn(weaponInfor.ListWeaponSkin.Find(s => s.Id == currentSkinID));
    }

    private void PutOn(WeaponSkin skin)
    {
        DataManager.instance.SaveCurrentWeaponSkin(weaponInfor.n_Id, skin.Id);
        weaponBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Sword, weaponInfor.currentLevel + 1, weaponInfor.Name,
            Global.Instance.SpriteCache.GetSwordSprite(weaponInfor.n_Id, weaponInfor.CurrentSkinId));
        OnChangeInventoryData(weaponInfor);
    }

    private string SkinTitle(WeaponSkin skin)
    {
        if (!skin.IsOwn)
        {
            return "SKIN " + skin.Id;
        }
        return "SKIN " + skin.Id + (skin.Id == weaponInfor.CurrentSkinId ? " (IN USE)" : " (OWNED)");
    }
}
