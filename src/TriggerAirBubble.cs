/*
 * Pops the bubble when a collider carrying ChloeSpaceManager enters its 2D trigger.
 */
using UnityEngine;

public class TriggerAirBubble : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Methods
	private void OnTriggerEnter2D(Collider2D _other) 
	{
		//if the chloe main player collides with the trigger, the air bubble has to pop ;)
		ChloeSpaceManager chloe = _other.GetComponent<ChloeSpaceManager>();
		if(chloe != null) 
		{
			chloe.onBubbleTouched();

			GetComponent<Animator>().SetTrigger("OnBubbleTouched");
			// Turning the collider off keeps further contacts from calling onBubbleTouched again
			// during the half second before Disable deactivates the object.
			collider2D.enabled = false;
			Invoke("Disable", 0.5f);
		}
	}

	void Disable(){
		gameObject.SetActive(false);
	}

}
