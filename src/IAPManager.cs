/*
 * Handles in-app purchases through Unity IAP for a single non-consumable product that removes ads.
 * The store controller and extension provider are static and filled by OnInitialized, so buying,
 * price lookup and restore all wait on that callback and decline before it arrives. Results go out
 * through static events: success fires for every processed purchase, failures carry the failure
 * reason as a string, and restore reports either success or failure. A recognized purchase grants
 * no-ads through the in-game UI manager.
 */
using System;
using UnityEngine;

using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class IAPManager : SingletonBehaviour<IAPManager>, IStoreListener
{
    public static System.Action OnIAPSuccess;
    public static System.Action<string> OnIAPFailed;

    /// <summary>
    /// Static so they outlive this instance; a copy started later skips initialization because the
    /// controller is already set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string noAdsKey = "com.breakoutninja.noads";

    public static System.Action OnRestoredPurchases;
    public static System.Action OnRestoredFailed;

    public class ProductInfo
    {
        public string Name;
        public string Price;

        public ProductInfo(string name, string price)
        {
            Name = name;
            Price = price;
        }
    }

    void Start()
    {
        // Keeps the store listener alive across scene loads.
        DontDestroyOnLoad(this);

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Registered as non-consumable, so the store keeps it owned and restorable.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(noAdsKey, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Both values arrive together in OnInitialized, so either one being null means the store
        // is not ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProduct(string key)
    {
        if (!IsInitialized())
        {
            return;
        }

        BuyProductID(key);
    }

    public ProductInfo GetProductInfo(string key)
    {
        // Placeholder returned while the store is not ready; once it is ready, the title and price
        // come localized from the store metadata.
        ProductInfo info = new ProductInfo("N/A", "N/A");

        if (IsInitialized())
        {
            info = new ProductInfo(m_StoreController.products.WithID(key).metadata.localizedTitle, m_StoreController.products.WithID(key).metadata.localizedPriceString);
        }
        return info;
    }

    void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // A product the store does not know or cannot sell right now reports
                // ProductUnavailable instead of starting a purchase.
                if (product != null && product.availableToPurchase)
                {
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("Failed to purchase: " + product);
                    if (OnIAPFailed != null)
                        OnIAPFailed(PurchaseFailureReason.ProductUnavailable.ToString());
                }
            }
        }
        catch (System.Exception e)
        {
            // Any exception during the lookup or purchase start is reported to listeners as
            // Unknown.
            Debug.Log("Error in purchasing: " + e);
            if (OnIAPFailed != null)
                OnIAPFailed(PurchaseFailureReason.Unknown.ToString());
        }
    }

    // IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // A failure reported after a successful initialization is ignored.
        if (IsInitialized())
        {
            return;
        }

        Debug.Log("IAP initialize failed with error: "+error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Success fires before the product id is checked, so listeners hear it even for an
        // unrecognized product.
        if(OnIAPSuccess != null)
            OnIAPSuccess();
        
        Debug.Log("Purchase successful: " + args.purchasedProduct.definition.id);

        // An exact ordinal match against the no-ads key decides whether the reward is granted.
        if (String.Equals(args.purchasedProduct.definition.id, noAdsKey, StringComparison.Ordinal))
        {
            GiveNoAds();
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'",
                args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",
                args.purchasedProduct.definition.id));
        }

        // Complete is returned in both branches, marking the transaction finished in Unity IAP.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Failures that arrive before initialization are dropped without notifying listeners.
        if (!IsInitialized())
        {
            return;
        }

        if(OnIAPFailed != null)
            OnIAPFailed(failureReason.ToString());

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases failed. Not initialized.");
            return;
        }

        Debug.Log("RestorePurchases started ...");

        // Restore goes through the Apple extension: a true result fires OnRestoredPurchases, and
        // false fires OnRestoredFailed.
        var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
        apple.RestoreTransactions((result) =>
        {
            if(result)
            {
                if (OnRestoredPurchases != null)
                    OnRestoredPurchases();

                Debug.Log("RestorePurchases :" + result + " (Success)");
            }
            else
            {
                if (OnRestoredFailed != null)
                    OnRestoredFailed();

                Debug.Log("RestorePurchases :" + result + " (Fail)");
            }
        });
    }

    public void BuyPremium()
    {
        BuyProduct(noAdsKey);
    }

    public void GiveNoAds()
    {
        IngameUIManager.Instance.GiveNoAds();
    }
}
