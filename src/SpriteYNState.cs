/*
 * Switches the attached UISprite between two sprite names set in the inspector, one for yes and
 * one for no.
 */
using UnityEngine;

public class SpriteYNState : MonoBehaviour
{
	//------------------------------------------------------------------------
	// MEMBERS

	[SerializeField]
	private string spriteNameYes;
	[SerializeField]
	private string spriteNameNo;

	private UISprite sprite;

	//------------------------------------------------------------------------
	// METHODS

	private void Awake() 
	{
		sprite = GetComponent<UISprite>();
	}

	public void setState(bool _yes) 
	{
		if(_yes)setStateYes();
		else setStateNo();
	}

	public void setStateYes() 
	{
		// Looks the sprite up again if Awake has not run yet, and leaves the name unchanged when
		// there is no UISprite.
		if(!sprite) sprite = GetComponent<UISprite>();
		if(sprite) sprite.spriteName = spriteNameYes;
	}

	public void setStateNo() 
	{
		if(!sprite) sprite = GetComponent<UISprite>();
		if(sprite) sprite.spriteName = spriteNameNo;
	}
}
