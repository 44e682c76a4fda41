// Stands in for the Android native plugin's in-app billing (AndroidInAppPurchaseManager, its inventory,
// BillingResult and the product/purchase templates). There is no store and it answers unpaid: the store
// sets up and the product details load (each reported on the next frame through the static actions),
// added products have no purchase, and every purchase fails. Nothing here can switch it to paid; the
// actions are public static fields, so a test may raise a result of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public const int ResponseOk = 0;
    public const int ResponseBillingUnavailable = 3;

    public static Action<BillingResult> ActionProductPurchased;
    public static Action<BillingResult> ActionProductConsumed;
    public static Action<BillingResult> ActionBillingSetupFinished;
    public static Action<BillingResult> ActionRetrieveProducsFinished;

    readonly Queue<Action> pending = new Queue<Action>();

    public AndroidInventory Inventory { get; } = new AndroidInventory();

    public void AddProduct(string sku)
    {
        if (Inventory.GetProductDetails(sku) == null)
            Inventory.Products.Add(new GoogleProductTemplate { SKU = sku, Title = sku, LocalizedPrice = string.Empty });
    }

    public void LoadStore()
    {
        Debug.Log("Billing: load store");
        pending.Enqueue(() => ActionBillingSetupFinished?.Invoke(new BillingResult(ResponseOk, "Billing set up (no store)")));
    }

    public void RetrieveProducDetails()
    {
        Debug.Log("Billing: retrieve product details");
        pending.Enqueue(() => ActionRetrieveProducsFinished?.Invoke(new BillingResult(ResponseOk, "Products retrieved (no store)")));
    }

    public void Purchase(string sku)
    {
        Debug.Log("Billing: purchase " + sku + " (not available)");
        var purchase = new GooglePurchaseTemplate { SKU = sku, originalJson = string.Empty };
        pending.Enqueue(() => ActionProductPurchased?.Invoke(new BillingResult(ResponseBillingUnavailable, "Purchases are not available", purchase)));
    }

    void Update()
    {
        for (int n = pending.Count; n > 0; n--) pending.Dequeue()();
    }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products { get; } = new List<GoogleProductTemplate>();

    // No product is ever purchased here.
    public bool IsProductPurchased(string sku)
    {
        return false;
    }

    public GoogleProductTemplate GetProductDetails(string sku)
    {
        return Products.Find(p => p.SKU == sku);
    }
}

public class BillingResult
{
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
    }

    public int response { get; set; }
    public string message { get; set; }
    public GooglePurchaseTemplate purchase { get; set; }
    public bool isSuccess => response == AndroidInAppPurchaseManager.ResponseOk;
}

public class GoogleProductTemplate
{
    public string SKU;
    public string Title;
    public string LocalizedPrice;
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public string originalJson;
}
