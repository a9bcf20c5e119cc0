/*
 * Scrolls the credits content upward after a two-second delay, then returns to the main menu
 * through the loading screen. The return happens when the scroll ends, or earlier on any key press
 * or click once a short lock-out has passed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditsManager : MonoBehaviour {
    
    public GameObject creditsContent;

    public float yToReach;

    public float timeForOneAsset = 2f;

    private bool clicked = false;

    private float timer = -1f;

    public float timeToWaitBeforeExitActive = 5f;

    private LoadingManager loadingScreen;

    // Use this for initialization
    void Start() {
        loadingScreen = UnityEngine.Object.FindObjectOfType(typeof(LoadingManager)) as LoadingManager;
        StartCoroutine("startCredits");
    }

    private IEnumerator startCredits() {
        yield return new WaitForSeconds(2);

        // The tween moves the content from where it is now to yToReach over 30 seconds, then calls
        // endCredits on this object when it finishes.
        TweenPosition tween = creditsContent.AddComponent<TweenPosition>();

        tween.from = creditsContent.transform.localPosition;
        tween.to = new Vector3(creditsContent.transform.localPosition.x, yToReach, creditsContent.transform.localPosition.z);
        tween.duration = 30f;
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "endCredits";

        // Marks when scrolling began. Until then timer stays -1 and Update ignores input. Example:
        // with the default 5, skipping works from about 7 seconds after Start.
        timer = Time.time;
    }

    // Update is called once per frame
    void Update() {
        if (timer != -1 && Time.time - timer >= timeToWaitBeforeExitActive) {
            if (Input.GetMouseButtonUp (0)) {
                endCredits ();
            }
            if (Input.anyKeyDown || Input.GetMouseButtonUp(0)) {
                endCredits();
            }
        } 
    }

    private void endCredits() {
        // clicked turns every call after the first into a no-op. So a release that matches both
        // checks in Update, or the tween finishing later, loads the menu only once.
        if (!clicked) {
            clicked = true;
            // Clears splash-over subscribers before loading, so they don't fire when the menu load
            // completes.
            loadingScreen.resetEvents();
            loadingScreen.LoadScene("MainMenu");
        }
    }

}
