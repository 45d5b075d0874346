/*
 * Sets up in-app billing once, from the single instance that survives scene loads. Awake registers
 * every non-empty id in AdsManager's productIds. The store's OnInitialized caches each product and
 * writes its localized price string to PlayerPrefs under the product id. BuyProductID starts a
 * purchase by productIds position. When the store reports a purchase paid, ProcessPurchase finds
 * the id's position in productIds and Grant turns that position into coins or unlocks before
 * saving PlayerPrefs. AdsManager.Instance must already exist when this Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Billing: initialises the store with AdsManager's products, stores each price under its id and
/// grants a product only when the store reports it paid.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;
    public Dictionary<string, Product> productsDict = new Dictionary<string, Product>();
    public int[] coinPacks = { 1000, 2500, 5000, 10000, 25000, 50000 };

    IStoreController controller;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps a duplicate from initialising billing a second time.
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < AdsManager.Instance.productIds.Length; i++)
        {
            if (AdsManager.Instance.productIds[i].id != "")
                builder.AddProduct(AdsManager.Instance.productIds[i].id, i < 6 ? ProductType.Consumable : ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        foreach (Product product in controller.products.all)
        {
            productsDict[product.definition.id] = product;
            PlayerPrefs.SetString(product.definition.id, product.metadata.localizedPriceString);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing unavailable: " + error);
    }

    public void BuyProductID(int index)
    {
        if (controller == null)
        {
            Debug.Log("Billing not initialised");
            return;
        }
        // index is the productIds position, the same numbering Grant receives.
        controller.InitiatePurchase(AdsManager.Instance.productIds[index].id);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string id = e.purchasedProduct.definition.id;
        Grant(System.Array.FindIndex(AdsManager.Instance.productIds, p => p.id == id));
        CrashlyticsHandler.TrackPurchaseEvent(id);
        // Complete tells the store the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + " " + reason);
    }

    void Grant(int index)
    {
        // Positions 0 to 5 pay coinPacks at the same position, e.g. position 2 gives 5000 coins.
        if (index < 6)
            AdsManager.Instance.AddCoins(coinPacks[index], true);
        if (index == 6)
            PlayerPrefs.SetInt("NoAds", 1);
        // Position 9 passes this test and those for 8, 11 and 12 too, so it sets all vehicles, the
        // ThemeSelected keys and zones 2 and 3 before UnlockAll.
        if (index == 7 || index == 9)
        {
            UnlockCars(1, 13);
            PlayerPrefs.SetInt("AllVehicle", 1);
        }
        if (index == 8 || index == 9)
        {
            for (int zone = 1; zone <= 3; zone++)
                PlayerPrefs.SetInt("ThemeSelected" + zone, 15);
        }
        if (index == 11 || index == 9)
            UnlockZone(2);
        if (index == 12 || index == 9)
            UnlockZone(3);
        if (index == 14)
            UnlockCars(5, 7);
        if (index == 15)
            UnlockCars(8, 13);

        if (index == 7)
            GameManager.instance.UnlockAllCars();
        if (index == 8)
            GameManager.instance.UnlockAllTracks();
        if (index == 9)
            GameManager.instance.UnlockAll();
        PlayerPrefs.Save();
    }

    void UnlockCars(int first, int last)
    {
        for (int i = first; i <= last; i++)
            PlayerPrefs.SetInt("Vehicle" + i, 1);
    }

    /// <summary>
    /// Opens the zone's button on the zone page when it is up.
    /// </summary>
    void UnlockZone(int zone)
    {
        if (Themeselection.ins)
            (zone == 2 ? Themeselection.ins.theme2 : Themeselection.ins.theme3).GetComponent<Button>().interactable = true;
    }
}
