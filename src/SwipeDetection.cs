using UnityEngine;

/*
==========================================
This script make use of UnityEngine callbacks
to detect swipes (up, right, down and left).	
==========================================	
*/
public class SwipeDetection : MonoBehaviour
{
	private	Vector3 m_pressPosition;
	private	bool	m_isPressed;
	
	public	delegate void SimpleCallback();
	
	public	SimpleCallback m_onSwipeLeft;
	public	SimpleCallback m_onSwipeRight;
	public	SimpleCallback m_onSwipeUp;
	public	SimpleCallback m_onSwipeDown;
	
	[SerializeField] private	bool m_swipeOnColliderOnly;
	
	[SerializeField] private	float m_validSwipeDistance = 0.15f;
	
	void OnEnable()
	{
		m_isPressed = false;
	}
	
	public void ManualUpdate()
	{
		Update();
	}
	
	// Detect press only if swipe need to be on a collider
	void OnPress(bool _pressed)
	{
		// In collider mode, a press starts tracking only when it lands on this object's collider,
		// through the UI OnPress message.
		if(_pressed && !m_isPressed && m_swipeOnColliderOnly)
		{
			m_pressPosition = Input.mousePosition;
			m_isPressed = true;
		}
	}
	
	void Update()
	{
		if(!m_isPressed)
		{
			// Detect press on screen if screen detection enabled AND don't need click on collider
			if(Input.GetMouseButtonDown(0) && !m_swipeOnColliderOnly)
			{
				m_pressPosition = Input.mousePosition;
				m_isPressed = true;
			}
		}
		else
		{
			// Detect release only 
			if(Input.GetMouseButtonUp(0))
			{
				// Get the swipe
				Vector3 diff = Input.mousePosition - m_pressPosition;
				// Distances are taken as fractions of the screen, so with the default 0.15 a
				// horizontal drag must cover more than 15% of the screen width.
				float rlRatio = (diff.x/Screen.width);
				float udRatio = (diff.y/Screen.height);
				
				// check if x swipe OR y swipe (priority of x)
				// horizontal
				if(rlRatio > m_validSwipeDistance)
				{
					if(m_onSwipeRight != null)
						m_onSwipeRight();
				}
				else
					if(rlRatio < -m_validSwipeDistance)
				{
					if(m_onSwipeLeft != null)
						m_onSwipeLeft();
				}
				
				// vertical
				else if(udRatio > m_validSwipeDistance)
				{
					if(m_onSwipeUp != null)
						m_onSwipeUp();
				}
				else
					if(udRatio < -m_validSwipeDistance)
				{
					if(m_onSwipeDown != null)
						m_onSwipeDown();
				}
				
				// Ending the detection of swipe
				m_isPressed = false;
			}
		}
	}
	
	
	/// <summary>
	/// Lets other code fire a swipe callback directly, without any input.
	/// </summary>
	public void SwipeLeft()
	{
		if( m_onSwipeLeft != null )
			m_onSwipeLeft();
	}
	
	public void SwipeRight()
	{
		if( m_onSwipeRight != null )
			m_onSwipeRight();
	}

	public void SwipeUp()
	{
		if( m_onSwipeUp != null )
			m_onSwipeUp();
	}
	
	public void SwipeDown()
	{
		if( m_onSwipeDown != null )
			m_onSwipeDown();
	}
	
}
