/*
 * Runs a repeat-the-notes round: after a countdown, a random note is added to a sequence, the
 * sequence is played back through the notes, and then the player's taps are checked against it in
 * order. All timing is chained through Invoke calls, and the shared flag m_isListening decides
 * whether taps are accepted. init starts a round and is reused by replay. A completed sequence
 * sets the score to its length and schedules the next note. A wrong note schedules endScore, which
 * animates the score counters, saves a new best score and awards stars once both counters report
 * back.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimonGameManager : MonoBehaviour {


    #region fields

    /// <summary>
    /// Seconds between two played-back notes; the first note of each playback waits three times
    /// this (1.5 s at the default).
    /// </summary>
    [SerializeField]
    float delayBetweenNotes = 0.5f;
    /// <summary>
    /// Seconds between completing a sequence and the playback of the next, one-note-longer
    /// sequence.
    /// </summary>
    [SerializeField]
    float delayAfterNewNote = 3.0f;

    /// <summary>
    /// Easy Save key under which the best score is stored and loaded.
    /// </summary>
    private const string bestScoreTag = "PloufMusical_bestScore";
    static private SimonGameManager m_instance;

    #endregion

    #region properties
    

    public bool IsListening
    {
        get {
            return m_isListening;
        }
    }

    #endregion

    #region singleton
    void Awake()
    {
        m_instance = this;
        ploufAnimator.gameObject.SetActive(false);
    }
    /// <summary>
    /// Clears the static reference only if it still points here, so a newer manager that already
    /// registered is not wiped.
    /// </summary>
    void OnDestroy()
    {
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

    #endregion

    #region unity callback
	// Use this for initialization
	void Start () {
	    // init notes
        for (int i = 0; i < noteArray.Length; i++)
        {
            // Each note's id is its array index, which is the value stored in m_noteSequence and
            // compared in notePlayed.
            noteArray[i].setManager(this,i);
        }

        // intit sequence
        m_noteSequence = new List<int>();
        m_isListening = false;

        // start
        init();

        // The animator is hidden in Awake and shown half a second after Start.
        Invoke("activateAnimator", 0.5f);
	}

    void activateAnimator()
    {
        ploufAnimator.gameObject.SetActive(true);
    }

    #endregion

    #region init
    /// <summary>
    /// The score resets to 0 and the best score falls back to 0 when nothing is saved; the first
    /// countdown tick and its sound are both delayed 3 s so they start together.
    /// </summary>
    void init()
    {
        // point
        m_pointCounter = 0;
        scoreLabel.text = m_pointCounter.ToString("0");
        if (ES2.Exists(bestScoreTag))
        {
            m_bestPointCount = ES2.Load<int>(bestScoreTag);
        }
        else
        {
            m_bestPointCount = 0;
        }

        // liste pause
        m_isPaused = false;
        endGamePanel.SetActive(false);

        // disable instruments
        cantPlayCollider.SetActive(false);

        // start game
        m_isListening = true;
        outOfTimeCollider.SetActive(true);

        ambiantMusic.playAsAmbiantWithFade();

        // With startCoundown = 3 the label shows 3, 2, 1 one second apart, and the sequence starts
        // right after "1".
        m_countdownIndex = startCoundown;
        countDownSound.Invoke("playAsFx",3.0f);
        Invoke("countdown", 3.0f);
    }
    void countdown()
    {
        // display
        countdownLabel.text = m_countdownIndex.ToString();
        m_countdownIndex--;

        // animate
        countdownLabel.SendMessage("ResetToBeginning");
        countdownLabel.SendMessage("PlayForward");

        // invoke next
        if (m_countdownIndex > 0)
        {
            Invoke("countdown", 1.0f);
        }
        else
        {
            // enable instruments
            outOfTimeCollider.SetActive(false);

            // start sequence
            resetSequence();
        }
    }
    

    /// <summary>
    /// Fades first, then re-runs init half a second later, while the screen is covered.
    /// </summary>
    public void replay()
    {
        SceneTransitionManager.instance.showFadeOnly();
        Invoke("init", 0.5f);
    }

    #endregion

    #region sequence - gameplay

    /// <summary>
    /// Toggles the note colliders so that taps cannot reach the notes.
    /// </summary>
    private void canPlayInstruments(bool _enabled)
    {
        for (int i = 0; i < noteArray.Length; i++)
        {
            noteArray[i].collider.enabled = _enabled;
        }
    }

    void resetSequence()
    {
        // clear
        m_noteSequence.Clear();

        // start
        addNoteToSequence();
    }
    /// <summary>
    /// Taps are refused until playback ends; Random.Range with ints excludes the maximum, so the
    /// new id is always a valid index into noteArray.
    /// </summary>
    void addNoteToSequence()
    {
        // reset score index
        m_listeningIndex = 0;
        m_isListening = false;

        // add
        m_noteSequence.Add(Random.Range(0, noteArray.Length));
        
        // play sequence
        m_playSequenceIndex = 0;
        Invoke("playNextSequenceNote", delayBetweenNotes*3.0f);

        listenFeedback.Toggle();
        fxListen.playAsFx();
    }
    /// <summary>
    /// Re-schedules itself once per note; after the last one it hands control to the player.
    /// </summary>
    void playNextSequenceNote()
    {
        // play this note
        noteArray[m_noteSequence[m_playSequenceIndex]].playNoteFeedback();

        // prepare for next step
        m_playSequenceIndex++;
        if (m_playSequenceIndex == m_noteSequence.Count)
        {
            m_isListening = true;
            yourTurnFeedback.Toggle();
            fxYourTurn.playAsFx();
            canPlayInstruments(true);
            
        }else{
            // play next after delay
            Invoke("playNextSequenceNote", delayBetweenNotes);
        }
    }

    /// <summary>
    /// Ignored unless listening. For example, with sequence [2,0,3], taps 2 and 0 give good-note
    /// feedback, and tap 3 brings m_listeningIndex to 3, equal to Count, so the score becomes 3.
    /// </summary>
    public void notePlayed(int _id)
    {
        if (m_isListening)
        {
            if (_id == m_noteSequence[m_listeningIndex])
            {
                // good note ! next......
                m_listeningIndex++;

                // not complete ?
                if (m_listeningIndex < m_noteSequence.Count)
                {
                    // just good note
                    feedbackGoodNote();

                }else{
                    // win complete sequence
                    feedbackGoodSequence();
                    setScore(m_listeningIndex);

                    // start new sequence
                    Invoke("addNoteToSequence", delayAfterNewNote);
                    // Turned off at once so that taps during the wait before the next note are not
                    // checked against the old sequence.
                    m_isListening = false;
                    canPlayInstruments(false);
                }
            }else{
                // bad note! end game
                feedbackBadNote();

                // pause
                m_isListening = false;
                // The fade comes at 1 s and the results at 3 s; listening stays off, so later taps
                // do nothing.
                SceneTransitionManager.instance.Invoke("showFadeOnly", 1.0f);
                Invoke("endScore", 3.0f);
            }
        }
    }

    void setScore(int _newScore)
    {
        // show new score
        m_pointCounter = _newScore;
        scoreLabel.text = m_pointCounter.ToString("0");
    }

    void endScore()
    {
        // show panel
        endGamePanel.SetActive(true);
        starHandler.reset();
        // Each of the two counters calls displayStars when it finishes, so this count must restart
        // at 0 before they start.
        m_scoreDone = 0;

        // start counter
        pointCounterLabel.GetComponent<LabelIncrementDisplay>().startIncrement(m_pointCounter,displayStars);
        // Shows the best score loaded in init, from before the save below.
        bestPointCountLabel.GetComponent<LabelIncrementDisplay>().startIncrement(m_bestPointCount,displayStars);


        // save best
        if (m_pointCounter > m_bestPointCount)
        {
            newBestScoreObject.SetActive(true);
            ES2.Save(m_pointCounter,bestScoreTag);
        }else{
            newBestScoreObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stars start only on the second callback. A score above 5, 10 and 20 earns one star each, so
    /// 12 gives 2 stars and 5 gives none.
    /// </summary>
    void displayStars()
    {
        m_scoreDone++;
        if (m_scoreDone == 2)
        {
            int totalStars = 0;
            if (m_pointCounter > 5){
                totalStars ++;
            }
            if (m_pointCounter > 10){
                totalStars++;
            }
            if (m_pointCounter > 20){
                totalStars++;
            }
            starHandler.startStarAnimation(totalStars);

        }
    }

    #endregion
    
    #region feedbacks

    void feedbackGoodNote()
    {
        // The trigger is set only when that state is not already playing, so quick repeated taps
        // do not queue triggers.
        if (!ploufAnimator.GetCurrentAnimatorStateInfo(0).IsName("[ANIM]-ploufDancing"))
        {
            ploufAnimator.SetTrigger("OnGoodNote");
        }
        Debug.Log("todo : good note !");
    }
    void feedbackGoodSequence()
    {
        if (!ploufAnimator.GetCurrentAnimatorStateInfo(0).IsName("[ANIM]-ploufWin"))
        {
            ploufAnimator.SetTrigger("OnGoodSequence");
        }
        Debug.Log("todo : good sequence !");
        fxGood.playAsFx();
    }
    void feedbackBadNote()
    {
        if (!ploufAnimator.GetCurrentAnimatorStateInfo(0).IsName("[ANIM]-ploufFail"))
        {
            ploufAnimator.SetTrigger("OnBadNote");
        }
        fxBad.playAsFx();
    }
    #endregion

    #region fields

    [SerializeField]
    private Animator ploufAnimator;

    // soundlauncher
    [SerializeField]
    SoundLaunch fxGood;
    [SerializeField]
    SoundLaunch fxBad;
    [SerializeField]
    SoundLaunch fxYourTurn;
    [SerializeField]
    SoundLaunch fxListen;

    #region PAGE JEU
    [SerializeField]
    UILabel scoreLabel;

    /// <summary>
    /// Position in m_noteSequence of the next note to play back.
    /// </summary>
    int m_playSequenceIndex;

    [SerializeField]
    SimonNote[] noteArray;
    /// <summary>
    /// Note ids in play order; it grows by one each time a sequence is completed.
    /// </summary>
    List<int> m_noteSequence;

    [SerializeField]
    TweenAlpha listenFeedback;
    [SerializeField]
    TweenAlpha yourTurnFeedback;

    bool m_isListening;
    /// <summary>
    /// Position in m_noteSequence of the next tap the player must match.
    /// </summary>
    int m_listeningIndex;
    #endregion

    #region PAGE PAUSE
    
    bool m_isPaused;
    [SerializeField]
    GameObject cantPlayCollider;
    #endregion

    #region COUNTDOWN

    [SerializeField]
    SoundLaunch ambiantMusic;

    int m_countdownIndex;
    [SerializeField]
    int startCoundown;
    [SerializeField]
    UILabel countdownLabel;
    [SerializeField]
    SoundLaunch countDownSound;
    [SerializeField]
    GameObject outOfTimeCollider;
    #endregion

    #region ENDGAME

    int m_pointCounter;
    int m_bestPointCount;
    [SerializeField]
    UILabel pointCounterLabel;
    [SerializeField]
    UILabel bestPointCountLabel;

    [SerializeField]
    GameObject newBestScoreObject;
    [SerializeField]
    GameObject endGamePanel;
    [SerializeField]
    StarHandler starHandler;

    int m_scoreDone;

    #endregion

    #endregion
}
