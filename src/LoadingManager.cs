using System.Collections;
using UnityEngine;

public class LoadingManager : MonoBehaviour {

    // launch when the screen is over
    public event SplashScreenOverHandler splashScreenOver;
    public delegate void SplashScreenOverHandler();

    private static LoadingManager instance;


    // returns true if loading screen is loading
    [HideInInspector]
    public bool isLoading;

    // This is the texture to use for our loading screen.
    public GameObject loadingScreen;
    public UITweener uiTweener;

    //scene to load on level -> if type is ON_START
    public string levelNameToLoad;

    public LoadingType loadingType = LoadingType.ON_CALL;

    public Camera loadingManagerCamera;
    
    //fade in & fade out 
    public float fadeInDuration = 1.5f;
    public float fadeOutDuration = 1.5f;

    // pour le déclenchement d'une vidéo d'intro -> doit réutiliser le LoadingManager
    public bool videoLoading = false;
    public MobileMovieTexture video;

    private DataManager dataManager;

    public static LoadingManager GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
        dataManager = DataManager.GetInstance();
        // Make sure that the LoadingManager is not destroyed between levels.
        DontDestroyOnLoad(gameObject);

        // Disable the loadingScreen to start.
        loadingScreen.SetActive(false);

        // if video -> on video over
        if (videoLoading) {
            video.onFinished += OnVideoComplete;
        }
    }

    private void OnVideoComplete(MobileMovieTexture texture) {
        StartCoroutine("VideoLoadingComplete");
    }

    private IEnumerator VideoLoadingComplete() {
        //Here, dismiss the loadingScreen object using a fade out effect or whatever you want
        uiTweener.enabled = true;

        uiTweener.duration = fadeOutDuration;
        uiTweener.Play(false);

        yield return new WaitForSeconds(fadeOutDuration);
        
        if (dataManager != null) {
            AudioListener.volume = dataManager.IsSoundOn() ? 1f:0f;
        }

        if (splashScreenOver != null) {
            splashScreenOver();
            splashScreenOver = null;
        }

        // now loading is done too !
        isLoading = false;
    }

    void Start() {
        if (loadingType == LoadingType.ON_START) {
            LoadScene(levelNameToLoad);
        }
    }

    // launch when a scene must be loaded
    public void LoadScene(string sceneToLoad) {
        string level = string.Empty;
        if (!string.IsNullOrEmpty(sceneToLoad)) {
            level = sceneToLoad;
        } else if (!string.IsNullOrEmpty(levelNameToLoad)) {
            level = levelNameToLoad;
        }
        if (string.IsNullOrEmpty(level)) {
            Debug.LogError("Can't find a scene to load...");
            return;
        }
        if (loadingScreen == null) {
            Debug.LogError("Can't find loading screen...");
            return;
        }
        StartCoroutine("loadNewLevel", level);
    }

    //load the new level asynchronusly
    private IEnumerator loadNewLevel(string toLoad) {
        
        isLoading = true;

        // Display the loading... screen.
        loadingScreen.SetActive(true);
        
        uiTweener.duration = fadeInDuration;
        uiTweener.enabled = true;
        uiTweener.Play(true);
        if (videoLoading && video != null) {
            video.Play();
        }

        yield return new WaitForSeconds(fadeInDuration); 


		// Actually load the level.
		yield return Application.LoadLevelAsync(toLoad);

        // if it's not a video loading, we must set up the loadingScreen
        if (!videoLoading) {

            //Here, dismiss the loadingScreen object using a fade out effect or whatever you want
            uiTweener.enabled = true;
            uiTweener.duration = fadeOutDuration;
            uiTweener.Play(false);
            yield return new WaitForSeconds (fadeOutDuration );

            // back to the game with sound
            if (dataManager != null) {
                AudioListener.volume = dataManager.IsSoundOn() ? 1f : 0f;
            }

            if (splashScreenOver != null) {
                splashScreenOver();
                splashScreenOver = null;
            }

            Debug.Log ("loading complete");
            // now loading is done too !
            isLoading = false;
        }
    }

    //remove the event delegate
    public void resetEvents() {
        splashScreenOver = null;
    }


    //boolean return if event is null
    public bool isEventNull() {
        return splashScreenOver == null;
    }

    public enum LoadingType {
        ON_CALL,
        ON_START
    }
}
