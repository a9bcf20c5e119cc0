using UnityEngine;

//la liste de langues proposées
public class LanguageData : ScriptableObject {
    public LanguageInformation[] availableLanguages;
    public string defaultLangIdentifier = "french";
}
