/*
 * Shop screen with chest, gem/coin, character and gift-code tabs. LoadData fills the three item
 * containers from DataManager lists and caches the spawned items; RefreshGemCoinList,
 * UpdateFreeChest and RandomShakeChest read those cached arrays, so LoadData has to run first.
 * Show picks a tab from its data, and each tab method deactivates every group, raises its own
 * button and logs a screen name. Gem and Coin share one group and differ only in scroll position.
 * When server settings are missing, opening either of them requests the settings and passes
 * UpdateIAPSale as the callback that refreshes the gem items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoFrame
{
    //=== Chest ===
    [Header("===== Chest =====")]
    [SerializeField]
    private Button btnChestTab;
    [SerializeField]
    private GameObject chestGroup;
    [SerializeField]
    private Transform chestContainer;
    [SerializeField]
    private GameObject chestItemPrefab;
    private ChestItem[] chestItems;

    //=== Gem Coin ===
    [Header("===== Gem Coin =====")]
    [SerializeField]
    private Button btnGemCoinTab;
    [SerializeField]
    private GameObject gemCoinGroup;
    [SerializeField]
    private Transform gemCoinContainer;
    [SerializeField]
    private GameObject gemCoinItemPrefab;
    [SerializeField]
    private GameObject noAdsItemPrefab;
    [SerializeField]
    private GameObject salePackItemPrefab;
    private GemCoinItem[] gemCoinItems;

    //=== Character ===
    [Header("===== Character =====")]
    [SerializeField]
    private Button btnCharacterTab;
    [SerializeField]
    private GameObject characterGroup;
    [SerializeField]
    private Transform characterContainer;
    [SerializeField]
    private GameObject characterItemPrefab;
    private CharacterItem[] characterItems;

    //=== GiftCode ===
    [Header("===== GiftCode =====")]
    [SerializeField]
    private Button btnGiftcodeTab;
    [SerializeField]
    private GameObject giftCodeGroup;

    /// <summary>
    /// Only ShowTab changes this. The tab buttons call the Show*Tab methods directly and leave it
    /// unchanged.
    /// </summary>
    private Tab currentTab;
    public enum Tab
    {
        Chest,
        Gem,
        Coin,
        Character,
        Gifcode,
        /// <summary>
        /// LimitedPack and Xmas have no case in ShowTab, so they fall to the default and open the
        /// chest tab.
        /// </summary>
        LimitedPack,
        Xmas
    }

    protected override void Start()
    {
        base.Start();
        RegisterButtonListener();
    }

    private void RegisterButtonListener()
    {
        btnChestTab.onClick.AddListener(ShowChestTab);
        btnGemCoinTab.onClick.AddListener(ShowGemTab);
        btnCharacterTab.onClick.AddListener(ShowCharacterTab);
        btnGiftcodeTab.onClick.AddListener(ShowGiftCodeTab);
    }

    public void LoadData()
    {
        LoadChestItems();
        LoadGemCoinItems();
        LoadCharacterItems();
    }
    
    private void LoadChestItems()
    {
        // Clearing before spawning keeps a reload from adding a second set of items.
        chestContainer.transform.ClearChilds();
        var listChest = DataManager.instance.ChestBaseData.ListChest;
        for (var i = 0; i < listChest.Count; i++)
        {
            var info = listChest[i];
            // MiniModeReward chests are left out of the shop.
            if(info.Type == SMChestType.MiniModeReward)
            {
                continue;
            }
            var itemIns = ObjectPoolExtensions.Spawn(chestItemPrefab, chestContainer, Vector3.zero, Quaternion.identity);
            itemIns.transform.localScale = Vector3.one;
            ChestItem itemChest = itemIns.gameObject.GetComponent<ChestItem>();
            itemChest.Init(info);
        }
        // GetComponentsInChildren without arguments leaves out inactive children.
        this.chestItems = chestContainer.GetComponentsInChildren<ChestItem>();
        // A container narrower than the screen does not need to scroll, so scrolling is turned off
        // when the group has a ScrollRect and the container is stretched to its parent.
        if (chestContainer.GetComponent<RectTransform>().sizeDelta.x < Screen.width)
        {
            var scroll = chestGroup.GetComponent<ScrollRect>();
            if (scroll)
            {
                scroll.enabled = false;
            }
            
            chestContainer.GetComponent<RectTransform>().SetFullStretchAnchorPreset();
        }
    }

    private void LoadGemCoinItems()
    {
        gemCoinContainer.transform.ClearChilds();
        // Items are ordered in the container as: the no-ads item first, then one sale pack for
        // each limited pack, then the gem/coin items.
        var go = ObjectPoolExtensions.Spawn(noAdsItemPrefab, gemCoinContainer);
        go.transform.localScale = Vector3.one;
        foreach (var pack in DataManager.instance.ShopPackData.limitedPacks)
        {
            ObjectPoolExtensions.Spawn(salePackItemPrefab, gemCoinContainer).GetComponent<SalePackItem>().Init(pack);
        }

        var listData = DataManager.instance.ShopBaseData.ListGemCoin;

        var count = listData.Count;
        
        for (var i = 0; i < count; i++)
        {
            var info = listData[i];
            // Only entries with the Normal event type and isOn set are shown.
            if (info.EventType != SMEventType.Normal ||  !info.isOn)
            {
                continue;
            }
            
            var itemIns = ObjectPoolExtensions.Spawn(gemCoinItemPrefab, gemCoinContainer, Vector3.zero, Quaternion.identity);
            itemIns.transform.localScale = Vector3.one;
            var itemGemcoin = itemIns.gameObject.GetComponent<GemCoinItem>();
            
            // The two flags come from each entry's index in the full list. With count 6, entries 5
            // and 4 get them. If entry 5 is filtered out, no spawned item gets the first flag.
            itemGemcoin.Init(info,i == count-1, i == count-2);
        }

        gemCoinItems = gemCoinContainer.GetComponentsInChildren<GemCoinItem>();
    }

    private void LoadCharacterItems()
    {
        characterContainer.transform.ClearChilds();
        
        var listData = DataManager.instance.OwnedCharacterData.Datas;
        for (var i=0; i<listData.Count;i++)
        {
            var info = listData[i];
            // Characters with IsShow false are skipped.
            if(!info.IsShow)
            {
                continue;
            }
            var itemIns = ObjectPoolExtensions.Spawn(characterItemPrefab, characterContainer, Vector3.zero, Quaternion.identity);
            
            itemIns.transform.localScale = Vector3.one;
            var itemCharacter = itemIns.gameObject.GetComponent<CharacterItem>();
            itemCharacter.Init(info);
        }
        
        characterItems = characterContainer.GetComponentsInChildren<CharacterItem>();
    }

    IEnumerator RandomShakeChest()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays within 0 to
        // Length - 1. A shake happens only while currentTab is Chest.
        if(chestItems.Length > 0 && currentTab == Tab.Chest)
        {
            chestItems[UnityEngine.Random.Range(0, chestItems.Length)].Shake();
        }

        yield return new WaitForSeconds(2f);
        // Waiting on a new copy of itself repeats the check every 2 seconds, with each round
        // nesting one more coroutine.
        yield return StartCoroutine(RandomShakeChest());
    }

    public override void Show(object arrayData = null, bool animated = false)
    {
        base.Show(arrayData, animated);
        // Null data gives Chest; data of any type other than Tab throws InvalidCastException.
        ShowTab(arrayData != null ? (Tab) arrayData : Tab.Chest);
    }

    public void ShowTab(Tab data)
    {
        currentTab = data;
        switch (currentTab)
        {
            case Tab.Chest:
                ShowChestTab();
                break;
            case Tab.Gem:
                ShowGemTab();
                break;
            case Tab.Coin:
                ShowCoinTab();
                break;
            case Tab.Character:
                ShowCharacterTab();
                break;
            case Tab.Gifcode:
                ShowGiftCodeTab();
                break;
            default:
                ShowChestTab();
                break;
        }
    }

    private void HideAllTab()
    {
        // Each SetAsFirstSibling puts its button ahead of the ones moved before it, which leaves
        // gift code, character, gem/coin, chest at the front. The chosen tab is then moved last so
        // it draws on top.
        btnChestTab.transform.SetAsFirstSibling();
        btnGemCoinTab.transform.SetAsFirstSibling();
        btnCharacterTab.transform.SetAsFirstSibling();
        btnGiftcodeTab.transform.SetAsFirstSibling();

        chestGroup.SetActive(false);
        gemCoinGroup.SetActive(false);
        characterGroup.SetActive(false);
        giftCodeGroup.SetActive(false);
    }

    private void ShowChestTab()
    {
        HideAllTab();
        btnChestTab.transform.SetAsLastSibling();
        chestGroup.SetActive(true);
        Events.LogOpenScreen("shop_chest");
    }

    private void ShowGemTab()
    {
        HideAllTab();
        btnGemCoinTab.transform.SetAsLastSibling();
        gemCoinGroup.gameObject.SetActive(true);
        
        // Gem opens the shared list at its left end (0), while Coin opens it at 0.79.
        gemCoinGroup.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
        Events.LogOpenScreen("shop_gem");
        // Server settings are requested only when none are loaded yet; UpdateIAPSale refreshes the
        // gem items once they arrive.
        if (DataManager.instance.ServerSetting == null)
        {
            DataManager.instance.UpdateServerSetting(UpdateIAPSale);
        }
    }

    private void ShowCoinTab()
    {
        HideAllTab();
        btnGemCoinTab.transform.SetAsLastSibling();
        gemCoinGroup.gameObject.SetActive(true);
        gemCoinGroup.GetComponent<ScrollRect>().horizontalNormalizedPosition = .79f;
        Events.LogOpenScreen("shop_coin");
        if (DataManager.instance.ServerSetting == null)
        {
            DataManager.instance.UpdateServerSetting(UpdateIAPSale);
        }
    }

    private void ShowCharacterTab()
    {
        HideAllTab();
        btnCharacterTab.transform.SetAsLastSibling();
        characterGroup.SetActive(true);
        // Character buttons are refreshed every time the tab opens, not only when the items are
        // loaded.
        var items = characterContainer.GetComponentsInChildren<CharacterItem>();
        foreach (var characterItem in items)
        {
            characterItem.UpdateButton();
        }
        Events.LogOpenScreen("shop_character");
    }

    private void ShowGiftCodeTab()
    {
        HideAllTab();
        btnGiftcodeTab.transform.SetAsLastSibling();
        giftCodeGroup.SetActive(true);
        Events.LogOpenScreen("shop_giftcode");
    }

    public void UpdateIAPSale()
    {
        RefreshGemCoinList();
    }

    private void RefreshGemCoinList()
    {
        // The loop starts at index 1, so the first cached gem/coin item is left unchanged.
        for (var i = 1; i < gemCoinItems.Length; i++)
        {
            gemCoinItems[i].SetUpWithGem();
        }
    }
    public void UpdateFreeChest()
    {
        foreach (var chestItem in chestItems)
        {
            // Only free chests, with a cost of 0 or less, refresh their button status.
            if (chestItem.chestInfo.Cost <= 0)
            {
                chestItem.UpdateButtonStatus();
            }
        }
    }
}
