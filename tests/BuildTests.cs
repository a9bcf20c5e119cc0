// The public calls that no scene holds: effects, curves, the tilt controller and the device queries.
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void FxControllerPlaysAClipOfTheIdOnce()
    {
        FxController fx = null;
        // These objects are built by hand inside Host.Build rather than loaded from a scene.
        // Object.Instantiate skips Host.Wake while the host is building.
        Host.Build(() =>
        {
            GameObject go = Kit.Go("Mob");
            go.AddComponent<AudioSource>();
            fx = Kit.Add<FxController>(go, "clipAudios", new[] {
                new ClipAudio { id = "roar", audioClips = new[] { Kit.Clip("roar1", 0.5f), Kit.Clip("roar2", 0.5f) } },
                new ClipAudio { id = "step", audioClips = new[] { Kit.Clip("step1", 0.5f) } } });
        });
        fx.Init();
        fx.playMobSound("roar", false);
        AudioSource source = fx.getAudioSource();
        // Either roar clip passes this check. Both clips last half a second, so the one-second run
        // outlasts whichever one plays.
        Assert.StartsWith("roar", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.True(fx.getSoundPlayer().IsPlayingClip("roar"));
        Assert.False(fx.getSoundPlayer().IsPlayingClip("step"));
        Host.Run(1f);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void BezierPointFollowsTheCurveLength()
    {
        // All the speed is at the end of the parameter range, yet half the length is half the way.
        LTBezier bezier = new LTBezier(Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(10, 0, 0), 0.01f);
        Assert.Equal(10f, bezier.length, 2);
        // The only non-zero control point is the end, so by parameter x = 10·t³, and t = 0.5 would
        // give 1.25. Getting 5 shows that point() takes a fraction of the length.
        Assert.Equal(5f, bezier.point(0.5f).x, 1);
        Assert.Equal(0f, bezier.point(0f).x, 3);
        Assert.Equal(10f, bezier.point(1f).x, 2);
    }

    [Fact]
    public void DrawCurveBezierTouchesItsBounds()
    {
        DrawCurve curve = new GameObject("Curve").AddComponent<DrawCurve>();
        Vector3[] points = { Vector3.zero, new Vector3(10, 10, 0), new Vector3(20, 0, 0), new Vector3(30, 10, 0) };
        Vector3[] result = curve.Bezier(points, 10, true);
        // Four points at ten steps give 37 points, and the first and last of them are the input's
        // ends.
        Assert.Equal(9 * 4 + 1, result.Length);
        Assert.Equal(points[0], result[0]);
        Assert.Equal(points[3], result[result.Length - 1]);
        // Three points give ten points and a single point gives null. At three steps the middle of
        // the quadratic is 0.25·(0,0) + 0.5·(10,10) + 0.25·(20,0) = (10,5).
        Assert.Equal(10, curve.Bezier(new[] { points[0], points[1], points[2] }, 10, true).Length);
        Assert.Null(curve.Bezier(new[] { points[0] }, 10, true));
        // Three points make one quadratic: its middle lies halfway along both lerps, its last point on the end.
        Assert.Equal(new[] { points[0], new Vector3(10, 5, 0), points[2] }, curve.Bezier(new[] { points[0], points[1], points[2] }, 3, true));
    }

    [Fact]
    public void AccelerometerCalibratesThenFollowsATilt()
    {
        ControllerAccelerometer controller = null;
        // calibrationTime is set to 9 while the controller is built. Holding one tilt for a second
        // then completes the calibration.
        Host.Build(() => controller = Kit.Add<ControllerAccelerometer>(Kit.Go("Chloe"), "calibrationTime", 9));
        Run("tilt 0 -1 0", "wait 1");
        Assert.Equal(CalibrationStatus.Calibrated, controller.calibrationStatus);
        Assert.Equal(0f, controller.outputAngle.x, 1);
        Run("tilt 0 -0.7071 -0.7071");
        // The tilt (0,-0.7071,-0.7071) is 45° from the calibrated (0,-1,0), since their dot
        // product is 0.7071. The sign of the angle is not checked.
        Assert.Equal(45f, Mathf.Abs(controller.outputAngle.x), 0);
    }

    [Fact]
    public void DataManagerReadsTheDevice()
    {
        Open("MainMenu");
        DataManager data = DataManager.GetInstance();
        int saved = SystemInfo.maxTextureSize;
        // SystemInfo.maxTextureSize is static, so the finally block puts it back even when an
        // assert fails.
        try
        {
            SystemInfo.maxTextureSize = 1024;
            Assert.Equal(0, data.getAndroidOptimizedQuality());
            SystemInfo.maxTextureSize = 2048;
            Assert.Equal(1, data.getAndroidOptimizedQuality());
            SystemInfo.maxTextureSize = 8192;
            Assert.Equal(2, data.getAndroidOptimizedQuality());
        }
        finally { SystemInfo.maxTextureSize = saved; }
        Assert.Equal(DataManager.PORTRAIT, data.GetDeviceDefaultOrientation());
        Screen.orientation = ScreenOrientation.Portrait;
        // Once Screen.orientation is set to portrait, a newly added DataManager reports LANDSCAPE,
        // while the menu's instance reported PORTRAIT before the change.
        Assert.Equal(DataManager.LANDSCAPE, new GameObject("Tablet").AddComponent<DataManager>().GetDeviceDefaultOrientation());
    }
}
