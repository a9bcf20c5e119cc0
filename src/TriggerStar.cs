/*
 * A star that resets to unlit with its trigger on whenever it is enabled. The first
 * ChloeSpaceManager to enter is told, the lit object is shown and the trigger is turned off, so
 * the star counts once per enable.
 */
using UnityEngine;

public class TriggerStar : MonoBehaviour {
    [SerializeField]
    private GameObject m_starLit;

    private void OnEnable()
    {
        m_starLit.SetActive(false);
        collider2D.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D _other)
    {
        ChloeSpaceManager chloe = _other.GetComponent<ChloeSpaceManager>();
        if (chloe != null)
        {
            chloe.onStarTouched();

            m_starLit.SetActive(true);
            collider2D.enabled = false;
        }
    }
}
