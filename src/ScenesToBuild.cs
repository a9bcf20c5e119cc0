using UnityEngine;

/// <summary>
/// Lists scenes together with their main, theme, choice and loading scene names.
/// </summary>
public class ScenesToBuild : ScriptableObject {

	public Object[] sceneList;
	public string mainSceneName;
	public string themeSceneName;
	public string[] gameChoiceSceneName;
	public string[] loadingSceneName;
	
}
