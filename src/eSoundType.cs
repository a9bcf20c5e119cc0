/// <summary>
/// Three sound kinds, Fx, Ambiant and Both, with default values 0, 1 and 2.
/// </summary>
public enum eSoundType {
    Fx,
    Ambiant,
    Both
}
