// Stand-in for Unity IAP (UnityEngine.Purchasing): the store module, the builder of the product
// list, the store IDs of a product, and the store names.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    // The store module. The store answers unpaid unless a test has marked a product paid.
    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        static readonly HashSet<string> paid = new HashSet<string>();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }

        // For tests only: the store takes the product as bought, so the product has a receipt
        // and a purchase of it is processed. Nothing else marks a product paid.
        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        // For tests only: forgets every product marked paid.
        public static void ClearPaid()
        {
            paid.Clear();
        }

        internal static bool IsPaid(string productId)
        {
            return paid.Contains(productId);
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    // A product's ID in each store, by store name.
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        public IEnumerator GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
