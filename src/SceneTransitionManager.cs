/*
 * Drives scene changes behind a black fade. A load request turns on the fade container and can
 * load a loading scene after a fade. After a wait it loads the target level asynchronously,
 * toggles the fade, destroys every registered object and finally itself. Scene names come from a
 * SceneTransitionData asset, falling back to its static instance. showFadeOnly toggles the fade,
 * holds, and toggles back without loading anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneTransitionManager : MonoBehaviour {

	private const float fadeDuration = 1f;
	private const float waitDuration = 2f;
	
	public static SceneTransitionManager instance;
	[SerializeField] private SceneTransitionData data;
	[SerializeField] private string customLevelName;
	
	[SerializeField] 
	private GameObject fadeContainer;
	
	[SerializeField]
	private TweenColor blackTextureFade;
	
	private List<GameObject> destroyList;
	
	void Awake()
	{
		// The most recently awakened manager becomes the shared instance; it survives scene loads
		// until loadLater destroys it.
		instance = this;
		
		// Without an assigned asset, the data comes from SceneTransitionData.instance, which must
		// already be set at this point.
		if(data == null)
			data = SceneTransitionData.instance;
			
			
		// The tween runs for fadeDuration (1 s), which is the time fadeOnlyCoroutine waits after
		// each toggle.
		blackTextureFade.duration = fadeDuration;
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// The list is created on first use; each entry is destroyed near the end of the next
	/// loadLater.
	/// </summary>
	public void addToDestroyList(GameObject _obj)
	{
		if(destroyList == null)
		{
			destroyList = new List<GameObject>();
		}
		destroyList.Add(_obj);
	}
	
	/// <summary>
	/// Toggles the fade, waits half a second, then loads the loading scene synchronously.
	/// </summary>
	IEnumerator startLoadingScene(string _levelName)
	{
		blackTextureFade.Toggle();
		yield return new WaitForSeconds(.5f);
		
		Application.LoadLevel(_levelName);
	}
	
	IEnumerator loadLater(string _levelName)
	{
		// Waits waitDuration + 1 = 3 s before the target load starts.
		yield return new WaitForSeconds(waitDuration+1f);
		
		AsyncOperation asyncOp = Application.LoadLevelAsync (_levelName);
    	yield return asyncOp;
		
		blackTextureFade.Toggle();
		yield return new WaitForSeconds(.5f);
		
		// Registered objects are destroyed half a second after the target scene has loaded and the
		// fade has toggled.
		if(destroyList != null)
		{
			for(int i = 0; i < destroyList.Count; i++)
			{
				Destroy(destroyList[i]);
			}
		}
		
		yield return new WaitForSeconds(.5f);
		// Each completed loadLater ends this manager, so a later transition needs another
		// instance.
		Destroy(gameObject);
	}
	
	IEnumerator fadeOnlyCoroutine()
	{
		fadeContainer.SetActive(true);
		blackTextureFade.Toggle();
		
		yield return new WaitForSeconds(fadeDuration);
		// The fade has run its whole duration, so the hold shows a full black screen; disabling
		// the tween keeps it steady.
		blackTextureFade.enabled = false;
		
		yield return new WaitForSeconds(waitDuration);
		
		blackTextureFade.Toggle();
		
		yield return new WaitForSeconds(fadeDuration);
		fadeContainer.SetActive(false);
	}
	
	// -- display fade only
	public void showFadeOnly()
	{
		Debug.Log("show fade only");
		
		StartCoroutine(fadeOnlyCoroutine());
	}
	
	// -- Main menu display
	public void showMainMenuScene()
	{
		showMainMenuScene(0);
	}
	
	public void showMainMenuScene(int _loadingType)
	{
		showCustomLevel(_loadingType, data.mainMenuScene);
	}
	
	
	// -- Theme menu screen
	public void showThemeMenuScene()
	{
		showThemeMenuScene(0);
	}
	
	public void showThemeMenuScene(int _loadingType)
	{
		showCustomLevel(_loadingType, data.themeMenuScene);
	}
	
	
	// -- Game select screen
	public void showGameMenuScene()
	{
		// The game menu index comes from customLevelName: "Magic" gives 0 and "Plouf" gives 1. A
		// name containing both starts two loads, and one containing neither starts none.
		if(customLevelName.Contains("Magic"))
		{
			showGameMenuScene(0, 0);
		}
		if(customLevelName.Contains("Plouf"))
		{
			showGameMenuScene(0, 1);
		}
	}
	
	public void showGameMenuScene(int _gameType)
	{
		// The second argument picks the game menu scene, as in showGameMenuScene().
		showGameMenuScene(0, _gameType);
	}
	
	public void showGameMenuScene(int _gameType, int _loadingType)
	{
		// With a single game menu scene, index 0 is used whatever was passed.
		if(data.gameMenuScenes.Length-1 == 0)
			_loadingType = 0;
		
		Debug.Log("IS GAMETYPE USEFULL ??????");
		
		// Unlike showCustomLevel, this loads the first loading scene at once, without the fade
		// step.
		Application.LoadLevel(data.loadingScenes[0]);
		Debug.Log("show game scene "+_loadingType);
		// Here _loadingType selects the entry in gameMenuScenes.
		StartCoroutine(loadLater(data.gameMenuScenes[_loadingType]));
	}
	
	
	// -- Reload current level
	public void reloadCurrentLevel()
	{
		reloadCurrentLevel(0);
	}
	
	public void reloadCurrentLevel(int _loadingType)
	{
		// Reloads the active scene by name through the custom level path.
		showCustomLevel(_loadingType, Application.loadedLevelName);
	}
	
	// -- Custom level loading
	public void showCustomLevel()
	{
		showCustomLevel(0, customLevelName);
	}
	
	public void showCustomLevel(string _levelName)
	{
		showCustomLevel(0, _levelName);
	}
	
	public void showCustomLevel(int _loadingType, string _levelName)
	{
		fadeContainer.SetActive(true);
		
		// An out-of-range type such as -1 skips the loading scene; the target level still loads
		// after the 3 s wait.
		if(_loadingType >= 0 && _loadingType < data.loadingScenes.Length)
		{
			StartCoroutine(startLoadingScene(data.loadingScenes[_loadingType]));
		}
		
		Debug.Log("show custom level");
		StartCoroutine(loadLater(_levelName));
	}
	
}
