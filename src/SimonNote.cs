/*
 * Makes one tappable note. The manager gives it an id. Taps are forwarded only while the manager
 * is listening. The same feedback (hover state, sound, stronger bubbles for half a second) plays
 * both during playback and on a tap.
 */
using UnityEngine;

public class SimonNote : MonoBehaviour
{

    private SimonGameManager m_gameManager;
    public int m_id;



    [SerializeField] ParticleSystem fxBubbles;

    public void setManager(SimonGameManager _manager, int _id)
    {
        m_gameManager = _manager;
        m_id = _id;
    }

    public void OnPlayNote()
    {
        if (m_gameManager != null && m_gameManager.IsListening)
        {
            m_gameManager.notePlayed(m_id);
            playNoteFeedback();
        }
    }



    public void playNoteFeedback()
    {
        // The reset first returns the scale to one, so the scaling below gives 1000 instead of
        // compounding when a note repeats within half a second.
        stopFeedback();
        SendMessage("OnHover",true);
        audio.Play();

        fxBubbles.maxParticles = 100;
        fxBubbles.startSpeed = 1f;
        fxBubbles.emissionRate = 30f;

        fxBubbles.transform.localScale *= 1000f;
        Invoke("stopFeedback", 0.5f);
    }
    public void stopFeedback()
    {
        SendMessage("OnHover",false);
        fxBubbles.maxParticles = 10;
        fxBubbles.startSpeed = 0.2f;
        fxBubbles.emissionRate = 5f;

        fxBubbles.transform.localScale = Vector3.one;
    }
}
