// Plouf Treasures: the map and its pins, a level from start to end, the anti-spam overlay, pause and back to the map.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Plouf Treasures scene from its scrolling map into level 1 and back, reading positions,
/// alphas, sprite names and ES2 saves. Saved keys are the level name plus a suffix, such as L1 +
/// "bestCount", and tests preset them before Open to set the state of the pins. Listed maps the six
/// object labels back to the level's hidden objects through the localization manager, so FindListed
/// can tap them in label order with gaps long enough not to raise the anti-spam overlay. StartLevel
/// waits for the map, taps a play button and waits out the load and the countdown.
/// </summary>
public class PloufTreasuresTests : GameTest
{
    /// <summary>
    /// This is the name of the level 1 object under LevelContainer and also the prefix of its saved
    /// keys.
    /// </summary>
    const string L1 = "PloufTreasuresLevel1";

    static float X(string name) { return Find(name).transform.localPosition.x; }

    /// <summary>
    /// True only when every named object is active.
    /// </summary>
    static bool On(params string[] names) { return names.All(n => Find(n).activeSelf); }

    static string Text(string name) { return Get<UILabel>(name).text; }

    // "110": the first two of the three stars lit.
    static string Stars(string prefix)
    {
        // Reads the three star sprites named prefix + Star1 to Star3, one digit each.
        return string.Concat(Enumerable.Range(1, 3).Select(i => Get<UISprite>(prefix + "Star" + i).spriteName == "StarOn" ? "1" : "0"));
    }

    // Taps a play button once the map shows and waits for the countdown to end.
    void StartLevel(string button = "Pin1Play") { Run("wait 0.5", "tap " + button, "wait 5"); }

    /// <summary>
    /// Inactive children are included, so objects already found and deactivated are still returned.
    /// </summary>
    static PloufTreasuresHiddenObject[] Objects() { return Find(L1).GetComponentsInChildren<PloufTreasuresHiddenObject>(true); }

    // The listed objects in label order, matched by their localized names.
    static PloufTreasuresHiddenObject[] Listed()
    {
        LocalizationManager loc = DataManager.GetInstance().getLocalizationManager();
        // Single throws unless exactly one object's localized name equals the label, so each label
        // maps to one object.
        return Enumerable.Range(1, 6).Select(i => Objects().Single(o => loc.GetText(o.getName()) == Text("ObjectLabel" + i))).ToArray();
    }

    // Finds the first listed objects, slowly enough not to count as spam.
    void FindListed(int count)
    {
        // A 0.3 s gap between taps keeps them from raising the overlay.
        foreach (PloufTreasuresHiddenObject o in Listed().Take(count)) Run("tap " + o.name, "wait 0.3");
    }

    [Fact]
    public void MapScrollsFasterWithButtonsFollowsDragsWrapsAndFadesPins()
    {
        Open("PloufTreasures");
        Run("wait 1");
        // The map drifts on its own: in 1 s pin 1 moves 8 to 10 units right while the texture's uv
        // x decreases.
        float x = X("Pin1"), uv = Get<UITexture>("MapTexture").uvRect.x;
        Run("wait 1");
        Assert.InRange(X("Pin1") - x, 8f, 10f);
        Assert.True(Get<UITexture>("MapTexture").uvRect.x < uv);
        x = X("Pin1");
        // Holding the right button moves the map much faster, more than 200 in 1 s, and hides pin
        // 3; after release, inertia still moves it more than 10 in 0.2 s.
        Run("press MapRightButton", "wait 1");
        Assert.True(X("Pin1") - x > 200);
        Assert.False(On("Pin3"));
        Run("release MapRightButton");
        x = X("Pin1");
        Run("wait 0.2");
        Assert.True(X("Pin1") - x > 10, "inertia");
        Run("wait 3");
        x = X("Pin1");
        // The left button brings pin 3 back fully opaque.
        Run("press MapLeftButton", "wait 1", "release MapLeftButton", "wait 0.5");
        Assert.True(X("Pin1") - x < -200);
        Assert.True(On("Pin3"));
        Assert.Equal(1f, Get<UISprite>("Pin3Sprite").alpha);
        Run("wait 3");
        x = X("Pin1");
        // A drag from x 562 to 662, 100 pixels over three mouse moves, shifts the map by more than
        // 40.
        Run("press MapDragArea", "mouse 562 84", "mouse 612 84", "mouse 662 84", "release MapDragArea");
        Assert.True(X("Pin1") - x > 40);
        x = X("Pin3");
        // Holding right for 5 s keeps the uv x within -0.5 to 0.5 and moves pin 3 left, past the
        // wrap, while every pin stays within 1024 of the centre.
        Run("press MapRightButton", "wait 5");
        Assert.InRange(Get<UITexture>("MapTexture").uvRect.x, -0.5f, 0.5f);
        Assert.True(X("Pin3") < x, "the pin wrapped round");
        Assert.All(new[] { "Pin1", "Pin2", "Pin3" }, p => Assert.InRange(X(p), -1024f, 1024f));
    }

    [Fact]
    public void PinsShowLockedNewOrDoneAndOpeningOneClosesTheLast()
    {
        // Level 1 is done with 6 found in 20 s, level 2 is unlocked and level 3 has no saved
        // state.
        ES2.Save(false, L1 + "new");
        ES2.Save(6, L1 + "bestCount");
        ES2.Save(20, L1 + "bestTime");
        ES2.Save(false, "PloufTreasuresLevel2locked");
        Open("PloufTreasures");
        Run("wait 0.5");
        Assert.Equal(new[] { 0.9f, 0.53f, 0.22f }, new[] { 1, 2, 3 }.Select(i => Get<UISprite>("Pin" + i + "Sprite").color.g));
        // A done pin shows Retry and its time, an unlocked pin shows Play and its open details,
        // and a locked pin shows only its lock.
        Assert.True(On("Pin1Retry", "Pin1Timer", "Pin2Play", "Pin2Details", "Pin3Lock"));
        Assert.False(On("Pin1Play") || On("Pin1Details") || On("Pin3Play") || On("Pin3Details"));
        // Six found in 20 s earns three stars on pin 1.
        Assert.Equal("111", Stars("Pin1"));
        Assert.Equal("000", Stars("Pin2"));
        // The path from a done pin shows its dots; the path from pin 2 does not yet.
        Assert.True(Find("Pin1Path").transform.childCount > 2 && Find("Pin1Path").transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Find("Pin2Path").transform.GetChild(1).gameObject.activeSelf);
        // Tapping pin 3 opens its details and closes pin 2's, whose sprite starts tweening.
        Run("tap Pin3Sprite");
        Assert.True(On("Pin3Details"));
        Assert.False(On("Pin2Details"));
        Assert.True(Get<TweenPosition>("Pin2Sprite").enabled);
    }

    [Fact]
    public void StartingALevelLoadsItListsObjectsThenCountsDown()
    {
        Open("PloufTreasures");
        Run("wait 0.5", "tap Pin1Play");
        // Play starts its sound at once. Within 1.5 s, level 1 is loaded under LevelContainer
        // behind a fully opaque transition, the map is hidden and a track starts.
        Assert.True(Logged("Play PloufTreasuresStart"));
        Run("wait 1.5");
        Assert.True(Logged("Play PloufTreasuresTrack"));
        Assert.Equal(1f, SceneTransitionManager.instance.GetComponentsInChildren<UITexture>()[0].color.a);
        Assert.Equal(Find("LevelContainer").transform, Find(L1).transform.parent);
        Assert.False(On("SelectionMenuPanel"));
        PloufTreasuresHiddenObject[] listed = Listed();
        Assert.Equal(6, listed.Distinct().Count());
        Assert.True(Objects().Length > 6);
        // Only the first two labels show and only their objects take taps; the other four wait for
        // later thirds.
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(i < 2 ? 1f : 0f, Get<UILabel>("ObjectLabel" + (i + 1)).alpha);
            Assert.Equal(i < 2, listed[i].GetComponent<Collider>().enabled);
        }
        Run("wait 1.5");
        // The countdown is at 3 by 3 s, with the timer at 01:00 and the out-of-time collider
        // blocking taps. When the countdown shows 1, the timer has counted 2 s and the collider is
        // gone.
        Assert.Equal("3", Text("CountdownLabel"));
        Assert.Equal("01:00", Text("TimerLabel"));
        Assert.True(On("OutOfTimeCollider"));
        Run("wait 3");
        Assert.Equal("1", Text("CountdownLabel"));
        Assert.Equal("00:58", Text("TimerLabel"));
        Assert.False(On("OutOfTimeCollider"));
    }

    [Fact]
    public void TappingListedObjectsCountsThemAndRevealsTheNextThird()
    {
        Open("PloufTreasures");
        StartLevel();
        PloufTreasuresHiddenObject[] listed = Listed();
        PloufTreasuresHiddenObject other = Objects().Except(listed).First();
        // An object that is not listed ignores the tap and stays active.
        Run("tap " + other.name, "wait 0.5");
        Assert.False(Logged("Play PloufTreasuresFound"));
        Assert.True(other.gameObject.activeSelf);
        Run("tap " + listed[0].name, "wait 0.5");
        Assert.True(Logged("Play PloufTreasuresFound"));
        // A found label fades to 0.3, and its object grows past twice its size while fading out.
        Assert.Equal(0.3f, Get<UILabel>("ObjectLabel1").alpha, 3);
        Assert.True(listed[0].transform.localScale.x > 2 && listed[0].GetComponent<UISprite>().alpha < 0.6f);
        Assert.Equal(0f, Get<UILabel>("ObjectLabel3").alpha);
        // Once both of the first third are found, the first object is deactivated, labels 3 and 4
        // show and their objects take taps, while 5 and 6 stay hidden.
        Run("tap " + listed[1].name, "wait 1");
        Assert.False(listed[0].gameObject.activeSelf);
        Assert.Equal(1f, Get<UILabel>("ObjectLabel3").alpha);
        Assert.True(listed[3].GetComponent<Collider>().enabled);
        Assert.Equal(0f, Get<UILabel>("ObjectLabel5").alpha);
        Assert.False(listed[4].GetComponent<Collider>().enabled);
    }

    [Fact]
    public void FindingAllShowsTheScoreSavesItAndUnlocksTheNextPin()
    {
        Open("PloufTreasures");
        StartLevel();
        FindListed(6);
        // Finding all six ends the level early. The end panel shows 06 of 06 against a best of 0,
        // a time of 1 to 5 s and three stars; both values are saved and level 2 is unlocked.
        Run("wait 6");
        Assert.True(On("EndPanel", "NewBest"));
        Assert.Equal("06 06 0", Text("EndCount") + " " + Text("EndTotal") + " " + Text("BestCount"));
        int time = ES2.Load<int>(L1 + "bestTime");
        Assert.InRange(time, 1, 5);
        Assert.Equal("00:0" + time, Text("EndTime"));
        Assert.Equal("111", Stars("End"));
        Assert.Equal(6, ES2.Load<int>(L1 + "bestCount"));
        Assert.False(ES2.Load<bool>("PloufTreasuresLevel2locked"));
        // Back to the map shows pin 1 done with its stars and pin 2 ready to play.
        Run("tap EndBackToMapButton", "wait 1");
        Assert.True(On("SelectionMenuPanel", "Pin1Retry", "Pin2Play", "Pin2Details"));
        Assert.Equal("111", Stars("Pin1"));
    }

    [Fact]
    public void TappingFastRaisesTheOverlayThatIsWipedAway()
    {
        Open("PloufTreasures");
        StartLevel();
        // Five taps at once raise the overlay with its bubbles not yet tappable; after 0.6 s the
        // last bubble is opaque and the help shows.
        Run("tap TimerLabel", "tap TimerLabel", "tap TimerLabel", "tap TimerLabel", "tap TimerLabel");
        Assert.True(Logged("Play PloufTreasuresSpam"));
        Assert.True(On("AntiSpam"));
        Assert.False(Get<Collider>("SpamBubble1").enabled);
        Run("wait 0.6");
        Assert.Equal(1f, Get<UISprite>("SpamBubble6").alpha);
        Assert.True(On("SpamHelp"));
        // Five mouse positions across the screen wipe the bubbles, hiding the help and playing the
        // clean sound; the overlay is gone 0.6 s later.
        Run("mouse 212 534", "mouse 512 534", "mouse 812 534", "mouse 212 234", "mouse 512 234");
        Assert.False(On("SpamHelp"));
        Assert.True(Logged("Play PloufTreasuresClean"));
        Assert.True(On("AntiSpam"));
        Run("wait 0.6");
        Assert.False(On("AntiSpam"));
    }

    [Fact]
    public void SpamCountsOnlyFastTapsWhileTheTimerRuns()
    {
        Open("PloufTreasures");
        // Five quick taps 2 s after Play fall in the countdown and do not count.
        Run("wait 0.5", "tap Pin1Play", "wait 2", "tap TimerLabel", "tap TimerLabel", "tap TimerLabel", "tap TimerLabel", "tap TimerLabel", "wait 3");
        Assert.False(On("AntiSpam"));
        // Five taps 0.2 s apart are too slow to raise the overlay, but three taps at once right
        // after them do.
        for (int i = 0; i < 5; i++) Run("tap TimerLabel", "wait 0.2");
        Assert.False(On("AntiSpam"));
        Run("tap TimerLabel", "tap TimerLabel", "tap TimerLabel");
        Assert.True(On("AntiSpam"));
    }

    [Fact]
    public void PauseStopsTheTimerAndBackToMapPlaysTheMapMusicThenBackToTheMenu()
    {
        Open("PloufTreasures");
        StartLevel();
        // The same PauseButton both pauses and resumes the timer.
        Run("tap PauseButton");
        string shown = Text("TimerLabel");
        Run("wait 2");
        Assert.Equal(shown, Text("TimerLabel"));
        Run("tap PauseButton", "wait 2");
        Assert.NotEqual(shown, Text("TimerLabel"));
        // Back to map makes the map music the latest sound played, shows the map and removes the
        // level object.
        Run("tap BackToMapButton", "wait 2");
        Assert.Equal("Play PloufTreasuresMap", Host.Log.Last(l => l.StartsWith("Play ")));
        Assert.True(On("SelectionMenuPanel"));
        Assert.False(On("IngamePanel"));
        Assert.Null(Find(L1));
        // A new start plays another track than the last.
        StartLevel();
        string[] tracks = Host.Log.Where(l => l.StartsWith("Play PloufTreasuresTrack")).ToArray();
        Assert.Equal(2, tracks.Length);
        Assert.NotEqual(tracks[0], tracks[1]);
        // From the map, BackButton leaves for PloufMenu.
        Run("tap BackToMapButton", "wait 2", "tap BackButton", "wait 4");
        Assert.Equal("PloufMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StarsAndTheUnlockNeedTheThreshold()
    {
        Open("PloufTreasures");
        StartLevel();
        // With three found when time runs out, the end panel shows 01:00 and no stars. The best
        // count of 3 is saved, but no unlock key is written.
        FindListed(3);
        Run("wait 62");
        Assert.Equal("01:00", Text("EndTime"));
        Assert.Equal("000", Stars("End"));
        Assert.Equal(3, ES2.Load<int>(L1 + "bestCount"));
        Assert.False(ES2.Exists("PloufTreasuresLevel2locked"));
        // At the threshold: one star only, as the time ran out, and the next level unlocks.
        StartLevel("ReplayButton");
        FindListed(4);
        Run("wait 62");
        Assert.Equal("100", Stars("End"));
        Assert.False(ES2.Load<bool>("PloufTreasuresLevel2locked"));
        PloufTreasuresGameManager manager = Get<PloufTreasuresGameManager>("PloufTreasuresGameManager");
        // computeNbStars takes the found count and the time: fewer than 4 found gives 0, 4 in 60 s
        // gives 1, 4 in 30 s gives 2, and 4 in 29 s gives 3.
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { manager.computeNbStars(3, 10), manager.computeNbStars(4, 60), manager.computeNbStars(4, 30), manager.computeNbStars(4, 29) });
    }

    [Fact]
    public void AnEqualCountIsANewBestOnlyInLessTime()
    {
        // A saved best of 6 in 1 s cannot be beaten, so the equal count is not a new best and the
        // saved time stays at 1.
        ES2.Save(false, L1 + "new");
        ES2.Save(6, L1 + "bestCount");
        ES2.Save(1, L1 + "bestTime");
        Open("PloufTreasures");
        // Tapping pin 1 opens its details so that its Retry button can be tapped.
        Run("wait 0.5", "tap Pin1Sprite");
        StartLevel("Pin1Retry");
        FindListed(6);
        Run("wait 3");
        Assert.False(On("NewBest"));
        Assert.Equal("00:01", Text("BestTime"));
        Assert.Equal(1, ES2.Load<int>(L1 + "bestTime"));
        // Raising the saved time to 40 s lets the same count win, and the new shorter time is
        // saved.
        ES2.Save(40, L1 + "bestTime");
        StartLevel("ReplayButton");
        FindListed(6);
        Run("wait 3");
        Assert.True(On("NewBest"));
        Assert.Equal("00:40", Text("BestTime"));
        Assert.InRange(ES2.Load<int>(L1 + "bestTime"), 2, 39);
    }
}
