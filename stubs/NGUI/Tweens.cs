// Stand-in for the UI kit's tweens: TweenColor and TweenAlpha on the object's widget, TweenPosition and TweenScale on its transform.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    UIWidget widget;

    protected override void OnUpdate(float factor)
    {
        // Only a UIWidget is coloured here; the UI kit's TweenColor can also tint a material or a
        // light.
        if (!widget) widget = GetComponent<UIWidget>();
        widget.color = Color.Lerp(from, to, factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIWidget widget;

    protected override void OnUpdate(float factor)
    {
        if (!widget) widget = GetComponent<UIWidget>();
        widget.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}
