/*
 * Persistent singleton that owns app-wide settings: quality level, language, sound flag and bought
 * products. Each is stored under its own tag in one saves.txt file through ES2, in the persistent
 * data path. Awake keeps the first instance across scene loads and destroys later copies.
 * InitParameters then builds the ES2 settings before any file access, restores each saved value
 * and finally marks loading as over. Setters such as saveLanguage, saveSound, changeQuality and
 * SetBoughtProduct apply a change in memory and write it at once. It also forwards scene loads to
 * a LoadingManager and reads the device's natural orientation through Android Java calls.
 */
using System;
using UnityEngine;

public class DataManager : MonoBehaviour {

    /*
     * 
     * Handles data : save & load states / options & progression 
     * Can be used everywhere (singleton)
     * Don't forget it's wrapping to load/save data
     */

    private static DataManager instance;

    // player data manager - to be used
    private PlayerDataManager playerDataManager;

    // loading manager to launch a new scene with a screen
    private LoadingManager loadingScreen;
    
    //handle language
    private LocalizationManager localizationManager;
    /// <summary>
    /// Holds the id field of the current LanguageInformation; OnChangeLanguage also uses it as a
    /// position in the list.
    /// </summary>
    private int currentLangIndex;
    /// <summary>
    /// Fallback used when neither a saved language nor a matching system language is found. It must
    /// match an identifier in the list for InitParameters to apply it.
    /// </summary>
    private string currentLangIdentifier = "french";

    //handle loading
    private bool isLoadingOver = false;

    //parameters
    private bool soundOn = true;

    /// <summary>
    /// Static so other code can build ES2 paths. It is null until the first DataManager runs
    /// InitParameters.
    /// </summary>
    public static ES2Settings es2Settings;

    // prefab des bannieres
    public GameObject splashScreenPrefab;

    #region QUALITY_LEVEL

    private QualityAppSettings qualitySettings;

    #endregion

    #region INAPP

    /// <summary>
    /// Set by InAppManager.Init so billing setup runs only once while this object survives across
    /// scenes.
    /// </summary>
    public bool inAppInit = false;

    /// <summary>
    /// Names serve as ES2 tags and as product identifiers. Order matters, since SetBoughtProduct
    /// treats the last entry as unlocking every product.
    /// </summary>
    public string[] productsName;
    /// <summary>
    /// Parallel to productsName: index i says whether productsName[i] is bought. Allocated in Awake
    /// and filled by LoadBoughtProducts.
    /// </summary>
    private bool[] productsValue;

    #endregion

    private LanguageData availableLanguages;

    #region ORIENTATION_MARKET
    /// <summary>
    /// Left unassigned, so ORIENTATION_UNDEFINED and PORTRAIT both default to 0.
    /// </summary>
    public static int ORIENTATION_UNDEFINED;
    public static int ROTATION_0 = 0;
    public static int PORTRAIT;

    //Checks for Windows Phone orientation
    public static int ORIENTATION_PORTRAIT = 1;
    /// <summary>
    /// This value and ORIENTATION_PORTRAIT match what Android's Configuration.orientation reports
    /// for landscape and portrait.
    /// </summary>
    public static int ORIENTATION_LANDSCAPE = 2;

    /// <summary>
    /// The ROTATION values mirror Android display rotations of 0, 90, 180 and 270 degrees as 0 to
    /// 3.
    /// </summary>
    public static int ROTATION_180 = 2;
    public static int ROTATION_270 = 3;
    public static int ROTATION_90 = 1;

    public static int PORTRAIT_UPSIDEDOWN = 1;
    public static int LANDSCAPE = 2;
    public static int LANDSCAPE_LEFT = 3;

    /// <summary>
    /// Cached Android objects, fetched on the first GetDeviceDefaultOrientation call and reused
    /// afterward.
    /// </summary>
    private AndroidJavaObject mConfig;
    private AndroidJavaObject mWindowManager;

    


    /// <summary>
    /// A landscape configuration at 0 or 180 degrees, or a portrait one at 90 or 270, means the
    /// unrotated device is landscape. Example: a tablet in its natural pose reports rotation 0 and
    /// orientation 2, so LANDSCAPE (2) is returned; any other mix returns PORTRAIT (0).
    /// </summary>
    public int GetDeviceDefaultOrientation() {
        if(mWindowManager == null || mConfig == null) { 
            // The activity wrapper is disposed after this block; the window manager and
            // configuration objects stay in the fields.
            using (AndroidJavaObject activity = new AndroidJavaClass
                ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")) {
                mWindowManager = activity.Call<AndroidJavaObject>("getSystemService", "window");
                mConfig = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
            }
        }
        int rotation = mWindowManager.Call<AndroidJavaObject>("getDefaultDisplay").Call<int>("getRotation");
        int orientation = mConfig.Get<int>("orientation");

        if (((rotation == ROTATION_0 || rotation == ROTATION_180) && orientation == ORIENTATION_LANDSCAPE) || 
            ((rotation == ROTATION_90 || rotation == ROTATION_270) && orientation == ORIENTATION_PORTRAIT)) {
            return LANDSCAPE;
        }
        return PORTRAIT;
    }

    #endregion


    void Awake() {
        // An existing instance means this is a copy brought in by another scene load. Destroying
        // it keeps the first manager and skips all the setup below.
        if (GetInstance() != null) {
            // destroy it
            Destroy(gameObject);
            return;
        } else {
            instance = this;
            DontDestroyOnLoad(gameObject);
			
			// must load products name
			productsValue = new bool[productsName.Length];

            // Must be loaded before InitParameters, because every language lookup iterates this
            // asset.
            availableLanguages = Resources.Load<LanguageData>("Languages/AvailableLanguages");

            // set player data manager (currentPlayerDataManager)
            playerDataManager = GetComponent<PlayerDataManager>();

            //set the loader: the one in the scene, else one made from the prefab
            loadingScreen = FindObjectOfType(typeof(LoadingManager)) as LoadingManager;
            // A LoadingManager is instantiated only when the scene has none and a prefab is
            // assigned. Otherwise loadingScreen stays null, which LoadScene tolerates.
            if (loadingScreen == null) {
                if (splashScreenPrefab != null) {
                    GameObject splashScreen = (GameObject)Instantiate(splashScreenPrefab, Vector3.zero, Quaternion.identity);
                    loadingScreen = splashScreen.GetComponent<LoadingManager>();
                }
			}

            ////automatically choose quality -> low phone = FAST
            qualitySettings = QualityAppSettings.FAST;

            // Overrides the assignment above, so HIGH is the default unless InitParameters finds a
            // saved quality tag.
            qualitySettings = QualityAppSettings.HIGH;
            InitParameters();
        }
    }

    /// <summary>
    /// Does nothing when no loading screen was found or created.
    /// </summary>
    public void LoadScene(string sceneName) {
        if (loadingScreen != null) {
            loadingScreen.LoadScene(sceneName);
        }
    }

    /// <summary>
    /// Order matters here. es2Settings must exist before any path is built, here or in
    /// LoadLanguages and LoadBoughtProducts. The localization component must also be fetched before
    /// a language is applied.
    /// </summary>
    private void InitParameters() {

        // parametre de l'open source ES2 pour la sauvegarde
        es2Settings = new ES2Settings();
        es2Settings.encrypt = false;
        es2Settings.pcDataPath = Application.persistentDataPath;
        // Every setting lives in this one file; the ?tag= suffix selects an entry inside it.
        String loadDataPath = es2Settings.pcDataPath + "/saves.txt";

        if (ES2.Exists(loadDataPath + "?tag=quality")) {
            // Quality is saved as the enum's int value and cast back here.
            qualitySettings = (QualityAppSettings)ES2.Load<int>(loadDataPath + "?tag=quality");
        }
        // Applied even when nothing was saved, so the default still reaches Unity's quality
        // settings.
        changeQuality(qualitySettings);

        localizationManager = gameObject.GetComponent<LocalizationManager>();

        LoadLanguages();

        // If the identifier is not in the list, no language is applied and currentLangIndex stays
        // 0.
        LanguageInformation languageInformation = GetLanguage(currentLangIdentifier);
        if (languageInformation != null ) {
            currentLangIndex = languageInformation.id;
            localizationManager.setCurrentLanguage(GetLanguage(currentLangIdentifier));
            
        }
        if (ES2.Exists(loadDataPath + "?tag=soundOn")) {
            // Without a saved entry, soundOn keeps its default of true.
            loadSound(ES2.Load<bool>(loadDataPath + "?tag=soundOn"));
		}

		// load the product list -> and try to know if user has already bought EpicUnlock 
		LoadBoughtProducts();

        // Set last, so IsLoadingOver reports true only after every saved value has been restored.
        isLoadingOver = true;
    }

    //Obtention de la qualité pour android
    public int getAndroidOptimizedQuality() {
        // 1024 and unlisted sizes give 0, 2048 gives 1 and 4096 gives 2. Example: 8192 falls to
        // the default case as 0, then the check below raises it to 2.
        int sizeMaxTex = ParamsGetter.maxTextureSize;

            int quality = 0;
            switch (sizeMaxTex) {
                case 1024:
                    quality = 0;
                    break;
                case 2048:
                    quality = 1;
                    break;
                case 4096:
                    quality = 2;
                    break;
                default:
                    quality = 0;
                    break;
            }

            if (sizeMaxTex >= 4096) {
                quality = 2;
            }

        return quality;
    }

    public LocalizationManager getLocalizationManager() {
        return localizationManager;
    }

    public void saveLanguage(LanguageInformation lang) {
        // The identifier is stored, applied to the localization manager and written to disk.
        // currentLangIndex is not changed here.
        currentLangIdentifier = lang.identifier;
        localizationManager.setCurrentLanguage(lang);
        saveData(ElementsToSave.LANGUAGE);
    }

    public string getSavedLanguage() {
        return currentLangIdentifier;
    }

    public LanguageInformation getCurrentLang() {
        // Looks up the id held in currentLangIndex and returns null when no language has it.
        return GetLanguage(currentLangIndex);
    }


    // get information depending of the language identifier
    public LanguageInformation GetLanguage(string identifier) {
        // Linear search where the first match wins; returns null when the identifier is absent.
        foreach (LanguageInformation language in availableLanguages.availableLanguages) {
            if (language.identifier == identifier) {
                return language;
            }
        }
        return null;
    }

    // get language depending of index
    public LanguageInformation GetLanguage(int id) {
        foreach (LanguageInformation language in availableLanguages.availableLanguages) {
            if (language.id == id) {
                return language;
            }
        }
        return null;
    }

    // method to change language
    public LanguageInformation OnChangeLanguage() {
        // Steps to the next id and wraps to 0, which relies on ids running from 0 to one less than
        // the list length. Example: with three languages, id 2 becomes 0.
        if (currentLangIndex + 1 < availableLanguages.availableLanguages.Length) {
            currentLangIndex = currentLangIndex + 1;
        } else {
            currentLangIndex = 0;
        }

        LanguageInformation languageInformation = GetLanguage(currentLangIndex);

        saveLanguage(languageInformation);

        return languageInformation;
    }

    // load language : if nothing found -> set it to available languages     
    private void LoadLanguages() {
        String loadDataPath = es2Settings.pcDataPath + "/saves.txt";
        // A saved choice wins. Otherwise the system language name in lower case (French becomes
        // french) is used if a listed language has that identifier; if not, the field keeps its
        // default.
        if (ES2.Exists(loadDataPath + "?tag=language")) {
            currentLangIdentifier = ES2.Load<string>(loadDataPath + "?tag=language");
        } else {
            // default language
            string currentSystemlanguage = Application.systemLanguage.ToString().ToLower();

            foreach (LanguageInformation currentLang in availableLanguages.availableLanguages) {
                if (currentLang.identifier == currentSystemlanguage) {
                    currentLangIdentifier = currentSystemlanguage;
                    break;
                }
            }
        }
    }

    // save language, sound & quality
    private void saveData(ElementsToSave toSave) {

        // OPTIONS writes nothing; each other case writes one tagged entry to saves.txt.
        switch (toSave) {
            case ElementsToSave.OPTIONS :
                break;
            case ElementsToSave.MUTE:
                // saveDataPath is declared in this case and assigned again in later cases, which
                // works because its scope is the whole switch block.
                String saveDataPath = es2Settings.pcDataPath + "/saves.txt";
                ES2.Save(soundOn, saveDataPath + "?tag=soundOn");
                break;
            case ElementsToSave.LANGUAGE :
                saveDataPath = es2Settings.pcDataPath + "/saves.txt";
                ES2.Save(currentLangIdentifier, saveDataPath + "?tag=language");
                break;
            case ElementsToSave.QUALITY :
                saveDataPath = es2Settings.pcDataPath + "/saves.txt";
                ES2.Save((int)qualitySettings, saveDataPath + "?tag=quality");
            break;
        }
    }

    public void changeQuality(QualityAppSettings settings) {
        // The enum's int value is used directly as Unity's quality level index, so the enum order
        // must match the project's quality levels.
        QualitySettings.SetQualityLevel((int)settings);
    }

    public void changeQuality() {
        // Moves to the next enum value by int and wraps to FAST once that int would reach the
        // value count. Example: with three values and current int 2, 3 is not below 3, so FAST is
        // chosen.
        if ((int)qualitySettings + 1 < Enum.GetValues(typeof (QualityAppSettings)).Length) {
            qualitySettings = (QualityAppSettings)((int)qualitySettings + 1);
        } else {
            qualitySettings = QualityAppSettings.FAST;
        }
        changeQuality(qualitySettings);
        // we saves to quality
        saveData (ElementsToSave.QUALITY);
    }

    #region INAPP
    
    /// <summary>
    /// Needs productsValue allocated (Awake) and es2Settings set; products with no saved tag count
    /// as not bought.
    /// </summary>
    public void LoadBoughtProducts() {
        String loadDataPath = es2Settings.pcDataPath + "/saves.txt";


        for (int i = 0; i < productsName.Length; i++) {
            if (ES2.Exists(loadDataPath + "?tag=" + productsName[i])) {
                productsValue[i] = ES2.Load<bool>(loadDataPath + "?tag=" + productsName[i]);
            } else {
                productsValue[i] = false;
            }
        }

    }

    /// <summary>
    /// Unknown names return false; with duplicate names, the first entry's value is returned.
    /// </summary>
    public bool GetBoughtProduct(String _name) {

        for (int i = 0; i < productsName.Length; i++) {
            if (productsName[i] == _name) {
                return productsValue[i];
            }
        }
        
        return false;
    }

    /// <summary>
    /// Updates memory and disk for the matching name; a name not in productsName changes nothing.
    /// </summary>
    public void SetBoughtProduct(String _name, bool value) {

        String loadDataPath = es2Settings.pcDataPath + "/saves.txt";
        Debug.Log("BIM");

        for (int i = 0; i < productsName.Length; i++) {
            if (productsName[i] == _name) {
                // A match on the last product unlocks everything: every product is marked and
                // saved as bought, whatever value was passed.
                if (i == productsName.Length - 1) {
                    UnlockAll(loadDataPath);
                    return;
                }
                productsValue[i] = value;
                ES2.Save (value, loadDataPath + "?tag=" + productsName[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Writes true for every product, the last one included.
    /// </summary>
    private void UnlockAll(String path) {
        for (int i = 0; i < productsName.Length; i++) {
            productsValue[i] = true;
            ES2.Save (true, path + "?tag=" + productsName[i]);
        }
    }
    #endregion

    // is loading  is cover
    public bool IsLoadingOver() {
        return isLoadingOver;
    }

    public bool IsSoundOn() {
        return soundOn;
    }

    /// <summary>
    /// Applies the flag and writes it to disk. loadSound alone changes memory only, which lets
    /// InitParameters restore the flag without rewriting the file.
    /// </summary>
    public void saveSound(bool b) {
        loadSound(b);
        saveData(ElementsToSave.MUTE);
    }

    public void loadSound(bool b) {
        soundOn = b;
    }

    // always same instance
    public static DataManager GetInstance() {
        // Null until the first DataManager's Awake runs, so callers in other Awake methods depend
        // on script execution order.
        return instance;
    }

    public PlayerDataManager getPlayerDataManager() {
        return playerDataManager;
    }    
}
