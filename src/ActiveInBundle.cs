/*
 * Keeps the object only when the bundle stored in the shared transition data is in validBundles;
 * otherwise it deactivates and destroys itself on enable.
 */
using UnityEngine;

public class ActiveInBundle : MonoBehaviour {

	[SerializeField] private eBundleType[] validBundles;

	// Use this for initialization
	void OnEnable () 
	{
		bool canActivate = false;
		eBundleType currentBundle = SceneTransitionData.instance.backupBundle;
		
		if(validBundles != null)
		for(int i = 0; i < validBundles.Length; i++)
		{
			if(validBundles[i] == currentBundle)
			{
				canActivate = true;
				break;
			}
		}
		
		if(!canActivate)
		{
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
}
