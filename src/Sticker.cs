/*
 * A placed sticker that follows the pointer while dragged and is dropped when the mouse button is
 * released. While it is dragged, its sprite depth is one higher.
 */
using UnityEngine;

public class Sticker : MonoBehaviour
{
	private Camera camera;
	
	[HideInInspector]
	public UISprite sprite;
	
	private bool isDrag = true;

	void Awake()
	{
		camera = Camera.allCameras[0];
		sprite = GetComponent<UISprite>();
	}
	
	void Update()
	{
		if(isDrag)
		{
			transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
			if(Input.GetMouseButtonUp(0))
			{
				Drop();
			}
		}
	}
	
	public void Drag()
	{
		if(!enabled) return;

		isDrag = true;
		sprite.depth ++;
	}
	
	public void Drop()
	{
		isDrag = false;
		sprite.depth --;
		// Dropping it outside the 225-unit square around the parent's origin removes the sticker.
		if(transform.localPosition.x < -225 || transform.localPosition.x > 225 || transform.localPosition.y < -225 || transform.localPosition.y > 225 )
		{
			Destroy(this.gameObject);
		}
	}	
}
