// Stand-in for Unity's app store (UnityEngine.Purchasing, Unity IAP): products are never owned, purchases are declined, receipts are refused.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Initialize wraps each builder definition in a Product and, on a later frame through
    /// Player.Later, passes one Store object to OnInitialized as both the controller and the
    /// extension provider. A purchase is also settled on a later frame: after TestTakesPayment it
    /// gets a numbered receipt and goes to ProcessPurchase, and otherwise it goes to
    /// OnPurchaseFailed. OnInitializeFailed is never called.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = id;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly Product[] products;

        internal ProductCollection(Product[] products) { this.products = products; }

        public Product WithID(string id)
        {
            foreach (Product p in products) if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored and each call returns a new, empty builder, whereas in Unity
            // the modules supply the stores.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool takesPayment;
        static int transactions;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.definitions) products.Add(new Product(d));
            Store store = new Store(listener, new ProductCollection(products.ToArray()));
            Player.Later(() =>
            {
                Debug.Log("[store] initialized with " + products.Count + " product(s), none owned");
                listener.OnInitialized(store, store);
            });
        }

        // Only tests call this: the store takes the next payment (the receipt validator still refuses it).
        public static void TestTakesPayment() { takesPayment = true; }

        internal static void ResetState()
        {
            takesPayment = false;
            transactions = 0;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                Player.Later(() =>
                {
                    if (takesPayment)
                    {
                        takesPayment = false;
                        transactions++;
                        product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"standin-" + transactions + "\",\"Payload\":\"" + product.definition.id + "\"}";
                        Debug.Log("[store] payment taken for " + product.definition.id);
                        // The returned PurchaseProcessingResult is ignored, so a Pending purchase
                        // is never delivered again as Unity would deliver it.
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        Debug.Log("[store] payment declined for " + product.definition.id);
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // A restore always reports failure here, whereas Unity reports true when the App
                // Store restore succeeds.
                Player.Later(() => callback(false));
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public GooglePurchaseState purchaseState { get; private set; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    // Checks receipts against the store's keys. This project holds no keys (GooglePlayTangle/AppleTangle are empty),
    // and the stand-in cannot check signatures, so every receipt is refused.
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("no store key to check the receipt");
        }
    }
}
