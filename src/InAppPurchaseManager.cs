/*
 * Sells three coin packs and a no-ads purchase through Unity IAP. Start registers the four
 * products and starts initialisation. Buy requests are ignored until OnInitialized stores the
 * store controller. The store then calls ProcessPurchase, which adds coins and refreshes the coin
 * display, or turns ads off and hides the banner.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store purchases of coin packs and of no-ads. Only a purchase the store reports complete gives
/// anything; a failed one changes nothing.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
    public static InAppPurchaseManager Instance;

    private const string PRODUCT_COINS_1000 = "coins_1000";
    private const string PRODUCT_COINS_2500 = "coins_2500";
    private const string PRODUCT_COINS_5000 = "coins_5000";
    private const string PRODUCT_NO_ADS = "no_ads";

    private IStoreController mStoreController;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_COINS_1000, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COINS_2500, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COINS_5000, ProductType.Consumable);
        // No-ads is non-consumable, so it is bought once; the coin packs can be bought again.
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyCoins1000()
    {
        BuyProduct(PRODUCT_COINS_1000);
    }

    public void BuyCoins2500()
    {
        BuyProduct(PRODUCT_COINS_2500);
    }

    public void BuyCoins5000()
    {
        BuyProduct(PRODUCT_COINS_5000);
    }

    public void BuyNoAds()
    {
        BuyProduct(PRODUCT_NO_ADS);
    }

    private void BuyProduct(string productId)
    {
        // Before OnInitialized the controller is null, and the purchase request is dropped with no
        // message.
        if (mStoreController != null)
        {
            mStoreController.InitiatePurchase(productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An unrecognised product id grants nothing but still returns Complete.
        switch (args.purchasedProduct.definition.id)
        {
            case PRODUCT_COINS_1000: AddCoins(1000); break;
            case PRODUCT_COINS_2500: AddCoins(2500); break;
            case PRODUCT_COINS_5000: AddCoins(5000); break;
            case PRODUCT_NO_ADS:
                // ADS is set to 0 and the banner is hidden at once, because ShowBanner only checks
                // ADS when called.
                DataStorage.SetAds(0);
                AdmobManager.Instance.HideBanner();
                break;
        }
        // Complete tells the store the purchase is handled, so it isn't delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }

    private void AddCoins(int amount)
    {
        DataStorage.SetGold(DataStorage.GOLD + amount);
        // The coin label is refreshed right away, so the new total shows without waiting for
        // another update.
        ComObj.CoinsCanvas.GetComponent<CoinsCanvasManager>().UpdateCoins();
    }
}
