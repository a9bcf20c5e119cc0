/*
 * Runs the level select, play and end-of-level flow, and other components reach it through the
 * static m_instance. SetLevel shows the chosen level; timed Invokes then call StartGame to show
 * the play screen and UnPauseGame to set everything moving. m_gameTime grows only between that
 * unpause and a win, a fail or a pause. A win fades out and calls EndGame, which works out the
 * best time, saves the results and animates the time labels before the stars. A fail fades back to
 * the menu.
 */
using UnityEngine;

public class MagicJourneyGameManager : MonoBehaviour
{
    public static MagicJourneyGameManager m_instance;

	/// <summary>
	/// m_selectedLevelIndex of -1 means no level is active. SetLevel checks it to decide whether a
	/// previous level must be hidden.
	/// </summary>
	[Space(5, order = 0)]
    [Header("Selection Screen", order = 1)]
    [SerializeField]
    private int m_selectedLevelIndex;
    [SerializeField]
    private JourneyLevelButton[] m_levelButtons;
    [SerializeField]
    private GameObject m_selectionScreen;
    
    [Header("InGame", order = 1)]
    [Space(10, order = 0)]
    [SerializeField]
    private ChloeJourneyMove m_chloe;
    [SerializeField]
    private GameObject[] m_levels;
    [SerializeField]
    private GameObject m_levelScreen;
    
    private bool m_isPaused;
    private bool m_isPlaying;
    private float m_gameTime;
    
   	
    [Space(10, order = 0)]
    [SerializeField]
    [Header("End Game", order = 1)]
    private GameObject m_endScreen;
    [SerializeField]
    private GameObject m_newBestScoreObject;
    [SerializeField]
    private StarHandler m_stars;
    [SerializeField]
    private LabelIncrementDisplay m_labelGameMinutes;
    [SerializeField]
    private LabelIncrementDisplay m_labelGameSeconds;
    [SerializeField]
    private UILabel m_labelBestTime;
    
    private int m_bestTime;
    private bool m_isNewBestScore;
    /// <summary>
    /// Counts finished label animations; the stars start once both are done.
    /// </summary>
    private int m_scoreDone;
    
    public GameObject nextArrow;
    
    void Awake()
    {
        m_instance = this;
        m_selectedLevelIndex = -1;
        m_isPaused = false;
        m_isPlaying = false;
        
        m_chloe.ExitLevelCallback = WinGame; 
        m_chloe.FailLevelCallback = LooseGame;  
    }
    
    void OnDestroy()
    {
        if (m_instance == this)
        {
            m_instance = null;
        }
        m_chloe.ExitLevelCallback = null;
        m_chloe.FailLevelCallback = null;
    }

    void Start()
    {
        // 1. Reset levels
        for (int i = 0; i < m_levels.Length; i++)
        {
            m_levels[i].SetActive(false);
        }
        
        // 2. Initialize Selection Menu
        InitMenu();
    }
    
    void Update()
    {
    	// Ten levels are assumed, indices 0 to 9; the next arrow is hidden on the last one and
    	// shown again on any other.
    	if(m_selectedLevelIndex >= 9)
    	{
    		if(nextArrow.activeSelf)
    			nextArrow.SetActive(false);
    	}
    	else if(!nextArrow.activeSelf)
    		nextArrow.SetActive(true);
		
		if(!m_isPaused && m_isPlaying)
		{
			m_gameTime += Time.deltaTime;
		}
    }

	///////////////
	// Main Menu
	///////////////
	
	public void InitMenu()
	{
		m_selectionScreen.SetActive(true);
		m_endScreen.SetActive(false);
		m_levelScreen.SetActive(false);
        // InitMenu marks the first level unlocked in memory, even when there is no save data.
        m_levelButtons[0].ManualUnlock();
		for (int i = 0; i < m_levelButtons.Length; i++)
		{
			m_levelButtons[i].Refresh();
		}
	}
	
	///////////////
	// Level
	///////////////
	
	public void ResetLevel()
	{
		SetLevel(m_selectedLevelIndex);
	}
	
	public void NextLevel()
	{
		if(m_selectedLevelIndex >= 9)
			return;
			
        SetLevel(m_selectedLevelIndex + 1);
	}
	
    public void SetLevel(int _level)
    {
        if (m_selectedLevelIndex >= 0)
        {
            // Hides the previous level before switching; on first use the -1 index skips this
            // step.
            m_levels[m_selectedLevelIndex].SetActive(false);
        }

        m_selectedLevelIndex = _level;
        m_levels[m_selectedLevelIndex].SetActive(true);

        SceneTransitionManager.instance.showFadeOnly();
        // StartGame runs by name after the 1.5 s fade, and timing stays off in the meantime.
        Invoke("StartGame", 1.5f);
        m_gameTime = 0;
        m_isPlaying = false;  // No Time during transition
    }

    public void WinGame()
    {
    	m_isPlaying = false;
    	PauseGame();
        SceneTransitionManager.instance.showFadeOnly();
        Invoke("EndGame", 1);
    }

    public void LooseGame()
    {
    	m_isPlaying = false;
    	PauseGame();
        // Losing returns to the menu without saving anything.
        BackToSelection();
    }
    
    ///////////////
	// Play
	///////////////

    public void StartGame()
    {
        // The timer needs m_isPlaying set and m_isPaused clear, so it stays stopped for a further
        // 1.5 s until UnPauseGame runs.
        m_isPaused = true;
        m_levelScreen.SetActive(true);
        m_selectionScreen.SetActive(false);
        m_endScreen.SetActive(false);
        m_isPlaying = true;

        Invoke("UnPauseGame", 1.5f);
    }

    public void PauseGame()
    {
        m_isPaused = true;
        // BroadcastMessage calls Pause on every component in the level's hierarchy that has one,
        // such as activation triggers, so they freeze together with the character.
        m_levels[m_selectedLevelIndex].BroadcastMessage("Pause");
        m_chloe.Pause();
    }

    public void UnPauseGame()
    {
        m_isPaused = false;
        m_levels[m_selectedLevelIndex].BroadcastMessage("UnPause");
        m_chloe.UnPause();
    }
    
    ///////////////
	// End
	///////////////
	
	public void EndGame()
    {
        m_endScreen.SetActive(true);
        
        string saveTag = JourneyLevelButton.s_savePath + m_selectedLevelIndex.ToString("0") + "?tag=";
        
        // Seconds are floored for saving and display, while the star thresholds compare the
        // unfloored m_gameTime.
        int gameTime = Mathf.FloorToInt(m_gameTime);
        
        m_isNewBestScore = false;
        m_bestTime = gameTime;
        if(ES2.Exists(saveTag + JourneyLevelButton.s_timeTag))
        {
        	// load previous time result
		    int previousBestTime = ES2.Load<int>(saveTag + JourneyLevelButton.s_timeTag);
		    // The old time stays best only if it is positive and strictly lower. For example, 90
		    // against 100 keeps 90, while a tie, a zero or a missing key makes this run the best.
		    if(previousBestTime < m_bestTime && previousBestTime > 0)
		    {
		    	m_bestTime = previousBestTime;
		    }
		    else
		    {
		    	m_isNewBestScore = true;
		    }
        }
        else
        {
        	m_isNewBestScore = true;
        }
        
        int gameSeconds = (m_bestTime % 60);
        int gameMinutes = (m_bestTime / 60);
        m_labelBestTime.text = gameMinutes.ToString("00") + ":" + gameSeconds.ToString("00");
        
        gameSeconds = (gameTime % 60);
        gameMinutes = (gameTime / 60);
        
        // Reset before starting the labels so the completion callbacks count from zero.
        m_scoreDone = 0;
        // Saves the unlock and any new best immediately, before the label animations finish.
        DisplayStars2();
        m_labelGameMinutes.startIncrement(gameMinutes, DisplayStars);
        // Each label calls DisplayStars when it finishes; only the second call animates the stars.
        m_labelGameSeconds.startIncrement(gameSeconds, DisplayStars);
        
        if(m_isNewBestScore)
        {
    		m_newBestScoreObject.SetActive(true);
        }
        else
        {
        	m_newBestScoreObject.SetActive(false);
        }
        
		m_stars.reset();
    }
    
    private void DisplayStars2()
    {
    	int starCount = 0;
        // Thresholds are in seconds: under 121 gives three stars, under 181 two, under 601 one,
        // and anything else none. A run of 150.4 s gives two.
        if (m_gameTime < 601)
        {
        	starCount++;
	        if (m_gameTime < 181)
	        {
	        	starCount++;
		        if (m_gameTime < 121)
		        {
		        	starCount++;
		        }
	        }
        }
        
        if(starCount > 0)
        {
        	// Any star unlocks the next level by saving its lock key as true.
        	ES2.Save(true, JourneyLevelButton.s_savePath + (m_selectedLevelIndex+1).ToString("0") + "?tag=" + JourneyLevelButton.s_lockTag);

        }
        
        // Time and stars are written together and only for a new best, so the stored stars match
        // the stored time.
        if(m_isNewBestScore)
        {
	        string saveTag = JourneyLevelButton.s_savePath + m_selectedLevelIndex.ToString("0") + "?tag=";
	        	
	    	ES2.Save(Mathf.FloorToInt(m_gameTime), saveTag + JourneyLevelButton.s_timeTag);
        	ES2.Save(starCount, saveTag + JourneyLevelButton.s_starTag);
        	ES2.Save(true, saveTag + JourneyLevelButton.s_playTag);
        	ES2.Save(true, saveTag + JourneyLevelButton.s_lockTag);
        }
    }
    
    private void DisplayStars()
    {
    	m_scoreDone++;
    	// Runs once, when the minutes and seconds labels have both finished.
    	if(m_scoreDone == 2)
    	{
	    	int starCount = 0;
	        if (m_gameTime < 601)
	        {
	        	starCount++;
		        if (m_gameTime < 181)
		        {
		        	starCount++;
			        if (m_gameTime < 121)
			        {
			        	starCount++;
			        }
		        }
	        }
	        m_stars.startStarAnimation(starCount);
	        
	        if(starCount > 0)
	        {
	        	ES2.Save(true, JourneyLevelButton.s_savePath + (m_selectedLevelIndex+1).ToString("0") + "?tag=" + JourneyLevelButton.s_lockTag);

	        }
	        
	        if(m_isNewBestScore)
	        {
		        string saveTag = JourneyLevelButton.s_savePath + m_selectedLevelIndex.ToString("0") + "?tag=";
		        	
		    	ES2.Save(Mathf.FloorToInt(m_gameTime), saveTag + JourneyLevelButton.s_timeTag);
	        	ES2.Save(starCount, saveTag + JourneyLevelButton.s_starTag);
	        	ES2.Save(true, saveTag + JourneyLevelButton.s_playTag);
	        	ES2.Save(true, saveTag + JourneyLevelButton.s_lockTag);
	        }
    	}
    }
    
    ///////////////
	// Popup transition
	///////////////
    
	public void BackToSelection()
    {
    	SceneTransitionManager.instance.showFadeOnly();
        // InitMenu runs after the 2 s fade, resetting the screens and refreshing each level
        // button.
        Invoke("InitMenu", 2f);
    }
}
