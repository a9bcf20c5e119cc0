// Magic Number: questions and countdown, answers and skips, pause, end of session with best score and stars, replay, fingers.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Magic Number scene through the GameTest helpers: Run feeds scripted taps and waits,
/// Get and Find read scene objects, and Logged checks the host log for played sounds. Picture and
/// Correct identify the current question by its texture name and look up its answer in the game
/// manager's asset list. Answer uses that answer to pick a button by its label, and Session waits
/// out the intro and countdown before answering a given number of questions right and then wrong.
/// Each test opens the scene itself, and the timings assume a one-minute session timer and a 0.6 s
/// wait for the next question after each tap.
/// </summary>
public class MagicNumberTests : GameTest
{
    /// <summary>
    /// The texture name serves as the question's identity; the tests compare it to tell whether the
    /// question changed.
    /// </summary>
    static string Picture() { return Get<UITexture>("QuestionPicture").mainTexture.name; }

    /// <summary>
    /// Finds the asset whose picture name matches the shown texture and returns its CorrectAnswer
    /// as text, so it compares directly with the answer labels; First throws if no asset matches.
    /// </summary>
    static string Correct()
    {
        return Get<MagicNumberGameManager>("MagicNumberGameManager").allAssets
            .First(a => a.questionPicture.name == Picture()).CorrectAnswer.ToString();
    }

    // Taps a right or a wrong answer, then waits for the next question.
    void Answer(bool right)
    {
        string correct = Correct();
        // Scans Answer1Label to Answer4Label for the first label whose match with the correct text
        // equals right. With right false this is the first wrong label: if Answer1 holds the
        // answer, Answer2 is tapped. First throws when no label qualifies.
        Run("tap Answer" + Enumerable.Range(1, 4).First(i => (Get<UILabel>("Answer" + i + "Label").text == correct) == right), "wait 0.6");
    }

    void Session(int right, int wrong)
    {
        // Four seconds cover the intro and the countdown; an answer given one second in is not
        // scored, as AnswersGiveFeedbackAndSkipsDoNotScore shows.
        Run("wait 4");
        // The first right questions are answered correctly and the rest wrongly, so Session(1, 2)
        // gives one right out of three tries.
        for (int i = 0; i < right + wrong; i++) Answer(i < right);
    }

    [Fact]
    public void SessionShowsAQuestionThenCountsDownAndStartsTheTimer()
    {
        Open("MagicNumber");
        Run("wait 1");
        // The question starts in either English or French, so the check holds in whichever
        // language the game picked.
        Assert.Matches("^(How many|Combien)", Get<UILabel>("QuestionLabel").text);
        string[] numbers = Enumerable.Range(1, 4).Select(i => Get<UILabel>("Answer" + i + "Label").text).ToArray();
        Assert.Contains(Correct(), numbers);
        // The four answers are all different, so tapping by label text cannot hit two buttons.
        Assert.Equal(4, numbers.Distinct().Count());
        // At 2.1 s the countdown shows 3 and plays its sound. At 2.8 s it shows 2 while the timer
        // still reads 01:00, and by 4.1 s the timer has started and the needle has turned.
        Run("wait 1.1");
        Assert.Equal("3", Get<UILabel>("CountdownLabel").text);
        Assert.True(Logged("Play MagicNumberCountdown"));
        Run("wait 0.7");
        Assert.Equal("2", Get<UILabel>("CountdownLabel").text);
        Assert.Equal("01:00", Get<UILabel>("TimerLabel").text);
        Run("wait 1.3");
        Assert.Equal("00:59", Get<UILabel>("TimerLabel").text);
        Assert.NotEqual(Quaternion.identity, Find("TimerNeedle").transform.localRotation);
        // Skipping walks through 15 distinct questions, then comes back to the first.
        string[] seen = new string[16];
        // The picture is read before each tap, so seen[15] is the question shown after fifteen
        // skips.
        for (int i = 0; i < 16; i++) { seen[i] = Picture(); Run("tap NextButton", "wait 0.6"); }
        Assert.Equal(15, seen.Distinct().Count());
        Assert.Equal(seen[0], seen[15]);
    }

    [Fact]
    public void AnswersGiveFeedbackAndSkipsDoNotScore()
    {
        Open("MagicNumber");
        Run("wait 1");
        // This answer comes during the countdown and plays no good sound, so it is not scored; the
        // 2 s wait that follows takes the game past the countdown.
        Answer(true);
        Assert.False(Logged("Play MagicNumberGood"));
        Run("wait 2");
        string first = Picture();
        Answer(true);
        Assert.True(Logged("Play MagicNumberGood"));
        // A right answer enables the good-feedback scale tween and moves on to another picture.
        Assert.True(Get<TweenScale>("FeedbackGood").enabled);
        Assert.NotEqual(first, Picture());
        Answer(false);
        Assert.True(Logged("Play MagicNumberBad"));
        string third = Picture();
        Run("tap NextButton", "wait 0.6");
        Assert.NotEqual(third, Picture());
        // PreviousButton returns to the question that was just skipped.
        Run("tap PreviousButton", "wait 0.6");
        Assert.Equal(third, Picture());
        // The 60 s wait runs the timer out. Of the three answers, only the two given after the
        // countdown count, one right out of two tries, and the skip and the step back add nothing;
        // counts show two digits.
        Run("wait 60");
        Assert.True(Find("EndPanel").activeSelf);
        Assert.Equal("01", Get<UILabel>("RightCount").text);
        Assert.Equal("02", Get<UILabel>("TriesCount").text);
    }

    [Fact]
    public void PauseStopsAndRestartsTheTimer()
    {
        Open("MagicNumber");
        // Pausing at 4.5 s, just after the timer starts, freezes the label, and a second tap on
        // the same button resumes it.
        Run("wait 4.5", "tap PauseButton");
        string paused = Get<UILabel>("TimerLabel").text;
        Run("wait 3");
        Assert.Equal(paused, Get<UILabel>("TimerLabel").text);
        Run("tap PauseButton", "wait 3");
        Assert.NotEqual(paused, Get<UILabel>("TimerLabel").text);
    }

    [Fact]
    public void AllRightEndsTheSessionAndTheBestIsShownNextTime()
    {
        Open("MagicNumber");
        Session(15, 0);
        // The session ends as soon as all 15 questions are answered right, before the timer runs
        // out. The right count is animated: it reads something other than 15 at first and 15 after
        // 4 s.
        Assert.True(Find("EndPanel").activeSelf);
        Assert.NotEqual("15", Get<UILabel>("RightCount").text);
        Run("wait 4");
        Assert.Equal("15", Get<UILabel>("RightCount").text);
        // BestRight shows the previous best, 0 on a first run, and the NewBest mark is on; 15
        // right out of 15 tries gives three stars.
        Assert.Equal("0", Get<UILabel>("BestRight").text);
        Assert.True(Find("NewBest").activeSelf);
        Assert.Equal(3, Stars());
        Restart();
        Open("MagicNumber");
        // After the restart, 64 s covers the countdown and the full minute with no answers. The
        // saved 15 right out of 15 tries is shown, and this empty session does not beat it.
        Run("wait 64");
        Assert.Equal("15", Get<UILabel>("BestRight").text);
        Assert.Equal("15", Get<UILabel>("BestTotal").text);
        Assert.False(Find("NewBest").activeSelf);
    }

    [Fact]
    public void ReplayStartsANewSessionWithANewPick()
    {
        Open("MagicNumber");
        Run("wait 3.5");
        string first = Picture();
        Run("tap NextButton", "wait 0.6");
        string second = Picture();
        // The 60 s wait ends the session. Replay hides the end panel and resets the timer to
        // 01:00, and the timer runs again once the countdown is over.
        Run("wait 60", "tap ReplayButton", "wait 1.1");
        Assert.False(Find("EndPanel").activeSelf);
        Assert.Equal("01:00", Get<UILabel>("TimerLabel").text);
        Run("wait 3.5");
        string replayFirst = Picture();
        Run("tap NextButton", "wait 0.6");
        // The first two pictures of each session are compared as a pair, so the check fails only
        // if the replay repeats both in the same order.
        Assert.NotEqual(first + second, replayFirst + Picture());
        Assert.NotEqual("01:00", Get<UILabel>("TimerLabel").text);
    }

    [Fact]
    public void BestNeedsMoreRightOrAsManyWithFewerTries()
    {
        Open("MagicNumber");
        // One right out of two tries is a first best. One right out of three is not, having as
        // many right but more tries. One right out of one is, having fewer tries.
        Session(1, 1);
        Run("wait 60");
        Assert.True(Find("NewBest").activeSelf);
        Run("tap ReplayButton", "wait 1");
        Session(1, 2);
        Run("wait 60");
        Assert.False(Find("NewBest").activeSelf);
        Run("tap ReplayButton", "wait 1");
        Session(1, 0);
        Run("wait 60");
        Assert.True(Find("NewBest").activeSelf);
        // The saved best total is the try count of the best session, here 1.
        Assert.Equal(1, ES2.Load<int>("MagicNumberBestTotalScore"));
    }

    [Fact]
    public void StarsFollowRightAnswersAndTheirShare()
    {
        Open("MagicNumber");
        // Each case lists right answers, wrong answers and expected stars. 4 of 4 gives none, 5 of
        // 10 gives one and 5 of 9 gives two, so the stars depend on both the count of right
        // answers and the share of tries that were right.
        int[][] cases = { new[] { 4, 0, 0 }, new[] { 5, 5, 1 }, new[] { 5, 4, 2 } };
        foreach (int[] c in cases)
        {
            Session(c[0], c[1]);
            // 64 s lets the timer run out however long the answers took.
            Run("wait 64");
            Assert.Equal(c[2], Stars());
            Run("tap ReplayButton", "wait 1");
        }
    }

    [Fact]
    public void HeldFingersAnswerOnlyWhenTheGameTakesInput()
    {
        Open("MagicNumber");
        Run("wait 1");
        // Activating IpadGUI turns on finger input for this test.
        Find("IpadGUI").SetActive(true);
        // The finger is put down on the correct number during the countdown. It does not answer at
        // once, but its feedback sprite fills while held, and once the game takes input the held
        // finger gives the good answer.
        Run("touch " + Correct(), "wait 3");
        Assert.False(Logged("Play MagicNumberGood"));
        Assert.True(Find("touchFeedback0").GetComponentsInChildren<UISprite>()[0].fillAmount > 0);
        Run("wait 1");
        Assert.True(Logged("Play MagicNumberGood"));
        // The same fingers, still held, don't answer the next question.
        string next = Picture();
        Run("wait 3");
        Assert.Equal(next, Picture());
    }
}
