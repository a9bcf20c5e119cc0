/*
 * Scrolls a looping map sideways. Each frame, the texture's UV offset and every pin shift by the
 * same speed, and both wrap within half the texture width so the map repeats without end. Buttons,
 * dragging and inertia add speed on top of a constant drift. Pins under innerContent fade out when
 * too far from the centre and fade back in when they return.
 */
using UnityEngine;

public class PloufTreasuresMapScroller : MonoBehaviour {

    [SerializeField]
    private UITexture mapTexture;
    [SerializeField]
    private Transform innerContent;
    [SerializeField]
    private Transform mapElements;
    
    [SerializeField]
    private float selfSpeed;
    [SerializeField]
    private float buttonSpeed;
    [SerializeField]
    private float inertia;

    private Transform[] contentInnerElements;
    private Transform[] mapInnerElements;
    private float hideDistance;

    // state
    private bool leftPress;
    private bool rightPress;
    private bool mapScroll;

    private float currentSpeed;

    // map
    private float textureWidth;
    private Rect uvMap;
    private float demiWidth;
    private Vector3 posContent;
    private Vector3 posElements;

    // touch control
    private Vector3 lastMousePos;
    void Start()
    {
        leftPress = false;
        rightPress = false;
        mapScroll = false;
        currentSpeed = 0;
        textureWidth = mapTexture.width;
        uvMap = mapTexture.uvRect;
        demiWidth = textureWidth * 0.5f;
        posContent = innerContent.localPosition;
        posElements = mapElements.localPosition;

        int nb = innerContent.childCount;
        contentInnerElements = new Transform[nb];
        for (int i = 0; i < nb; i++)
        {
            contentInnerElements[i] = innerContent.GetChild(i);
        }
        // For example, a 2000-pixel texture gives 0.586 * 1000 - 20 = 566.
        hideDistance = 0.586f;
        hideDistance = hideDistance * demiWidth - 20;
        refreshMapElements();

        lastMousePos = Vector3.zero;
    }

    public void OnPressButtonLeft()
    {
        leftPress = true;
    }

    public void OnPressButtonRight()
    {
        rightPress = true;
    }

    public void OnPressButtonMap()
    {
        mapScroll = true;
        lastMousePos = Input.mousePosition;
    }

    public void OnReleaseButton()
    {
        leftPress =false;
        rightPress = false;
        mapScroll = false;
    }

    /// <summary>
    /// Call again after changing the children of mapElements; innerContent's children are read only
    /// in Start.
    /// </summary>
    public void refreshMapElements()
    {
        int nb = mapElements.childCount;
        mapInnerElements = new Transform[nb];
        for (int i = 0; i < nb; i++)
        {
            mapInnerElements[i] = mapElements.GetChild(i);
        }
    }

    void Update()
    {
        float speed = selfSpeed + currentSpeed;

        // Moving speed pixels shifts the UV by speed over the texture width, kept within -0.5 to
        // 0.5, so 0.6 wraps to -0.4.
        uvMap.x -= speed/textureWidth;
        while(uvMap.x>0.5f)
            uvMap.x --;
        while (uvMap.x<-0.5f)
            uvMap.x ++;
        mapTexture.uvRect=uvMap;
        // Faster scrolling gives shorter pin fades: speed 3 gives 0.05 s, and any speed up to 1
        // gives 0.15 s.
        float transitionDuration = Mathf.Abs(speed);
        if (transitionDuration > 1)
            transitionDuration = 0.15f / transitionDuration;
        else transitionDuration = 0.15f;
        foreach (Transform pin in mapInnerElements)
        {
            Vector3 pos = pin.localPosition;
            pos.x += speed;
            while (pos.x > demiWidth)
                pos.x -= textureWidth;
            while (pos.x < -demiWidth)
                pos.x += textureWidth;
            pin.localPosition = pos;
        }
        foreach (Transform pin in contentInnerElements)
        {
            Vector3 pos = pin.localPosition;
            pos.x += speed;
            while (pos.x > demiWidth)
                pos.x -= textureWidth;
            while (pos.x < -demiWidth)
                pos.x += textureWidth;
            pin.localPosition = pos;
            // Distance comes from the pin's and its parent's local positions added together. Only
            // crossing hideDistance triggers OnShow or OnHide.
            float posMagnitude = (pin.localPosition + pin.parent.localPosition).magnitude;
            GameObject gameObject = pin.gameObject;
            if (posMagnitude>hideDistance&&gameObject.activeSelf)
            {
                pin.GetComponent<PloufTreasuresCountryPin>().OnHide(transitionDuration);
            }else if(posMagnitude<hideDistance&&!gameObject.activeSelf){
                pin.GetComponent<PloufTreasuresCountryPin>().OnShow(transitionDuration);
            }
        }
        // Speed set here is used on the next frame. Buttons make the total speed exactly plus or
        // minus buttonSpeed.
        if (leftPress)
        {
            currentSpeed = -buttonSpeed-selfSpeed;
        }else if (rightPress)
        {
            currentSpeed = buttonSpeed-selfSpeed;
        }
        else if (mapScroll)
        {
            Vector3 mousePos = Input.mousePosition;
            float diff=(mousePos.x-lastMousePos.x);
            // Dragging averages half the mouse movement with the previous speed: from rest, a
            // 20-pixel move gives (10 + 0) * 0.5 = 5.
            currentSpeed = (diff*0.5f+currentSpeed)*0.5f;
            lastMousePos = mousePos;
        }
        else if (currentSpeed != 0)
        {
            // Without input, speed decays faster when large. With inertia 10 at 0.02 s a frame,
            // speed 4 drops by 0.2 * 3 to 3.4; within 0.2 of zero it stops.
            float inertieValue=inertia * Time.deltaTime;
            if (currentSpeed > inertieValue)
            {
                currentSpeed -= inertieValue*(1 + currentSpeed/2);
            }
            else if (currentSpeed < -inertieValue)
            {
                currentSpeed += inertieValue * (1 - currentSpeed/2);
            }
            else
            {
                currentSpeed = 0;
            }
        }
    }

}
