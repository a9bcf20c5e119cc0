/*
 * Turns the accelerometer reading into tilt angles in degrees, published in outputAngle. Each
 * Update runs a fixed pipeline: it reads the reading and remaps it for the screen orientation,
 * advances calibration, derives raw angles, removes the calibration offset, then smooths, clamps
 * and publishes. Calibration averages raw angles over calibrationTime + 1 frames and stores a
 * rotation that carries that moment's gravity vector onto straight down. An orientation change
 * starts calibration again. outputAngle only changes while calibrationStatus is Calibrated, so
 * until then it keeps its last value.
 */
using UnityEngine;

public class ControllerAccelerometer : MonoBehaviour
{

	//PUBLIC VARIABLES
	
	public CalibrationStatus calibrationStatus;
	/// <summary>
	/// Each averaging pass spans calibrationTime + 1 frames, so 0 means a single frame; the divisor
	/// calibrationTime + 1 must not be zero.
	/// </summary>
	public int calibrationTime;
	/// <summary>
	/// Frames counted in the current averaging pass; it is reset to 0 when a pass ends.
	/// </summary>
	private int calibrationTimeIndex;
	/// <summary>
	/// When set, only the x output angle is negated.
	/// </summary>
	public bool isReverseControl;
	/// <summary>
	/// Per-axis Lerp factor used in setSmoothedAngles; 1 follows the target at once, and smaller
	/// values lag behind it.
	/// </summary>
	public Vector3 smoothnessOfAngles = Vector3.one;
	/// <summary>
	/// Per-axis bound, applied as plus or minus this value; the default of 360 never bites, because
	/// the angles are already within ±180.
	/// </summary>
	public Vector3 limitAnglesInDegree = new Vector3(360, 360, 360);
    /// <summary>
    /// Taken at the end of each averaging pass; setRawAngles applies it to the reading before
    /// computing y.
    /// </summary>
    private Quaternion accelerationQuaternionToMakeStandart;


    private ScreenOrientation lastOrientation;



	
	/// <summary>
	/// Running sum of the current pass; each frame adds angleRaw / (calibrationTime + 1).
	/// </summary>
	private Vector3 tempCalibrationOffset = Vector3.zero;
	/// <summary>
	/// The finished average of the last pass; only its x component is used.
	/// </summary>
	private Vector3 calibrationOffset = Vector3.zero;
	
	/// <summary>
	/// Stage values of the per-frame pipeline, in order: from the sensor, offset removed, smoothed,
	/// clamped.
	/// </summary>
	private Vector3 angleRaw = Vector3.zero;
	private Vector3 angleCalibrated = Vector3.zero;
	private Vector3 angleSmoothed = Vector3.zero;
	private Vector3 angleLimited = Vector3.zero;

    /// <summary>
    /// A reading for the device held upright, with gravity straight down its y axis. It replaces an
    /// all-zero reading and is the target of the calibration rotation.
    /// </summary>
    private Vector3 acclerationStandart = new Vector3(0,-1,0);
    private Vector3 accelerationDataRaw = Vector3.zero;
	private Vector3 accelerationData = Vector3.zero;
	/// <summary>
	/// Read by other code; it is only written while Calibrated.
	/// </summary>
	public Vector3 outputAngle = Vector3.zero;
    /// <summary>
    /// Only consulted in the editor, where the reading is remapped as if the screen had this
    /// orientation.
    /// </summary>
    public ScreenOrientation editorModeScreenOrientation = ScreenOrientation.LandscapeLeft;

	/// <summary>
	/// Restarts calibration with two passes: the first ends in NeedCalibration and the second in
	/// Calibrated.
	/// </summary>
	void Enable()
	{
		calibrationStatus = CalibrationStatus.NeedCalibrationAtStart;
		calibrationTimeIndex = 0;
		tempCalibrationOffset = Vector3.zero;
        lastOrientation = Screen.orientation;
	}
	
	
	
	/// <summary>
	/// Fills accelerationData for this frame and, when the orientation has changed, schedules
	/// recalibration.
	/// </summary>
	void AdjustAccelerationDataAccordingToOrientation()
	{
		accelerationDataRaw = Input.acceleration;
        // An all-zero reading is treated as the upright reading, which gives an x angle of 0.
        if (accelerationDataRaw == Vector3.zero)
        {
            accelerationDataRaw = acclerationStandart;
        }

        if (!Application.isEditor)
        {
            // On a device, the four listed orientations pass the reading through unchanged; any
            // other value zeroes it and logs an error.
            switch (Screen.orientation)
            {
                case ScreenOrientation.PortraitUpsideDown:
                case ScreenOrientation.LandscapeLeft:
                case ScreenOrientation.LandscapeRight:
                case ScreenOrientation.Portrait:
                    accelerationData = accelerationDataRaw;
                    break;
                default:
                    accelerationData = Vector3.zero;
                    Debug.Log("lalalala");
                    Debug.LogError("Device orientation is not a valid type : " + Screen.orientation);
                    break;
            }
        }
        else
        {
            switch (editorModeScreenOrientation)
            {
                case ScreenOrientation.LandscapeLeft:
                    // Example: a raw reading of (1, 0, 0) becomes (0, 1, 0).
                    accelerationData = new Vector3(-accelerationDataRaw.y, accelerationDataRaw.x, accelerationDataRaw.z);
                    break;
                case ScreenOrientation.LandscapeRight:
                    accelerationData = new Vector3(accelerationDataRaw.y, -accelerationDataRaw.x, accelerationDataRaw.z);
                    break;
                case ScreenOrientation.PortraitUpsideDown:
                    accelerationData = new Vector3(-accelerationDataRaw.x, -accelerationDataRaw.y, accelerationDataRaw.z);
                    break;
                case ScreenOrientation.Portrait:
                    accelerationData = accelerationDataRaw;
                    break;
                default:
                    accelerationData = Vector3.zero;
                    Debug.Log("lalalala 4");
                    Debug.LogError("Device orientation is not a valid type : " + Screen.orientation);
                    break;
            }

        }
        // Both branches below set NeedCalibration, so a single averaging pass follows that ends in
        // Calibrated.
        if ( lastOrientation != Screen.orientation)
        {
            lastOrientation = Screen.orientation;
            Debug.Log("Orientation changed " + lastOrientation + " Time "+Time.time);
            // With any autorotation allowed, the flag is set 0.3 s later through Invoke; otherwise
            // it is set at once. Invoke finds CalibrateWithDelay by its name string, so a rename
            // must be matched here.
            if (Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight || Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown)
            {
                Invoke("CalibrateWithDelay", 0.3f);
            }
            else
            {
                calibrationStatus = CalibrationStatus.NeedCalibration;
                Debug.Log("Calibration has done - Time " + Time.time);
            }
        }
        else { }

    }


    void CalibrateWithDelay()
    {
        calibrationStatus = CalibrationStatus.NeedCalibration;
        Debug.Log("Calibration has done - Time " + Time.time);
    }
	
	/// <summary>
	/// Advances the calibration state by one frame. Update calls it before setRawAngles, so each
	/// frame adds the angleRaw of the previous frame to the average.
	/// </summary>
	void AdjustCalibration ()
	{

		if(calibrationStatus == CalibrationStatus.NeedCalibrationAtStart)
		{
			// Running mean: each of calibrationTime + 1 frames adds 1/(n+1) of its angle; with
			// calibrationTime 9, ten frames of 20 give an offset of 20. The status keeps its Need
			// state until the last of those frames, so the branch runs on each of them.
			tempCalibrationOffset = tempCalibrationOffset + angleRaw / (calibrationTime+1);
			calibrationTimeIndex++;
			// The start pass hands over to NeedCalibration rather than Calibrated, so a second
			// pass follows. With calibrationTime 9, the first pass ends on frame 10 and output
			// begins on frame 20.
			if(calibrationTimeIndex > calibrationTime)
            {
                // The rotation comes from this frame's reading alone, while the offset is the
                // average of the whole pass.
                accelerationQuaternionToMakeStandart = Quaternion.FromToRotation(accelerationData, acclerationStandart);
                calibrationStatus = CalibrationStatus.NeedCalibration;
				calibrationOffset = tempCalibrationOffset;
				tempCalibrationOffset = Vector3.zero;
				calibrationTimeIndex = 0;
			}
		}
        
		else if(calibrationStatus == CalibrationStatus.NeedCalibration)
		{
			tempCalibrationOffset = tempCalibrationOffset + angleRaw / (calibrationTime+1);
			calibrationTimeIndex++;
			if(calibrationTimeIndex > calibrationTime)
            {
                accelerationQuaternionToMakeStandart = Quaternion.FromToRotation(accelerationData, acclerationStandart);
                // From this frame on, smoothing and output run.
                calibrationStatus = CalibrationStatus.Calibrated;
				calibrationOffset = tempCalibrationOffset;
				tempCalibrationOffset = Vector3.zero;
				calibrationTimeIndex = 0;
			}
		}
		else 
        {
        }
	}
	
	/// <summary>
	/// x is the tilt in the y–z plane. Upright (0, -1, 0) gives -90 - (-90) = 0; lying face up (0,
	/// 0, -1) gives -90 - 180 = -270, which normalizes to 90.
	/// </summary>
	void setRawAngles()
	{
        angleRaw.x = normalizeAngle((-90 - (Mathf.Rad2Deg * Mathf.Atan2(accelerationData.y, accelerationData.z))));

        // At the calibrated pose, temp is (0, -1, 0), so atan2 gives -90 and y comes out as 0;
        // tilting away from that pose moves y away from 0.
        Vector3 temp = accelerationQuaternionToMakeStandart * accelerationData;

        angleRaw.y = normalizeAngle((90+(Mathf.Rad2Deg * Mathf.Atan2(temp.y, temp.x))));
		// z always mirrors y.
		angleRaw.z = normalizeAngle (-angleRaw.y);
	}
	
	
	void setCalibratedAngles()
	{
		// Only x has the averaged offset removed; for example, a raw 25 with an offset of 20 gives
		// 5. y is already zero at the calibrated pose because of the rotation.
		angleCalibrated.x = normalizeAngle (angleRaw.x - calibrationOffset.x);
		angleCalibrated.y = angleRaw.y;
		angleCalibrated.z = angleRaw.z;
	}
	
	void setSmoothedAngles()
	{
		// Smoothing is frozen until calibration completes, so it resumes from the last smoothed
		// value, which is zero the first time.
		if(calibrationStatus == CalibrationStatus.Calibrated)
		{	
			// Example with factor 0.2: smoothed 0 and target 10 give 2, then 3.6 on the next
			// frame. LerpAngle takes the short way round, so going from 170 toward -170 with
			// factor 0.75 gives 185, which normalizes to -175.
			angleSmoothed.x = normalizeAngle (Mathf.LerpAngle(angleSmoothed.x, angleCalibrated.x , smoothnessOfAngles.x));
			angleSmoothed.y = normalizeAngle (Mathf.LerpAngle(angleSmoothed.y, angleCalibrated.y , smoothnessOfAngles.y));
			angleSmoothed.z = normalizeAngle (Mathf.LerpAngle(angleSmoothed.z, angleCalibrated.z , smoothnessOfAngles.z));
		}
	}
	
	void setLimitsOfAngles()
	{
		// Example with a limit of 30: 45 becomes 30 and -50 becomes -30.
		angleLimited.x = Mathf.Clamp(angleSmoothed.x, -limitAnglesInDegree.x, limitAnglesInDegree.x);
		angleLimited.y = Mathf.Clamp(angleSmoothed.y, -limitAnglesInDegree.y, limitAnglesInDegree.y);
		angleLimited.z = Mathf.Clamp(angleSmoothed.z, -limitAnglesInDegree.z, limitAnglesInDegree.z);
	}
	
	void setOutputAngles()
	{
		// Outside Calibrated, the previous outputAngle stays in place.
		if(calibrationStatus == CalibrationStatus.Calibrated)
		{
			outputAngle = angleLimited;
			if(isReverseControl)
			{
				outputAngle.x = (-1f) * outputAngle.x;
			}
			else
			{}
		}
	}
	
	void Calibrate()
	{
		// Requests one averaging pass ending in Calibrated, without the start pass.
		calibrationStatus = CalibrationStatus.NeedCalibration;
	}
	
	/// <summary>
	/// Wraps by one turn only, so inputs between -540 and 540 land in [-180, 180]; every caller
	/// here stays within that range. For example, -270 becomes 90, while -180 and 180 stay as they
	/// are.
	/// </summary>
	float normalizeAngle (float angleToNormalize)
	{
		if(angleToNormalize < -180)
		{
			angleToNormalize = angleToNormalize + 360;
		}
		else if(angleToNormalize > 180)
		{	
			angleToNormalize = angleToNormalize - 360;
		}
		else
		{}
        return angleToNormalize;
	}
	
    /// <summary>
    /// Order matters: each step reads what the step before it wrote this frame, except
    /// AdjustCalibration, which sees the angleRaw of the previous frame.
    /// </summary>
    void Update()
    {
		AdjustAccelerationDataAccordingToOrientation();
		AdjustCalibration();
		setRawAngles();
		setCalibratedAngles();
		setSmoothedAngles();
		setLimitsOfAngles();
		setOutputAngles();
	}
}
