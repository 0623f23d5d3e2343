// Stand-in for UnityEngine.Purchasing's UnityPurchasing: a store that holds the builder's products and takes no payment.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // FOR TESTS ONLY: false (the default) declines every payment. Only a test's own code may set it
        // true, to have purchases paid; nothing in the game, the player or any setting sets it.
        public static bool testPurchasesPaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(new StoreController(listener, builder.products), new StoreExtensions());
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.ConvertAll(d => new Product(d)));
        }

        public ProductCollection products { get; }

        // Unpaid: the payment is declined, unless a test has switched the store to paid purchases.
        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.testPurchasesPaid)
            {
                Debug.Log("Store: purchase of '" + product.definition.id + "' paid (test)");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("Store: purchase of '" + product.definition.id + "' not paid: payment declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    // There is no Apple store here: restoring its transactions always fails.
    internal class StoreExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(false);
        }
    }
}
