// Stand-in for the UI kit's UITweener: moves a factor between 0 and 1 each frame and samples the tweened value.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public float duration = 1f;
    public Style style = Style.Once;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float tweenFactor;
    // Maps the factor to the sampled value, e.g. out and back for a pop.
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    float direction = 1f;

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        tweenFactor += direction * Time.deltaTime / duration;
        if (style == Style.PingPong)
        {
            if (tweenFactor > 1f) { tweenFactor = 2f - tweenFactor; direction = -1f; }
            else if (tweenFactor < 0f) { tweenFactor = -tweenFactor; direction = 1f; }
        }
        else if (direction > 0f ? tweenFactor >= 1f : tweenFactor <= 0f)
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            OnUpdate(animationCurve.Evaluate(tweenFactor));
            enabled = false;
            if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            return;
        }
        OnUpdate(animationCurve.Evaluate(tweenFactor));
    }

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    // Turns back from where the tween is; from the start it plays forward.
    public void Toggle()
    {
        direction = tweenFactor > 0f ? -direction : 1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = direction > 0f ? 0f : 1f;
        OnUpdate(animationCurve.Evaluate(tweenFactor));
    }
}
