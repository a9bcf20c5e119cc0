/*
 * Wraps the IAP plugin. Awake initialises billing once per run, using a flag on the DataManager
 * singleton so that copies in later scenes skip it. Billing events toggle canMakePayments and,
 * when billing is supported, request product data for the configured ids. Successful purchases and
 * restored transactions are recorded through DataManager.SetBoughtProduct, so purchase state lives
 * in its save file.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InAppManager : MonoBehaviour {
    //place your Google Play License Key here. 
    //This is very important if you want to ensure that only valid purchases get through. 
    public string androidPublicKey;

    private DataManager dataManager;
    /// <summary>
    /// Starts true, so purchases are attempted before billing support is reported;
    /// billingNotSupported turns it off.
    /// </summary>
    private bool canMakePayments = true;

    // the last product will unlock all
    public string[] iosProductIds = new string[] { "com.3dduo.", "com.3dduo.", "com.3dduo." };
    public string[] androidSkus = new string[] { string.Empty };
    public string[] nokiaSkus = new string[] { string.Empty };
  
    static Action<List<IAPProduct>> bk;

    public void purchaseProduct(string identifier, GameObject productLock) {
        if (!canMakePayments) {
            return;
        }

        // On success the product is recorded as bought and productLock, the object that offered
        // it, is deactivated. Failures are only logged.
        IAP.purchaseNonconsumableProduct(identifier, delegate(bool didSucceed, string error) {
            Debug.Log("purchasing product " + identifier + " result: " + didSucceed);
            if (didSucceed) {
                dataManager.SetBoughtProduct(identifier, true);
                productLock.SetActive(false);
            } else {
                Debug.Log("purchase error :" + error);
            }
        });
    }

    void Awake() {
        Init();
    }

    public void Init() {
        // DataManager must already exist, because its flag is read on the next line.
        dataManager = DataManager.GetInstance();

        if (!dataManager.inAppInit) {
            dataManager.inAppInit = true;
        } else {
            return;
        }        

        GoogleIABManager.billingSupportedEvent += billingSupported;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupported;

        IAP.init(androidPublicKey);
    }

    void billingSupported() {
        canMakePayments = true;

        // The returned list is only logged, not stored.
        IAP.requestProductData(iosProductIds, androidSkus, delegate(List<IAPProduct> productList) {
            Debug.Log("Product list received");
        });
    }

    void billingNotSupported(string s) {
        canMakePayments = false;
    }

    public void RestoreInAppPurchases() {  
        IAP.restoreCompletedTransactions(delegate(string identifier) {
            Debug.Log("restored product " + identifier);
            dataManager.SetBoughtProduct(identifier, true);
        });
    }
}
