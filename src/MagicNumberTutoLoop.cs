/*
 * Replays the tutorial each time the object is enabled: feedbacks are hidden and the hand tween
 * restarts, then one second later every feedback is shown and sent fillForward.
 */
using UnityEngine;

public class MagicNumberTutoLoop : MonoBehaviour {
	[SerializeField] private GameObject[] feedbacks;
	[SerializeField] private GameObject helpHand;

	void OnEnable () {
		startTuto();
	}
	
	public void startTuto()
	{
		for(int i=0;i<feedbacks.Length;i++)
		{
			feedbacks[i].SetActive(false);
		}
		Invoke("activateFeedbacks",1.0f);
		helpHand.SendMessage("ResetToBeginning");
		helpHand.SendMessage("PlayForward");
	}
	
	private void activateFeedbacks()
	{
		for(int i=0;i<feedbacks.Length;i++)
		{
			feedbacks[i].SetActive(true);
			// DontRequireReceiver lets objects without fillForward pass silently.
			feedbacks[i].BroadcastMessage("fillForward",SendMessageOptions.DontRequireReceiver);
		}
	}
}
