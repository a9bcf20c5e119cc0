// Plouf Treasures: the scrolling map of level pins, in-game and end panels, anti-spam overlay, and the level scenes of hidden objects.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Twelve keys; each level takes eight in a row, starting four further along than the level
    /// before.
    /// </summary>
    static readonly string[] treasureKeys = { "anchor", "shell", "starfish", "bottle", "crab", "chest", "compass", "pearl", "key", "coin", "crown", "spyglass" };

    /// <summary>
    /// Order matters: manager, sounds, map, in-game panel, overlay, blocker and end panel are
    /// built, then all of them are passed to the manager in one Kit.Set.
    /// </summary>
    static void PloufTreasures()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("PloufMenu");
        // The manager wakes first: the pins read it in their Awake. Its fields are set at the end.
        PloufTreasuresGameManager manager = Kit.Add<PloufTreasuresGameManager>(Kit.Go("PloufTreasuresGameManager"));

        GameObject sounds = Kit.Go("Sounds");
        // The map music plays on enable and uses fade mode; the in-game source gets no clip here,
        // the manager receives three tracks as ingameTracks.
        SoundLaunch mapMusic = Kit.Add<SoundLaunch>(Kit.Go("MapMusic", sounds), "clip", Kit.Clip("PloufTreasuresMap", 60f),
            "playOnEnable", true, "defaultSound", eSoundType.Ambiant, "defaultPlayMode", eSoundPlayMode.fade);
        SoundLaunch ingameMusic = Kit.Add<SoundLaunch>(Kit.Go("IngameMusic", sounds), "defaultSound", eSoundType.Ambiant);

        // Map: texture, pins and decorations wrap round every 2048 pixels.
        GameObject selection = Kit.Go("SelectionMenuPanel");
        GameObject map = Kit.Go("Map", selection);
        // The texture is 2048 wide, twice the 1024 screen, and sits at z 20, behind the
        // decorations at z 15.
        UITexture mapTexture = Kit.Add<UITexture>(Kit.Go("MapTexture", map, 0, 0, 20), "mainTexture", Kit.Blank("PloufTreasuresMap"), "width", 2048, "height", 768);
        GameObject pins = Kit.Go("Pins", map);
        GameObject elements = Kit.Go("MapElements", map, 0, 0, 15);
        Kit.Sprite("Boat", elements, -600, -200, "Boat");
        Kit.Sprite("Island", elements, 700, 220, "Island");
        Kit.Sprite("Whale", elements, 150, -260, "Whale");
        // One path-point prefab, shared by the pins' curves.
        GameObject pointPrefab = Host.MakePrefab(Kit.Sprite("PathPoint", null, 0, 0, "PathPoint").gameObject);
        // Each toNext is the offset to the next pin: pin 1 at (-350, 60) plus (350, 60) gives (0,
        // 120), pin 2; pin 2 plus (350, -80) gives (350, 40), pin 3. Pin 3 gets no prefab, so it
        // has no path.
        PloufTreasuresCountryPin[] countries = {
            TreasurePin(1, pins, -350, 60, new Vector3(350, 60, 0), pointPrefab, manager),
            TreasurePin(2, pins, 0, 120, new Vector3(350, -80, 0), pointPrefab, manager),
            TreasurePin(3, pins, 350, 40, Vector3.zero, null, manager) };
        // The scroller gets the texture and the two containers that move with it, plus its speeds
        // and inertia.
        PloufTreasuresMapScroller scroller = Kit.Add<PloufTreasuresMapScroller>(map, "mapTexture", mapTexture, "innerContent", pins.transform,
            "mapElements", elements.transform, "selfSpeed", 0.3f, "buttonSpeed", 8f, "inertia", 3f);
        // The drag area lies behind everything and covers the screen; its position is in the free band at the bottom.
        GameObject drag = Kit.HoldButton("MapDragArea", selection, 0, -300, 1024, 768, scroller, "OnPressButtonMap", "OnReleaseButton");
        drag.transform.localPosition = new Vector3(0, -300, 10);
        // The +300 centre cancels the object's y of -300, so the 1024 by 768 box is centred on the
        // screen.
        drag.GetComponent<BoxCollider>().center = new Vector3(0, 300, 0);
        // The arrows and the drag area all use OnReleaseButton as their release method.
        Kit.HoldButton("MapLeftButton", selection, -470, 0, 80, 120, scroller, "OnPressButtonLeft", "OnReleaseButton");
        Kit.HoldButton("MapRightButton", selection, 470, 0, 80, 120, scroller, "OnPressButtonRight", "OnReleaseButton");
        Kit.Button("BackButton", selection, -460, 330, 80, 80, transition, "showGameMenuScene");

        // In game: the level container, countdown, timer, object labels, pause and back to map.
        GameObject ingame = Kit.Go("IngamePanel");
        GameObject levelContainer = Kit.Go("LevelContainer", ingame);
        UILabel countdown = Kit.Label("CountdownLabel", ingame, 0, 0);
        Kit.Tween<TweenAlpha>(countdown.gameObject, 1f, false, "from", 1f, "to", 0f);
        UILabel timer = Kit.Label("TimerLabel", ingame, 430, 340);
        GameObject needle = Kit.Sprite("TimerNeedle", ingame, 430, 280, "Needle").gameObject;
        // Six labels, matching numberOfObjects 6; x runs from -425 in steps of 170: -425, -255,
        // -85, 85, 255, 425, centred.
        UILabel[] labels = new UILabel[6];
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i] = Kit.Label("ObjectLabel" + (i + 1), ingame, -425 + 170 * i, -340);
            // Each label's tween fades it from 1 to 0.3 over 0.5 s.
            Kit.Tween<TweenAlpha>(labels[i].gameObject, 0.5f, false, "from", 1f, "to", 0.3f);
        }
        Kit.Button("PauseButton", ingame, -460, 340, 80, 80, manager, "pauseGame");
        Kit.Button("BackToMapButton", ingame, -370, 340, 80, 80, manager, "OnBackToMap");
        // Hidden at start; the manager receives it as ingamePanel.
        ingame.SetActive(false);

        // Anti-spam overlay in front of the level: sprites to wipe, help popup, clean sound.
        GameObject spam = Kit.Go("AntiSpam", null, 0, 0, -5);
        // Six bubbles in a 3 by 2 grid: i % 3 gives x -300, 0 and 300; i < 3 puts the first row at
        // y 150, the rest at -150.
        SpriteAlphaController[] bubbles = new SpriteAlphaController[6];
        for (int i = 0; i < bubbles.Length; i++)
        {
            GameObject bubble = Kit.Sprite("SpamBubble" + (i + 1), spam, -300 + 300 * (i % 3), i < 3 ? 150 : -150, "Bubble").gameObject;
            // Each bubble starts invisible; its controller can fade it in over 0.5 s, and its
            // 280-wide collider leaves a 20 pixel gap at the 300 spacing.
            bubble.GetComponent<UISprite>().alpha = 0;
            Kit.Collider(bubble, 280, 280);
            bubbles[i] = Kit.Add<SpriteAlphaController>(bubble, "duration", 0.5f);
        }
        GameObject help = Kit.Sprite("SpamHelp", spam, 0, 0, "SpamHelp").gameObject;
        help.SetActive(false);
        AntiSpamController antiSpam = Kit.Add<AntiSpamController>(spam, "helpPopup", help, "alphaControllers", bubbles,
            "cleanFx", Kit.Sound("PloufTreasuresClean", "PloufTreasuresClean", 1f, sounds));
        spam.SetActive(false);

        // Blocks every tap during the countdown and after the time is out.
        GameObject outOfTime = Kit.Go("OutOfTimeCollider", null, 0, 0, -10);
        // A full-screen 1024 by 768 collider at z -10, in front of the overlay at -5.
        Kit.Collider(outOfTime, 1024, 768);
        outOfTime.SetActive(false);

        // End panel, in front of the blocking collider.
        GameObject end = Kit.Go("EndPanel", null, 0, 0, -20);
        UILabel count = Kit.Counter("EndCount", end, -60, 120, "00", 0.2f);
        UILabel total = Kit.Counter("EndTotal", end, 60, 120, "00", 0.2f);
        UILabel time = Kit.Counter("EndTime", end, 0, 60, "00:00", 0.01f);
        UILabel bestCount = Kit.Label("BestCount", end, -60, -20);
        UILabel bestTotal = Kit.Label("BestTotal", end, 60, -20);
        UILabel bestTime = Kit.Label("BestTime", end, 0, -60);
        GameObject newBest = Kit.Sprite("NewBest", end, 200, 60, "NewBest").gameObject;
        newBest.SetActive(false);
        StarHandler stars = Kit.Stars("End", end, 0, 220, 80, true);
        Kit.Button("EndBackToMapButton", end, -120, -200, 160, 80, manager, "OnBackToMap");
        Kit.Button("ReplayButton", end, 120, -200, 160, 80, manager, "OnStartLevel");
        end.SetActive(false);

        // Six objects are listed per level from the eight each level scene holds;
        // firstUnlockedLevelName names level 1's scene.
        Kit.Set(manager, "allCountries", countries, "firstUnlockedLevelName", "PloufTreasuresLevel1",
            "startLevelFx", Kit.Sound("PloufTreasuresStart", "PloufTreasuresStart", 1f, sounds), "goodFeedbackFx", Kit.Sound("PloufTreasuresFound", "PloufTreasuresFound", 1f, sounds),
            "spamFx", Kit.Sound("PloufTreasuresSpam", "PloufTreasuresSpam", 1f, sounds), "mapAmbiant", mapMusic, "ingameAmbiant", ingameMusic,
            "ingameTracks", new[] { Kit.Clip("PloufTreasuresTrack1", 60f), Kit.Clip("PloufTreasuresTrack2", 60f), Kit.Clip("PloufTreasuresTrack3", 60f) },
            "startCoundown", 3, "startTime", 60f, "countdownLabel", countdown, "countDownSound", Kit.Sound("PloufTreasuresCountdown", "PloufTreasuresCountdown", 1f, sounds),
            "timerLabel", timer, "timerNeedle", needle.transform, "outOfTimeCollider", outOfTime, "newBestScoreObject", newBest,
            "ingamePanel", ingame, "endGamePanel", end, "selectionMenuPanel", selection,
            "numberOfObjects", 6, "minNumberOfObjectsToUnlockLevel", 4, "levelContainer", levelContainer.transform, "objectLabels", labels,
            "spamControl", antiSpam, "spamClickNumber", 5, "spamTimeInterval", 1f,
            "answerTimeLabel", time, "answerCounterLabel", count, "totalCounterLabel", total,
            "previousBestTimeLabel", bestTime, "previousBestRightLabel", bestCount, "previousBestTotalLabel", bestTotal, "starHandler", stars);
    }

    // A pin of the map: sprite (opens it), sub-container with lock, play and retry, stars, timer container and the path to the next pin.
    static PloufTreasuresCountryPin TreasurePin(int index, GameObject parent, float x, float y, Vector3 toNext, GameObject pointPrefab,
        PloufTreasuresGameManager manager)
    {
        // Every child is named from this prefix: index 2 gives Pin2, Pin2Sprite, Pin2Details and
        // so on.
        string n = "Pin" + index;
        GameObject go = Kit.Go(n, parent, x, y);
        PloufTreasuresCountryPin pin = go.AddComponent<PloufTreasuresCountryPin>();
        GameObject sprite = Kit.Button(n + "Sprite", go, 0, 0, 60, 80, pin, "OnOpen");
        // tweenFactor is passed as 1, the end of the 0-to-1 fade.
        TweenAlpha fade = Kit.Tween<TweenAlpha>(sprite, 0.15f, false, "from", 0f, "to", 1f, "tweenFactor", 1f);
        // PingPong moves the sprite 12 pixels up and back, 0.5 s each way.
        TweenPosition attention = Kit.Tween<TweenPosition>(sprite, 0.5f, false, "from", Vector3.zero, "to", new Vector3(0, 12, 0),
            "style", UITweener.Style.PingPong);
        GameObject details = Kit.Go(n + "Details", go);
        GameObject locked = Kit.Sprite(n + "Lock", details, 0, -80, "Lock").gameObject;
        // Lock, play and retry share the spot (0, -80) under the pin and are hidden together with
        // details; play and retry both call OnStartLevel.
        GameObject play = Kit.Button(n + "Play", details, 0, -80, 90, 50, manager, "OnStartLevel");
        GameObject retry = Kit.Button(n + "Retry", details, 0, -80, 90, 50, manager, "OnStartLevel");
        details.SetActive(false);
        GameObject timer = Kit.Sprite(n + "Timer", go, 45, 40, "Clock").gameObject;
        timer.SetActive(false);
        // Stays null for the last pin, which has no path.
        DrawCurve path = null;
        if (pointPrefab != null)
        {
            GameObject pathGo = Kit.Go(n + "Path", go, 0, 0, 1);
            // Three curve points: start, a midpoint raised by 70, and the next pin. For pin 1,
            // toNext (350, 60) gives mid (175, 30) + (0, 70) = (175, 100) and end (350, 60).
            path = Kit.Add<DrawCurve>(pathGo, "curvePointPrefab", pointPrefab, "target", pathGo.transform,
                "curvePos", new[] { Vector3.zero, toNext * 0.5f + new Vector3(0, 70, 0), toNext });
            // The curve runs in edit mode: the editor made its points once and saved it disabled.
            path.manualUpdate();
        }
        // nextLevelToUnlock wraps with index % 3 + 1: level 1 unlocks 2, 2 unlocks 3, 3 unlocks 1.
        Kit.Set(pin, "levelName", "PloufTreasuresLevel" + index, "nextLevelToUnlock", "PloufTreasuresLevel" + (index % 3 + 1),
            "starHandler", Kit.Stars(n, go, 0, 60, 25, false), "pathToNextLevel", path, "fadeFeedback", fade,
            "gettingAttentionLoop", attention, "pinSprite", sprite.GetComponent<UISprite>(), "countrySubContainer", details,
            "timerContainer", timer, "buttonLock", locked, "buttonAvailable", play, "buttonRetry", retry);
        return pin;
    }


    // A level scene: its root and eight hidden objects, more than the six the game lists.
    static void PloufTreasuresLevel(int index)
    {
        // The root's name matches the scene name registered for this level.
        GameObject root = Kit.Go("PloufTreasuresLevel" + index);
        root.AddComponent<PloufTreasuresLevel>();
        for (int i = 0; i < 8; i++)
        {
            // The start is 4 * (index - 1): level 1 takes keys 0 to 7, level 2 keys 4 to 11, level
            // 3 keys 8 to 11 then wraps to 0 to 3, so neighbouring levels share four keys.
            string key = "treasures_" + treasureKeys[(4 * (index - 1) + i) % treasureKeys.Length];
            // x is -330 + 220 * (i % 4): -330, -110, 110, 330; y is 140 or -120 by row, shifted by
            // 30 * (index - 2) * (-1 for even i, +1 for odd). Level 2 has no shift; level 1, i = 0
            // gives 140 + 30 = 170.
            GameObject go = Kit.Sprite(key, root, -330 + 220 * (i % 4), (i < 4 ? 140 : -120) + 30 * (index - 2) * (i % 2 * 2 - 1), key).gameObject;
            Kit.Collider(go, 100, 100);
            PloufTreasuresHiddenObject hidden = Kit.Add<PloufTreasuresHiddenObject>(go, "objectName", key);
            // A trigger is added here so that a tap calls onObjectSelected on this object's
            // component.
            go.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(hidden, "onObjectSelected"));
        }
    }
}
