/*
 * Runs the hidden-object game: the map of level pins, level loading, the countdown and play clock,
 * scoring, saving and spam detection. One instance is published through Instance for pins and
 * hidden objects. OnStartLevel starts the music, then init resets and loadLevelObjects loads the
 * chosen level scene additively and picks the objects to find. startGameSession then runs a
 * countdown before the clock starts. Hidden objects report touches through validateObject. The
 * game ends when all objects are found or time runs out, and endScore saves the result and
 * animates the score and stars. Progress is stored with ES2 under keys built from the level name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SerializeField]
public class PloufTreasuresGameManager : MonoBehaviour {

    private static PloufTreasuresGameManager m_instance;

    /// <summary>
    /// True whenever the clock is not running, as before the countdown ends or after the game ends,
    /// or while paused.
    /// </summary>
    public bool DoNotTouch
    {
        get
        {
            return (!timerRunning || isPaused);
        }
    }

    #region singletonAccess
    public static PloufTreasuresGameManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    #endregion

    #region levelAccess

    private PloufTreasuresCountryPin selectedCountry;
    [SerializeField]
    private PloufTreasuresCountryPin[] allCountries;
    [SerializeField]
    private string firstUnlockedLevelName;

    public PloufTreasuresCountryPin SelectedCountry
    {
        get { return selectedCountry; }
        // Switching to a different pin closes the open one; setting the same pin again leaves it
        // open.
        set { if (selectedCountry != null&&selectedCountry!=value) selectedCountry.OnClose(); 
		selectedCountry = value; }
    }
    #endregion
    #region fx

    [SerializeField]
	private SoundLaunch startLevelFx;
    [SerializeField]
    private SoundLaunch goodFeedbackFx;
    [SerializeField]
	private SoundLaunch spamFx;

    [SerializeField]
    private SoundLaunch mapAmbiant;
    [SerializeField]
    private SoundLaunch ingameAmbiant;
    [SerializeField]
	private AudioClip[] ingameTracks;
    /// <summary>
    /// Last ingame track index, -1 before any, so the next pick can differ.
    /// </summary>
    private int lastTrackIndex;

    #endregion

    #region Gameplay

    //game timer
    private int countdownIndex;
    private float remainingTime;
    private bool isPaused;
    private bool timerRunning;
    [SerializeField]
    private int startCoundown;
    [SerializeField]
    private float startTime;
    [SerializeField]UILabel countdownLabel;
    [SerializeField]
    private SoundLaunch countDownSound;
    [SerializeField]
    private UILabel timerLabel;
    [SerializeField]
    private Transform timerNeedle;
    [SerializeField]
    private GameObject outOfTimeCollider;
    [SerializeField]
    private GameObject newBestScoreObject;

    //game panel
    [SerializeField]GameObject ingamePanel;
    [SerializeField]GameObject endGamePanel;
    [SerializeField]GameObject selectionMenuPanel;

    // counter of target
    [SerializeField]
    private int numberOfObjects;
    private int numberThird;
    private int indexObjects;

    //number of right score to get to unlock next level
    [SerializeField]
    private int minNumberOfObjectsToUnlockLevel;

    // level selection and loading
    [SerializeField]
    private Transform levelContainer;
    private PloufTreasuresLevel loadedLevel;

	//all the object to find
	private List<PloufTreasuresHiddenObject> allObjects;
	private Dictionary<PloufTreasuresHiddenObject,UILabel> hiddenObjects;
    [SerializeField]
    private UILabel[] objectLabels;


	// spam
	[SerializeField]
    private AntiSpamController spamControl;
    [SerializeField]
    private int spamClickNumber;
    [SerializeField]
    private float spamTimeInterval;
    /// <summary>
    /// Ring buffer of ages, in seconds, of the last spamClickNumber finished touches.
    /// </summary>
    private float[] spamCounter;
	private int spamCounterIndex;

    



    //score timer
    private int answerCounter;
    private int answerTime;
    private int bestAnswerCount;
    private int bestAnswerTime;

    [SerializeField]
    private UILabel answerTimeLabel;
    [SerializeField]
    private UILabel answerCounterLabel;
    [SerializeField]
    private UILabel totalCounterLabel;


    [SerializeField]
    private UILabel previousBestTimeLabel;
    [SerializeField]
    private UILabel previousBestRightLabel;
    [SerializeField]
    private UILabel previousBestTotalLabel;

    [SerializeField]
    StarHandler starHandler;

    private int scoreDone;
    #endregion

    #region system

    void Awake()
    {
        m_instance = this;
        loadedLevel = null;
    }

    void OnDestroy()
    {
        if (m_instance == this)
            m_instance = null;
    }

    void Start () {
        isPaused = false;
		lastTrackIndex = -1;
        reset();
    }
    #endregion


    #region life cycle

    /// <summary>
    /// Returns to the map. It unpauses, stops the clock, hides the anti-spam overlay, destroys any
    /// loaded level and reloads every pin's saved state.
    /// </summary>
    public void reset()
    {
        if (isPaused)
        {
            pauseGame();
        }
        timerRunning = false;

        spamControl.disableAntiSpam();


        if (loadedLevel != null)
        {
            Destroy(loadedLevel.gameObject);
            loadedLevel = null;
            allObjects = null;
            hiddenObjects = null;
        }

        foreach (PloufTreasuresCountryPin country in allCountries)
        {
            loadLevelData(country);
        }

        selectionMenuPanel.SetActive(true);
        ingamePanel.SetActive(false);
        endGamePanel.SetActive(false);
        outOfTimeCollider.SetActive(false);
    }

    public void loadLevelData(PloufTreasuresCountryPin _level)
    {
        string levelname = _level.LevelName;

        // Without saved data, only firstUnlockedLevelName starts unlocked and every level starts
        // new. Best count and time are read only when the level's "new" key exists.
        bool locked =! levelname.Equals(firstUnlockedLevelName);
        bool newOne = true;
        bestAnswerCount = 0;
        bestAnswerTime = 0;

        if (ES2.Exists(levelname + "locked"))
        {
            locked = ES2.Load<bool>(levelname + "locked");
            Debug.Log(levelname + " locked ? " + locked);
        }

        if (ES2.Exists(levelname + "new"))
        {
            newOne = ES2.Load<bool>(levelname + "new");
            bestAnswerCount = ES2.Load<int>(levelname + "bestCount");
            bestAnswerTime = ES2.Load<int>(levelname + "bestTime");
        }
        _level.SetData(locked, newOne, bestAnswerCount,bestAnswerTime);
    }

    private void saveSelectedLevel()
    {
        Debug.Log("save level data under " + selectedCountry.LevelName);
        bestAnswerCount = selectedCountry.BestAnswerCount;
        bestAnswerTime = selectedCountry.BestAnswerTime;

        // A result is a new best when it finds more objects, or the same number faster; 7 objects
        // in 80 s beats a stored 7 in 95 s.
        if (answerCounter > bestAnswerCount||(answerCounter==bestAnswerCount&&answerTime<bestAnswerTime))
        {
			newBestScoreObject.SetActive(true);
            Debug.Log(answerCounter + " vs " + bestAnswerCount);
            ES2.Save(answerCounter, selectedCountry.LevelName + "bestCount");
            ES2.Save(answerTime, selectedCountry.LevelName + "bestTime");
            // Both branches mark the pin unlocked and played.
            selectedCountry.SetData(false, false, answerCounter,answerTime);
        }else{
			newBestScoreObject.SetActive(false);
			selectedCountry.SetData(false, false, bestAnswerCount,bestAnswerTime);
		}

        // Reaching the threshold unlocks the next level and writes this level's "new" key, which
        // loadLevelData needs before it reads the best scores.
        if (answerCounter >= minNumberOfObjectsToUnlockLevel)
        {
            Debug.Log("unlock " + selectedCountry.NextLevelName);
            ES2.Save(false, selectedCountry.NextLevelName + "locked");
            ES2.Save(false, selectedCountry.LevelName + "new");
        }
    }

    public void OnStartLevel()
    {
       
        startLevelFx.playAsFx();
		// With several tracks, draws until the index differs from the last, so a track never plays
		// twice in a row. With -1 stored, the first pick takes any track.
		if(ingameTracks.Length>1){
			int idTrack=lastTrackIndex;
			while(idTrack==lastTrackIndex){
				idTrack=UnityEngine.Random.Range(0,ingameTracks.Length);
			}
			lastTrackIndex=idTrack;
			ingameAmbiant.setClip(ingameTracks[lastTrackIndex]);
		}else if(ingameTracks.Length==1){
			ingameAmbiant.setClip(ingameTracks[0]);
		}
        ingameAmbiant.playAsAmbiantWithFade();
        SceneTransitionManager.instance.showFadeOnly();
        init(selectedCountry);
		spamInit ();
    }

    public void init(PloufTreasuresCountryPin _country)
    {
        // The reset runs at 0.5 s, and the coroutine resets again after its own 0.5 s wait before
        // loading.
        Invoke("reset",0.5f);
        StartCoroutine(loadLevelObjects(_country));
    }

    public void OnBackToMap()
    {
        mapAmbiant.playAsAmbiantWithFade();
        SceneTransitionManager.instance.showFadeOnly();
        Invoke("reset", 0.5f);
    }

	/// <summary>
	/// Fills every slot with spamTimeInterval. The next frame's aging pushes each slot past the
	/// interval, so spam needs a fresh burst of touches.
	/// </summary>
	private void spamInit(){
		spamCounter=new float[spamClickNumber];
		for(int i=0;i<spamClickNumber;i++){
			spamCounter[i]=spamTimeInterval;
		}
		spamCounterIndex=0;
	}

    private IEnumerator loadLevelObjects(PloufTreasuresCountryPin _country)
    {
        yield return new WaitForSeconds(0.5f);
        reset();
        selectedCountry = _country;

        // FindObjectOfType then takes the PloufTreasuresLevel from the loaded scene, which is
        // moved under levelContainer at unit scale.
        yield return Application.LoadLevelAdditiveAsync(selectedCountry.levelName);
        loadedLevel = FindObjectOfType<PloufTreasuresLevel>();
        loadedLevel.transform.parent = levelContainer;
        loadedLevel.transform.localScale = Vector3.one;

        allObjects = new List<PloufTreasuresHiddenObject>();
        hiddenObjects = new Dictionary<PloufTreasuresHiddenObject, UILabel>();
        PloufTreasuresHiddenObject[] container = loadedLevel.GetComponentsInChildren<PloufTreasuresHiddenObject>();
        foreach (PloufTreasuresHiddenObject obj in container)
        {
            allObjects.Add(obj);
        }

        
        // Only the first third of the picked objects starts visible and touchable; the rest have
        // their collider off and their label hidden until validateObject reveals them. For
        // example, 10 objects give a third of 3, so indices 0 to 2 show.
        numberThird = numberOfObjects /3;
        indexObjects = 0;


		for (int i = 0; i < numberOfObjects; i++)
		{
            if (allObjects.Count < 1)
            {
                break;
            }
            int rdid = UnityEngine.Random.Range(0, allObjects.Count);
			PloufTreasuresHiddenObject tempObject = allObjects[rdid];
            allObjects.RemoveAt(rdid);
            // objectLabels must hold at least numberOfObjects entries; each picked object is
            // paired with the label at its index.
            hiddenObjects.Add(tempObject, objectLabels[i]);
			objectLabels[i].text=DataManager.GetInstance().getLocalizationManager().GetText(tempObject.getName());
            if (i >= numberThird)
            {
                tempObject.GetComponent<Collider>().enabled = false;
                objectLabels[i].alpha = 0;
            }
		}

        startGameSession();
    }

    #endregion

    #region ingame

    private void startGameSession()
    {
        outOfTimeCollider.SetActive(true);
        selectionMenuPanel.SetActive(false);
        ingamePanel.SetActive(true);
        endGamePanel.SetActive(false);

        timerRunning = false;
        answerCounter = 0;
        answerCounterLabel.text = answerCounter.ToString("00");

        answerTime = 3600;
        answerTimeLabel.text = answerTime.ToString("00");

        totalCounterLabel.text = numberOfObjects.ToString("00");
        for (int i = 0; i < objectLabels.Length; i++)
        {
            float alpha = objectLabels[i].alpha;
            objectLabels[i].SendMessage("ResetToBeginning");
            objectLabels[i].alpha = alpha;
        }
        countdownIndex = startCoundown;
        remainingTime = startTime;
        timerLabel.text = Mathf.FloorToInt(remainingTime / 60.0f).ToString("00") + ":" + (remainingTime % 60.0f).ToString("00");
        timerNeedle.localRotation = Quaternion.identity;

        countDownSound.Invoke("playAsFx", 2);
        
        Invoke("countdown", 2);
    }

    /// <summary>
    /// Shows countdownIndex, then decrements it, once a second. With startCoundown 3 the label
    /// shows 3, 2 and 1, and the clock starts on the call that shows 1.
    /// </summary>
    private void countdown()
    {
        countdownLabel.text = countdownIndex.ToString();
        countdownIndex--;
        countdownLabel.SendMessage("ResetToBeginning");
        countdownLabel.SendMessage("PlayForward");
        if (countdownIndex > 0)
        {
            Invoke("countdown", 1);
        }
        else
        {
            outOfTimeCollider.SetActive(false);
            // A pause taken during the countdown holds the clock until it is lifted.
            timerRunning = !isPaused; 
        }
    }

    /// <summary>
    /// Toggles the clock, but never restarts it once remainingTime has run out.
    /// </summary>
    public void stopTime()
    {
        if (timerRunning)
        {
            timerRunning = false;
        }
        else if (remainingTime > 0)
        {
            timerRunning = true;
        }
    }

	public void pauseGame(){
        // The timer is toggled only once the countdown is over; a pause taken before that is
        // picked up by countdown itself.
        if (countdownIndex <= 0)
        {
            stopTime();
        }
        isPaused = !isPaused;
        Debug.Log("pause game " + isPaused);
	}

    void Update()
    {

        

		if(spamCounter!=null&&spamCounter.Length>0){
			for (int i = 0; i < spamClickNumber; i++)
			{
				spamCounter[i] += UnityEngine.Time.deltaTime;
			}
		}
		if (timerRunning)
		{
			foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
			{
                if (touch.phase == TouchPhase.Ended)
                {
                    // Each finished touch overwrites the oldest slot with age 0.
                    spamCounter[spamCounterIndex] = 0;
                    spamCounterIndex = (spamCounterIndex + 1) % spamClickNumber;
                }
			}


			// Spam is all spamClickNumber recorded touches being no older than spamTimeInterval,
			// for example 5 taps within 1 s. The buffer is then refilled.
			bool spamValideted=true;
			for(int i=0;i<spamClickNumber;i++){
				if(spamCounter[i]>spamTimeInterval){
					spamValideted=false;
					break;
				}
			}
			if(spamValideted){
				spamFx.playAsFx();
				spamControl.enableAntiSpam();
				spamInit();
			}



			remainingTime -= UnityEngine.Time.deltaTime;
			string displayTimeMinutes   = (UnityEngine.Mathf.FloorToInt(remainingTime / 60.0f)).ToString("00");
			// For example, 75.4 seconds shows 01:15.
			string displayTimeSeconds  = (UnityEngine.Mathf.FloorToInt(remainingTime) % 60).ToString("00");

			timerLabel.text = displayTimeMinutes + ":" + displayTimeSeconds;
			// The needle turns in proportion to time left: a full turn at start, 180 degrees when
			// half of startTime remains.
			timerNeedle.localRotation = Quaternion.AngleAxis(remainingTime * 360 / startTime, Vector3.forward);


			if (remainingTime < 0)
			{
                timerLabel.text = "00:00";
                timerNeedle.localRotation = Quaternion.identity;
                outOfTimeCollider.SetActive(true);
                // A timed-out game records the full startTime, which computeNbStars never rewards
                // with a time star.
                answerTime = Mathf.RoundToInt(startTime);
				timerRunning = false;
				SceneTransitionManager.instance.showFadeOnly();
                Invoke("endScore", 1);
			}
		}
    }

    /// <summary>
    /// Returns false for objects not among those to find or already found, since found ones are
    /// removed from hiddenObjects.
    /// </summary>
    public bool validateObject(PloufTreasuresHiddenObject _testObject)
    {

		if (hiddenObjects.ContainsKey(_testObject))
		{
			answerCounter ++;
            goodFeedbackFx.playAsFx(0.5f);

			hiddenObjects[_testObject].SendMessage("PlayForward");
			hiddenObjects.Remove(_testObject);
			// Finding the last object stops the clock and ends the game. Otherwise, once the count
			// reaches indexObjects, the next third is revealed. With 10 objects and a third of 3,
			// the first find re-reveals indices 0 to 2 and moves indexObjects to 3; finds 3, 6 and
			// 9 then reveal indices 3 to 5, 6 to 8, and 9.
			if (answerCounter >= numberOfObjects)
			{
                timerRunning = false;
                // Elapsed play time rounded down: a 120 s start with 37.6 s left gives 82.
                answerTime = Mathf.FloorToInt(startTime-remainingTime);
                SceneTransitionManager.instance.Invoke("showFadeOnly", 1);
				Invoke("endScore", 2.0f);
			}
            else if (answerCounter >= indexObjects)
            {
                // Stops at the last listed object when a third would go past it.
                for (int i = indexObjects; i < indexObjects+numberThird && i < numberOfObjects;i++)
                {
                    foreach (KeyValuePair<PloufTreasuresHiddenObject, UILabel> entry in hiddenObjects)
                    {
                        if (entry.Value == objectLabels[i])
                        {
                            entry.Key.GetComponent<Collider>().enabled = true;
                            break;
                        }
                    }
                    objectLabels[i].alpha = 1;
                }
                indexObjects += numberThird;
            }
			return true;
		}
		return false;
    }


    /// <summary>
    /// saveSelectedLevel must run before the previous-best labels are set, because it loads the
    /// stored best into bestAnswerCount and bestAnswerTime.
    /// </summary>
    private void endScore()
    {
        selectionMenuPanel.SetActive(false);
		spamControl.disableAntiSpam();
        endGamePanel.SetActive(true);

        Debug.Log("save level");
        saveSelectedLevel();

        previousBestRightLabel.text = bestAnswerCount.ToString("0");
        previousBestTotalLabel.text = numberOfObjects.ToString("0");
        int seconds = bestAnswerTime % 60;
        int minute = bestAnswerTime / 60;
        // The "00:" format puts a literal colon after the minutes, so 125 s shows 02:05.
        previousBestTimeLabel.text = minute.ToString("00:") + seconds.ToString("00");

        scoreDone = 0;
        // Each of the three counters calls displayStars when done, and the stars start after the
        // third.
        answerCounterLabel.GetComponent<LabelIncrementDisplay>().startIncrement(answerCounter, displayStars);
        totalCounterLabel.GetComponent<LabelIncrementDisplay>().startIncrement(numberOfObjects, displayStars);
        
        // The time is packed as seconds plus 100 times minutes, so its last two digits are
        // seconds: 125 s becomes 205.
        seconds = answerTime % 60;
        minute = answerTime / 60;
        // bad way to make it happened since we can't put format varaible with float value 
        answerTimeLabel.GetComponent<LabelIncrementDisplay>().startIncrement(seconds+100*minute, displayStars);

        starHandler.reset();
    }

    private void displayStars()
    {
        scoreDone++;
        if (scoreDone == 3)
        {
            // result
            int nbStars = computeNbStars(answerCounter, answerTime);

            starHandler.startStarAnimation(nbStars);
        }
    }

    /// <summary>
    /// No star below minNumberOfObjectsToUnlockLevel, one for reaching it, one more for a time
    /// under startTime and another for a time under half of it. With startTime 120, 70 s earns 2
    /// stars and 50 s earns 3.
    /// </summary>
    public int computeNbStars(int _counter, float _time)
    {
        int nbStars = 0;
        if (_counter >= minNumberOfObjectsToUnlockLevel)
        {
            nbStars++;

            if (_time < startTime)
            {
                nbStars++;
            }
            if (_time < startTime * 0.5f)
            {
                nbStars++;
            }
        }
        return nbStars;
    }
    #endregion
}
