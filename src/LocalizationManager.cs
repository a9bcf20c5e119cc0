using UnityEngine;
using System.Collections.Generic;


// localization manager  
public class LocalizationManager : MonoBehaviour {
    private bool init = false;
    private Dictionary<string, string> mDictionary;

    /// <summary>
    /// return if initialization is complete
    /// </summary>
    /// <returns></returns>
    public bool isInitOver() {
        return init;
    }

    // change the current language
    public void setCurrentLanguage(LanguageInformation lang) {        
        LoadLanguage(lang.identifier);
    }

    /// <summary>
    /// Load the specified localization file.
    /// </summary>
    public bool LoadLanguage(string locFileName) {
        string resourcePath = "Languages/" + locFileName;
        TextAsset asset = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;

        if (asset == null) {
            Debug.Log(resourcePath + " file not found.");
            return false;
        }

        ByteReader reader = new ByteReader(asset);

        Set(reader.ReadDictionary());
        init = true;

        return true;
    }

    /// <summary>
    /// Localize the value that follows this word.
    /// </summary>
    public void Set(Dictionary<string, string> dictionary) {
        mDictionary = dictionary;
    }

    // get text associated with a key
    public string GetText(string key) {
        string val;
        return mDictionary.TryGetValue(key, out val) ? val : key;
    }

    // Use this for initialization
    void Start() {
    }

    public void externalLoadLanguage() {
        LoadLanguage(DataManager.GetInstance().getSavedLanguage());
    }
}
