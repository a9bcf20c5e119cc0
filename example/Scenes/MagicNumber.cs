// The Magic Number scene: counting questions answered with four number buttons (or, on iPad, fingers), timer, countdown and end panel.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] magicNumberTopics = { "apples", "stars", "fish", "balloons", "cats", "flowers" };

    static void MagicNumber()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("MagicMenu");
        MagicNumberGameManager manager = Kit.Add<MagicNumberGameManager>(Kit.Go("MagicNumberGameManager"));

        UITexture picture = Kit.Add<UITexture>(Kit.Go("QuestionPicture", null, 0, 60));
        GameObject good = Kit.Sprite("FeedbackGood", null, 0, 60, "FeedbackGood").gameObject;
        GameObject bad = Kit.Sprite("FeedbackBad", null, 0, 60, "FeedbackBad").gameObject;
        foreach (GameObject feedback in new[] { good, bad })
        {
            feedback.transform.localPosition = new Vector3(0, 60, -5);
            feedback.transform.localScale = Vector3.zero;
            Pop(Kit.Tween<TweenScale>(feedback, 1f, false, "from", Vector3.zero, "to", Vector3.one));
        }

        // Four number buttons for every device but the iPad.
        GameObject other = Kit.Go("OtherGUI");
        UILabel question = Kit.Label("QuestionLabel", other, 0, 300);
        List<TweenColor> elementFades = new List<TweenColor> { Fade(question.gameObject) };
        UILabel[] answerLabels = new UILabel[MagicNumberGameManager.answerCount];
        for (int i = 0; i < answerLabels.Length; i++)
        {
            GameObject button = Kit.Button("Answer" + (i + 1), other, -330 + 220 * i, -220, 180, 140, manager, "OnAnswerButton" + (i + 1));
            answerLabels[i] = Kit.Label("Answer" + (i + 1) + "Label", button, 0, 0);
            elementFades.Add(Fade(answerLabels[i].gameObject));
        }
        Kit.Button("PreviousButton", null, -400, 60, 140, 140, manager, "OnPreviousQuestion");
        Kit.Button("NextButton", null, 400, 60, 140, 140, manager, "OnNextQuestion");
        Kit.Button("PauseButton", null, 450, 320, 100, 100, manager, "pauseGame");
        Kit.Button("BackButton", null, -450, 320, 100, 100, transition, "showGameMenuScene").transform.localPosition = new Vector3(-450, 320, -30);
        UILabel timer = Kit.Label("TimerLabel", null, 300, 320, "01:00");
        GameObject needle = Kit.Sprite("TimerNeedle", null, 200, 320, "TimerNeedle").gameObject;

        UILabel countdown = Kit.Label("CountdownLabel", null, 0, 60);
        countdown.transform.localPosition = new Vector3(0, 60, -15);
        countdown.alpha = 0f;
        Kit.Tween<TweenScale>(countdown.gameObject, 0.7f, false, "from", new Vector3(3, 3, 1), "to", Vector3.one);
        Kit.Tween<TweenAlpha>(countdown.gameObject, 0.7f, false, "from", 1f, "to", 0f);
        // In front of every play button (not the back button) while the countdown runs or once time is out.
        GameObject blocker = Kit.Go("OutOfTimeCollider", null, 0, 0, -10);
        Kit.Collider(blocker, 1024, 768);

        // The end panel, in front of the blocker.
        GameObject end = Kit.Go("EndPanel", null, 0, 0, -20);
        Kit.Sprite("EndBackground", end, 0, 0, "EndBackground");
        UILabel right = Kit.Counter("RightCount", end, -120, 150, "00", 0.1f);
        UILabel tries = Kit.Counter("TriesCount", end, 120, 150, "00", 0.1f);
        UILabel bestRight = Kit.Label("BestRight", end, -120, 60);
        UILabel bestTotal = Kit.Label("BestTotal", end, 120, 60);
        GameObject newBest = Kit.Sprite("NewBest", end, 0, 0, "NewBest").gameObject;
        newBest.SetActive(false);
        StarHandler starHandler = Kit.Stars("", end, 0, -100, 120);
        Kit.Button("ReplayButton", end, 0, -250, 160, 100, manager, "init");
        end.SetActive(false);

        // The iPad GUI: fingers held on the screen answer, with a tutorial first; off on other devices.
        GameObject ipad = Kit.Go("IpadGUI");
        UILabel ipadQuestion = Kit.Label("IpadQuestionLabel", ipad, 0, 300);
        GameObject touch = Kit.Go("MultiTouch", ipad, 0, 0, 10);
        Kit.Collider(touch, 1024, 768);
        GameObject feedbacks = Kit.Go("FeedbackContainer", ipad, 0, -250);
        Kit.Add<MagicNumberMultiTouch>(touch, "feedbackPrefab", TouchFeedbackPrefab(), "FeedbackContainer", feedbacks.transform,
            "validationDelay", 1f, "MNGameManager", manager);
        GameObject help = Kit.Go("HelpObject", ipad);
        GameObject hand = Kit.Sprite("HelpHand", help, 0, -200, "HelpHand").gameObject;
        Kit.Tween<TweenPosition>(hand, 1f, false, "from", new Vector3(0, -300, 0), "to", new Vector3(0, -200, 0));
        GameObject[] fingers = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            fingers[i] = Kit.Sprite("HelpFinger" + (i + 1), help, -40 + 80 * i, -120, "TouchProgress").gameObject;
            Kit.Add<SpriteFillHandler>(fingers[i]).enabled = false;
        }
        Kit.Add<MagicNumberTutoLoop>(help, "feedbacks", fingers, "helpHand", hand);
        help.SetActive(false);
        ipad.SetActive(false);

        List<MagicNumberAsset> assets = new List<MagicNumberAsset>();
        for (int i = 0; i < 18; i++)
        {
            int answer = 1 + i * 7 % 10, first = answer - System.Math.Min(i % 4, answer - 1);
            assets.Add(Kit.Set(ScriptableObject.CreateInstance<MagicNumberAsset>(), "questionLocalisationTag",
                "magicnumber_" + magicNumberTopics[i % magicNumberTopics.Length], "questionPicture", Kit.Blank("MagicNumberPicture" + (i + 1), 256, 256),
                "CorrectAnswer", answer, "propositionList", new[] { first, first + 1, first + 2, first + 3 }));
        }
        MagicNumberAsset tuto = Kit.Set(ScriptableObject.CreateInstance<MagicNumberAsset>(), "questionLocalisationTag", "magicnumber_tuto",
            "questionPicture", Kit.Blank("MagicNumberTutoPicture", 256, 256), "CorrectAnswer", 2, "propositionList", new[] { 1, 2, 3, 4 });

        Kit.Set(manager, "allAssets", assets, "assetsPerGame", 15, "gameAssets", new MagicNumberAsset[0], "tutoAsset", tuto,
            "ipadGUI", ipad, "otherGUI", other, "questionLabels", new[] { question, ipadQuestion }, "answerButtonLabels", answerLabels,
            "questionPicture", picture, "questionFadeTweener", Fade(picture.gameObject), "questionElementsFadeTweener", elementFades.ToArray(),
            "feedbackGoodObject", good, "feedbackBadObject", bad,
            "soundGood", Kit.Sound("SoundGood", "MagicNumberGood"), "soundBad", Kit.Sound("SoundBad", "MagicNumberBad"), "helpObject", help,
            "startCoundown", 3, "startTime", 60f, "countdownLabel", countdown, "countDownSound", Kit.Sound("CountdownSound", "MagicNumberCountdown", 2.1f),
            "timerLabel", timer, "timerNeedle", needle.transform, "outOfTimeCollider", blocker, "finishGameObject", end,
            "newBestScoreObject", newBest, "counterRightLabel", right, "counterWrongLabel", tries,
            "previousBestRightLabel", bestRight, "previousBestTotalLabel", bestTotal, "starHandler", starHandler);
    }

    // The fade a question change toggles: out for the first half, back in with the next question.
    static TweenColor Fade(GameObject go)
    {
        return Pop(Kit.Tween<TweenColor>(go, 1f, false, "from", Color.white, "to", new Color(1, 1, 1, 0)));
    }

    // Out and back over the tween, so a toggle either way shows it once and ends where it began.
    static T Pop<T>(T tween) where T : UITweener
    {
        tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        return tween;
    }


    // One finger's feedback: a fill that grows while held, a pop on success and a flash for every change.
    static MagicNumberTouchFeedback TouchFeedbackPrefab()
    {
        GameObject root = Kit.Go("TouchFeedback");
        UISprite progress = Kit.Sprite("Progress", root, 0, 0, "TouchProgress");
        progress.fillAmount = 0f;
        TweenScale success = Kit.Tween<TweenScale>(root, 0.3f, false, "from", Vector3.one, "to", new Vector3(1.5f, 1.5f, 1));
        TweenAlpha common = Kit.Tween<TweenAlpha>(progress.gameObject, 0.3f, false, "from", 1f, "to", 0.5f);
        MagicNumberTouchFeedback feedback = Kit.Add<MagicNumberTouchFeedback>(root, "progressPicture", progress, "progressDelay", 1f,
            "successTweens", new UITweener[] { success }, "commonTweens", new UITweener[] { common });
        Host.MakePrefab(root);
        return feedback;
    }
}
