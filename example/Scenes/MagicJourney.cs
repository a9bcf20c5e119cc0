// Magic Journey: the selection screen of ten levels, the walking character, the ten levels and their triggers, the end screen.
using UnityEngine;

public static partial class Scenes
{
    // Trigger mix of each level: W wall, B bumper, R rope, T death trap, A activation, S switch, M moving platform.
    static readonly string[] JourneyMixes = { "W", "B", "R", "A", "T", "S", "M", "WBA", "RST", "WBRTASM" };

    static void MagicJourney()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("MagicMenu");
        GameObject gm = Kit.Go("GameManager");
        MagicJourneyGameManager manager = gm.AddComponent<MagicJourneyGameManager>();

        GameObject selection = Kit.Go("SelectionScreen");
        JourneyLevelButton[] buttons = new JourneyLevelButton[10];
        for (int i = 0; i < 10; i++)
        {
            string b = "LevelButton" + (i + 1);
            GameObject root = Kit.Go(b, selection, -400 + 200 * (i % 5), 100 - 200 * (i / 5));
            buttons[i] = root.AddComponent<JourneyLevelButton>();
            // Only the open display holds the click, so a locked level can't be chosen.
            GameObject on = Kit.Button(b + "On", root, 0, 0, 150, 150, buttons[i], "OnLevelChoosen");
            GameObject off = Kit.Sprite(b + "Off", root, 0, 0, "LevelLocked").gameObject;
            Kit.Label(b + "Number", on, 0, 40, (i + 1).ToString());
            UILabel time = Kit.Label(b + "Time", on, 0, -30);
            GameObject[] stars = new GameObject[3];
            for (int k = 0; k < 3; k++) stars[k] = Kit.Sprite(b + "Star" + (k + 1), on, -40 + 40 * k, -60, "Star").gameObject;
            Kit.Set(buttons[i], "m_levelIndex", i, "m_displayOn", on, "m_displayOff", off, "m_timeLabel", time,
                "m_displayStar1", stars[0], "m_displayStar2", stars[1], "m_displayStar3", stars[2]);
        }
        Kit.Button("BackButton", selection, -450, 330, 80, 80, transition, "showGameMenuScene");

        // The level screen: the character first, so that it is awake when a level's spawner places it.
        GameObject levelScreen = Kit.Go("LevelScreen");
        GameObject chloe = Kit.Go("Chloe", levelScreen);
        chloe.tag = "JourneyChloe";
        chloe.AddComponent<Rigidbody2D>();
        chloe.AddComponent<Animator>();
        Kit.Add<BoxCollider2D>(chloe, "size", new Vector2(40, 80));
        AudioClip walk = Kit.Clip("ChloeWalk");
        SoundLaunch actions = Kit.Add<SoundLaunch>(chloe, "clip", walk);
        ChloeJourneyMove move = Kit.Add<ChloeJourneyMove>(chloe, "slActions", actions, "walk", walk,
            "jump", Kit.Clip("ChloeJump"), "slide", Kit.Clip("ChloeSlide"), "fall", Kit.Clip("ChloeFall"));
        GameObject[] levels = new GameObject[10];
        for (int n = 1; n <= 10; n++) levels[n - 1] = JourneyLevel(n, levelScreen, JourneyMixes[n - 1]);

        GameObject panel = Kit.Go("PausePanel", levelScreen, 0, 0, -10);
        Kit.Collider(panel, 1024, 768);
        GameObject pause = Kit.Button("PauseButton", levelScreen, 450, 330, 80, 80, manager, "PauseGame");
        JourneyShow(pause, panel, "activateTrue");
        JourneyShow(Kit.Button("ResumeButton", panel, 0, 50, 150, 80, manager, "UnPauseGame"), panel, "activateFalse");
        JourneyShow(Kit.Button("QuitLevelButton", panel, 0, -100, 150, 80, manager, "BackToSelection"), panel, "activateFalse");
        panel.SetActive(false);
        levelScreen.SetActive(false);

        // The end screen lies in front of the level and blocks its taps.
        GameObject end = Kit.Go("EndScreen", null, 0, 0, -20);
        Kit.Collider(end, 1024, 768);
        LabelIncrementDisplay minutes = Kit.Counter("EndMinutes", end, -40, 100, "00", 0.1f).GetComponent<LabelIncrementDisplay>();
        LabelIncrementDisplay seconds = Kit.Counter("EndSeconds", end, 40, 100, "00", 0.1f).GetComponent<LabelIncrementDisplay>();
        UILabel best = Kit.Label("EndBestTime", end, 0, 40);
        GameObject newBest = Kit.Sprite("NewBest", end, 200, 100, "NewBest").gameObject;
        StarHandler starHandler = Kit.Stars("End", end, 0, -80, 100);
        GameObject next = Kit.Button("NextButton", end, 200, -250, 150, 80, manager, "NextLevel");
        Kit.Button("ReplayButton", end, 0, -250, 150, 80, manager, "ResetLevel");
        Kit.Button("SelectionButton", end, -200, -250, 150, 80, manager, "BackToSelection");
        end.SetActive(false);

        Kit.Set(manager, "m_levelButtons", buttons, "m_selectionScreen", selection, "m_chloe", move, "m_levels", levels,
            "m_levelScreen", levelScreen, "m_endScreen", end, "m_newBestScoreObject", newBest, "m_stars", starHandler,
            "m_labelGameMinutes", minutes, "m_labelGameSeconds", seconds, "m_labelBestTime", best, "nextArrow", next);
    }

    // A button's click also shows or hides the pause panel.
    static void JourneyShow(GameObject button, GameObject panel, string method)
    {
        button.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(Kit.Add<ObjectActivation>(button, "target", panel), method));
    }

    // An object with a 2D collider, for the host's contacts.
    static GameObject JourneyBox(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject go = Kit.Go(name, parent, x, y);
        Kit.Add<BoxCollider2D>(go, "size", new Vector2(width, height));
        return go;
    }

    // A tap or swipe control: a 2D collider for contacts and a box for the UI kit's taps.
    static GameObject JourneyControl(string name, GameObject parent, float x)
    {
        GameObject go = JourneyBox(name, parent, x, 150, 80, 80);
        Kit.Add<UISprite>(go).spriteName = name;
        Kit.Collider(go, 80, 80);
        return go;
    }

    // Level n (named Level<n>, its parts L<n>...): a shared layout with the triggers of its mix; odd levels walk left.
    static GameObject JourneyLevel(int n, GameObject parent, string mix)
    {
        string p = "L" + n;
        eJourneyDirection dir = n % 2 == 1 ? eJourneyDirection.Left : eJourneyDirection.Right;
        float s = (float)dir;
        GameObject level = Kit.Go("Level" + n, parent);
        SwipeDetection swipe = level.AddComponent<SwipeDetection>();
        Kit.Add<JourneySpawner>(Kit.Go(p + "Spawn", level, -400 * s, -150), "m_spawnDirection", dir);
        JourneyBox(p + "Floor", level, -250 * s, -200, 500, 20);
        JourneyBox(p + "Floor2", level, 300 * s, -200, 400, 20);
        JourneyBox(p + "Death", level, 0, -380, 1024, 20).AddComponent<TriggerJourneyDeath>();
        JourneyBox(p + "Exit", level, 400 * s, -150, 60, 100).AddComponent<TriggerJourneyExit>();
        if (mix.Contains("W")) JourneyBox(p + "Wall", level, -480 * s, -150, 20, 100).AddComponent<TriggerJourneyWall>();
        if (mix.Contains("B"))
        {
            GameObject bumper = JourneyBox(p + "Bumper", level, -100 * s, -185, 60, 10);
            Kit.Add<TriggerJourneyBumper>(bumper, "m_tween", Kit.Tween<TweenScale>(bumper, 0.3f, false, "from", new Vector3(1, 0.5f, 1), "to", Vector3.one));
        }
        if (mix.Contains("R")) JourneyBox(p + "Rope", level, 100 * s, -50, 20, 200).AddComponent<TriggerJourneyRope>();
        if (mix.Contains("T"))
        {
            GameObject trap = JourneyBox(p + "Trap", level, 50 * s, -300, 100, 20);
            Kit.Add<TriggerJourneyDeathTrap>(trap, "m_renderer", trap.AddComponent<SpriteRenderer>());
        }
        if (mix.Contains("A"))
        {
            GameObject bridge = JourneyBox(p + "Bridge", level, 50 * s, -200, 100, 20);
            bridge.SetActive(false);
            Kit.Add<TriggerJourneyActivation>(JourneyControl(p + "Lever", level, -150), "m_toBeActivated", bridge,
                "m_swipe", swipe, "m_swipeDirection", TriggerJourneyActivation.eSwipeDirection.up);
        }
        if (mix.Contains("S"))
        {
            GameObject plank = JourneyBox(p + "Plank", level, 0, -250, 100, 20);
            plank.SetActive(false);
            GameObject block = JourneyBox(p + "Block", level, 200 * s, -150, 20, 100);
            block.AddComponent<TriggerJourneyWall>();
            GameObject control = JourneyControl(p + "Switch", level, 0);
            Kit.Add<TriggerJourneySwitchActivations>(control, "m_toBeActivated", plank, "m_toBeDeactivated", block, "m_swipe", swipe,
                "m_swipeDirection", TriggerJourneySwitchActivations.eSwipeDirection.right,
                "sound", Kit.Add<SoundLaunch>(control, "clip", Kit.Clip("JourneySwitch")));
        }
        if (mix.Contains("M"))
        {
            GameObject platform = JourneyBox(p + "Platform", level, 150 * s, -300, 100, 20);
            TweenPosition lift = Kit.Tween<TweenPosition>(platform, 1f, false, "from", new Vector3(150 * s, -300, 0), "to", new Vector3(150 * s, -200, 0));
            GameObject control = JourneyControl(p + "Lift", level, 150);
            Kit.Add<TriggerJourneyTween>(control, "m_tween", lift, "m_swipe", swipe, "m_swipeDirection", TriggerJourneyTween.eSwipeDirection.down,
                "sound", Kit.Add<SoundLaunch>(control, "clip", Kit.Clip("JourneyLift")));
        }
        level.SetActive(false);
        return level;
    }
}
