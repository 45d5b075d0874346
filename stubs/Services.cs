// Stand-ins for the outside services: Unity Ads, Audience Network interstitials, Fabric Answers,
// GameAnalytics, Unity IAP billing and Facebook sharing. Plain: ads play and report watched at once,
// events and shares are printed, and billing answers every purchase unpaid unless a test sets it paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        /// <summary>
        /// Always ready in this stub; Unity Ads reports a placement ready only once its ad has
        /// loaded.
        /// </summary>
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: " + placementId + " played to the end");
            // The callback runs at once with Finished; the real SDK reports after the ad closes
            // and can also give Skipped or Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace AudienceNetwork
{
    public delegate void InterstitialAdCallback();
    public delegate void InterstitialAdErrorCallback(string error);

    public class InterstitialAd : IDisposable
    {
        string placementId;
        public InterstitialAdCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose, interstitialAdActivityDestroyed;
        public InterstitialAdErrorCallback InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        /// <summary>
        /// Reports the load at once; Audience Network loads over the network and may call
        /// InterstitialAdDidFailWithError instead.
        /// </summary>
        public void LoadAd() => InterstitialAdDidLoad?.Invoke();
        public bool Show()
        {
            Debug.Log("Audience Network: interstitial " + placementId + " shown");
            InterstitialAdWillLogImpression?.Invoke();
            interstitialAdDidClose?.Invoke();
            return true;
        }
        public void Dispose() { }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes) =>
            Debug.Log("Answers: " + eventName + (customAttributes == null ? "" : " " + string.Join(",", customAttributes.Select(a => a.Key + "=" + a.Value))));
        public static void LogPurchase(decimal? price, string currency, bool? success, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes) =>
            Debug.Log($"Answers: purchase {itemId} {price} {currency} success={success}");
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score) =>
            Debug.Log($"GameAnalytics: {status} {progression01} {score}");
    }
}

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>
        /// Only logs; the Facebook SDK opens a share dialog.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null) =>
            Debug.Log("Facebook: shared " + contentURL);
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition { public string id; public ProductType type; }
    public class ProductMetadata { public string localizedPriceString, isoCurrencyCode; public decimal localizedPrice; }
    public class Product { public ProductDefinition definition; public ProductMetadata metadata; }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public interface IExtensionProvider { }
    public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(string productId); }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class StandardPurchasingModule { public static StandardPurchasingModule Instance() => new StandardPurchasingModule(); }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition { id = id, type = type }); return this; }
    }

    /// <summary>The store: the n-th product given costs $n.99; a purchase is declined unless a test set paid.</summary>
    public static class UnityPurchasing
    {
        public static bool paid;

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }
            public void InitiatePurchase(string productId)
            {
                var p = products.WithID(productId);
                Debug.Log("Billing: " + productId + (paid ? " paid" : " declined"));
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
                else listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var all = builder.products.Select((d, n) => new Product { definition = d, metadata = new ProductMetadata { localizedPrice = n + 0.99m, isoCurrencyCode = "USD", localizedPriceString = "$" + (n + 0.99m) } });
            var store = new Store { listener = listener, products = new ProductCollection { all = all.ToArray() } };
            // Initialization completes before Initialize returns; Unity IAP calls OnInitialized or
            // OnInitializeFailed later, once the store answers.
            listener.OnInitialized(store, store);
        }
    }
}
