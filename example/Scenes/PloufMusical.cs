// The Plouf Musical scene: four notes to repeat after Plouf, countdown, listen and your-turn feedbacks, blockers and the end panel with score, best score and stars.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the game in one pass: the notes, Plouf, feedbacks, labels, blockers and end panel are
    /// created first, then handed to the SimonGameManager in one Kit.Set at the end, so every
    /// reference exists before it is passed.
    /// </summary>
    static void PloufMusical()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("PloufMenu");
        SimonGameManager manager = Kit.Add<SimonGameManager>(Kit.Go("SimonGameManager"));

        // The notes: sprite swapped on hover, sound, collider, bubbles on a child, tapped to play.
        SimonNote[] notes = new SimonNote[4];
        // Four notes spaced 240 apart from x = -360: i = 0 to 3 gives -360, -120, 120 and 360,
        // centred on zero.
        for (int i = 0; i < notes.Length; i++)
        {
            // The button is made with no target or method; its tap delegate is added below, once
            // the note's SimonNote exists.
            GameObject go = Kit.Button("Note" + i, null, -360 + 240 * i, -150, 200, 200, null, null);
            Kit.Add<UIImageButton>(go, "target", go.GetComponent<UISprite>(), "normalSprite", "Note" + i,
                "hoverSprite", "Note" + i + "Hover", "pressedSprite", "Note" + i + "Hover");
            // Each note has its own AudioSource holding NoteClip0 to NoteClip3.
            Kit.Add<AudioSource>(go, "clip", Kit.Clip("NoteClip" + i, 0.5f));
            ParticleSystem bubbles = Kit.Go("Bubbles" + i, go, 0, 100).AddComponent<ParticleSystem>();
            notes[i] = Kit.Add<SimonNote>(go, "fxBubbles", bubbles);
            // The tap calls OnPlayNote on this note's own SimonNote.
            go.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(notes[i], "OnPlayNote"));
        }

        Animator plouf = Kit.Go("Plouf", null, 0, 150).AddComponent<Animator>();
        TweenAlpha listen = MusicalFeedback("ListenFeedback", -300);
        TweenAlpha yourTurn = MusicalFeedback("YourTurnFeedback", 300);
        UILabel score = Kit.Label("ScoreLabel", null, 400, 320, "0");
        // The z is set to -30 after creation, so the back button is in front of the blockers at
        // -10 and the end panel at -20.
        Kit.Button("BackButton", null, -450, 320, 100, 100, transition, "showGameMenuScene").transform.localPosition = new Vector3(-450, 320, -30);

        UILabel countdown = Kit.Label("CountdownLabel", null, 0, 150);
        // Kit.Label took only x and y, so z -15 is set here: in front of the blockers at -10,
        // behind the end panel at -20.
        countdown.transform.localPosition = new Vector3(0, 150, -15);
        // Shrinks the countdown from three times its size to normal in 0.7 s.
        Kit.Tween<TweenScale>(countdown.gameObject, 0.7f, false, "from", new Vector3(3, 3, 1), "to", Vector3.one);

        // Blockers in front of the notes: during each countdown, and until the game starts.
        GameObject outOfTime = Kit.Go("OutOfTimeCollider", null, 0, -150, -10);
        // Both blockers are 1000 by 260 and centred on the notes' row at y -150, covering the four
        // 200-wide notes that span -460 to 460.
        Kit.Collider(outOfTime, 1000, 260);
        GameObject cantPlay = Kit.Go("CantPlayCollider", null, 0, -150, -10);
        Kit.Collider(cantPlay, 1000, 260);

        // The end panel, in front of the notes and the blockers.
        GameObject end = Kit.Go("EndGamePanel", null, 0, 0, -20);
        // The background's 1024 by 768 collider fills the screen, so while the panel shows, taps
        // stop there.
        Kit.Collider(Kit.Sprite("EndBackground", end, 0, 0, "EndBackground").gameObject, 1024, 768);
        UILabel points = Kit.Counter("PointCounter", end, -120, 150, "0", 0.1f);
        UILabel best = Kit.Counter("BestPointCount", end, 120, 150, "0", 0.1f);
        GameObject newBest = Kit.Sprite("NewBestScore", end, 120, 220, "NewBestScore").gameObject;
        StarHandler starHandler = Kit.Stars("", end, 0, 40, 120);
        // z -1 puts each end button just in front of the panel's background.
        Kit.Button("ReplayButton", end, -100, -150, 160, 100, manager, "replay").transform.localPosition = new Vector3(-100, -150, -1);
        Kit.Button("EndBackButton", end, 100, -150, 160, 100, transition, "showGameMenuScene").transform.localPosition = new Vector3(100, -150, -1);
        end.SetActive(false);

        // The manager gets 3 for startCoundown, the sounds built here and every object above.
        Kit.Set(manager, "ploufAnimator", plouf, "noteArray", notes, "listenFeedback", listen, "yourTurnFeedback", yourTurn,
            "fxGood", Kit.Sound("FxGood", "PloufGood"), "fxBad", Kit.Sound("FxBad", "PloufBad"),
            "fxYourTurn", Kit.Sound("FxYourTurn", "PloufYourTurn"), "fxListen", Kit.Sound("FxListen", "PloufListen"),
            "ambiantMusic", Kit.Sound("AmbiantMusic", "PloufMusicalLoop", 60f), "countDownSound", Kit.Sound("CountDownSound", "PloufCountdown", 3f),
            "scoreLabel", score, "startCoundown", 3, "countdownLabel", countdown, "cantPlayCollider", cantPlay, "outOfTimeCollider", outOfTime,
            "pointCounterLabel", points, "bestPointCountLabel", best, "newBestScoreObject", newBest, "endGamePanel", end, "starHandler", starHandler);
    }

    /// <summary>
    /// A feedback sprite at y 300 that starts fully transparent; the returned tween fades it from 0
    /// to 1 over 0.5 s.
    /// </summary>
    static TweenAlpha MusicalFeedback(string name, float x)
    {
        UISprite sprite = Kit.Sprite(name, null, x, 300, name);
        sprite.alpha = 0f;
        return Kit.Tween<TweenAlpha>(sprite.gameObject, 0.5f, false, "from", 0f, "to", 1f);
    }

}
