/*
 * Launches the character upward when it enters this trigger and replays the scale tween from its
 * start. The m_xCoef of 12 gives 1.2 times the normal sideways speed until she lands.
 */
using UnityEngine;

public class TriggerJourneyBumper : MonoBehaviour
{

    [SerializeField]
    private TweenScale m_tween;

    [SerializeField]
    private int m_xCoef = 12;
    [SerializeField]
    private float m_force = 1f;

    void OnTriggerEnter2D(Collider2D _col)
    {
        ChloeJourneyMove chloe = _col.GetComponent<ChloeJourneyMove>();

        if (chloe != null)
        {
            chloe.Jump(m_xCoef, m_force);

            m_tween.ResetToBeginning();
            m_tween.PlayForward();
        }
    }
}
