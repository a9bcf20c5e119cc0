/*
 * While enabled, stops autorotation to one landscape side: to right when currently LandscapeLeft,
 * otherwise to left. Disabling allows both again.
 */
using UnityEngine;

public class DeviceRotationBlock : MonoBehaviour {

	void OnEnable () {
		Debug.Log(Screen.orientation);
		if(Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			Screen.autorotateToLandscapeRight = false;	
		}else{
			Screen.autorotateToLandscapeLeft = false;	
		}
	}
	
	void OnDisable () {
		Screen.autorotateToLandscapeRight = true;	
		Screen.autorotateToLandscapeLeft = true;
	}
}
