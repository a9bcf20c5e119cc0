/// <summary>
/// Three app quality levels, from FAST through MEDIUM to HIGH.
/// </summary>
public enum QualityAppSettings {
    FAST,
    MEDIUM,
    HIGH
}
