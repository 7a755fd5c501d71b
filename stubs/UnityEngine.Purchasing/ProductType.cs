// Stand-in for the engine's billing module (UnityEngine.Purchasing): the kinds of product.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
