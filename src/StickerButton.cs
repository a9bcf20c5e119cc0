/*
 * Clones this button as a draggable sticker under stickerFolder at the same spot. It enables the
 * clone's Sticker, raises its depth by two and removes the clone's StickerButton so the clone
 * cannot spawn more.
 */
using UnityEngine;

public class StickerButton : MonoBehaviour
{
	
	[SerializeField]
	private Transform stickerFolder;
	
	public void CreateSticker()
	{

		GameObject sticker = Instantiate(this.gameObject) as GameObject;
		sticker.name = "Sticker";
		sticker.transform.parent = stickerFolder;	
		sticker.transform.position = transform.position;
		sticker.transform.localScale = transform.localScale;
		Sticker stickerComponent = sticker.GetComponent<Sticker>();
		stickerComponent.enabled = true;
		stickerComponent.sprite.depth+=2;
		Destroy(sticker.GetComponent<StickerButton>());
	}
	
}
