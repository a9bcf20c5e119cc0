/*
 * When a collider with ChloeJourneyMove enters this 2D trigger, its exit callback runs if set.
 */
using UnityEngine;

public class TriggerJourneyExit : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D _col) {
		ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();
		if (chloe != null && chloe.ExitLevelCallback != null) {
			chloe.ExitLevelCallback();
		}
	}

}
