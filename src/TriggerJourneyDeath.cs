/*
 * Fails the level when the character enters this trigger, if a fail callback has been set.
 */
using UnityEngine;

public class TriggerJourneyDeath : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D _col)
    {
        ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();
        
        if(chloe != null && chloe.FailLevelCallback != null)
        	chloe.FailLevelCallback();
    }
}
