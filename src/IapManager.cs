/*
 * Registers the product IDs from MT_Settings with Unity IAP and offers purchase, restore and
 * lookup calls, reporting outcomes by product ID through three callbacks. Start begins
 * initialization. OnInitialized stores the controller and extension provider, and
 * OnInitializeFailed schedules retries. Those two static references are shared by every instance
 * and gate BuyProductByID and RestorePurchases. Purchase results arrive later in ProcessPurchase
 * or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IapManager : MSingleton<IapManager>, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public Action<string> onPurchaseStarted;
    public Action<string> onPurchased;
    public Action<string> onPurchaseFailed;

    /// <summary>
    /// Allows 10 initialization attempts in total: the first from Start and up to nine retries
    /// scheduled by OnInitializeFailed.
    /// </summary>
    int initializeIapRetryCounter = 10;

    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        if (MT_Settings.IAP_NONCONSUMABLE_IDS != null)
        {
            foreach (string iap_id in MT_Settings.IAP_NONCONSUMABLE_IDS)
            {
                builder.AddProduct(iap_id, ProductType.NonConsumable);
            }
        }

        if (MT_Settings.IAP_CONSUMABLE_IDS != null)
        {
            foreach (string iap_id in MT_Settings.IAP_CONSUMABLE_IDS)
            {
                builder.AddProduct(iap_id, ProductType.Consumable);
            }
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Any product that already carries a receipt is reported through onPurchased, so
        // subscribers learn about previously owned items once initialization finishes.
        foreach (Product p in m_StoreController.products.all)
        {
            if (p.receipt != null)
            {
                if (onPurchased != null)
                {
                    onPurchased(p.definition.id);
                }
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        initializeIapRetryCounter--;
        // The counter goes from 10 to 9 on the first failure, and so on. The tenth failure brings
        // it to 0, which stops the retries and logs an error.
        if (initializeIapRetryCounter == 0)
        {
            Debug.LogError("IAP - Initialize failed!");
        }
        else
        {
            // Invoke finds the method by name after one second, so renaming InitializePurchasing
            // breaks the retries.
            Invoke("InitializePurchasing", 1);
        }
    }

    public void RestorePurchases(Action<bool> callback)
    {
        if (!IsInitialized())
        {
            // Before initialization, the callback gets false at once and no restore is attempted.
            callback(false);
            return;
        }
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(callback);
    }

    public bool BuyProductByID(string productId)
    {

        // Returns true only when a purchase was actually started. The outcome still arrives later
        // through ProcessPurchase or OnPurchaseFailed.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                if (onPurchaseStarted != null)
                {
                    onPurchaseStarted(productId);
                }
                m_StoreController.InitiatePurchase(product);
                return true;
            }
            else
            {
                Debug.LogError("BuyProductByID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                if (onPurchaseFailed != null)
                {
                    onPurchaseFailed(productId);
                }
                return false;
            }
        }
        else
        {
            Debug.Log("BuyProductByID FAIL. Not initialized.");

            if (onPurchaseFailed != null)
            {
                onPurchaseFailed(productId);
            }
            return false;
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.LogError("PURCHASED : " + args.purchasedProduct.definition.id);

        if (onPurchased != null)
            onPurchased(args.purchasedProduct.definition.id);

        // Complete tells Unity IAP that the purchase is finished, so it does not keep the
        // transaction pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (onPurchaseFailed != null)
        {
            onPurchaseFailed(product.definition.id);
        }
    }

    public Product GetProduct(string id)
    {
        // Only usable after OnInitialized has set the controller.
        return m_StoreController.products.WithID(id);
    }
}
