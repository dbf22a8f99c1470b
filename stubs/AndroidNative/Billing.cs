// Stand-in for the Android Native plug-in's Google Play billing, written for this project. There is
// no store and no money: no start, command or setting can mark a product paid or owned; only the two
// test calls TestMarkPaid and TestMarkOwned can. Response codes follow Google Play billing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
    public string SKU;
    public string originalJson;

    public GooglePurchaseTemplate(string sku, int purchaseState)
    {
        SKU = sku;
        originalJson = "{\"productId\":\"" + sku + "\",\"purchaseState\":" + purchaseState + "}";
    }
}

public class BillingResult
{
    public const int OK = 0, USER_CANCELED = 1, ITEM_ALREADY_OWNED = 7, ITEM_NOT_OWNED = 8;

    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
    }

    public bool isSuccess
    {
        get { return response == OK; }
    }
}

public class AndroidInventory
{
    internal readonly HashSet<string> owned = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return owned.Contains(sku);
    }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public List<string> products = new List<string>();
    public AndroidInventory inventory = new AndroidInventory();
    private readonly HashSet<string> paidMarks = new HashSet<string>();
    private readonly NativeEventQueue events = new NativeEventQueue();

    public void addEventListener(string name, Action<CEvent> handler)
    {
        events.Add(name, handler);
    }

    public void removeEventListener(string name, Action<CEvent> handler)
    {
        events.Remove(name, handler);
    }

    public void addProduct(string sku)
    {
        if (!products.Contains(sku))
        {
            products.Add(sku);
        }
    }

    // The key is not checked: there is no store to check it against.
    public void loadStore(string base64Key)
    {
        events.Post("on_billing_setup_finished", new BillingResult(BillingResult.OK, "Setup successful.", null));
    }

    public void retrieveProducDetails()
    {
        events.Post("on_retrieve_produc_finished", new BillingResult(BillingResult.OK, "Products retrieved.", null));
    }

    // Unpaid unless a test marked the sku paid; one purchase uses up the mark.
    public void purchase(string sku)
    {
        BillingResult result;
        if (inventory.IsProductPurchased(sku))
        {
            result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned.", new GooglePurchaseTemplate(sku, 0));
        }
        else if (paidMarks.Remove(sku))
        {
            inventory.owned.Add(sku);
            result = new BillingResult(BillingResult.OK, "Purchase successful.", new GooglePurchaseTemplate(sku, 0));
        }
        else
        {
            result = new BillingResult(BillingResult.USER_CANCELED, "Payment not made.", new GooglePurchaseTemplate(sku, 1));
        }
        events.Post("on_product_purchased", result);
    }

    public void consume(string sku)
    {
        BillingResult result;
        if (inventory.owned.Remove(sku))
        {
            result = new BillingResult(BillingResult.OK, "Consume successful.", new GooglePurchaseTemplate(sku, 0));
        }
        else
        {
            result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned.", new GooglePurchaseTemplate(sku, 1));
        }
        events.Post("on_product_consumed", result);
    }

    // Test only: the next purchase of this sku is paid.
    public void TestMarkPaid(string sku)
    {
        paidMarks.Add(sku);
    }

    // Test only: the sku is owned, as if bought earlier.
    public void TestMarkOwned(string sku)
    {
        inventory.owned.Add(sku);
    }

    private void Update()
    {
        events.Pump();
    }
}
