// Stand-in for the Unity IAP package (UnityEngine.Purchasing): plain, no store is reached. The store
// initialises with the products it is given and answers unpaid: no receipt, and a purchase fails, unless a
// test's own call (StandInStore.LetPurchasesThrough) lets purchases through. Prices are what the stand-in
// store holds for a product (StandInStore.Prices, empty unless a test sets one).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum FakeStoreUIMode { Default }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { ProductUnavailable = 2, PaymentDeclined = 5 }
    public enum PurchaseProcessingResult { Complete }

    public static class StandInStore
    {
        public static bool LetPurchasesThrough;
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public static void Reset() { LetPurchasesThrough = false; Prices.Clear(); }
    }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        string GetTransactionReceiptForProduct(Product product);
    }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public bool useFakeStoreAlways { get; set; }
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// Always true here. In Unity IAP it reflects whether the store actually offered the
        /// product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(List<Product> products) { this.products = products; }
        public Product[] all { get { return products.ToArray(); } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed in are ignored: every builder starts empty and knows only the
        /// products later added to it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            EngineHost.NextFrame(() => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly List<Product> list;
            int transactions;

            public Store(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                list = definitions.Select(d =>
                {
                    string price;
                    StandInStore.Prices.TryGetValue(d.id, out price);
                    // The title is the product id, and the price text is whatever
                    // StandInStore.Prices holds for that id (empty if nothing). localizedPrice
                    // stays 0, and the description and currency code stay empty. Unity IAP fills
                    // all of these from the store's listing.
                    return new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = price ?? "", localizedTitle = d.id } };
                }).ToList();
            }

            public ProductCollection products { get { return new ProductCollection(list); } }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                EngineHost.NextFrame(() =>
                {
                    if (product == null) listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    else if (!StandInStore.LetPurchasesThrough) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    else
                    {
                        product.transactionID = "stand-in-" + (++transactions);
                        // The receipt carries only Store and TransactionID, with no Payload field,
                        // unlike the unified receipts Unity IAP produces.
                        product.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + product.transactionID + "\"}";
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                });
            }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
            /// <summary>
            /// Empty body: the callback is kept nowhere and never called, so no purchase is ever
            /// reported as deferred.
            /// </summary>
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
            public string GetTransactionReceiptForProduct(Product product) { return product.receipt ?? ""; }
        }
    }
}
