// The space game: tilt, stars, air bubbles, walls and the exit, and the counts the character keeps.
using System.Linq;
using UnityEngine;
using Xunit;

public class ChloeSpaceTests : GameTest
{
    [Fact]
    public void TiltStarsBubblesWallsAndExit()
    {
        Open("ChloeSpace");
        // After half a second of calibration, (0.5,-0.866,0) leans 30° from straight down, since
        // sin 30° = 0.5.
        Run("wait 0.5", "tilt 0.5 -0.866 0");
        Assert.Equal(30f, Get<ControllerAccelerometer>("Chloe").outputAngle.y, 0);
        Run("trigger Chloe Star1", "trigger Chloe Star1");
        Assert.True(Find("Star1Lit").activeSelf);
        // Switching Star1 off and on resets its lit state, so the next trigger counts again. Three
        // Star1 triggers therefore give two stars, because the repeated one is not counted.
        Find("Star1").SetActive(false);
        Find("Star1").SetActive(true);
        Assert.False(Find("Star1Lit").activeSelf);
        Run("trigger Chloe Star1", "trigger Chloe Bubble1", "wait 0.4");
        Assert.Contains("OnBubbleTouched", Get<Animator>("Bubble1").triggers);
        Assert.True(Find("Bubble1").activeSelf);
        // Only Chloe's wall contact counts as a wall hit, and a problem is logged along the way.
        // The bubble is gone between 0.4 and 0.6 seconds after it is touched.
        Run("wait 0.2", "collide Chloe WallTop", "collide Star2 WallBottom", "trigger Chloe Exit");
        Assert.False(Find("Bubble1").activeSelf);
        Assert.True(Logged("problem"));
        Assert.True(Logged("level ended: stars 2, bubbles 1, wall hits 1"));
    }

    [Fact]
    public void CountsStopWhenTheLevelEnds()
    {
        Open("ChloeSpace");
        // The events after the first exit, the second exit included, change no count and log
        // nothing more.
        Run("trigger Chloe Bubble2", "collide Chloe WallTop", "collide Chloe WallTop", "trigger Chloe Exit",
            "trigger Chloe Star2", "collide Chloe WallTop", "trigger Chloe Exit");
        Assert.Equal(new[] { "stars 0, bubbles 1, wall hits 0", "stars 0, bubbles 1, wall hits 1", "stars 0, bubbles 1, wall hits 2",
            "level ended: stars 0, bubbles 1, wall hits 2" }, Host.Log.Where(l => l.Contains("wall hits")));
    }
}
