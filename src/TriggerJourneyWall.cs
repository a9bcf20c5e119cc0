/*
 * A ChloeJourneyMove entering this 2D trigger is told to change direction.
 */
using UnityEngine;

public class TriggerJourneyWall : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D _col) {
		ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();
		if (chloe != null) {
			chloe.ChangeDirection();
		}
	}
}
