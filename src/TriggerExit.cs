/*
 * When a collider carrying ChloeSpaceManager enters this 2D trigger, it is told that the exit was
 * reached.
 */
using UnityEngine;

public class TriggerExit : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D _other)
    {
        ChloeSpaceManager chloe = _other.GetComponent<ChloeSpaceManager>();
        if (chloe != null)
            chloe.onExitReached();
    }
}
