// Stand-in for the engine's billing module (UnityEngine.Purchasing): the store the game sells its
// products through. There is no store here: the catalogue is the products the game registers, with
// no price list (the game shows its own fallback prices), and every purchase fails as unpaid unless a
// test has called StandIn.ApproveNextPurchase. The store answers through the frame loop, a frame
// after it is asked, as a real store answers later.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    /// <summary>The platform's store module.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() => instance;
    }

    /// <summary>The products the game asks the store for.</summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>What the game hears from the store.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public static class UnityPurchasing
    {
        private class Controller : IStoreController
        {
            private readonly IStoreListener listener;

            public Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                Engine.Post(() =>
                {
                    if (StandIn.TakeApproval())
                    {
                        Debug.Log($"[billing] {product.definition.id}: paid");
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        Debug.Log($"[billing] {product.definition.id}: not paid");
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = builder.products.Select(d => new Product(d)).ToList();
            Engine.Post(() =>
            {
                if (products.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(new Controller(listener, new ProductCollection(products)));
                }
            });
        }
    }

    /// <summary>
    /// The stand-in's own controls. Only a test calls ApproveNextPurchase: the next purchase is paid.
    /// </summary>
    public static class StandIn
    {
        private static int approvals;

        static StandIn()
        {
            Engine.Cleared += () => approvals = 0;
        }

        public static void ApproveNextPurchase()
        {
            approvals++;
        }

        internal static bool TakeApproval()
        {
            if (approvals == 0)
            {
                return false;
            }
            approvals--;
            return true;
        }
    }
}
