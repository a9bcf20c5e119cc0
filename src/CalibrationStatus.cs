/// <summary>
/// Calibration state: needed at start, needed, in progress, or done.
/// </summary>
public enum CalibrationStatus {
    NeedCalibrationAtStart,
    NeedCalibration,
    InCalibrating,
    Calibrated
}
