// Stands in for Unity IAP's set-up calls (UnityEngine.Purchasing): ConfigurationBuilder,
// StandardPurchasingModule and UnityPurchasing.Initialize, which opens StandInStore.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Initialize hands the added products to StandInStore, which calls OnInitialized before
    /// Initialize returns, unlike Unity IAP's asynchronous set-up.
    /// </summary>
    public class StandardPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.Open(listener, builder.products);
        }
    }
}
