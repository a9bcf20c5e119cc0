/*
 * Shows one level's lock state, best time and stars on the selection screen, using values saved
 * with ES2. The keys are built from a shared prefix, the level index and a tag, and the game
 * manager uses the same static key parts when it saves results. Refresh loads the values and then
 * calls RefreshDisplay; ManualUnlock changes only the in-memory flag.
 */
using UnityEngine;

public class JourneyLevelButton : MonoBehaviour
{
	[Header("Index")]
	[SerializeField]
	private int m_levelIndex;
	
	[Space(20)]
	[Header("Display")]
    [SerializeField]
    private GameObject m_displayOn;
    [SerializeField]
    private GameObject m_displayOff;
    [SerializeField]
    private UILabel m_timeLabel;
    [SerializeField]
    private GameObject m_displayStar1;
    [SerializeField]
    private GameObject m_displayStar2;
    [SerializeField]
    private GameObject m_displayStar3;
    
    private bool m_isUnlocked;
    private bool m_isPlayedOnce;
    private int m_bestTime;
    private int m_bestStar;
	
	
	public static string s_savePath = "MagicJourney";
    public static string s_lockTag = "locked";
    public static string s_playTag = "played";
    public static string s_timeTag = "time";
    public static string s_starTag = "stars";

	void Awake()
	{
		m_isUnlocked = false;
		m_isPlayedOnce = false;
		m_bestTime = -1;
		m_bestStar = 0;
	}
	
	public void OnLevelChoosen()
	{
		Debug.Log("On level choosen : " + m_levelIndex);
		MagicJourneyGameManager.m_instance.SetLevel(m_levelIndex);
	}
	
	public void Refresh()
	{
		// Keys look like "MagicJourney3?tag=time" for level 3.
		string levelIndexString = s_savePath + m_levelIndex.ToString("0");
	
		if(ES2.Exists(levelIndexString + "?tag=" + s_lockTag))
        {
        	// Flags that are already true are not reloaded, so a manual unlock is kept. Nothing at
        	// all loads while the lock key is absent.
        	if(!m_isUnlocked)
			{
				m_isUnlocked = ES2.Load<bool>(levelIndexString + "?tag=" + s_lockTag);
			}
			
			if(m_isUnlocked)
			{
				if(!m_isPlayedOnce && ES2.Exists(levelIndexString + "?tag=" + s_playTag))
				{
					m_isPlayedOnce = ES2.Load<bool>(levelIndexString + "?tag=" + s_playTag);
				}
				
				if(m_isPlayedOnce)
				{
					m_bestTime = ES2.Load<int>(levelIndexString + "?tag=" + s_timeTag);
					m_bestStar = ES2.Load<int>(levelIndexString + "?tag=" + s_starTag);
				}
			}
		}
		RefreshDisplay();
	}
	
	public void RefreshDisplay()
	{
	    m_displayOn.SetActive(m_isUnlocked);
	    m_displayOff.SetActive(!m_isUnlocked);
	    
	    // The -1 set in Awake means no saved time; a time of 125 shows as 02:05.
	    if(m_bestTime < 0)
	    {
	    	m_timeLabel.text = "--:--";
	    }
	    else
	    {
	    	int seconds = (m_bestTime % 60);
	    	int minutes = (m_bestTime / 60);
	    	m_timeLabel.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	    }
	    
	    // Each star shows once the count reaches it, so a count of 2 lights the first two.
	    m_displayStar1.SetActive(m_bestStar > 0);
	    m_displayStar2.SetActive(m_bestStar > 1);
	    m_displayStar3.SetActive(m_bestStar > 2);
	}
	
	public void ManualUnlock()
	{
		m_isUnlocked = true;
	}
}
