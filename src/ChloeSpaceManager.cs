/*
 * Counts stars, bubbles and wall hits for the space level, logging every count, and freezes all
 * counts once the exit is reached.
 */
using UnityEngine;

// the space character: counts stars, air bubbles and wall hits until it reaches the exit
public class ChloeSpaceManager : MonoBehaviour {

    private int stars;
    private int bubbles;
    private int wallHits;
    private bool levelEnded;

    public void onStarTouched() {
        count(ref stars);
    }

    public void onBubbleTouched() {
        count(ref bubbles);
    }

    public void onWallHit() {
        count(ref wallHits);
    }

    public void onExitReached() {
        // A second exit call is ignored, so the final log appears once.
        if (levelEnded) return;
        levelEnded = true;
        Debug.Log("level ended: " + counts());
    }

    private void count(ref int counter) {
        // Touches after the level ended change nothing and log nothing.
        if (levelEnded) return;
        counter++;
        Debug.Log(counts());
    }

    private string counts() {
        return "stars " + stars + ", bubbles " + bubbles + ", wall hits " + wallHits;
    }
}
