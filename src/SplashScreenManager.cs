/*
 * Shows a sequence of full-screen splash images with timed fades, then loads scene index 1
 * asynchronously. At start it tries to read an external splash image from the Conf folder under
 * the data path and puts it first; otherwise the configured list is used. Update runs a
 * timer-driven sequence: a fade runs while splashStartFadeTimer is set, and a hold runs while
 * splashDisplayTimer is set. A fade that ends at zero moves on to the next splash. A click during
 * a hold starts the fade-out early, and OnGUI draws the current splash over a black background.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenManager : MonoBehaviour
{
	/// <summary>
	/// A value of -1 marks the fade as idle; otherwise it holds the Time.time at which the fade
	/// started.
	/// </summary>
	private float splashStartFadeTimer = -1f, splashFadeDuration = 1f;
	private float splashOldAlphaValue, splashCurrentAlphaValue, splashNewAlphaValue = 1f;
	/// <summary>
	/// Starts at -1 so the first nextSplash call moves to index 0.
	/// </summary>
	private int   splashIndex = -1;
	public  Texture2D[] splashesSetup;
	private Texture2D[] splashes;
	public  bool splashDisplayed;
	private float splashDisplayTimer = -1f, splashDisplayDuration = 2f;
	public Texture2D blackPixel;
	
	private bool externLoadDone;
	
	public bool loadingOver;
	private bool launchedMainMenu;
	private AsyncOperation async;
	
	void Awake () {
		StartCoroutine("loadExternSplash");
	}
	
	IEnumerator loadExternSplash()
	{
		// Load extern splash screen
		string url = "file://"+Application.dataPath+"/Conf/Splash.jpg";
		WWW img = new WWW(url);
		yield return img;
		// On a load error only the configured splashes are used; OnGUI draws nothing until this
		// coroutine finishes.
		if(img.error == null)
		{
			sortSplashes(img.texture);
		}else{
			splashes = splashesSetup;
		}
		
		externLoadDone = true;
		StartCoroutine("nextSplash");
	}
	
	// Put extern splash screen at start of splash screens array
	void sortSplashes(Texture2D externSplash)
	{
		// Builds a list one entry longer with the external image at index 0; for example, setup
		// [A, B] becomes [external, A, B].
		Texture2D[] templist = splashesSetup;
		Texture2D[] sortedlist = new Texture2D[splashesSetup.Length+1];
		sortedlist[0] = externSplash;
		for(int i = 1; i < sortedlist.Length; i++){
			sortedlist[i] = templist[i-1];
		}
		splashes = new Texture2D[sortedlist.Length];
		for(int i = 0; i < sortedlist.Length; i++){
			splashes[i] = sortedlist[i];
		}
	}
	
	void Update () {
		if(!splashDisplayed)
		{
			checkSplashClick();
		}
		
		// Fade actif
		if(splashStartFadeTimer != -1 && Time.time - splashStartFadeTimer < splashFadeDuration )
		{
			// t runs from 0 to 1 over splashFadeDuration (1 s); half a second into a fade from 0
			// to 1 gives alpha 0.5.
			float t = (Time.time - splashStartFadeTimer)/splashFadeDuration;
			splashCurrentAlphaValue = Mathf.Lerp(splashOldAlphaValue, splashNewAlphaValue, t);
		}
		// Apres le fade
		else if(splashStartFadeTimer != -1 && Time.time - splashStartFadeTimer >= splashFadeDuration )
		{
			// When a fade ends, alpha snaps to its target and a hold starts; a fade that ended at
			// 0 moves on to the next splash instead.
			splashDisplayTimer = Time.time;
			splashCurrentAlphaValue = splashNewAlphaValue;
			splashStartFadeTimer = -1f;
			
			if(splashCurrentAlphaValue == 0f)
			{
				splashDisplayTimer = -1f;
				StartCoroutine("nextSplash");
			}
		}
		
		// Si on arrive au temps ecoule et qu'il reste des splashes
		if(splashDisplayTimer != -1 && Time.time - splashDisplayTimer >= splashDisplayDuration && splashIndex+1 < splashes.Length)
		{
			// After a 2 s hold, a splash that is not the last fades out to 0.
			splashOldAlphaValue = 1;
			splashNewAlphaValue = 0;
			splashCurrentAlphaValue = splashOldAlphaValue;
			splashDisplayTimer = -1;
			splashStartFadeTimer = Time.time;
		}
		
		// Si on arrive au temps ecoule sur le dernier splash
		if(splashDisplayTimer != -1 && Time.time - splashDisplayTimer >= splashDisplayDuration && splashIndex+1 == splashes.Length)
		{
			// The last splash fades out the same way; at 0, nextSplash finds nothing left and
			// starts the scene load.
			splashOldAlphaValue = 1;
			splashNewAlphaValue = 0;
			splashCurrentAlphaValue = splashOldAlphaValue;
			splashDisplayTimer = -1;
			splashStartFadeTimer = Time.time;
		}
	}
	
	void OnGUI()
	{
		if(!externLoadDone)
		{
			return;
		}
		if(!splashDisplayed)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackPixel);
			Color tempColor = GUI.color;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, splashCurrentAlphaValue);
			
			// The splash is fitted by its height-to-width ratio. An image relatively taller than
			// the screen but wider than tall fills the width and is centred vertically; otherwise
			// it fills the height and is centred horizontally. Example: a 1000x800 image (0.8) on
			// a 1024x600 screen (0.586) is drawn 1024x819.2 from y = -109.6.
			float ratio = (float)splashes[splashIndex].height / (float)splashes[splashIndex].width;
			float screenRatio = (float)Screen.height / (float)Screen.width;
			if(ratio > screenRatio && ratio < 1f)
			{
				float newHeight = Screen.width * ratio;
				GUI.DrawTexture(new Rect(0,(Screen.height-newHeight) * 0.5f,Screen.width, newHeight), splashes[splashIndex]);
			}else{
				float newWitdh = Screen.height / ratio;
				GUI.DrawTexture(new Rect((Screen.width-newWitdh)*0.5f, 0, newWitdh, Screen.height), splashes[splashIndex]);
			}
			GUI.color = tempColor;
		}else{
			if(!launchedMainMenu)
			{
				launchedMainMenu = true;
			}
		}
	}
	
	IEnumerator nextSplash()
	{
		if(splashIndex+1 < splashes.Length)
		{
			splashIndex++;
			
			// Once loading is over, a new splash starts fully shown and fades out; otherwise it
			// fades in from 0.
			if (loadingOver)
			{
				splashOldAlphaValue = 1f;
				splashNewAlphaValue = 0f;
			}
			else
			{
				splashOldAlphaValue = 0;
				splashNewAlphaValue = 1;
			}
			
			splashCurrentAlphaValue = splashOldAlphaValue;
			splashStartFadeTimer = Time.time;
		}
		else
		{
			splashStartFadeTimer = -1f;
		    splashDisplayTimer = -1f;
			splashDisplayed = true;
			
			// With no splashes left, drawing stops and scene 1 loads; loadingOver is set only when
			// the load completes.
			async = Application.LoadLevelAsync(1);
			yield return async;
			loadingOver = true;
		}
	}
	
	void checkSplashClick()
	{
		// A left-button release counts only during a hold, not while a fade is running.
		if(Input.GetMouseButtonUp(0) && splashDisplayTimer != -1)
		{
			splashOldAlphaValue = 1;
			splashNewAlphaValue = 0;
			splashCurrentAlphaValue = splashOldAlphaValue;
			splashDisplayTimer = -1;
			splashStartFadeTimer = Time.time;
		}
	}
}
