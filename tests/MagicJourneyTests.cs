// Magic Journey: the selection screen, starting, playing and winning a level, the end screen's buttons, stars, best times and swipes.
using UnityEngine;
using Xunit;

public class MagicJourneyTests : GameTest
{
    static Rigidbody2D Chloe { get { return Get<Rigidbody2D>("Chloe"); } }

    /// <summary>
    /// Saves use zero-based level indexes while buttons and level objects count from one, so
    /// MagicJourney3 feeds LevelButton4.
    /// </summary>
    static void Save<T>(int index, string tag, T value) { ES2.Save(value, "MagicJourney" + index + "?tag=" + tag); }

    static T Saved<T>(int index, string tag) { return ES2.Load<T>("MagicJourney" + index + "?tag=" + tag); }

    static string Star(int k) { return Get<UISprite>("EndStar" + k).spriteName; }

    // Chooses level n and waits until the character walks.
    void Play(int n) { Run("tap LevelButton" + n + "On", "wait 3.1"); }

    // Walks for some seconds more, reaches the exit and waits for the end screen's count and stars.
    void Win(int n, float seconds) { Run("wait " + seconds, "trigger Chloe L" + n + "Exit", "wait 5"); }

    void Swipe(int x1, int y1, int x2, int y2) { Run("mouse " + x1 + " " + y1, "down", "mouse " + x2 + " " + y2, "up"); }

    [Fact]
    public void SelectionOpensSavedLevelsWithTheirTimesAndStars()
    {
        // A saved locked flag of true opens a level, and false keeps it shut. A time of 125 shows
        // as 02:05 (2·60 + 5), and a stars value of 2 lights the first two stars.
        Save(3, "locked", true);
        Save(3, "played", true);
        Save(3, "time", 125);
        Save(3, "stars", 2);
        Save(5, "locked", false);
        Open("MagicJourney");
        Run("wait 0.1");
        Assert.True(Find("LevelButton1On").activeSelf);
        // Level 1 is open without any save, so its time shows as --:-- and no star is lit.
        Assert.Equal("--:--", Get<UILabel>("LevelButton1Time").text);
        Assert.False(Find("LevelButton1Star1").activeSelf);
        Assert.True(Find("LevelButton4On").activeSelf);
        Assert.Equal("02:05", Get<UILabel>("LevelButton4Time").text);
        Assert.True(Find("LevelButton4Star2").activeSelf);
        Assert.False(Find("LevelButton4Star3").activeSelf);
        Assert.True(Find("LevelButton6Off").activeSelf);
        Assert.False(Find("LevelButton2On").activeSelf);
        // Tapping a closed level starts nothing, so the choice is never logged.
        Run("tap LevelButton2", "wait 2");
        Assert.False(Logged("On level choosen"));
    }

    [Fact]
    public void ChoosingALevelFadesShowsItThenWalks()
    {
        Open("MagicJourney");
        // The fade shows at once, and the level screen appears between 1.4 and 1.6 seconds.
        // Walking starts by 3.1 seconds, the wait that Play uses.
        Run("tap LevelButton1On");
        Assert.True(Find("FadeContainer").activeSelf);
        Run("wait 1.4");
        Assert.False(Find("LevelScreen").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("LevelScreen").activeSelf);
        Assert.False(Find("SelectionScreen").activeSelf);
        Assert.Equal(Find("L1Spawn").transform.position, Find("Chloe").transform.position);
        Assert.Equal(0f, Chloe.velocity.x);
        Assert.False(Logged("Play ChloeWalk"));
        Run("wait 1.5");
        Assert.Equal(-1f, Chloe.velocity.x, 3);
        // In level 1 the character walks left at speed 1 and is mirrored by a negative x scale.
        Assert.Equal(-1f, Find("Chloe").transform.localScale.x);
        Assert.True(Logged("Play ChloeWalk"));
        // Four seconds of walking count as 00:04.
        Win(1, 4);
        Assert.Equal("00:04", Get<UILabel>("EndBestTime").text);
    }

    [Fact]
    public void TriggersTurnBumpSlideDropAndKillTheCharacter()
    {
        // Opening index 9 makes level 10 playable.
        Save(9, "locked", true);
        Open("MagicJourney");
        Play(10);
        // The wall, bumper and rope each act within a tenth of a second. The bumper raises the
        // speed by a fifth, to 1.2, and plays its scale tween, and the rope snaps the character to
        // its x and stops it.
        Run("trigger Chloe L10Wall", "wait 0.1");
        Assert.Equal(-1f, Chloe.velocity.x, 3);
        Run("trigger Chloe L10Bumper", "wait 0.1");
        Assert.Equal(-1.2f, Chloe.velocity.x, 3);
        Assert.True(Get<TweenScale>("L10Bumper").enabled);
        Assert.True(Logged("Play ChloeJump"));
        Run("trigger Chloe L10Rope", "wait 0.1");
        Assert.Equal(Find("L10Rope").transform.position.x, Find("Chloe").transform.position.x);
        Assert.Equal(0f, Chloe.velocity.x);
        // Leaving one floor while another still holds the character is not a fall.
        Run("collide Chloe L10Floor", "wait 0.1", "separate Chloe L10Floor", "collide Chloe L10Floor2", "wait 0.5");
        Assert.False(Logged("Play ChloeFall"));
        // While paused the velocity is zero, and a 200-pixel upward swipe, longer than the one
        // that raises the bridge, does nothing.
        Run("tap PauseButton");
        Assert.Equal(Vector2.zero, Chloe.velocity);
        Swipe(400, 300, 400, 500);
        Assert.False(Find("L10Bridge").activeSelf);
        Run("tap ResumeButton", "wait 0.1");
        Assert.Equal(-1f, Chloe.velocity.x, 3);
        // A trap met while the character stands on a floor only sets its sorting order to 2 and
        // keeps the level. Off any floor the trap makes the character fall, sorts at 15 and
        // returns to the selection screen.
        Run("trigger Chloe L10Trap", "wait 2.5");
        Assert.Equal(2, Get<SpriteRenderer>("L10Trap").sortingOrder);
        Assert.True(Find("LevelScreen").activeSelf);
        Run("separate Chloe L10Floor2", "wait 0.2", "trigger Chloe L10Trap", "wait 2.1");
        Assert.True(Logged("Play ChloeFall"));
        Assert.Equal(15, Get<SpriteRenderer>("L10Trap").sortingOrder);
        Assert.True(Find("SelectionScreen").activeSelf);
        Play(10);
        Run("trigger Chloe L10Death", "wait 2.1");
        Assert.False(Find("LevelScreen").activeSelf);
    }

    [Fact]
    public void ExitShowsTheCountedTimeStarsAndUnlocksTheNextLevel()
    {
        Open("MagicJourney");
        Play(1);
        // 1.3 seconds after the exit the end screen shows with its seconds still counting, and
        // three seconds later the count stands at 05.
        Run("wait 5", "trigger Chloe L1Exit", "wait 1.3");
        Assert.True(Find("EndScreen").activeSelf);
        Assert.NotEqual("05", Get<UILabel>("EndSeconds").text);
        Run("wait 3");
        Assert.Equal("00", Get<UILabel>("EndMinutes").text);
        Assert.Equal("05", Get<UILabel>("EndSeconds").text);
        Assert.Equal("00:05", Get<UILabel>("EndBestTime").text);
        // With no earlier time, 5 seconds is a new best with three stars, and it is saved under
        // index 0. Index 1 gets locked set to true, which opens level 2.
        Assert.True(Find("NewBest").activeSelf);
        Assert.Equal("StarOn", Star(3));
        Assert.Equal(5, Saved<int>(0, "time"));
        Assert.Equal(3, Saved<int>(0, "stars"));
        Assert.True(Saved<bool>(0, "played"));
        Assert.True(Saved<bool>(1, "locked"));
        Run("tap SelectionButton", "wait 2.1");
        Assert.True(Find("LevelButton2On").activeSelf);
        Assert.Equal("00:05", Get<UILabel>("LevelButton1Time").text);
        Assert.True(Find("LevelButton1Star3").activeSelf);
    }

    [Fact]
    public void EndButtonsGoToTheNextLevelReplayOrBack()
    {
        // Opening index 9 makes level 10 playable, and its end screen later shows no Next button.
        Save(9, "locked", true);
        Open("MagicJourney");
        Play(1);
        Win(1, 1);
        // Next switches Level1 off and Level2 on and puts the character at L2Spawn, and in level 2
        // it walks right.
        Run("tap NextButton", "wait 1.6");
        Assert.True(Find("Level2").activeSelf);
        Assert.False(Find("Level1").activeSelf);
        Assert.False(Find("EndScreen").activeSelf);
        Assert.Equal(Find("L2Spawn").transform.position, Find("Chloe").transform.position);
        Run("wait 1.5");
        Assert.Equal(1f, Chloe.velocity.x, 3);
        Win(2, 1);
        Run("tap ReplayButton", "wait 3.1");
        Assert.True(Find("Level2").activeSelf);
        Assert.Equal(1f, Chloe.velocity.x, 3);
        Win(2, 1);
        Run("tap SelectionButton", "wait 2.1");
        Assert.True(Find("SelectionScreen").activeSelf);
        Assert.False(Find("LevelScreen").activeSelf);
        Play(10);
        Win(10, 1);
        Assert.False(Find("NextButton").activeSelf);
        Run("tap SelectionButton", "wait 2.1");
        Play(1);
        Win(1, 1);
        Assert.True(Find("NextButton").activeSelf);
        // Back from the selection screen loads the MagicMenu scene within four seconds.
        Run("tap SelectionButton", "wait 2.1", "tap BackButton", "wait 4");
        Assert.Equal("MagicMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AFloorSwitchedOffWithItsLevelNoLongerHoldsTheCharacter()
    {
        Open("MagicJourney");
        Play(1);
        // This contact with L1Floor starts in level 1. Collision2D.EndLost ends it once Level1 is
        // switched off, so after leaving L2Floor nothing holds the character and it stops.
        Run("collide Chloe L1Floor");
        Win(1, 1);
        Run("tap NextButton", "wait 4", "collide Chloe L2Floor", "wait 0.1");
        Assert.Equal(1f, Chloe.velocity.x, 3);
        Run("separate Chloe L2Floor", "wait 0.5");
        Assert.Equal(0f, Chloe.velocity.x);
    }

    [Fact]
    public void StarsFollowTheTimeAndOnlyAnEqualOrBetterTimeIsSaved()
    {
        // A saved best of 4 seconds is equalled by a 4-second win, which still shows as a new best
        // with three stars.
        Save(0, "time", 4);
        Open("MagicJourney");
        Play(1);
        Win(1, 4);
        Assert.True(Find("NewBest").activeSelf);
        Assert.Equal("StarOn", Star(3));
        Run("tap ReplayButton", "wait 3.1");
        // 125 seconds earns two stars and keeps the saved 4.
        Win(1, 125);
        Assert.Equal("StarOn", Star(2));
        Assert.Equal("StarOff", Star(3));
        Assert.False(Find("NewBest").activeSelf);
        Assert.Equal("00:04", Get<UILabel>("EndBestTime").text);
        Assert.Equal(4, Saved<int>(0, "time"));
        Run("tap SelectionButton", "wait 2.1");
        Play(2);
        // 605 seconds earns no star but is saved as level 2's first time. With no star, the save
        // that would open level 3 is never written.
        Win(2, 605);
        Assert.Equal("StarOff", Star(1));
        Assert.True(Find("NewBest").activeSelf);
        Assert.Equal(0, Saved<int>(1, "stars"));
        Assert.False(ES2.Exists("MagicJourney2?tag=locked"));
        int slow = Saved<int>(1, "time");
        Run("tap ReplayButton", "wait 3.1");
        // 185 seconds earns one star, is faster than the saved time and replaces it, and opens
        // level 3. Across these runs, 5 seconds gives three stars, 125 gives two, 185 gives one
        // and 605 gives none.
        Win(2, 185);
        Assert.Equal("StarOn", Star(1));
        Assert.Equal("StarOff", Star(2));
        Assert.Equal(1, Saved<int>(1, "stars"));
        Assert.True(Saved<int>(1, "time") < slow);
        Assert.True(Saved<bool>(2, "locked"));
    }

    [Fact]
    public void SwipesPastAThresholdOrTapsFireTheLevelsControls()
    {
        Save(9, "locked", true);
        Open("MagicJourney");
        Play(10);
        // A horizontal swipe of 150 pixels does nothing, while 170 swaps the plank and the block,
        // and swiping back by the same distance swaps them again.
        Swipe(400, 300, 550, 300);
        Assert.False(Find("L10Plank").activeSelf);
        Swipe(400, 300, 570, 300);
        Assert.True(Find("L10Plank").activeSelf);
        Assert.False(Find("L10Block").activeSelf);
        Assert.True(Logged("Play JourneySwitch"));
        Swipe(570, 300, 400, 300);
        Assert.False(Find("L10Plank").activeSelf);
        Assert.True(Find("L10Block").activeSelf);
        // A vertical swipe of 110 pixels falls short, while 120 raises the bridge, which is gone
        // again within 5.1 seconds. Tapping the lever also raises it.
        Swipe(400, 300, 400, 410);
        Assert.False(Find("L10Bridge").activeSelf);
        Swipe(400, 300, 400, 420);
        Assert.True(Find("L10Bridge").activeSelf);
        Run("wait 5.1");
        Assert.False(Find("L10Bridge").activeSelf);
        Run("tap L10Lever");
        Assert.True(Find("L10Bridge").activeSelf);
        // A 120-pixel downward swipe brings the platform to y -200 within a second and to -300 by
        // six seconds.
        Swipe(400, 420, 400, 300);
        Run("wait 1");
        Assert.Equal(-200f, Find("L10Platform").transform.position.y, 1);
        Run("wait 5");
        Assert.Equal(-300f, Find("L10Platform").transform.position.y, 1);
        // Tapping the switch brings the plank back, as the rightward swipe did.
        Run("tap L10Switch");
        Assert.True(Find("L10Plank").activeSelf);
    }
}
