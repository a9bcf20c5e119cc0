/*
 * Refreshes a set of localized labels and sprites once in Awake. A coroutine polls the data
 * manager each frame and refreshes them again when it reports loading is over. OnChangeLanguage
 * switches language in the data manager and refreshes both sets.
 */
using UnityEngine;
using System.Collections;

public class LocalizationRefresh : MonoBehaviour {
	
	private DataManager dataManager;
	[SerializeField] private LocalizedText[] localisedLabels;
	[SerializeField] private LocalizedSprite[] localisedSprites;
	
	void Awake ()
	{
		dataManager = DataManager.GetInstance();
		StartCoroutine( "WaitForLocalization" );
		
		RefreshAllMainMenuTexts();
		RefreshAllLocalizedSprites();
	}
	
	IEnumerator WaitForLocalization()
	{
        // The instance is fetched again on each pass because it may not exist yet at Awake.
        while (dataManager == null || dataManager.IsLoadingOver() == false)
		{
			dataManager = DataManager.GetInstance();
			yield return true;
		}
		
		RefreshAllMainMenuTexts();
		RefreshAllLocalizedSprites();
    }
	
	public void RefreshAllMainMenuTexts ()
	{
		foreach( LocalizedText text in localisedLabels )
		{
			text.InitText();
		}
	}
	
	public void RefreshAllLocalizedSprites ()
	{
		foreach( LocalizedSprite sprite in localisedSprites )
		{
			sprite.InitSprite();
		}
	}
	
	public void OnChangeLanguage()
	{
		dataManager.OnChangeLanguage();
		RefreshAllMainMenuTexts();
		RefreshAllLocalizedSprites();
	}
}
