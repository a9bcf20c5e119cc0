/*
 * Sets a UISprite's name from the localization text for keyText. It can optionally resize the
 * sprite pixel-perfect while keeping the object's scale. It can also point an attached image
 * button's normal, disabled, hover and pressed states at that name and its hover variant.
 * InitSprite looks up the managers, while RefreshSprite reuses the stored localization manager, so
 * InitSprite must have run first.
 */
using UnityEngine;

public class LocalizedSprite : MonoBehaviour
{
	private DataManager 			dataManager;
	private LocalizationManager 	localizationManager;
	public UISprite					sprite;
	public string					keyText;
	[SerializeField] private bool		withHover;
	[SerializeField] private bool		resize;
	[SerializeField] private string		hoverSuffix = "_Hover";
	
	void Awake()
	{
	}
	
	public void InitSprite()
	{
		dataManager = DataManager.GetInstance();
		
		if(dataManager != null)
		{
			localizationManager = dataManager.getLocalizationManager();
			
		    sprite.spriteName = localizationManager.GetText( keyText );
			
			if(resize)
			{
				// The object's scale is saved and put back, so MakePixelPerfect cannot leave it
				// changed.
				Vector3 tmpScale = transform.localScale;
				sprite.MakePixelPerfect();
				transform.localScale = tmpScale;
			}
			
			if(withHover)
			{
				UIImageButton imageButton = sprite.GetComponent<UIImageButton>();
				if(imageButton != null)
				{
					imageButton.normalSprite = sprite.spriteName;
					imageButton.disabledSprite = sprite.spriteName;
					// Example: with the default suffix, a name "Play" gives hover and pressed
					// sprites "Play_Hover".
					imageButton.hoverSprite = sprite.spriteName + hoverSuffix;
					imageButton.pressedSprite = sprite.spriteName + hoverSuffix;
				}
			}
		}
	}
	
	public void RefreshSprite()
	{
	    sprite.spriteName = localizationManager.GetText( keyText );
		
		if(resize)
		{
			Vector3 tmpScale = transform.localScale;
			sprite.MakePixelPerfect();
			transform.localScale = tmpScale;
		}
		
		if(withHover)
		{
			UIImageButton imageButton = sprite.GetComponent<UIImageButton>();
			if(imageButton != null)
			{
				imageButton.normalSprite = sprite.spriteName;
				imageButton.disabledSprite = sprite.spriteName;
				imageButton.hoverSprite = sprite.spriteName + hoverSuffix;
				imageButton.pressedSprite = sprite.spriteName + hoverSuffix;
			}
		}
	}
}
