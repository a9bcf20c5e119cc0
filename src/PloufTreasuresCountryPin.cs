using UnityEngine;

/// <summary>
/// Map pin for one level; its state is locked, new (unlocked but not yet completed) or achieved.
/// </summary>
public class PloufTreasuresCountryPin : MonoBehaviour {
    /// <summary>
    /// Name of the level scene
    /// </summary>
    public string levelName;
    /// <summary>
    /// Name of the next level that would be unlock on completion with a min score
    /// </summary>
    [SerializeField]
    private string nextLevelToUnlock;
    /// <summary>
    /// Object that animate to star to show results
    /// </summary>
    [SerializeField]
    private StarHandler starHandler;
    [SerializeField]
    private DrawCurve pathToNextLevel;

    [SerializeField]
    private TweenAlpha fadeFeedback;
    /// <summary>
    /// Looping tween only runs for an unlocked level that has not been completed.
    /// </summary>
    [SerializeField]
    /// <summary>
    /// Game objec that loop when the level is new-unplayed
    /// </summary>
    private TweenPosition gettingAttentionLoop;
    [SerializeField]
    private UISprite pinSprite;
    /// <summary>
    /// Objects showed in the opened folder
    /// </summary>
    [SerializeField]
    private GameObject countrySubContainer;
    /// <summary>
    /// this object need to be activated for LabelTimeDisplay
    /// </summary>
    [SerializeField]
    private GameObject timerContainer;

    [SerializeField]
    private GameObject buttonLock;
    [SerializeField]
    private GameObject buttonAvailable;
    [SerializeField]
    private GameObject buttonRetry;

    //states
    private bool isLocked = false;
    private bool isNew = false;
    private int bestObjectCounter = 0;
    private int bestTime=0;


    //colors
    private Color lockedPinColor;
    private Color unlockedPinColor;
    private Color achievedPinColor;

    #region getter

    public string LevelName
    {
        get { return levelName; }
    }

    public string NextLevelName
    {
        get { return nextLevelToUnlock; }
    }

    public int BestAnswerCount
    {
        get { return bestObjectCounter; }
    }

    public int BestAnswerTime
    {
        get { return bestTime; }
    }
    #endregion

    private void Awake()
    {
        lockedPinColor = new Color(0.94f, 0.22f, 0.22f);
        unlockedPinColor = new Color(0.94f, 0.53f, 0.2f);
        achievedPinColor = new Color(0.28f, 0.9f, 0.22f);

        // Starts locked and new until the manager loads saved data into it.
        SetData(true, true, 0, 0);
    }

    /// <summary>
    /// Open the pin to see animation and start game
    /// </summary>
    public void OnOpen()
    {
        gettingAttentionLoop.enabled = false;
        countrySubContainer.SetActive(true);
		PloufTreasuresGameManager.Instance.SelectedCountry=this;
    }

    /// <summary>
    ///  Close the pin to reset states
    /// </summary>
    public void OnClose()
    {
		// Restores the attention loop only for unlocked, not yet completed levels.
		gettingAttentionLoop.enabled = isNew&&!isLocked;
        countrySubContainer.SetActive(false);
    }
    public void OnHide(float _duration)
    {
        fadeFeedback.duration = _duration;
        fadeFeedback.PlayReverse();
        // Deactivation waits 10% longer than the fade so the tween can finish first; OnShow
        // cancels it if the pin returns.
        Invoke("Desactivate", _duration*1.1f);
    }

    public void OnShow(float _duration)
    {
        CancelInvoke("Desactivate");
        gameObject.SetActive(true);
        fadeFeedback.duration = _duration;
        fadeFeedback.PlayForward();
    }

    private void Desactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The best time is in whole seconds; a new unlocked pin opens itself and becomes the selected
    /// country.
    /// </summary>
    public void SetData(bool _locked, bool _new, int _bestObjectCounter,int _bestTime)
    {
        isLocked = _locked;
        isNew = _new;
        bestObjectCounter = _bestObjectCounter;
        bestTime = _bestTime;

        buttonLock.SetActive(isLocked);
        buttonAvailable.SetActive(!isLocked&&isNew);
        buttonRetry.SetActive(!isLocked && !isNew);

        gettingAttentionLoop.enabled = isNew && !isLocked;

        // show path to next level if unlock and get a star
        if (pathToNextLevel != null && !isLocked && !isNew)
            pathToNextLevel.showPoints();
        else if(pathToNextLevel != null)
            pathToNextLevel.hidePoints();
        
        // change color of pin
        if (isNew&&!isLocked)
        {
            // Opening also registers this pin as the manager's selection, which closes the
            // previously selected pin.
            OnOpen();
            // Setting color overwrites alpha, so the current fade alpha is kept and restored.
            float alpha = pinSprite.alpha;
            pinSprite.color = unlockedPinColor;
            pinSprite.alpha = alpha;
        }
        else if (!isLocked && !isNew)
        {
            timerContainer.SetActive(true);
            float alpha =  pinSprite.alpha; 
            pinSprite.color = achievedPinColor;
            pinSprite.alpha = alpha;
        }else{
            float alpha =  pinSprite.alpha; 
            pinSprite.color = lockedPinColor;
            pinSprite.alpha = alpha;
        }
        // The manager may not exist yet when Awake runs, so stars are set only once it does.
        if(PloufTreasuresGameManager.Instance){
        int nbStars = PloufTreasuresGameManager.Instance.computeNbStars(_bestObjectCounter, _bestTime);
        
        switch (nbStars)
        {
            case 0:
                starHandler.setStars(0);
                break;
            case 1:
                starHandler.setStars(1);
                break;
            case 2:
                starHandler.setStars(2);
                break;
            // Any count above 2 shows three stars.
            default:
                starHandler.setStars(3);
                break;
        }
		}
    }
}
