// Stand-ins for the services the game calls through Unity, not the services: sign-in and reports
// (Social, standing in for Play Games), rewarded video ads (Unity Ads) and the store (Unity IAP). They
// contact nothing and print one line for each thing they do.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        /// <summary>Answers true once the player is signed in, false before.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[social] score " + score + " to " + board);
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Console.WriteLine("[social] achievement " + achievement + " at " + progress + " %");
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[social] leaderboard shown");
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[social] achievements shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        /// <summary>The local player signs in at once.</summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ready once initialized; every ad plays to its end at once.</summary>
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ads] video " + placementId + " played");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> products = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(id);
            return this;
        }
    }

    /// <summary>
    /// The store answers unpaid: every purchase is declined. Only a test's own call sets
    /// CompletePurchases, to see what the game does with a completed one.
    /// </summary>
    public class UnityPurchasing : IStoreController, IExtensionProvider
    {
        public static bool CompletePurchases;
        private readonly IStoreListener listener;
        private readonly List<string> products;

        private UnityPurchasing(IStoreListener listener, List<string> products)
        {
            this.listener = listener;
            this.products = products;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new UnityPurchasing(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        public void InitiatePurchase(string productId)
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            if (!products.Contains(productId) || !CompletePurchases)
            {
                Console.WriteLine("[store] purchase of " + productId + " declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            Console.WriteLine("[store] purchase of " + productId + " completed");
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
