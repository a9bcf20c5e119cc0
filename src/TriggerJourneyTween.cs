/*
 * Plays a tween forward on a released press or a swipe in m_swipeDirection, then plays it in
 * reverse after m_triggerDuration seconds of unpaused time. A second trigger is ignored until the
 * reverse has started, so the timer is not restarted. Pausing freezes the timer and blocks new
 * triggers.
 */
using UnityEngine;

public class TriggerJourneyTween : MonoBehaviour {
	
	public enum eSwipeDirection {
		right=0,
		left,
		up,
		down
	};
	[SerializeField] private bool m_clickAction=true;
	[SerializeField] private float m_triggerDuration=5.0f;
	[SerializeField] private UITweener m_tween;
	[SerializeField] private SwipeDetection m_swipe;
	[SerializeField] private eSwipeDirection m_swipeDirection;
	public SoundLaunch sound;
	
	private float m_timer;
	private bool m_isPaused;
	private bool m_isTriggered;
	
	// Use this for initialization
	void Awake () {
		m_timer=0;
		m_isPaused=false;
		m_isTriggered=false;
		switch(m_swipeDirection)
		{
			case eSwipeDirection.down:
				m_swipe.m_onSwipeDown+=StartTrigger;
			break;
			case eSwipeDirection.up:
				m_swipe.m_onSwipeUp+=StartTrigger;
			break;
			case eSwipeDirection.right:
				m_swipe.m_onSwipeRight+=StartTrigger;
			break;
			case eSwipeDirection.left:
				m_swipe.m_onSwipeLeft+=StartTrigger;
			break;
		}
	}
	
	void OnDestroy()
	{
		switch(m_swipeDirection)
		{
			case eSwipeDirection.down:
				m_swipe.m_onSwipeDown-=StartTrigger;
			break;
			case eSwipeDirection.up:
				m_swipe.m_onSwipeUp-=StartTrigger;
			break;
			case eSwipeDirection.right:
				m_swipe.m_onSwipeRight-=StartTrigger;
			break;
			case eSwipeDirection.left:
				m_swipe.m_onSwipeLeft-=StartTrigger;
			break;
		}
	}
	
	void OnEnable () {
		// Setting the timer past the duration and running Update once makes a tween left triggered
		// reverse at once on enable, e.g. 6 seconds against the default 5; the pause is lifted for
		// that call.
		m_timer=m_triggerDuration+1.0f;
		if(m_isPaused)
		{
			m_isPaused=false;
			Update();
			m_isPaused=true;
		}else{
			Update();
		}
	}

	void OnPress(bool _pressed)
	{
		if(!_pressed && m_clickAction)
		{
			StartTrigger();
		}
	}
	
	private void StartTrigger()
	{
		if(!m_isTriggered && !m_isPaused)
		{			
			if(sound!=null)
			{
				sound.playAsFx2();
			}
			m_tween.PlayForward();
			m_isTriggered=true;
			m_timer=0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_isPaused && m_isTriggered )
		{
			// Time.deltaTime accumulates only while unpaused, so a pause extends how long the
			// tween stays forward.
			m_timer+=Time.deltaTime;
			if(m_timer>m_triggerDuration)
			{
				m_tween.PlayReverse();
				m_isTriggered=false;
			}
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
