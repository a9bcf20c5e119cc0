/*
 * Opens the configured web page only after the parental long press completes; releasing early
 * cancels it.
 */
using UnityEngine;

// parental lock open DUO 3D 2 facebook page
public class ParentalOpenWebPage : MonoBehaviour {

    [SerializeField]
    private string webPageName = "https://facebook.com/examplestudio";

    public void pressButton() {
        ParentalControlManager.startControl(openWebPage);
    }

    public void releaseButton() {
        ParentalControlManager.cancelControl();
    }

    private void openWebPage() {
        Application.OpenURL(webPageName);
    }
}
