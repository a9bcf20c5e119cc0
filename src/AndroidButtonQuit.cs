/*
 * Quits the app when this object is clicked, or on Android when Escape, which Unity reports for
 * the system back button, is released.
 */
using UnityEngine;

public class AndroidButtonQuit : MonoBehaviour {

    private UIEventTrigger eventTrigger;

    void Awake() {
        this.eventTrigger = this.GetComponent<UIEventTrigger>();
    }

    void OnClick() {
        Application.Quit();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
