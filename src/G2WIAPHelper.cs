/*
 * Keeps one persistent component that starts Google Play billing through the Prime31 plugin and,
 * once billing is reported supported, fetches store prices and restores owned purchases. Awake
 * keeps the first instance across scene loads, OnEnable and OnDisable attach and detach the
 * billing events, and Start calls init, which leads to billingSupportedEvent and then
 * QueryProducts. Prices become display strings prefixed by currencycode and are stored in
 * RALVENIXGameConstants, and restored ownership flags are set there too, so other screens read the
 * results from those shared static fields rather than from this class.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class G2WIAPHelper : MonoBehaviour
{
    static G2WIAPHelper instance;
    /// <summary>
    /// Prefix joined to every price string in QueryProducts; with the default empty value the
    /// store's price text is used as it comes. It is static and public, so it must be set before
    /// the product request completes to take effect.
    /// </summary>
    public static string currencycode = string.Empty;


    void Awake()
    {
        // A copy made when the scene holding this object loads again destroys its own GameObject,
        // so the first instance is the one kept across scenes.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static events from holding a
        // disabled or destroyed component.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
    }


    // Use this for initialization
    void Start()
    {
        // Starts billing setup; the outcome arrives through the two events hooked in OnEnable,
        // which is why the product query waits for billingSupportedEvent.
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        QueryProducts();
    }


    void QueryProducts()
    {
        // The same SKU array is passed for both platform lists given to requestProductData. The
        // callback runs later, so the price fields keep their earlier values until it fires.
        string[] skus = { "com.ralnovan.ctd.noads", "com.ralnovan.ctd.coinpack1", "com.ralnovan.ctd.coinpack2", "com.ralnovan.ctd.coinpack3", "com.ralnovan.ctd.coinpack4", "com.ralnovan.ctd.coinpack5", "com.ralnovan.ctd.combo" };
        IAP.requestProductData(skus, skus, (List<IAPProduct> productList) =>
        {
            Utils.logObject(productList);
            if (productList != null)
            {
                Debug.Log("IAP Products List Count: " + productList.Count);
                for (int i = 0; i < productList.Count; i++)
                {
                    // Each returned product is matched by ID to one price field, and IDs not
                    // listed here change nothing. For example, with currencycode empty and a price
                    // text of "0.99", No_Ads_IAP becomes "0.99".
                    switch (productList[i].productId)
                    {
                        case "com.ralnovan.ctd.noads":
                            RALVENIXGameConstants.No_Ads_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.coinpack1":
                            RALVENIXGameConstants.Coin_Pack_1_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.coinpack2":
                            RALVENIXGameConstants.Coin_Pack_2_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.coinpack3":
                            RALVENIXGameConstants.Coin_Pack_3_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.coinpack4":
                            RALVENIXGameConstants.Coin_Pack_4_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.coinpack5":
                            RALVENIXGameConstants.Coin_Pack_5_IAP = currencycode + productList[i].price;
                            break;
                        case "com.ralnovan.ctd.combo":
                            RALVENIXGameConstants.Combo_Pack_IAP = currencycode + productList[i].price;
                            break;
                    }
                    {
                        Debug.Log("Product name :  " + productList[i].title + "Product ID : " + productList[i].productId + "Product price : " + productList[i].price + i);
                    }
                }

                //Restore purchased items
                for (int i = 0; i < IAP.androidPurchasedItems.Count; ++i)
                {
                    print("The purchased item are as follows.... " + IAP.androidPurchasedItems[i].productId);
                    // Restoring runs only when the product list came back non-null, and only
                    // entries in the Purchased state count. Flags are only ever set to true here:
                    // the combo grants both the combo and no-ads flags, and coin packs are not
                    // restored.
                    if (IAP.androidPurchasedItems[i].purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased)
                    {
                        switch (IAP.androidPurchasedItems[i].productId)
                        {
                            case "com.ralnovan.ctd.combo":
                                RALVENIXGameConstants.ComboPurchased = true;
                                RALVENIXGameConstants.NoAdsPurchased = true;
                                break;
                            case "com.ralnovan.ctd.noads":
                                RALVENIXGameConstants.NoAdsPurchased = true;
                                break;
                        }
                    }
                }
            }
            else
            {
                // A null list means neither prices nor restored purchases are updated on this run.
                Debug.Log("Product List Null!");
            }
        });
    }


    /// <summary>
    /// Billing failure is only logged; no query runs, so the price fields and purchase flags keep
    /// their earlier values.
    /// </summary>
    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }



    // Update is called once per frame
    void Update()
    {

    }
}
