/// <summary>
/// Two bundle kinds, Magic and Plouf, with default values 0 and 1.
/// </summary>
public enum eBundleType {
    Magic,
    Plouf
}
