using System;
using UnityEngine;

// how a language is represented
[System.Serializable]
public class LanguageInformation {
    public int id;
    public string identifier;
    public Texture2D flagTexture;
    public Texture2D flagTextureSelected;
    public string text;
}
