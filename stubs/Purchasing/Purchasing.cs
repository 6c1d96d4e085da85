// Stands in for Unity IAP's (UnityEngine.Purchasing) product, event and listener types that
// IPAManager uses. The store behind them is StandInStore.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable, NonConsumable, Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete, Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable, NoProductsAvailable, AppNotKnown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    /// <summary>
    /// Unity IAP's Product also carries receipt, transactionID, availableToPurchase and metadata;
    /// this one holds only its definition.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>
        /// Unity IAP makes all a public array of Product; here it is an internal List.
        /// </summary>
        internal List<Product> all { get { return products; } }

        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    /// <summary>
    /// Unity IAP's controller also has ConfirmPendingPurchase, which this stub lacks.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreExtension
    {
    }
}
