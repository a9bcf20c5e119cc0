/*
 * Turns a held finger count into an answer. While the game manager allows input, a change in the
 * number of touches restarts a hold timer and prepares one feedback object per finger. A count
 * held unchanged for longer than validationDelay is submitted through answerWithValue, with a
 * success effect on each finger's feedback.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MagicNumberMultiTouch : MonoBehaviour {

	[SerializeField] private MagicNumberTouchFeedback feedbackPrefab;
	[SerializeField] private Transform FeedbackContainer;
	private MagicNumberTouchFeedback[] feedbackList;
	private int touchFeedbackCounter;
	private int lastTouchCount;
	[SerializeField] private float validationDelay;
	private float validationTimer;
	[SerializeField] private MagicNumberGameManager MNGameManager;
	
	void Start () {
		// Room for ten feedback objects, one per finger index.
		feedbackList = new MagicNumberTouchFeedback[10];
		touchFeedbackCounter = 0;
		lastTouchCount=0;
		validationTimer=0;
	}
	
	// Update is called once per frame
	void Update () {
		// Existing feedback objects stop filling while input is blocked.
		bool doNotTouch = MNGameManager.DoNotTouch;
		for(int i=0;i<feedbackList.Length;i++)
		{
			if(feedbackList[i]!=null)
			{
				feedbackList[i].manualDisable=doNotTouch;
			}
		}
		if(doNotTouch)
		{
			return;
		}
		int touchCount = Input.touchCount;
		if(touchCount != lastTouchCount)
		{
			lastTouchCount=touchCount;
			Debug.Log("touch count = "+touchCount);
			validationTimer=0;
			updateFeedbackElements(touchCount);
		}else{
			// With no fingers down nothing accumulates, so lifting all fingers never submits an
			// answer.
			if(lastTouchCount>0)
			{
				validationTimer+=Time.deltaTime;
				if(validationTimer>validationDelay)
				{
					for(int i=0;i<touchCount;i++)
					{
						feedbackList[i].successFeedback();
					}
					MNGameManager.answerWithValue(touchCount);
					// Pushing the timer out of reach stops the same hold being answered again;
					// only a change in finger count starts a new hold.
					validationTimer=float.NegativeInfinity;
				}				
			}
		}
		if(Input.GetKeyUp(KeyCode.A))
		{
			updateFeedbackElements(2);
			Debug.LogError("stop here");
		}
	}

	/// <summary>
	/// Creates only the missing feedback objects for indices 0 to _count-1, so going from 2 fingers
	/// to 3 creates just touchFeedback2; each then resets its progress.
	/// </summary>
	private void updateFeedbackElements(int _count)
	{
		for(int i=0;i<_count;i++)
		{
			if(touchFeedbackCounter<=i)
			{
				MagicNumberTouchFeedback tmp = Instantiate(feedbackPrefab) as MagicNumberTouchFeedback;
				tmp.gameObject.name="touchFeedback"+i;
				tmp.transform.parent=FeedbackContainer;
				tmp.transform.localScale=Vector3.one;
				tmp.transform.localPosition=Vector3.zero;
				feedbackList[i]=tmp;
				touchFeedbackCounter++;
			}
			feedbackList[i].setTouchIndex(i);
		}
	}
}
