/*
 * Sells "support" products through Unity IAP and records a purchase in the remove-ad entry of
 * f.boolBook. OnEnable starts PingConnect, which waits until initialisation or a purchase is
 * pending, checks connectivity with a web request, and only then initialises purchasing or starts
 * the queued purchase. The store answers through the IStoreListener callbacks: OnInitialized
 * reports prices and restores past purchases from receipts, and ProcessPurchase confirms a new
 * purchase. Results reach the UI through SendMessage to other components on this GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class RemoveAd : MonoBehaviour, IStoreListener
{
    public Text infomation;
    public bool useFakeStoreAlways;
    public FakeStoreUIMode fakeStoreUIMode;
    bool connectingInternet;
    bool toInit;

    /// <summary>
    /// Set to 1 after a successful connectivity check and back to 0 after a network error; while it
    /// stays 1, purchasing is not initialised again.
    /// </summary>
    int mode;
    private IStoreController m_Controller;
    private ConfigurationBuilder builder;
    private IAppleExtensions m_AppleExtensions;

    public string[] supportUs;
    private bool toBuy;
    private string buyId;
    void OnEnable()
    {

        if (f.boolBook["remove-ad"])
        {
            success();
        }
        toInit = true;
        StartCoroutine(PingConnect());

    }

    public void checkRemoveAd()
    {
        if (f.boolBook["remove-ad"])
        {

            success();
        }

    }
    void tryToConnectUP()
    {
        var standardPurchasingModule = StandardPurchasingModule.Instance();
        builder = ConfigurationBuilder.Instance(standardPurchasingModule);
        standardPurchasingModule.useFakeStoreAlways = useFakeStoreAlways;
        standardPurchasingModule.useFakeStoreUIMode = fakeStoreUIMode;
        foreach (var supportUse in supportUs)
        {
            builder.AddProduct(supportUse, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);

    }
    IEnumerator PingConnect()
    {
        connectingInternet = false;

        // Polls every 0.1 s while nothing is pending. Only OnInitialized clears toInit, so the
        // check repeats every second until initialisation succeeds. A network error resets mode,
        // so the next good check initialises again.
        while (true)
        {
            if ((!toBuy) && (!toInit))
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            UnityWebRequest uwr = new UnityWebRequest("www.google.com");
            yield return uwr.SendWebRequest();
            if (uwr.isNetworkError)
            {
                yield return new WaitForSeconds(1f);
                if (mode == 1)
                {
                    mode = 0;
                }
                connectingInternet = false;
                if (toBuy)
                {
                    // When the check fails, a pending purchase is dropped rather than retried.
                    SendMessage("noSignOpen");
                    toBuy = false;
                }
            }
            else
            {

                if (mode != 1)
                {
                    tryToConnectUP();
                }
                if (toBuy)
                {
                    // OnPurchaseClicked queues a purchase only once m_Controller has been set.
                    m_Controller.InitiatePurchase(buyId);
                    print("買2!");
                    toBuy = false;
                }
                connectingInternet = true;
                mode = 1;
                yield return new WaitForSeconds(1);
            }

        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void success()
    {
        f.boolBook["remove-ad"] = true;
        print("已購買贊助");
    }
    public void faildOrNoSupport()
    {
        SendMessage("showFailed", SendMessageOptions.RequireReceiver);

    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        print("OnInitialized");
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        foreach (var product in controller.products.all)
        {
            if (product.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                product.metadata.localizedTitle,
                product.metadata.localizedDescription,
                product.metadata.isoCurrencyCode,
                product.metadata.localizedPrice.ToString(),
                product.metadata.localizedPriceString,
                product.transactionID,
                product.receipt
                    }));
            }
        }
        // The purchase counts as owned if the saved flag is already set or if any listed product
        // carries a receipt. A receipt held by the store therefore sets the flag even when the
        // saved flag is missing.
        bool receiptSuccess = false;
        if (f.boolBook["remove-ad"])
        {
            receiptSuccess = true;
        }
        for (var i = 0; i < supportUs.Length; i++)
        {
            var supportUse = supportUs[i];
            var product = controller.products.WithID(supportUse);

            if (product != null)
            {
                string showPrice = getShowPriceWithSign(product.metadata.localizedPriceString);
                // The index sent matches the product's position in supportUs.
                SendMessage("setPrice", new object[] { i, showPrice });
                if (product.hasReceipt)
                {
                    receiptSuccess = true;
                }
            }
        }

        if (receiptSuccess)
        {
            success();
            print("已購買贊助");
        }
        else
        {
            print("未購買贊助");
        }
        toInit = false;
    }

    /// <summary>
    /// Drops a decimal part that parses to zero: "NT$30.00" gives "NT$30", "$0.99" stays as it is,
    /// and a string with no dot comes back unchanged. Only the first dot counts. If the text after
    /// it does not parse as an integer, TryParse leaves 0 and the string is cut at the dot as well.
    /// </summary>
    public static string getShowPriceWithSign(string localizedPriceString)
    {
        string showPrice;
        var dotIndex = localizedPriceString.IndexOf(".");
        if (dotIndex >= 0)
        {
            var last01 = 0;
            int.TryParse(localizedPriceString.Substring(dotIndex + 1), out last01);
            if (last01 == 0)
            {
                showPrice = localizedPriceString.Substring(0, dotIndex);
            }
            else {
                showPrice = localizedPriceString;
            }
        }
        else {
            showPrice = localizedPriceString;
        }
        return showPrice;
    }

    private void OnDeferred(Product obj)
    {
        Debug.Log("Purchase deferred: " + obj.definition.id);

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("OnInitializeFailed " + error.ToString());
        print("未購買贊助[若有買過請接通網路再重新開啟遊戲]");

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.tvOS)
        {
            Debug.Log(m_AppleExtensions.GetTransactionReceiptForProduct(e.purchasedProduct));
        }

        var product = e.purchasedProduct;
        if (product != null && product.hasReceipt)
        {
            print("通過二重確認!");
            success();

            SendMessage("showSuccess", SendMessageOptions.RequireReceiver);
        }
        else
        {
            print("二重確認失敗!");
        }
        // Complete is returned in both branches, so the store treats the transaction as finished
        // whether or not a receipt was present.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        print("OnPurchaseFailed 購買失敗");
        faildOrNoSupport();
    }

    /// <summary>
    /// Only queues the purchase. PingConnect starts it after the next successful connectivity
    /// check; if purchasing was never initialised, failure is reported right away.
    /// </summary>
    public void OnPurchaseClicked(string productId)
    {

        toBuy = false;
        if (m_Controller != null)
        {
            print("買1");
            buyId = productId;
            toBuy = true;
        }
        else
        {
            faildOrNoSupport();
        }
    }
}
