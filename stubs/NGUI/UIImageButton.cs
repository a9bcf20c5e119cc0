// Stand-in for the UI kit's UIImageButton: swaps its sprite's name on hover and press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    void SetSprite(string spriteName)
    {
        if (!target) target = GetComponent<UISprite>();
        target.spriteName = spriteName;
    }

    void OnHover(bool isOver) { SetSprite(isOver ? hoverSprite : normalSprite); }

    void OnPress(bool pressed) { SetSprite(pressed ? pressedSprite : normalSprite); }
}
