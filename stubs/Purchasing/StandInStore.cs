// Stands in for the app store behind Unity IAP (UnityEngine.Purchasing). It answers unpaid: a
// purchase fails as PaymentDeclined and a restore finds nothing, except for the products a test
// has marked paid with MarkPaid. Only tests call MarkPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        private static readonly HashSet<string> paid = new HashSet<string>();

        /// <summary>
        /// Test-only: the store treats the product as paid for, so buying or restoring it
        /// reaches ProcessPurchase.
        /// </summary>
        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        internal static void ResetStandIn()
        {
            paid.Clear();
        }

        internal static void Open(IStoreListener listener, List<Product> products)
        {
            List<string> ids = products.ConvertAll(p => p.definition.id);
            Host.Say("[store] init: " + string.Join(", ", ids));
            Store store = new Store(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                string id = product.definition.id;
                if (paid.Contains(id))
                {
                    Host.Say("[store] buy " + id + ": paid");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Host.Say("[store] buy " + id + ": declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : Extension.IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                List<Product> restored = products.all.FindAll(p => paid.Contains(p.definition.id));
                List<string> ids = restored.ConvertAll(p => p.definition.id);
                Host.Say("[store] restore: " + (ids.Count == 0 ? "nothing" : string.Join(", ", ids)));
                foreach (Product product in restored)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                callback(true);
            }
        }
    }
}
