/*
 * On enable, moves the object tagged JourneyChloe onto this spawner and initialises it facing the
 * configured direction, which leaves it paused.
 */
using UnityEngine;

public class JourneySpawner : MonoBehaviour
{
    [SerializeField]
    private eJourneyDirection m_spawnDirection;

    private void OnEnable()
    {
        GameObject target = GameObject.FindGameObjectWithTag("JourneyChloe");

        ChloeJourneyMove chloe = target.GetComponent<ChloeJourneyMove>();
        target.transform.position = transform.position;
        
        chloe.Init(m_spawnDirection);
    }
}
