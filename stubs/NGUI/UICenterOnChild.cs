// Stand-in for the UI kit's UICenterOnChild and UICenterOnClick: moves the panel so a child sits at its centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();
    public OnFinished onFinished;
    float movedAt = float.MaxValue;

    // The panel moves at once; onFinished runs on the next frame, when a spring would have settled.
    public void CenterOn(Transform child)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(-child.localPosition.x, p.y, p.z);
        movedAt = Time.time;
    }

    void Update()
    {
        if (Time.time <= movedAt) return;
        movedAt = float.MaxValue;
        if (onFinished != null) onFinished();
    }
}

public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            UICenterOnChild center = t.GetComponent<UICenterOnChild>();
            if (center) { center.CenterOn(transform); return; }
        }
    }
}
