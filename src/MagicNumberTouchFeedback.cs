/*
 * Shows one finger's hold progress: the bar fills by one full bar per progressDelay seconds while
 * more than touchIndex fingers are down or the A key is held. It drops to empty at once otherwise
 * or when manualDisable is set. successFeedback and resetProgress play or rewind its tweens.
 */
using UnityEngine;

public class MagicNumberTouchFeedback : MonoBehaviour {
	
	[SerializeField] private UISprite progressPicture;
	[SerializeField] private float progressDelay;
	[SerializeField] private UITweener[] successTweens;
	[SerializeField] private UITweener[] commonTweens;
	private Camera uiCam;
	
	
	public bool manualDisable;
	private int touchIndex;
	private Transform m_transform;
	private bool keyPressed;
	// Use this for initialization
	void Start () {
		// A non-positive delay falls back to one second, keeping the per-frame division by
		// progressDelay valid.
		if(progressDelay<=0)
		{
			progressDelay=1;
		}
		manualDisable=false;
		touchIndex=0;
		m_transform=transform;
		uiCam=FindObjectOfType<Camera>();
		resetProgress();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("a"))
		{
			keyPressed=true;
		}
		
		if(Input.GetKeyUp("a"))
		{
			keyPressed=false;
		}
		Debug.Log("key pressed : "+keyPressed);
		// The finger of this index (or the test key) fills the bar, unless the game blocks input.
		if(!manualDisable && (keyPressed || Input.touchCount>touchIndex))
		{
			progressPicture.fillAmount+=Time.deltaTime/progressDelay;
		}else{
			progressPicture.fillAmount=0;
		}
	}
	
	/// <summary>
	/// Reassigning a finger index also clears the bar and rewinds the tweens, so a reused object
	/// starts empty.
	/// </summary>
	public void setTouchIndex(int _index)
	{
		touchIndex=_index;
		resetProgress();
	}
	
	public void resetProgress()
	{
		progressPicture.fillAmount=0;
		for(int i=0;i<successTweens.Length;i++)
		{
			successTweens[i].ResetToBeginning();
		}
		for(int i=0;i<commonTweens.Length;i++)
		{
			commonTweens[i].ResetToBeginning();
		}
	}
	
	public void successFeedback()
	{
		commonFeedback();
		for(int i=0;i<successTweens.Length;i++)
		{
			successTweens[i].PlayForward();
		}
	}
	
	public void commonFeedback()
	{
		for(int i=0;i<commonTweens.Length;i++)
		{
			commonTweens[i].PlayForward();
		}
	}
}
