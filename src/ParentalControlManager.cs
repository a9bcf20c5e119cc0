using UnityEngine;

/*
 * 
 * Manages "long press to unlock" and display of the parental control banner.
 * 
 */
public class ParentalControlManager : MonoBehaviour {

    // need instance since it's called by other controllers..
    private static ParentalControlManager instance;

    public delegate void SimpleCallback();

    [SerializeField]
    private GameObject parentalControlGO;
    [SerializeField]
    private TweenPosition parentalControlTweenPosition;
    [SerializeField]
    private Transform fillTextureTransform;

    // called when the press is held long enough
    private SimpleCallback controlCallback;

    // being displayed ?
    private bool isDisplayed = false;

    // to be release ?
    private bool willRelease = false;

    [SerializeField]
    private float pressDuration = 2f;

    private float timer = -1f;
    private float bannerGoBackTimer = -1f;

    // Use this for initialization
    void Awake() {
        instance = this;
    }

    public static void setCallback(SimpleCallback _callback) {
        if (instance) {
            instance.controlCallback = _callback;
        }
    }

    // start control : starts animation (slide)
    public static void startControl() {
        if (instance && instance.controlCallback != null) {
            instance.isDisplayed = true;
            instance.ActivateBanner();
        }
    }

    // start control : starts animation (slide)
    public static void startControl(SimpleCallback _callback) {
        if (instance) {
            instance.controlCallback = _callback;
            instance.isDisplayed = true;
            instance.ActivateBanner();
        }
    }

    // stop control : func used if we release touch before defined amount of seconds
    public static void cancelControl() {
        if (instance) {
            instance.willRelease = true;
            instance.bannerGoBackTimer = Time.time;
        }
    }

    private void ActivateBanner() {
        if (!parentalControlGO.activeSelf) {
            parentalControlGO.SetActive(true);
        }
        parentalControlTweenPosition.Play(true);
        willRelease = false;
        timer = Time.time;
        bannerGoBackTimer = -1f;
    }

    // every update : checks if time elapsed to call unlock method (if the touch is maintained)
    void Update() {
        Vector3 scale = fillTextureTransform.localScale;

        if (timer != -1) {
            scale.x = (Time.time - timer) / pressDuration;
        }

        if (isDisplayed && timer != -1 && (Time.time - timer < pressDuration) && parentalControlGO.activeSelf && willRelease) {
            timer = -1;
            scale.x = 0;
        } else if (isDisplayed && timer != -1 && (Time.time - timer >= pressDuration) && parentalControlGO.activeSelf && !willRelease) {
            UnlockControl();
            timer = -1;
            scale.x = 0;
        }
        fillTextureTransform.localScale = scale;

        if (isDisplayed && willRelease && bannerGoBackTimer != -1 && Time.time - bannerGoBackTimer >= (pressDuration * 2) && parentalControlGO.activeSelf) {
            parentalControlTweenPosition.Play(false);
            bannerGoBackTimer = -1f;
            isDisplayed = false;
        }
    }

    private void UnlockControl() {
        controlCallback();
    }
}
