// Stand-in for Unity IAP (UnityEngine.Purchasing): initializing the store, the store's
// controller and products, and what the store tells its listener.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Seconds the store takes to answer.
        internal const float AnswerSeconds = 0.1f;

        // On a coming frame the listener gets a controller with the builder's products, or a
        // failure when offline.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                products.Add(new Product(definition));
            }
            StoreController controller = new StoreController(listener, new ProductCollection(products));

            StandIn.Later(AnswerSeconds, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    // Offline, this stub fails the initialization at once, whereas Unity IAP keeps
                    // retrying until the network returns.
                    listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                    return;
                }
                listener.OnInitialized(controller, new ExtensionProvider());
            });
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    class ExtensionProvider : IExtensionProvider
    {
    }

    class StoreController : IStoreController
    {
        readonly IStoreListener listener;
        readonly ProductCollection productCollection;

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            productCollection = products;
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        // The store's purchase dialog answers on a coming frame: paid only for a product a test
        // marked paid, otherwise the purchase fails.
        public void InitiatePurchase(Product product)
        {
            string id = product.definition.id;
            StandIn.Later(UnityPurchasing.AnswerSeconds, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    StandIn.Report("[IAP] purchase of " + id + " failed: store unavailable");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                }
                else if (StandardPurchasingModule.IsPaid(id))
                {
                    StandIn.Report("[IAP] purchase of " + id + " paid");
                    // The returned result is dropped here; in Unity IAP, Pending keeps the
                    // transaction unfinished and hands it to ProcessPurchase again after the next
                    // initialization.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    StandIn.Report("[IAP] purchase of " + id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> products)
        {
            all = products;
        }

        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id) return product;
            }
            return null;
        }
    }

    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        /// <summary>
        /// Always true in this stub; in Unity IAP it is true only when the store returned the
        /// product's details as purchasable.
        /// </summary>
        public bool availableToPurchase
        {
            get { return true; }
        }

        // A product has a receipt once bought, which here only a test's mark makes so.
        public bool hasReceipt
        {
            get { return StandardPurchasingModule.IsPaid(definition.id); }
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }
}
