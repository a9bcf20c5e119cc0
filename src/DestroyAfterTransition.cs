/*
 * Keeps the object across scene loads until the transition manager destroys it after its next
 * completed load.
 */
using UnityEngine;

public class DestroyAfterTransition : MonoBehaviour {
	
	void Start () 
	{
		Debug.Log("destroy after transition : "+name);
		DontDestroyOnLoad(gameObject);
		SceneTransitionManager.instance.addToDestroyList(gameObject);
	}
	
	void Update () {
	
	}
}
