/*
 * Shows one button per skin of the current character and keeps the selection in sync.
 * OnChangeInventoryData stores the character, grows or hides pooled buttons, refreshes each one,
 * then selects the character's current skin. SelectCard updates the preview on characterBagPanel
 * and moves the highlight. An owned or default skin is saved as current; otherwise the price is
 * shown on the coin or gem unlock button. The list reloads on OnUpdateCharacterData and on
 * re-enable. Disabling resets currentSkinID to -1.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;

public class CharacterSkinsContent : InventorySkinsContent
{
    [SerializeField] private CharacterBagPanel characterBagPanel;

    private CharacterInfor charInfor;
    private Color colorNotEnough;

    /// <summary>
    /// The Id of the selected skin, read by the unlock buttons when clicked; -1 means nothing is
    /// selected.
    /// </summary>
    private int currentSkinID = -1;

    private GListCharacterData GCharacterData
    {
        get { return DataManager.instance.OwnedCharacterData; }
    }

    public override void Awake()
    {
        base.Awake();
        colorNotEnough = Utilities.hexToColor("DA4823FF");
        EventDispatcher.AddListener(EventKey.OnUpdateCharacterData, ReloadInventoryData);
    }

    private void OnEnable()
    {
        // Nothing is rebuilt until a character has been assigned at least once.
        if (charInfor == null) return;
        ReloadInventoryData();
    }

    private void OnDisable()
    {
        currentSkinID = -1;
    }

    private void ReloadInventoryData()
    {
        OnChangeInventoryData(charInfor);
    }

    public void OnChangeInventoryData(CharacterInfor infor)
    {
        // The character is stored before the active check, so OnEnable can rebuild with the latest
        // data later.
        charInfor = infor;

        if (!gameObject.activeInHierarchy) return;
        if (listBtnSkinItem == null || infor == null || infor.ListSkin == null) return;
        // With 5 skins and 3 buttons, dif is 2 and two buttons are spawned. With 3 skins and 5
        // buttons, dif is -2 and the loop hides indices 4 and 3. At 0 nothing is hidden.
        var dif = charInfor.ListSkin.Count - listBtnSkinItem.Count;

        if (dif > 0)
        {
            SpawnBtnSkinItem(dif);
        }
        else
        {
            for (int i = listBtnSkinItem.Count - 1; i >= listBtnSkinItem.Count + dif; i--)
            {
                listBtnSkinItem[i].gameObject.SetActive(false);
            }
        }

        // Relies on listBtnSkinItem holding at least ListSkin.Count entries after the spawn step.
        for (int i = 0; i < charInfor.ListSkin.Count; i++)
        {
            listBtnSkinItem[i].gameObject.SetActive(true);

            listBtnSkinItem[i].GetComponent<CharacterSkinsItem>().UpdateStateButton(charInfor.ListSkin[i], infor.ListSkin[i].IsOwn, false, charInfor.ListSkin[i].Name);
        }

        SelectCurrentSkin();
    }

    private void SelectCurrentSkin()
    {
        // Only active buttons are searched, so hidden leftovers cannot match. When no button
        // matches, null is passed and SelectCard just logs.
        var btnSkin = listBtnSkinItem.Find(x => x.gameObject.activeInHierarchy && x.GetComponent<CharacterSkinsItem>().Data.Id == charInfor.CurrentSkinId);
        SelectCard(btnSkin);
    }

    public override void AssignEventToButton()
    {
        base.AssignEventToButton();

        // The lambdas read charInfor and currentSkinID at click time, so they always act on the
        // skin selected at that moment.
        btnUnlockGem.onClick.AddListener(() => DataManager.instance.UnlockCharacterSkin(charInfor.ID, currentSkinID, SMCurreny.Diamond));
        btnUnlockCoin.onClick.AddListener(() => DataManager.instance.UnlockCharacterSkin(charInfor.ID, currentSkinID, SMCurreny.Coin));
    }

    protected override void SelectCard(ButtonBase btnSkin)
    {
        if (btnSkin == null)
        {
            Debug.Log("CharacterSkinsContent: Null btnSkin");
            return;
        }

        base.SelectCard(btnSkin);

        var itemSkin = btnSkin.GetComponent<CharacterSkinsItem>();
        itemSkin.SelectButton(true);
        currentSkinID = itemSkin.Data.Id;

        if (!gameObject.activeInHierarchy) return;

        // This update runs only while the content is active; currentSkinID is still recorded when
        // it is inactive.
        characterBagPanel.InventoryCharacterInfo.ChangeSkinInventory(itemSkin.Data.Name, itemSkin.Data.ImageName); // update data khi chọn 1 skin

        for (int i = 0; i < listBtnSkinItem.Count; i++)
        {
            if (listBtnSkinItem[i] != btnSkin)
                listBtnSkinItem[i].GetComponent<CharacterSkinsItem>().SelectButton(false);
        }

        imgSelectedCard.transform.SetParent(btnSkin.transform);
        imgSelectedCard.gameObject.SetActive(true);
        imgSelectedCard.transform.SetAsFirstSibling();
        imgSelectedCard.transform.localScale = Vector3.one;
        imgSelectedCard.transform.localPosition = Vector3.zero;

        // Without a skin list, neither unlock button is shown.
        var listSkins = charInfor.ListSkin;

        if (listSkins == null)
        {
            btnUnlockCoin.gameObject.SetActive(false);
            btnUnlockGem.gameObject.SetActive(false);
            return;
        }

        var selectedSkin = listSkins.Find(x => x.Id == currentSkinID);

        // Choosing a default or owned skin equips it right away: it is saved as current and
        // OnChangeSkinInventory is dispatched.
        if (itemSkin.Data.IsDefaultSkin || selectedSkin.IsOwn)
        {
            btnUnlockCoin.gameObject.SetActive(false);
            btnUnlockGem.gameObject.SetActive(false);
            DataManager.instance.SaveCurrentSkin(charInfor.ID, selectedSkin.Id);

            EventDispatcher.Dispatch(EventKey.OnChangeSkinInventory);
        }
        else
        {
            switch (itemSkin.Data.currency)
            {
                case SMCurreny.Coin:
                    // The coin price is shown in thousands. A cost of 2500 gives 2.5 and the label
                    // "2.5K".
                    var coinCost = itemSkin.Data.Cost / 1000f;
                    btnUnlockGem.gameObject.SetActive(false);
                    btnUnlockCoin.gameObject.SetActive(true);
                    var tmpCoin = btnUnlockCoin.GetComponentInChildren<TextMeshProUGUI>();
                    tmpCoin.text = coinCost + "K";

                    // The label turns colorNotEnough when the coin balance is below the skin's
                    // cost.
                    var enoughCoin = PrefData.CurrentCoin >= selectedSkin.Cost;

                    tmpCoin.color = enoughCoin ? Color.white : colorNotEnough;
                    break;

                case SMCurreny.Diamond:
                    // The gem price is shown unscaled.
                    float gemCost = itemSkin.Data.Cost;
                    btnUnlockCoin.gameObject.SetActive(false);
                    btnUnlockGem.gameObject.SetActive(true);
                    var tmpGem = btnUnlockGem.GetComponentInChildren<TextMeshProUGUI>();
                    tmpGem.text = gemCost.ToString();

                    var enoughGem = PrefData.CurrentGem >= selectedSkin.Cost;

                    tmpGem.color = enoughGem ? Color.white : colorNotEnough;
                    break;
            }
        }
    }
}
