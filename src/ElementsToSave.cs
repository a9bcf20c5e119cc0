// what DataManager saves
public enum ElementsToSave {
    OPTIONS,
    MUTE,
    LANGUAGE,
    QUALITY
}
