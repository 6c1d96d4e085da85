/*
 * Sells and restores the one non-consumable no-ads product through Unity IAP. Start registers the
 * product and begins initialization. Until OnInitialized keeps the controller and extensions,
 * BuyProductNoAds and RestorePurchases only log and return. Bought and restored products both
 * arrive in ProcessPurchase, which saves the flag and reports the sale.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchase of the "no ads" product through Unity IAP. A bought or restored product
/// saves "noAds"; the home screen hides its ad and restore buttons at its next start.
/// </summary>
public class IPAManager : MonoBehaviour, IStoreListener
{
    public const string ProductNoAds = "com.example.puzzlegame.noads";

    private IStoreController storeController;
    private IExtensionProvider storeExtensions;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(ProductNoAds, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductNoAds()
    {
        // WithID yields null for an id the store does not know, and that case is handled the same
        // as a store that is not yet ready.
        Product product = (storeController != null) ? storeController.products.WithID(ProductNoAds) : null;
        if (product == null)
        {
            Debug.Log("BuyProductNoAds failed: store not ready");
            return;
        }
        storeController.InitiatePurchase(product);
    }

    public void RestorePurchases()
    {
        if (storeExtensions == null)
        {
            Debug.Log("RestorePurchases failed: store not ready");
            return;
        }
        // Each restored product comes through ProcessPurchase before this callback.
        storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            Debug.Log("RestorePurchases finished: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Other product ids are still acknowledged as Complete, with nothing saved.
        if (args.purchasedProduct.definition.id == ProductNoAds)
        {
            PlayerPrefab.SetBoolValues("noAds", true);
            PlayerPrefab.AnalyticsBoughtInApp();
        }
        // Returning Complete finishes the transaction in Unity IAP, while Pending would leave it
        // to be delivered again later.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
