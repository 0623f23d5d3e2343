/*
 * Builds a Unity IAP catalog from the store window's skin names and starts store initialization.
 * Every name except "skin_simple" becomes a non-consumable product. The store controller and
 * extension provider live in static fields set by OnInitialized, so once set they are shared by
 * every instance. BuyProductID and RestorePurchases do nothing until then. Completed purchases
 * arrive in ProcessPurchase, which marks the product as owned in skinsState, turns ads off and
 * notifies the store window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour
    , IStoreListener
{
    /// <summary>
    /// Static so one store connection serves every instance; Start skips initialization when it is
    /// already set.
    /// </summary>
    private static IStoreController m_StoreController;    
    private static IExtensionProvider m_StoreExtensionProvider;
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    /// <summary>
    /// Set only on the instance that receives OnInitialized; IsInitialized checks the static fields
    /// instead.
    /// </summary>
    public bool initialized;
    public string productName;
    /// <summary>
    /// Product id to owned flag; it must be assigned before a purchase arrives, because
    /// ProcessPurchase reads it.
    /// </summary>
    public Dictionary<string, bool> skinsState;
    private static Action<bool> sn;

    public int skinCornPrice = 100;

    void Start()
    {
        if (m_StoreController == null) InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < Managers.windowManager.windowStore.skinNames.Length; i++)       //Store Skins
        {
            if(Managers.windowManager.windowStore.skinNames[i] != "skin_simple") builder.AddProduct(Managers.windowManager.windowStore.skinNames[i], ProductType.NonConsumable);
        }

        // Initialization is asynchronous: the outcome comes back through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// True means only that a purchase was started; the result comes later through ProcessPurchase
    /// or OnPurchaseFailed.
    /// </summary>
    public bool BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
                return true;
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                return false;
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return false;
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iPhone and macOS players; other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback reports only whether restoring ran; restored products come back through
            // ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        initialized = true;
    }

    /// <summary>
    /// Only logs; the static fields stay null, so purchases keep failing and a later Start will try
    /// again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A known id is set to owned, and a new id is added as owned; either way ads are turned
        // off. Only the known-id branch also removes an ad being shown and hides the remove-ads
        // panel.
        if (skinsState.ContainsKey(args.purchasedProduct.definition.id))
        {
            skinsState[args.purchasedProduct.definition.id] = true;
            Managers.playerManager.adScript.adEnable = false;
            if (Managers.windowManager.windowAd.gameObject.activeSelf) 
            {
                Debug.Log("9");
                Managers.windowManager.windowAd.DestroyCurAd();
            }
            Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(false);
            Debug.Log("ADS REMOVED");
        }
        else
        {
            Managers.windowManager.windowStore.purchaser.skinsState.Add(args.purchasedProduct.definition.id, true);
            Managers.playerManager.adScript.adEnable = false;
        }


        Managers.windowManager.windowStore.PurchaseSuccess();

        // Complete tells Unity IAP the purchase is handled, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
