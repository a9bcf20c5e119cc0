/*
 * Tells the colliding object's ChloeSpaceManager that it hit a wall; collisions with objects
 * lacking that component only log a message.
 */
using UnityEngine;

public class CollisionWall : MonoBehaviour {
    private void OnCollisionEnter2D(Collision2D _other)
    {
        ChloeSpaceManager chloe = _other.gameObject.GetComponent<ChloeSpaceManager>();
        if (chloe != null)
            chloe.onWallHit();
        else
            Debug.Log("problem");
    }
}
