/*
 * Two-state switch that swaps which of two objects is active: StartTrigger turns m_toBeActivated
 * on and m_toBeDeactivated off, ReverseTrigger undoes it, and both play the sound. A released
 * press (when m_clickAction is set) or a swipe in m_swipeDirection starts it, and the opposite
 * swipe reverses it. While paused, neither does anything. Enabling the object returns it to the
 * untriggered state.
 */
using UnityEngine;

public class TriggerJourneySwitchActivations : MonoBehaviour {
	
	public enum eSwipeDirection {
		right=0,
		left,
		up,
		down
	};
	[SerializeField] private bool m_clickAction=true;
	[SerializeField] private GameObject m_toBeActivated;
	[SerializeField] private GameObject m_toBeDeactivated;
	[SerializeField] private SwipeDetection m_swipe;
	[SerializeField] private eSwipeDirection m_swipeDirection;
	public SoundLaunch sound;
	
	private bool m_isPaused;
	private bool m_isTriggered;
	
	// Use this for initialization
	void Awake () {
		m_isPaused=false;
		m_isTriggered=false;
		switch(m_swipeDirection)
		{
			case eSwipeDirection.down:
				m_swipe.m_onSwipeDown+=StartTrigger;
				m_swipe.m_onSwipeUp+=ReverseTrigger;
			break;
			case eSwipeDirection.up:
				m_swipe.m_onSwipeUp+=StartTrigger;
				m_swipe.m_onSwipeDown+=ReverseTrigger;
			break;
			case eSwipeDirection.right:
				m_swipe.m_onSwipeRight+=StartTrigger;
				m_swipe.m_onSwipeLeft+=ReverseTrigger;
			break;
			case eSwipeDirection.left:
				m_swipe.m_onSwipeLeft+=StartTrigger;
				m_swipe.m_onSwipeRight+=ReverseTrigger;
			break;
		}
	}
	
	void OnDestroy()
	{
		switch(m_swipeDirection)
		{
			case eSwipeDirection.down:
				m_swipe.m_onSwipeDown-=StartTrigger;
				m_swipe.m_onSwipeUp-=ReverseTrigger;
			break;
			case eSwipeDirection.up:
				m_swipe.m_onSwipeUp-=StartTrigger;
				m_swipe.m_onSwipeDown-=ReverseTrigger;
			break;
			case eSwipeDirection.right:
				m_swipe.m_onSwipeRight-=StartTrigger;
				m_swipe.m_onSwipeLeft-=ReverseTrigger;
			break;
			case eSwipeDirection.left:
				m_swipe.m_onSwipeLeft-=StartTrigger;
				m_swipe.m_onSwipeRight-=ReverseTrigger;
			break;
		}
	}
	
	void OnEnable () {
		// The pause is lifted just for this call so the reset happens even while paused, then
		// restored.
		if(m_isPaused)
		{
			m_isPaused=false;
			ReverseTrigger();
			m_isPaused=true;
		}else{
			ReverseTrigger();
		}
	}

	/// <summary>
	/// NGUI calls OnPress with false when the press ends, so the switch fires on release.
	/// </summary>
	void OnPress(bool _pressed)
	{
		if(!_pressed && m_clickAction)
		{
			StartTrigger();
		}
	}
	
	private void StartTrigger()
	{
		// m_isTriggered makes repeated swipes in the same direction do nothing until a reverse.
		if(!m_isTriggered && !m_isPaused)
		{	
			if(sound!=null)
			{
				sound.playAsFx2();
			}	
			if(m_toBeActivated!=null)
			{
				m_toBeActivated.SetActive(true);
			}
			if(m_toBeDeactivated!=null)
			{
				m_toBeDeactivated.SetActive(false);
			}
			m_isTriggered=true;
		}
	}
	
	private void ReverseTrigger()
	{
		if(m_isTriggered && !m_isPaused)
		{
			if(sound!=null)
			{
				sound.playAsFx2();
			}
			if(m_toBeActivated!=null)
			{
				m_toBeActivated.SetActive(false);
			}
			if(m_toBeDeactivated!=null)
			{
				m_toBeDeactivated.SetActive(true);
			}
			m_isTriggered=false;
		}
	}
	
	public void Pause()
	{
		m_isPaused=true;
	}
	
	public void UnPause()
	{
		m_isPaused=false;
	}
	
	public void TogglePause()
	{
		m_isPaused=!m_isPaused;
	}
}
