/*
 * A shop cell that shows one coin or gem pack and handles its purchase. Init fills the visuals
 * from an SMShopCoinGem and chooses which button to show: ad types get the watch button and the
 * other types get the buy button. Start wires both buttons. A click is routed by pack type: gem
 * packs go through the in-app purchase service, coin packs spend gems after a confirm popup, and
 * ad packs grant their value after a reward video. Every handler reads the information field that
 * Init stores, so Init has to run before the buttons are used.
 */
using System.Collections;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GemCoinItem : MonoBehaviour
{
    [SerializeField] private Image background;
    [SerializeField] private Sprite bgGem, bgCoin;
    [SerializeField] private Color coinTextColor, gemTextColor;
    [SerializeField] private TextMeshProUGUI txtTitle, txtValue;
    [SerializeField] private Image imageMain;
    //Tag
    [SerializeField] private Sprite tagInfoSprite, tagSaleSprite;
    [SerializeField] private TextMeshProUGUI txtTag;
    [SerializeField] private Text priceOrigin;
    
    [SerializeField] private ButtonBase BtnWatch, BtnBuy;
    
    public SMShopCoinGem information;

    private void Start()
    {
        BtnBuy.onClick.AddListener(BuyItem);
        BtnWatch.onClick.AddListener(WatchAction);
    }

    public void Init(SMShopCoinGem infor, bool bestValue = false, bool bestSeller = false)
    {
        information = infor;
        txtTitle.text = infor.Name;
        var isGem = infor.type == CoinGemType.Gem || infor.type == CoinGemType.GemAds;
        background.sprite = isGem ? bgGem : bgCoin;
        // The sprite is loaded from the shared cache by the pack's image key. SetNativeSize then
        // sizes the sprite, and yPos moves it vertically while keeping its current x.
        imageMain.sprite = Global.Instance.SpriteCache.GetShopUISprite(information.Image);
        imageMain.SetNativeSize();
        imageMain.rectTransform.anchoredPosition = new Vector2(imageMain.rectTransform.anchoredPosition.x, information.yPos);
        // A separator between each group of three digits: 1500 becomes "1,500", 1500000 becomes
        // "1,500,000".
        var text = infor.receiveValue.ToString();
        // Inserting from the right end keeps the earlier indices valid. A value with three or
        // fewer digits gets no separator, because the loop starts at or below zero.
        for (var i = text.Length - 3; i > 0; i -= 3)
            text = text.Insert(i, ",");
        txtValue.text = text;
        txtValue.color = isGem ? gemTextColor : coinTextColor;
        // Only CoinAds and GemAds packs get the watch button.
        BtnWatch.gameObject.SetActive(infor.type == CoinGemType.CoinAds || infor.type == CoinGemType.GemAds);
        // activeSelf reads the state that was just set on the watch button, so exactly one of the
        // two buttons ends up active.
        BtnBuy.gameObject.SetActive(!BtnWatch.gameObject.activeSelf);
        // The original price stays hidden unless SetUpWithGem finds a discount and shows it.
        priceOrigin.gameObject.SetActive(false);
        if (bestSeller || bestValue)
        {
            txtTag.transform.parent.gameObject.SetActive(true);
            // When both flags are true, bestSeller wins.
            txtTag.text = bestSeller ? "BEST SELLER" : "BEST VALUE";
            txtTag.transform.parent.GetComponent<Image>().sprite = bestSeller ? tagInfoSprite : tagSaleSprite;
        } else {
            txtTag.transform.parent.gameObject.SetActive(false);
        }
        // Ad types run neither setup, since their buy button is hidden.
        if (infor.type == CoinGemType.Coin)
        {
            SetUpWithCoin();
        } else if (infor.type == CoinGemType.Gem)
        {
            SetUpWithGem();
        }
    }

    #region Setup with type

    private void SetUpWithCoin()
    {
        // A coin pack is priced in gems, shown with a TMP sprite tag before the cost.
        string costText = $"<sprite=\"text_icon\" name=\"gem\"/> {information.cost}";
        BtnBuy.SetTitle(costText, ButtonBase.TitleType.TMP);
    }

    public void SetUpWithGem()
    {
        // Looks up the store's localized price for the product ID, passing cost as the decimal
        // argument.
        var price = MonoService<UnityIap>.Instance.GetLocalPrice(information.Id, (decimal) information.cost);
        var title = $"{price.localizedPrice} {price.symbol}";
        BtnBuy.SetTitle(title, ButtonBase.TitleType.Text);
        if (Global.Instance.GameConfig.SalePackEnable)
        {
            // The product at UnityIapKey.Gems[1] never gets the sale display.
            if (!information.Id.Equals(UnityIapKey.Gems[1].Key))
            {
                // The price under the product ID plus "_origin" is treated as the pre-sale price.
                // The sale display is shown only when that price exists and is higher. For
                // example, a current price of 1.99 against an origin of 2.99 shows "2.99" and an
                // OFF tag with the percent from Utilities.GetPercent. This runs after Init, so it
                // replaces any best-seller or best-value tag.
                var priceOri = MonoService<UnityIap>.Instance.GetLocalPrice(information.Id + "_origin", (decimal) information.cost);
                if (priceOri == null || price.localizedPrice >= priceOri.localizedPrice)
                    return;
                priceOrigin.gameObject.SetActive(true);
                priceOrigin.text = $"{priceOri.localizedPrice} {priceOri.symbol}";
                var percent = Utilities.GetPercent(price.localizedPrice, priceOri.localizedPrice);
                txtTag.transform.parent.gameObject.SetActive(true);
                txtTag.transform.parent.GetComponent<Image>().sprite = tagSaleSprite;
                txtTag.text = $"<size=25>OFF <size=35>{percent}<size=25>%";
            }
        }
    }

    #endregion
    
    #region Button Action
    private void BuyItem()
    {
        // Only Gem and Coin packs can be bought here; any other type just logs.
        switch (information.type)
        {
            case CoinGemType.Gem: 
                StartCoroutine(BuyGemAction());
                break;
            case CoinGemType.Coin:
                BuyCoin();
                break;
            default:
                Utilities.Log("Cannot buy...");
                break;
        }
    }

    private void WatchAction()
    {
        // When the reward video succeeds, CoinAds adds coins and every other type that reaches
        // this handler adds gems.
        Ads.ShowRewardVideo("free_gem", () =>
        {
            if (information.type == CoinGemType.CoinAds)
                PrefData.UpdateCoin(information.receiveValue, false);
            else
                PrefData.UpdateGem(information.receiveValue, false);
        }, null, 0.0f, 0.05f);
    }
    
    #endregion

    #region Buy Action
    private IEnumerator BuyGemAction()
    {
        // On success the gems are credited and the purchase count goes up. On failure the product
        // ID is logged as a failed purchase.
        MonoService<UnityIap>.Instance.Buy(information.Id, () =>
        {
            PrefData.UpdateGem(information.receiveValue, false);
            PrefData.UseIAPTimes++;
        }, () =>
        {
            Events.LogIapStats(information.Id, "buy failed");
        });
        // The button is disabled for 0.2 seconds right after the purchase starts, which blocks a
        // burst of repeated taps.
        BtnBuy.interactable = false;
        yield return new WaitForSeconds(0.2f);
        BtnBuy.interactable = true;
    }

    private void BuyCoin()
    {
        // Without enough gems, the confirm popup offers to open the gem tab of the shop. Otherwise
        // it asks to confirm the purchase.
        if (PrefData.CurrentGem < information.cost)
            Popup.Instance.ShowConfirmPopup(ShowGemShop, null, $"You don't have enough <sprite=\"text_icon\" name=\"gem\"/>{information.cost}\nWould you like to buy some?");
        else
            Popup.Instance.ShowConfirmPopup(OnBuyCoinSuccessfully, null, "Do you want to buy this pack?");
    }

    private void OnBuyCoinSuccessfully()
    {
        StartCoroutine(BuyCoinAction());
    }

    private IEnumerator BuyCoinAction()
    {
        BtnBuy.interactable = false;
        // The gem cost is cast to int and deducted before the coins are added.
        PrefData.UpdateGem(-(int) information.cost);
        PrefData.UpdateCoin(information.receiveValue, false);
        yield return new WaitForSeconds(0.2f);
        BtnBuy.interactable = true;
    }
    #endregion

    private void ShowGemShop()
    {
        Menu.Instance.ShowShopPanel(ShopPanel.Tab.Gem);
    }
}
