/// <summary>
/// Two directions with explicit signed values: Right is 1 and Left is -1.
/// </summary>
public enum eJourneyDirection {
    Right = 1,
    Left = -1
}
