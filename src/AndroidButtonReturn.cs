/*
 * On Android, releasing Escape (the back button) runs the onPress delegates of the UIEventTrigger
 * on this same object, so back acts like pressing it.
 */
using UnityEngine;

public class AndroidButtonReturn : MonoBehaviour {

    private UIEventTrigger eventTrigger;

    void Awake() {
        this.eventTrigger = this.GetComponent<UIEventTrigger>();
    }

    void Update() {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
            EventDelegate.Execute(this.eventTrigger.onPress);
    }
}
