using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Security;

public class IAPurchaser : MonoBehaviour, IStoreListener
{
    [SerializeField]
    private ScreenManager scrMan;

    public ScreenManager manager
    {
        get
        {
            if(scrMan == null)
            {
                scrMan = ScreenManager.Instance;
            }

            return scrMan;
        }
        set
        {
            scrMan = value;
        }
    }

    public static string productIDRemoveAds = "remove_ads";
    public static string productIDcoins1 = "crazy.aa.coins.1";
    public static string productIDcoins3 = "aa.game.coins.3";
    public static string productIDcoins2 = "aa.crazy.coins.2";
    public static string productIDnightTheme = "aa.night";
    public static string productIDspecialOffer0 = "aa.crazy.offer1";
    public static string productIDspecialOffer1 = "crazy.aa.offer.2";
    public static string productIDspecialOffer2 = "color.pin.offer.3";
    public static string productIDspecialOffer3 = "aa.game.offer.4";
    public static string productIDspecialOffer4 = "aa.crazy.game.0";
    public static string productIDunlimitedLives = "lucky.wheel.72";
    

    public static IStoreController storeController;
    public static IExtensionProvider m_StoreExtensionProvider;
    
    private string place;

    public void Init()
    {
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        

        builder.AddProduct(productIDRemoveAds, ProductType.NonConsumable);
     
        builder.AddProduct(productIDcoins1, ProductType.Consumable);
        builder.AddProduct(productIDcoins2, ProductType.Consumable);
        builder.AddProduct(productIDcoins3, ProductType.Consumable);

        builder.AddProduct(productIDnightTheme, ProductType.NonConsumable);

        builder.AddProduct(productIDspecialOffer0, ProductType.NonConsumable);
        builder.AddProduct(productIDspecialOffer1, ProductType.NonConsumable);
        builder.AddProduct(productIDspecialOffer2, ProductType.NonConsumable);
        builder.AddProduct(productIDspecialOffer3, ProductType.NonConsumable);
        builder.AddProduct(productIDspecialOffer4, ProductType.NonConsumable);

        builder.AddProduct(productIDunlimitedLives, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }
    
    public static bool IsInitialized()
    {
        return storeController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId, string place)
    {
        this.place = place;

        manager.analytics.TrackInappClicked(productId);

        if (IsInitialized())
        {
            Product product = storeController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {                 
                storeController.InitiatePurchase(product);
            }            
        }       
    }

    public static string GetPrice(string productID)
    {
        if (!IsInitialized())
        {            
            return "N/A";
        }

        return storeController.products.WithID(productID).metadata.localizedPriceString.ToString();
    }

    public static float GetPriceFloat(string productID)
    {
        if (!IsInitialized())
        {
            return 0;
        }

        return (float)storeController.products.WithID(productID).metadata.localizedPrice;
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {            
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
     
            apple.RestoreTransactions((result) => {
                
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        m_StoreExtensionProvider = extensions;

        StartCoroutine(DelayInitialize());
    }

    private IEnumerator DelayInitialize()
    {
        while(manager == null)
        {
            yield return new WaitForEndOfFrame();
        }

        while(manager.GetMainScreen == null)
        {
            yield return new WaitForEndOfFrame();
        }

        manager.GetMainScreen.OnPaymentsInitialized();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        StartCoroutine(DelayInitFailed());
    }

    private IEnumerator DelayInitFailed()
    {
        yield return new WaitForSeconds(5f);

        InitializePurchasing();
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {        
        var validPurchase = true;

        // Unity IAP's validation logic is only included on these platforms.
#if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);

        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        catch (InvalidCastException)
        {
            Debug.Log("Malformed receipt, not unlocking content");
            validPurchase = false;
        }
#endif

        if (validPurchase)
        {
            // Unlock the appropriate content here.
            if (String.Equals(e.purchasedProduct.definition.id, productIDRemoveAds, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDRemoveAds);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDcoins1, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDcoins1);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDcoins2, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDcoins2);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDcoins3, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDcoins3);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDnightTheme, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDnightTheme);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDspecialOffer0, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDspecialOffer0);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDspecialOffer1, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDspecialOffer1);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDspecialOffer2, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDspecialOffer2);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDspecialOffer3, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDspecialOffer3);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDspecialOffer4, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDspecialOffer4);
            }
            else if (String.Equals(e.purchasedProduct.definition.id, productIDunlimitedLives, StringComparison.Ordinal))
            {                
                manager.OnPurchaseCompleted(productIDunlimitedLives);                
            }
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    private void removeAdsAction()
    {
        manager.analytics.TrackRemoveAdsCompleted(place);
        AdsController.Instance.DestroyAds();
        DataController.PlayerData.SetRemoveAds();
    }

}
