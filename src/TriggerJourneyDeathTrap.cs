/*
 * Fails the level only if the character enters while falling, and raises the renderer's sorting
 * order to 15. Otherwise it sets the order to 2 and nothing else happens.
 */
using UnityEngine;

public class TriggerJourneyDeathTrap : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer m_renderer;
    void OnTriggerEnter2D(Collider2D _col)
    {
        ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();
        
        if(chloe != null && chloe.FailLevelCallback != null)
        	if(chloe.IsFalling())
        	{
        		m_renderer.sortingOrder = 15;
        		chloe.FailLevelCallback();
       		}
       		else
       		{
       			m_renderer.sortingOrder = 2;
       		}
    }
}
