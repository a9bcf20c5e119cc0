using UnityEngine;

public class JourneySpawner : MonoBehaviour
{
    [SerializeField]
    private eJourneyDirection m_spawnDirection;

    private void OnEnable()
    {
        // A single object tagged JourneyChloe must exist when a spawner is enabled, which places
        // and re-initialises it.
        GameObject m_target = GameObject.FindGameObjectWithTag("JourneyChloe");

        ChloeJourneyMove chloe = m_target.GetComponent<ChloeJourneyMove>();
        m_target.transform.position = transform.position;
        
        chloe.Init(m_spawnDirection);
    }
}
