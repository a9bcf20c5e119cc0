/*
 * Animates the attached UISprite's fillAmount between 0 and 1 over duration seconds. The fill
 * methods set the endpoints and a progress value, then enable the component. Update advances
 * progress each frame and disables the component once progress passes 1.
 */
using UnityEngine;

public class SpriteFillHandler : MonoBehaviour
{
	//------------------------------------------------------------------------
	// MEMBERS

	private UISprite sprite;

	private float from;
	private float currentTime;
	[SerializeField]
	private float duration = 1f;
	[SerializeField]
	private bool ignoreTimeScale = true;
	private float to = 1f;
	//------------------------------------------------------------------------
	// Methods
	private	void Awake() 
	{
		sprite = GetComponent<UISprite>();
	}

	public void fillForward() 
	{
		fill(true);
	}

	public void fillReverse() 
	{
		fill(false);
	}

	public void fill(bool _forward) 
	{
		if(_forward) 
		{
			from = 0f;
			to = 1f;
		}
		else 
		{
			from = 1f;
			to = 0f;
		}
		
		currentTime = 0f;
		enabled = true;
	}

	public void fillForwardFromCurrent() 
	{
		fillFromCurrent(true);
	}

	public void fillReverseFromCurrent() 
	{
		fillFromCurrent(false);
	}

	public void fillFromCurrent(bool _forward) 
	{
		if(_forward) 
		{
			// The lerp runs the whole way and progress starts at the current fill, so a fill of
			// 0.4 shows at once and leaves 0.6 of duration to run.
			from = 0f;
			currentTime = sprite.fillAmount;
			to = 1f;
		}
		else 
		{
			from = 1f;
			currentTime = 1 - sprite.fillAmount;
			to = 0f;
		}
		enabled = true;
	}

	private void Update () {
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		// Progress is normalized: with duration 2, half a second of frames adds 0.25.
		currentTime += delta / duration;
		sprite.fillAmount = Mathf.Lerp(from, to, currentTime);
		if(currentTime > 1f) 
		{
			enabled = false;
		}
	}
}
