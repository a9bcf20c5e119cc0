/*
 * Swaps two objects for a fixed time when the chosen swipe happens or, if allowed, a click is
 * released. m_toBeActivated is shown and m_toBeDeactivated hidden; after m_triggerDuration seconds
 * Update restores both. The swipe handler is added in Awake and removed in OnDestroy for the same
 * direction. Pause stops the timer and blocks new triggers, and Pause and UnPause match the names
 * the game manager broadcasts to the active level.
 */
using UnityEngine;

public class TriggerJourneyActivation : MonoBehaviour
{
	[System.Serializable]
	public enum eSwipeDirection
	{
		right,
		left,
		up,
		down,
	}
	
	private float m_timer;
	
    private bool m_isPaused;
    private bool m_isTriggered;

	[SerializeField]
	private GameObject m_toBeActivated;
    [SerializeField]
    private GameObject m_toBeDeactivated;
    [SerializeField]
    private float m_triggerDuration = 5f;
    
    [SerializeField]
    private SwipeDetection m_swipe;
    [SerializeField]
    private eSwipeDirection m_swipeDirection;
    
	[SerializeField]
	private bool m_clickAction = true;

    void Awake()
    {
        m_timer = 0f;
        m_isPaused = false;
        m_isTriggered = false;
        
        switch(m_swipeDirection)
        {
        	case eSwipeDirection.down: m_swipe.m_onSwipeDown += StartTrigger; break;
        	case eSwipeDirection.up: m_swipe.m_onSwipeUp += StartTrigger; break;
        	case eSwipeDirection.right: m_swipe.m_onSwipeRight += StartTrigger; break;
        	case eSwipeDirection.left: m_swipe.m_onSwipeLeft += StartTrigger; break;
        	default: break; 
        }
    }
    
    void OnDestroy()
    {
        switch(m_swipeDirection)
        {
        	case eSwipeDirection.down: m_swipe.m_onSwipeDown -= StartTrigger; break;
        	case eSwipeDirection.up: m_swipe.m_onSwipeUp -= StartTrigger; break;
        	case eSwipeDirection.right: m_swipe.m_onSwipeRight -= StartTrigger; break;
        	case eSwipeDirection.left: m_swipe.m_onSwipeLeft -= StartTrigger; break;
        	default: break; 
        }
    }
    
    void OnEnable()
    {
        // Pushes the timer past the duration (for example 6 against 5) and runs Update once,
        // unpausing for that call if needed. A trigger left active when the object was disabled is
        // thus undone at once; if nothing is triggered, this does nothing.
        m_timer = m_triggerDuration + 1f;
        if(m_isPaused)
        {
        	m_isPaused = false;
        	Update();
        	m_isPaused = true;
        }
        else
        {
        	Update();
    	}
    }
    
	void OnPress(bool _pressed)
	{
		// OnPress(false) arrives on release, so the trigger fires when the press ends.
		if (!_pressed && m_clickAction)
		{
            StartTrigger();
		}
	}

    private void StartTrigger()
    {
        // A running trigger is not restarted, and none starts while paused.
        if (!m_isTriggered && !m_isPaused)
        {
            if (m_toBeActivated != null) 
            {
                m_toBeActivated.SetActive(true);
            }
            
            if (m_toBeDeactivated != null) 
            {
                m_toBeDeactivated.SetActive(false);
            }
            m_isTriggered = true;
            m_timer = 0f;
        }
    }
    
    // Triggered moving
    private void Update()
    {
        if (!m_isPaused && m_isTriggered)
        {
            m_timer += Time.deltaTime;
            
            if (m_timer > m_triggerDuration)
            {
	            if (m_toBeActivated != null) 
	            {
	                m_toBeActivated.SetActive(false);
	            }
	            
	            if (m_toBeDeactivated != null) 
	            {
	                m_toBeDeactivated.SetActive(true);
	            }
				
                m_isTriggered = false;
                
            }
        }
    }

	// Pause & Unpause
	public void Pause()
    {
        m_isPaused = true;
    }

    public void UnPause()
    {
        m_isPaused = false;
    }
    
    public void TogglePause()
    {
    	m_isPaused = !m_isPaused;
    }
}
