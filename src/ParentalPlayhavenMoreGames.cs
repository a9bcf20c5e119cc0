/*
 * Sends the assigned content request only after the parental long press completes; releasing the
 * button early cancels it.
 */
using UnityEngine;
using PlayHaven;

//parental control playhaven more games
public class ParentalPlayhavenMoreGames : MonoBehaviour {

    [SerializeField]
    private PlayHavenContentRequester requester;

    public void pressButton() {
        ParentalControlManager.startControl(moreGames);
    }

    public void releaseButton() {
        ParentalControlManager.cancelControl();
    }

    private void moreGames() {
        requester.Request();
    }
}
