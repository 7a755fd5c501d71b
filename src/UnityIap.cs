using System;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app purchase service: registers the game's products with the store, gives their prices
/// and runs a purchase, calling back once the store has answered. One purchase runs at a time.
/// </summary>
public class UnityIap : MonoService<UnityIap>, IStoreListener
{
    private const string NoAdsProductId = "remove_ads";
    /// <summary>
    /// Shown with a fallback price, which is in US dollars.
    /// </summary>
    private const string DefaultSymbol = "$";

    private IStoreController controller;

    private string buyingProductId;
    private Action onBuySuccess;
    private Action onBuyFailed;

    #region Init

    /// <summary>
    /// The catalogue: the gem packs, "remove ads", and the sale packs sold for real money.
    /// </summary>
    public override void OnAwake()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var gem in UnityIapKey.Gems)
        {
            builder.AddProduct(gem.Key, ProductType.Consumable);
        }
        builder.AddProduct(NoAdsProductId, ProductType.NonConsumable);

        var packData = DataManager.instance != null ? DataManager.instance.ShopPackData : null;
        if (packData != null)
        {
            AddPacks(builder, packData.limitedPacks);
            AddPacks(builder, packData.xmasPacks);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    private void AddPacks(ConfigurationBuilder builder, BasePackInfo[] packs)
    {
        if (packs == null)
            return;
        foreach (var pack in packs)
        {
            if (pack != null && pack.currency == SMCurreny.IAP && !string.IsNullOrEmpty(pack.packID))
            {
                builder.AddProduct(pack.packID, pack.packType);
            }
        }
    }

    public void OnInitialized(IStoreController controller)
    {
        this.controller = controller;
        Utilities.Log("[IAP] Store ready");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Utilities.Log("[IAP] Store failed to start: " + error);
    }

    #endregion

    #region Price

    /// <summary>
    /// The store's price of a product, or defaultPrice in dollars while the store is not ready or
    /// has no price for it. Null for a product the store does not sell (such as a missing
    /// "{id}_origin" sale reference).
    /// </summary>
    public LocalPrice GetLocalPrice(string productId, decimal defaultPrice)
    {
        if (controller == null)
            return new LocalPrice(defaultPrice, DefaultSymbol);

        var product = controller.products.WithID(productId);
        if (product == null)
            return null;
        if (product.metadata.localizedPrice <= 0)
            return new LocalPrice(defaultPrice, DefaultSymbol);
        return new LocalPrice(product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
    }

    #endregion

    #region Purchase

    /// <summary>
    /// onSuccess runs once the store reports the product paid; onFailed when the store is not ready,
    /// the product is not sold, another purchase is running, or the payment fails.
    /// </summary>
    public void Buy(string productId, Action onSuccess, Action onFailed = null)
    {
        if (controller == null)
        {
            Utilities.Log("[IAP] Store not ready, cannot buy " + productId);
            onFailed?.Invoke();
            return;
        }
        if (buyingProductId != null)
        {
            Utilities.Log("[IAP] A purchase is already running: " + buyingProductId);
            onFailed?.Invoke();
            return;
        }
        var product = controller.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            Utilities.Log("[IAP] Not for sale: " + productId);
            onFailed?.Invoke();
            return;
        }

        buyingProductId = productId;
        onBuySuccess = onSuccess;
        onBuyFailed = onFailed;
        controller.InitiatePurchase(product);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var productId = e.purchasedProduct.definition.id;
        Utilities.Log("[IAP] Paid: " + productId);
        if (productId == buyingProductId)
        {
            var callback = onBuySuccess;
            EndPurchase();
            callback?.Invoke();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        var productId = product.definition.id;
        Utilities.Log(string.Format("[IAP] Purchase of {0} failed: {1}", productId, reason));
        if (productId == buyingProductId)
        {
            var callback = onBuyFailed;
            EndPurchase();
            callback?.Invoke();
        }
    }

    private void EndPurchase()
    {
        buyingProductId = null;
        onBuySuccess = null;
        onBuyFailed = null;
    }

    #endregion
}
