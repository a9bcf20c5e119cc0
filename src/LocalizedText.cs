/*
 * Sets a label's text from the localization entry for keyText. InitText fetches the managers and
 * RefreshText reuses them, so RefreshText needs InitText first.
 */
using UnityEngine;

public class LocalizedText : MonoBehaviour
{
	private DataManager 			dataManager;
	private LocalizationManager 	localizationManager;
	public UILabel					label;
	public string					keyText;
	
	void Awake()
	{
	}
	
	public void InitText()
	{
		dataManager = DataManager.GetInstance();
		
		if(dataManager != null)
		{
			localizationManager = dataManager.getLocalizationManager();
			
		    label.text = localizationManager.GetText( keyText );
		}
	}
	
	public void RefreshText()
	{
		label.text = localizationManager.GetText( keyText );
	}
}
