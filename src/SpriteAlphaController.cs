/*
 * Moves a UISprite's alpha toward 1 or 0 each frame, one full range per duration, and calls the
 * callback registered for that direction on arrival; the start and stop calls only set the
 * direction, and each callback setter replaces the previous one.
 */
using UnityEngine;

// fades its sprite's alpha up or down over a duration, then calls the callback of that direction
public class SpriteAlphaController : MonoBehaviour {

    public delegate void SimpleCallback();

    [SerializeField]
    private float duration = 1f;

    // 1 fading up, -1 fading down, 0 still
    private int direction;
    private SimpleCallback onFinishIncrease;
    private SimpleCallback onFinishDecrease;

    public void callOnFinishIncrease(SimpleCallback callback) {
        onFinishIncrease = callback;
    }

    public void callOnFinishDecrease(SimpleCallback callback) {
        onFinishDecrease = callback;
    }

    public void startIncrease() {
        direction = 1;
    }

    public void startDecrease() {
        direction = -1;
    }

    public void stopIncrease() {
        if (direction == 1) direction = 0;
    }

    public void stopDecrease() {
        if (direction == -1) direction = 0;
    }

    public void stop() {
        direction = 0;
    }

    public void setAlpha(float alpha) {
        GetComponent<UISprite>().alpha = alpha;
    }

    void Update() {
        if (direction == 0) return;
        UISprite sprite = GetComponent<UISprite>();
        // With duration 0.5 and a 0.02 s frame, alpha changes by 0.04 a frame, so 0 to 1 takes 25
        // frames.
        sprite.alpha = Mathf.Clamp01(sprite.alpha + direction * Time.deltaTime / duration);
        // Clamp01 makes the exact comparison with 1 or 0 reachable.
        if (sprite.alpha == (direction == 1 ? 1f : 0f)) {
            SimpleCallback callback = direction == 1 ? onFinishIncrease : onFinishDecrease;
            // Direction is cleared before the callback, so a callback can start a new fade without
            // it being undone.
            direction = 0;
            if (callback != null) callback();
        }
    }
}
