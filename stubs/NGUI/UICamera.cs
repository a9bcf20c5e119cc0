// Stand-in for the UI kit's event camera: sends OnPress(true), OnPress(false) and OnClick to the nearest active collider under the pointer.
using UnityEngine;

public static class UICamera
{
    static GameObject pressed;

    static GameObject HoveredObject()
    {
        Camera cam = Camera.main;
        if (cam == null) return null;
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 1000f);
        return hits.Length > 0 ? hits[0].collider.gameObject : null;
    }

    /// <summary>
    /// Only left-button OnPress and OnClick are sent; the UI kit's camera also sends OnHover,
    /// OnSelect and drag events.
    /// </summary>
    internal static void ProcessInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressed = HoveredObject();
            if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        if (Input.GetMouseButtonUp(0) && pressed != null)
        {
            GameObject target = pressed;
            pressed = null;
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (HoveredObject() == target) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
