// Stand-in for Unity IAP's UnityPurchasing (no store here): Initialize hands the registered products straight back.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StandInStoreController(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                controller.products.Add(new Product(definition));
            }
            StoreStandIn.Connect(controller);
            listener.OnInitialized(controller, new StandInExtensionProvider());
        }
    }
}
