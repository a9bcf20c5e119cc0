/*
 * Button handler that puts a purchase or a restore behind the parental long-press banner, and
 * hides itself once its product is bought.
 */
using UnityEngine;

public class ParentalInApp : MonoBehaviour {

    public InAppManager m_inAppManager;
    public string m_packageName = "com.3dduo.";

    /// <summary>
    /// Checked on every enable, so a purchase or restore made elsewhere hides the button the next
    /// time it appears.
    /// </summary>
    public void OnEnable() {
        Unlock();
    }

    public void pressButton() {
        ParentalControlManager.startControl(Purchase);
    }

    public void pressButtonRestore() {
        ParentalControlManager.startControl(Restore);
    }

    public void releaseButton() {
        ParentalControlManager.cancelControl();
    }

    private void Purchase() {
        // Passes this object as the lock that InAppManager deactivates on success.
        m_inAppManager.purchaseProduct(m_packageName, gameObject);
    }

    private void Restore() {
        m_inAppManager.RestoreInAppPurchases();
    }

    // Hide inapp if we obtained Everything
    public void Unlock() {
        if (DataManager.GetInstance().GetBoughtProduct(m_packageName)) {
            gameObject.SetActive(false);
        }
    }
}
