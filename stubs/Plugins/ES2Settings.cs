// Stand-in for the Easy Save plug-in's settings (kept as set; paths are given whole to ES2).
public class ES2Settings {
    public bool encrypt;
    public string pcDataPath;
}
