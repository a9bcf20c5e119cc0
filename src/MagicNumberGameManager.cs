/*
 * Runs one timed quiz session: draws a random set of question assets, shows them one at a time,
 * checks submitted numbers against each correct answer and counts right and wrong tries. init
 * draws the set and starts startGameSession, which shows the help on a first iPad run or goes to
 * the countdown, and countdown starts the clock that Update runs down. Each answer fades the
 * question before nextQuestion moves to the next unrecorded one, and the session ends in endScore
 * when all are right or time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SerializeField]
public class MagicNumberGameManager : MonoBehaviour {
	
	private const float fadeDelay=0.5f;
	public const int answerCount=4;
	
	/// <summary>
	/// Input is blocked when the clock is stopped outside help, during a question change, or while
	/// paused; during help the clock is stopped but input stays open for the tutorial question.
	/// </summary>
	public bool DoNotTouch{
		get{
			return (!timerRunning && !displayHelp) || changingQuestion || isPaused;
		}
	}
	
	private bool isIpad;
	private bool displayHelp;
	private MagicNumberAsset currentAsset;
	private int currentAssetIndex;
	public List<MagicNumberAsset> allAssets;
	[SerializeField] int assetsPerGame=10;
	/// <summary>
	/// Overwritten in init by a random draw whenever allAssets is non-empty.
	/// </summary>
	[SerializeField] private MagicNumberAsset[] gameAssets;
	[SerializeField] private MagicNumberAsset tutoAsset;
	/// <summary>
	/// Indices into gameAssets of questions answered right this session; navigation skips them.
	/// </summary>
	Dictionary<int,bool> answeredQuestions;
	
	[SerializeField] private GameObject ipadGUI;
	[SerializeField] private GameObject otherGUI;
	[SerializeField] private UILabel[] questionLabels;
	[SerializeField] private UILabel[] answerButtonLabels;
	[SerializeField] private UITexture questionPicture;
	[SerializeField] private TweenColor questionFadeTweener;
	[SerializeField] private TweenColor[] questionElementsFadeTweener;
	[SerializeField] private GameObject feedbackGoodObject;
	[SerializeField] private GameObject feedbackBadObject;
	[SerializeField] private SoundLaunch soundGood;
	[SerializeField] private SoundLaunch soundBad;



	[SerializeField] private GameObject helpObject;

	private int countdownIndex;
	private float remainingTime;
	private bool isPaused;
	private bool timerRunning;
	[SerializeField] private int startCoundown;
	[SerializeField] private float startTime;
	[SerializeField] private UILabel countdownLabel;
	[SerializeField] private SoundLaunch countDownSound;
	[SerializeField] private UILabel timerLabel;
	[SerializeField] private Transform timerNeedle;
	[SerializeField] private GameObject outOfTimeCollider;
	[SerializeField] private GameObject finishGameObject;
	[SerializeField] private GameObject newBestScoreObject;
	private int answerCounterRight;
	private int answerCounterWrong;
	[SerializeField] private UILabel counterRightLabel;
	[SerializeField] private UILabel counterWrongLabel;
	[SerializeField] private UILabel previousBestRightLabel;
	[SerializeField] private UILabel previousBestTotalLabel;
	[SerializeField] private StarHandler starHandler;
	private int scoreDone;
	
	/// <summary>
	/// True for the length of a question fade, which makes DoNotTouch block touch input.
	/// </summary>
	private bool changingQuestion;

	// Use this for initialization
	void Start () {
		// Only Start sets this, and it is cleared once help ends or is skipped, so only the first
		// session can show help.
		displayHelp=true;
		Debug.Log("display help = true");
		init();
	}
	
	public void init()
	{
		isPaused=false;
		Debug.Log("is paused = false");
		isIpad= IOSDevice.isIpad();
		ipadGUI.SetActive(isIpad);
		otherGUI.SetActive(!isIpad);
		questionFadeTweener.duration=1.0f;
		if(questionElementsFadeTweener!=null)
		{
			foreach(TweenColor tween in questionElementsFadeTweener)
			{
				tween.duration=1.0f;
			}
		}
		
		// Draws without repetition from a copy of allAssets: with 12 assets and assetsPerGame 10
		// the session gets 10 distinct assets in random order.
		if(allAssets.Count>0)
		{
			int amount = allAssets.Count;
			if(amount>assetsPerGame)
			{
				amount=assetsPerGame;
			}
			gameAssets=new MagicNumberAsset[amount];
			List<MagicNumberAsset> choicesList = new List<MagicNumberAsset>(allAssets);
			for(int i=0;i<amount;i++)
			{
				int r= Random.Range(0,choicesList.Count);
				gameAssets[i]=choicesList[r];
				choicesList.RemoveAt(r);
			}
		}
		
		if(gameAssets.Length>0)
		{
			if(displayHelp)
			{
				startGameSession();
			}else{
				Invoke("startGameSession",1.0f);
			}
		}
	}
	
	private void startGameSession()
	{
		currentAssetIndex=0;
		populate(gameAssets[currentAssetIndex]);
		outOfTimeCollider.SetActive(true);
		finishGameObject.SetActive(false);
		timerRunning=false;
		Debug.Log("timer running = false");
		changingQuestion=false;
		Debug.Log("changing question = false");
		answerCounterRight=0;
		counterRightLabel.text=answerCounterRight.ToString("00");
		answerCounterWrong=0;
		counterWrongLabel.text=answerCounterWrong.ToString("00");
		
		answeredQuestions=new Dictionary<int, bool>();
		
		countdownIndex=startCoundown;
		remainingTime=startTime;
		timerLabel.text=Mathf.FloorToInt(remainingTime/60).ToString("00")+":"+(remainingTime%60).ToString("00");
		timerNeedle.localRotation=Quaternion.identity;
		
		// The tutorial question replaces the first one on screen while currentAssetIndex stays 0,
		// so after help nextQuestion steps on from index 0, which is reached again only by
		// wrapping round.
		if(isIpad && displayHelp)
		{
			populate(tutoAsset);
			Invoke("launchHelp",1.0f);
		}else{
			displayHelp=false;
			Debug.Log("display help = false");
			Invoke ("countdown",2.0f);
			countDownSound.Invoke("playAsFx",2.0f);
		}
	}
	
	private void launchHelp()
	{
		outOfTimeCollider.SetActive(false);
		helpObject.SetActive(true);
	}
	
	public void helpIsDone()
	{
		helpObject.SetActive(false);
		outOfTimeCollider.SetActive(true);
		displayHelp=false;
		Debug.Log("display help = false");
		Invoke ("countdown",2.0f);		
		countDownSound.Invoke("playAsFx",2.0f);
	}
	
	/// <summary>
	/// Shows the number and re-arms every 0.7 seconds; with startCoundown 3 it shows 3, 2, 1 and
	/// the clock starts on the call showing 1, when the index reaches 0.
	/// </summary>
	private void countdown()
	{
		countdownLabel.text=countdownIndex.ToString();
		countdownIndex--;
		countdownLabel.SendMessage("ResetToBeginning");
		countdownLabel.SendMessage("PlayForward");
		if(countdownIndex>0)
		{
			Invoke ("countdown",0.70f);
		}else{
			outOfTimeCollider.SetActive(false);
			// A pause taken during the countdown holds the clock until it is lifted.
			timerRunning=!isPaused;
			Debug.Log("timer running = "+timerRunning);
		}
	}
	
	/// <summary>
	/// Toggles the clock; it will not restart during help or once time has run out.
	/// </summary>
	public void stopTime()
	{
		if(timerRunning)
		{
			timerRunning=false;
			Debug.Log("timer running = false");
		}else{
			if(!displayHelp)
			{
				if(remainingTime>0)
				{
					timerRunning=true;
					Debug.Log("timer running = true");
				}
			}
		}
	}
	
	public void pauseGame()
	{
		// The timer is toggled only once the countdown is over; a pause taken before that is
		// picked up by countdown itself.
		if(countdownIndex<=0)
		{
			stopTime();
		}
		isPaused=!isPaused;
		Debug.Log("pause game "+isPaused);
	}

	// Update is called once per frame
	void Update () {
		if(timerRunning)
		{
			remainingTime-=Time.deltaTime;
			timerLabel.text=Mathf.FloorToInt(remainingTime/60).ToString("00")+":"+(Mathf.FloorToInt(remainingTime)%60).ToString("00");
			// The needle goes from 360 degrees at the start to 0 at the end; with startTime 60 and
			// 15 seconds left it sits at 90 degrees.
			timerNeedle.localRotation=Quaternion.AngleAxis(remainingTime*360/startTime,Vector3.forward);
			// nextQuestion sets remainingTime to 0 once all questions are right, so the next
			// running frame drops below zero and ends the session here.
			if(remainingTime<0)
			{
				timerLabel.text="00:00";
				timerNeedle.localRotation=Quaternion.identity;
				outOfTimeCollider.SetActive(true);
				finishGameObject.SetActive(true);
				endScore();
				timerRunning=false;
				Debug.Log("timer running = false");
			}
		}
	}
	
	/// <summary>
	/// Stored bests default to 0 when absent. A new best needs more right answers, or as many in
	/// fewer tries: a stored 8 right in 12 tries is beaten by 8 right in 10.
	/// </summary>
	private void endScore()
	{
		string prefLabelRight="MagicNumberBestRightScore";
		string prefLabelTotal="MagicNumberBestTotalScore";
		int loadedRight=0;
		if(ES2.Exists(prefLabelRight))
		{
			loadedRight=ES2.Load<int>(prefLabelRight);
		}
		int loadedTotal=0;
		if(ES2.Exists(prefLabelTotal))
		{
			loadedTotal=ES2.Load<int>(prefLabelTotal);
		}
		int totalTries = answerCounterRight+answerCounterWrong;
		previousBestRightLabel.text=loadedRight.ToString("0");
		previousBestTotalLabel.text=loadedTotal.ToString("0");
		scoreDone=0;
		counterRightLabel.GetComponent<LabelIncrementDisplay>().startIncrement(answerCounterRight,displayStars);
		// This label counts up to all tries, not just wrong ones; both animations call
		// displayStars when done.
		counterWrongLabel.GetComponent<LabelIncrementDisplay>().startIncrement(totalTries,displayStars);
		if(answerCounterRight>loadedRight || (answerCounterRight==loadedRight && totalTries<loadedTotal))
		{
			newBestScoreObject.SetActive(true);
			ES2.Save(answerCounterRight,prefLabelRight);
			ES2.Save(totalTries,prefLabelTotal);
		}else{
			newBestScoreObject.SetActive(false);
		}
		starHandler.reset();
	}
	
	/// <summary>
	/// Acts on the second call, once both labels are done: no stars below 5 right, else one, plus
	/// one at 15 or more right and one when over half the tries were right; 6 right and 4 wrong
	/// gives 60% and two stars.
	/// </summary>
	private void displayStars()
	{
		scoreDone++;
		if(scoreDone==2)
		{
			int amount=0;
			if(answerCounterRight>=5)
			{
				amount++;
				if(answerCounterRight>=15)
				{
					amount++;
				}
				if((float)answerCounterRight/(float)(answerCounterRight+answerCounterWrong)>.5f)
				{
					amount++;
				}
			}
			starHandler.startStarAnimation(amount);
		}
	}
	
	/// <summary>
	/// A right answer is recorded and faded forward as counted; a wrong one adds to the wrong count
	/// and fades forward unrecorded, so that question returns later. During help a wrong answer has
	/// no effect beyond returning false.
	/// </summary>
	public bool answerWithValue(int _value)
	{
		bool result = _value==currentAsset.CorrectAnswer;
		bool tutorial = displayHelp;
		if(result)
		{
			// During help a right answer only ends the tutorial and is neither recorded nor
			// scored, so the session's counters start clean.
			if(displayHelp)
			{
				helpIsDone();
			}else{
				answeredQuestions.Add(currentAssetIndex,true);
			}
			feedbackGoodObject.SendMessage("Toggle");
			soundGood.playAsFx();
			changingQuestion=true;
			Debug.Log("changing question = true");
			// tutorial was read before helpIsDone cleared displayHelp, so the tutorial answer
			// moves on without being counted as right.
			StartCoroutine(fadeToNextQuestion(tutorial));
		}else{
			if(!displayHelp)
			{
				answerCounterWrong++;
				feedbackBadObject.SendMessage("Toggle");
				soundBad.playAsFx();
				changingQuestion=true;
				Debug.Log("changing question = true");
				StartCoroutine(fadeToNextQuestion(true));
			}
		}
		return result;
	}
	
	/// <summary>
	/// Each button submits the proposition at its position, so propositionList needs at least four
	/// entries.
	/// </summary>
	public void OnAnswerButton1()
	{
		answerWithValue(currentAsset.propositionList[0]);
	}
	public void OnAnswerButton2()
	{
		answerWithValue(currentAsset.propositionList[1]);
	}
	public void OnAnswerButton3()
	{
		answerWithValue(currentAsset.propositionList[2]);
	}
	public void OnAnswerButton4()
	{
		answerWithValue(currentAsset.propositionList[3]);
	}
	
	/// <summary>
	/// Skips without recording the question or changing either counter.
	/// </summary>
	public void OnNextQuestion()
	{
		if(displayHelp)
		{
			return;
		}
		changingQuestion=true;
		Debug.Log("changing question = true");
		StartCoroutine(fadeToNextQuestion(true));
	}
	
	private IEnumerator fadeToNextQuestion(bool _countAsDefeat)
	{
		questionFadeTweener.Toggle();
		if(questionElementsFadeTweener!=null)
		{
			foreach(TweenColor tween in questionElementsFadeTweener)
			{
				tween.Toggle();
			}
		}
		yield return new WaitForSeconds(fadeDelay);
		nextQuestion(_countAsDefeat);
		changingQuestion=false;
		Debug.Log("changing question = false");
	}
	
		
	/// <summary>
	/// Each right answer outside help is recorded in answerWithValue and counted here, so while the
	/// count is below gameAssets.Length an unrecorded index exists and the forward search, wrapping
	/// at the end, stops. At index 2 of 3 with 0 and 2 recorded, it goes to 0 and then 1.
	/// </summary>
	public void nextQuestion(bool _countAsDefeat)
	{
		if(!_countAsDefeat)
		{
			answerCounterRight++;
			if(answerCounterRight==gameAssets.Length)
			{
				remainingTime=0;
				return;
			}
		}
		bool hasFoundAnUnanswered=false;
		while(!hasFoundAnUnanswered)
		{
			currentAssetIndex++;
			if(currentAssetIndex>=gameAssets.Length)
			{
				currentAssetIndex=0;
			}
			hasFoundAnUnanswered=!answeredQuestions.ContainsKey(currentAssetIndex);
		}
		
		populate(gameAssets[currentAssetIndex]);
	}
	
	/// <summary>
	/// Walks back to the previous unrecorded question, wrapping to the last index; counters are
	/// untouched.
	/// </summary>
	public void OnPreviousQuestion()
	{
		if(displayHelp)
		{
			return;
		}
		changingQuestion=true;
		Debug.Log("changing question = true");
		StartCoroutine(fadeToPreviousQuestion(true));
	}
	
	private IEnumerator fadeToPreviousQuestion(bool _countAsDefeat)
	{
		questionFadeTweener.Toggle();
		if(questionElementsFadeTweener!=null)
		{
			foreach(TweenColor tween in questionElementsFadeTweener)
			{
				tween.Toggle();
			}
		}
		yield return new WaitForSeconds(fadeDelay);
		previousQuestion(_countAsDefeat);
		changingQuestion=false;
		Debug.Log("changing question = false");
	}
	
	public void previousQuestion(bool _countAsDefeat)
	{
		bool hasFoundAnUnanswered=false;
		while(!hasFoundAnUnanswered)
		{
			currentAssetIndex--;
			if(currentAssetIndex<0)
			{
				currentAssetIndex=gameAssets.Length-1;
			}
			hasFoundAnUnanswered=!answeredQuestions.ContainsKey(currentAssetIndex);
		}
		populate(gameAssets[currentAssetIndex]);
	}
	
	/// <summary>
	/// The question text comes from the localisation tag, not defaultQuestionText, and goes to
	/// every question label; answer labels are only filled off iPad.
	/// </summary>
	public void populate(MagicNumberAsset _asset)
	{
		currentAsset=_asset;
		string question= currentAsset.questionLocalisationTag;
		question = DataManager.GetInstance().getLocalizationManager().GetText(question);
		
		for(int i=0;i<questionLabels.Length;i++)
		{
			questionLabels[i].text=question;
		}
			
		questionPicture.mainTexture=currentAsset.questionPicture;
		
		if(!isIpad)
		{
			for(int i=0;i<answerCount;i++)
			{
				answerButtonLabels[i].text = currentAsset.propositionList[i].ToString();
			}
		}
	}
	
	
}
