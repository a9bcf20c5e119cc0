/*
 * A ChloeJourneyMove entering this 2D trigger is made to slide at this object's x position.
 */
using UnityEngine;

public class TriggerJourneyRope : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D _col) {
		ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();
		if (chloe != null) {
			chloe.Slide(transform.position.x);
		}
	}

}
