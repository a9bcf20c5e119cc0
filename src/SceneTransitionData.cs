using UnityEngine;

/// <summary>
/// Holds scene names and the backup bundle, and the first enabled asset becomes the shared
/// instance.
/// </summary>
public class SceneTransitionData : ScriptableObject {
	
	public string mainMenuScene;
	public string themeMenuScene;
	public string[] gameMenuScenes;
	public string[] loadingScenes;
	public eBundleType backupBundle;
	public ScenesToBuild backupScenes;
	
	public static SceneTransitionData instance;
	
	void OnEnable () 
	{
		if(instance == null)
		{
			Debug.Log("set data as instance");
			instance = this;
		}
		else if(instance != this)
		{
			Debug.Log("delete duplicate data");
			// A second loaded copy is destroyed, its asset left as it is, so only the first one
			// is ever read.
			DestroyImmediate(this);
		}
	}
}
