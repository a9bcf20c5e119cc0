// Stand-in for the billing plug-in: billing is supported, products are the ids asked for, no purchase is ever paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IAP {
    public static void init(string key) {
        GoogleIABManager.RaiseBillingSupported();
    }

    public static void requestProductData(string[] iosIds, string[] androidSkus, Action<List<IAPProduct>> callback) {
        string[] ids = Application.platform == RuntimePlatform.Android ? androidSkus : iosIds;
        Debug.Log("product data requested: " + string.Join(", ", ids));
        List<IAPProduct> products = new List<IAPProduct>();
        foreach (string id in ids) products.Add(new IAPProduct { productId = id });
        callback(products);
    }

    // Calls back once for each product paid for before; nothing is ever paid here, so it calls back for none.
    public static void restoreCompletedTransactions(Action<string> onRestored) {
        Debug.Log("restore of completed purchases requested");
    }

    public static void purchaseNonconsumableProduct(string id, Action<bool, string> callback) {
        callback(false, "payment not made: no store on this device");
    }
}
