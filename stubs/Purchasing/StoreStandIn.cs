// Stand-in for the app store behind Unity IAP (no store here): nothing is paid, so every purchase the game starts
// is declined; only a test's own call completes one. Each product has its catalogue price unless a test sets another.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        // The store's catalogue, in US dollars, as its console lists the products the game registers.
        static readonly Dictionary<string, KeyValuePair<string, decimal>> prices = new[]
        {
            ("remove_ads", 2.99m), ("aa.night", 1.99m), ("lucky.wheel.72", 0.99m),
            ("crazy.aa.coins.1", 0.99m), ("aa.crazy.coins.2", 2.99m), ("aa.game.coins.3", 4.99m), ("aa.crazy.offer1", 3.99m),
            ("crazy.aa.offer.2", 3.99m), ("color.pin.offer.3", 3.99m), ("aa.game.offer.4", 3.99m), ("aa.crazy.game.0", 3.99m),
        }.ToDictionary(p => p.Item1, p => new KeyValuePair<string, decimal>("$" + p.Item2.ToString("0.00", CultureInfo.InvariantCulture), p.Item2));
        static StandInStoreController controller;
        static int transactions;

        internal static void Connect(StandInStoreController storeController)
        {
            controller = storeController;
            foreach (var price in prices)
            {
                ApplyPrice(price.Key);
            }
        }

        // Test-only: gives a product a price (now and for later Initialize calls).
        public static void SetPriceForTest(string productId, string localizedPriceString, decimal localizedPrice)
        {
            prices[productId] = new KeyValuePair<string, decimal>(localizedPriceString, localizedPrice);
            ApplyPrice(productId);
        }

        // Test-only: lets one purchase through to the listener's ProcessPurchase, as if the store had been paid.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            Product product = controller == null ? null : controller.products.WithID(productId);
            if (product == null)
            {
                throw new InvalidOperationException("Store stand-in: no initialized product " + productId);
            }
            transactions++;
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"standin-" + transactions + "\",\"Payload\":\"\"}";
            return controller.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        static void ApplyPrice(string productId)
        {
            Product product = controller == null ? null : controller.products.WithID(productId);
            if (product != null)
            {
                product.metadata.localizedPriceString = prices[productId].Key;
                product.metadata.localizedPrice = prices[productId].Value;
            }
        }
    }

    class StandInStoreController : IStoreController
    {
        internal readonly IStoreListener listener;
        readonly ProductCollection productCollection = new ProductCollection();

        internal StandInStoreController(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products => productCollection;

        public void InitiatePurchase(Product product)
        {
            Debug.Log("[store] purchase of " + product.definition.id + " declined (no payment here)");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[store] restore transactions: nothing to restore");
            callback?.Invoke(true);
        }
    }
}
