/*
 * Moves the player character sideways at a steady pace while easing her toward a fixed fall speed,
 * and reacts to bumpers, slides and floor edges. Other components call Init, then Pause and
 * UnPause to gate movement, and Jump or Slide to change the horizontal multiplier m_xCoef.
 * Touching a floor resets that multiplier to 10. Floor contacts are counted: leaving the last one
 * schedules a fall a short moment later, and any new contact cancels it.
 */
using UnityEngine;

public class ChloeJourneyMove : MonoBehaviour
{
	public delegate void SimpleCallback();
	public SimpleCallback ExitLevelCallback;
	public SimpleCallback FailLevelCallback;
	
	// Velocity
    [SerializeField]
    private float m_xVelocity = 1f;
    private float m_yTempVelocity;

    [SerializeField]
    private float m_yFallVelocity = -5f;

    [Range(0.0f, 1.0f)]
    [SerializeField]
    private float m_fallingPower = 0.3f;

    private int m_xDirection;
    /// <summary>
    /// Horizontal multiplier in tenths. 10 gives the full m_xVelocity, 0 stops sideways motion and
    /// 12 gives 1.2 times it.
    /// </summary>
    private int m_xCoef;

    private bool m_isMoving;

    private bool m_isFalling;
	
	private int m_colliderCounter;

    private Rigidbody2D m_rigidbody;
    private Transform m_transform;
    private Animator m_animator;
    
    public SoundLaunch slActions;
    
	public AudioClip walk;
    public AudioClip jump;
    public AudioClip slide;
    public AudioClip fall;

    void Awake()
    {
        m_isMoving = false;
        m_isFalling = false;
        m_colliderCounter = 0;
        m_rigidbody = rigidbody2D;
        m_transform = transform;
        m_animator = GetComponent<Animator>();
    }

    public void Init(eJourneyDirection _dir)
    {
        if (!m_transform)
        {
            return;
        }
        m_xDirection = (int)_dir;
        m_xCoef = 10;

        Vector3 scale = m_transform.localScale;
        // Sets the sign of scale.x to match the direction without changing its size. With
        // direction -1 and scale.x 2 the product -2 is not positive, so x becomes -2; with
        // direction 1 and scale.x -2 it becomes 2.
        scale.x *= m_xDirection * scale.x > 0 ? 1 : -1;
        m_transform.localScale = scale;
        m_yTempVelocity = m_yFallVelocity;
        Pause();
    }

    // Pause & Unpause
    public void Pause ()
    {
        slActions.stop();

        m_isMoving = false;
        m_animator.enabled = false;
    }

    public void UnPause ()
    {
        slActions.play();

        m_isMoving = true;
        m_animator.enabled = true;
    }
	
	public bool IsFalling()
	{
		return m_isFalling;
	}

    // Movement handling
    void FixedUpdate()
    {
        if (m_isMoving)
        {
            // Eases vertical speed toward m_yFallVelocity by m_fallingPower each physics step.
            // Starting from 0 with -5 and 0.3 it becomes -1.5, then -2.55.
            m_yTempVelocity = Mathf.Lerp(m_rigidbody.velocity.y, m_yFallVelocity, m_fallingPower);
            m_rigidbody.velocity = new Vector2(m_xVelocity * m_xDirection * m_xCoef * 0.1f, m_yTempVelocity);
            m_rigidbody.AddForce(new Vector2(0f, m_yTempVelocity * Time.fixedDeltaTime));
        }
        else
        {
            m_rigidbody.velocity = Vector2.zero;
        }
    }

    // Sound
    public void PlaySound(AudioClip sound)
    {
    	slActions.setClip(sound);
        slActions.playAsFx();
    }
    
	public void PlaySoundWalk()
    {
    	slActions.setClip(walk);
        slActions.playAsFx();
    }
	
	// Rotation
    public void ChangeDirection()
    {
        m_xDirection *= -1;
        
        Vector3 localScale = m_transform.localScale;
        localScale.x *= m_xDirection * localScale.x > 0 ? 1 : -1;
        m_transform.localScale = localScale;
    }
	
	// Jump
    public void Jump(int _xCoef, float _yForce)
    {
        // Only the vertical speed is set, and FixedUpdate then eases it back toward the fall
        // speed. With force 1 and the defaults, the next step already gives -0.8.
        Vector2 velocity = m_rigidbody.velocity;
        velocity.y = _yForce;
        m_rigidbody.velocity = velocity;
        PlaySound(jump);
        m_animator.SetTrigger("Jump");
        m_xCoef = _xCoef;
    }
	
	// Slide
    public void Slide(float _posX)
    {
        Vector3 position = m_transform.position;
        position.x = _posX;
        m_transform.position = position;
        m_rigidbody.velocity = Vector2.zero;
        PlaySound(slide);
        m_animator.SetTrigger("Slide");
        m_xCoef = 0;
    }
	
    // Fall
    private void Fall()
    {
        PlaySound(fall);
        m_animator.ResetTrigger("Fall");
        m_animator.SetTrigger("Fall");
        m_isFalling = true;
        m_xCoef = 0;
    }

	// Collision With Floor 
    void OnCollisionEnter2D(Collision2D _col)
    {
    	// A new contact within 0.1 s of leaving the last one cancels the pending fall, so short
    	// gaps between floor pieces do not start one.
    	CancelInvoke("Fall");
        // The landing animation plays only when coming back from a jump, slide or fall, since
        // walking contact keeps m_xCoef at 10.
        if (m_xCoef != 10 || m_isFalling)
        {
        	m_animator.ResetTrigger("TouchFloor");
        	m_animator.ResetTrigger("Fall");
            m_animator.SetTrigger("TouchFloor");
            m_isFalling = false;
        }
        m_xCoef = 10;
        m_yTempVelocity = 0f;
		m_colliderCounter++;
    }
    
    // Collision Leaving 
    void OnCollisionExit2D(Collision2D _col)
    {
    	m_colliderCounter--;
    	if(m_colliderCounter < 1)
    	{
    		// A fall is scheduled only while walking normally; during a jump or slide m_xCoef is
    		// not 10.
    		if (!m_isFalling && m_xCoef == 10)
	        {
				Invoke("Fall",0.1f);
			}
			m_colliderCounter = 0;
		}
    }
}
