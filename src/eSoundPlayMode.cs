/// <summary>
/// Two sound play modes, normal and fade, with default values 0 and 1.
/// </summary>
public enum eSoundPlayMode {
    normal,
    fade
}
