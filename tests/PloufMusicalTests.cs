// Plouf Musical: countdown and playback, repeating the sequence, the wrong note and the end panel, replay, the star rule.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Plouf Musical memory game by reading the host log. Every note, whether played back by
/// the game or tapped, is logged as Play NoteClip followed by its id, so Notes gives the whole
/// history in order. Repeat and Lose use the tail of that history, the sequence just played back,
/// to tap it back correctly or to start it with a wrong note. Timings follow the game's schedule: a
/// countdown from about 3 s, the first note by 6.8 s, and a pause before each longer sequence.
/// </summary>
public class PloufMusicalTests : GameTest
{
    // The notes played so far (played back or tapped), by id.
    static string[] Notes() { return Host.Log.Where(l => l.StartsWith("Play NoteClip")).Select(l => l.Substring(13)).ToArray(); }

    // Taps back the sequence of the given length that was just played.
    void Repeat(int length)
    {
        // The log is read before tapping starts, since each tap adds its own entry; with notes a,
        // b, c logged, Repeat(2) taps b then c.
        foreach (string id in Notes().Skip(Notes().Length - length).ToArray()) Run("tap Note" + id);
    }

    // Taps a note other than the first of the sequence of the given length that was just played.
    void Lose(int length)
    {
        // Taps note 1 if the sequence starts with note 0 and note 0 otherwise, so the tap never
        // matches the expected note.
        Run("tap Note" + (Notes()[Notes().Length - length] == "0" ? "1" : "0"));
    }

    [Fact]
    public void CountdownThenPlaysANoteAndGivesTheTurn()
    {
        Open("PloufMusical");
        Run("wait 2.9");
        // The countdown label is empty until about 3 s. It then counts 3, 2, 1 a second apart with
        // its sound, and the listen cue comes with 1.
        Assert.Equal("", Get<UILabel>("CountdownLabel").text);
        Run("wait 0.3");
        Assert.Equal("3", Get<UILabel>("CountdownLabel").text);
        Assert.True(Logged("Play PloufCountdown"));
        Run("wait 1");
        Assert.Equal("2", Get<UILabel>("CountdownLabel").text);
        Run("wait 1");
        Assert.Equal("1", Get<UILabel>("CountdownLabel").text);
        Assert.True(Logged("Play PloufListen"));
        Assert.Empty(Notes());
        Run("wait 1.6");
        // By 6.8 s exactly one note has been played. Its sprite shows the hover frame and its
        // bubbles emit at 30, and half a second later both return to the plain sprite and 5.
        string id = Assert.Single(Notes());
        Assert.Equal("Note" + id + "Hover", Get<UISprite>("Note" + id).spriteName);
        Assert.Equal(30f, Get<ParticleSystem>("Bubbles" + id).emissionRate);
        Assert.True(Logged("Play PloufYourTurn"));
        Run("wait 0.5");
        Assert.Equal("Note" + id, Get<UISprite>("Note" + id).spriteName);
        Assert.Equal(5f, Get<ParticleSystem>("Bubbles" + id).emissionRate);
    }

    [Fact]
    public void RepeatingTheSequenceScoresAndLengthensIt()
    {
        Open("PloufMusical");
        Run("wait 6.9");
        string first = Notes().Last();
        // One correct note scores 1 and plays the good sound.
        Repeat(1);
        Assert.Equal("1", Get<UILabel>("ScoreLabel").text);
        Assert.True(Logged("Play PloufGood"));
        // Listening is off while waiting and while the next sequence plays back.
        Run("tap Note" + first, "wait 4.7", "tap Note" + first, "wait 0.6");
        // Four notes are logged: the first playback, the scoring tap and a two-note playback. The
        // two taps made during the wait and during playback were ignored, and the new sequence
        // begins with the earlier note.
        Assert.Equal(4, Notes().Length);
        Assert.False(Logged("Play PloufBad"));
        Assert.Equal(first, Notes()[2]);
        // Tapping the first of the two notes scores nothing yet; the score reaches 2 only once the
        // whole sequence is repeated.
        Run("tap Note" + first);
        Assert.True(Logged("todo : good note !"));
        Assert.Equal("1", Get<UILabel>("ScoreLabel").text);
        Run("tap Note" + Notes()[3]);
        Assert.Equal("2", Get<UILabel>("ScoreLabel").text);
        // After 6 s a three-note sequence has played back: the six notes so far plus three make
        // nine, and it begins with the previous two.
        Run("wait 6");
        Assert.Equal(9, Notes().Length);
        Assert.Equal(Notes().Skip(2).Take(2), Notes().Skip(6).Take(2));
    }

    [Fact]
    public void WrongNoteEndsTheGameAndSavesTheBest()
    {
        Open("PloufMusical");
        Run("wait 6.9");
        Repeat(1);
        // The wait lets the two-note sequence play back; Lose(2) then taps a wrong first note.
        Run("wait 5.3");
        Lose(2);
        Assert.True(Logged("Play PloufBad"));
        // The fade shows between 0.9 s and 1.1 s after the wrong note, and the end panel appears
        // between 2.8 s and 3.5 s.
        Run("wait 0.9");
        Assert.False(Logged("show fade only"));
        Run("wait 0.2");
        Assert.True(Logged("show fade only"));
        Run("wait 1.7");
        Assert.False(Find("EndGamePanel").activeSelf);
        Run("wait 0.7");
        Assert.True(Find("EndGamePanel").activeSelf);
        // A score of 1 beats the stored best of 0, so NewBestScore shows and 1 is saved.
        Assert.Equal("1", Get<UILabel>("PointCounter").text);
        Assert.Equal("0", Get<UILabel>("BestPointCount").text);
        Assert.True(Find("NewBestScore").activeSelf);
        Assert.Equal(1, ES2.Load<int>("PloufMusical_bestScore"));

        Restart();
        Open("PloufMusical");
        Run("wait 6.9");
        Lose(1);
        Run("wait 4");
        // After the restart, a score of 0 is shown against the saved best of 1 and leaves the best
        // unchanged.
        Assert.Equal("0", Get<UILabel>("PointCounter").text);
        Assert.Equal("1", Get<UILabel>("BestPointCount").text);
        Assert.False(Find("NewBestScore").activeSelf);
        Assert.Equal(1, ES2.Load<int>("PloufMusical_bestScore"));
    }

    [Fact]
    public void ReplayStartsAgainFromTheCountdown()
    {
        Open("PloufMusical");
        Run("wait 6.9");
        Repeat(1);
        Run("wait 5.3");
        Lose(2);
        Run("wait 4", "tap ReplayButton", "wait 0.6");
        Assert.False(Find("EndGamePanel").activeSelf);
        Assert.Equal("0", Get<UILabel>("ScoreLabel").text);
        int played = Notes().Length;
        // Taps during the countdown reach nothing.
        Run("tap Note0", "tap Note1", "wait 3");
        Assert.Equal("3", Get<UILabel>("CountdownLabel").text);
        Run("wait 3.5");
        // One new note after the countdown confirms that the taps made during it were not logged.
        Assert.Equal(played + 1, Notes().Length);
        Repeat(1);
        Assert.Equal("1", Get<UILabel>("ScoreLabel").text);
    }

    [Fact]
    public void StarsLightForScoresAbove5And10And20()
    {
        Open("PloufMusical");
        foreach (int score in new[] { 5, 6, 10, 11, 20, 21 })
        {
            Run("wait 6.9");
            // Setting the private point counter through Kit skips playing up to each score; the
            // wrong note then ends the game with that score.
            Kit.Set(Get<SimonGameManager>("SimonGameManager"), "m_pointCounter", score);
            Lose(1);
            Run("wait 7");
            Assert.Equal(score.ToString(), Get<UILabel>("PointCounter").text);
            // Stars need strictly more than 5, 10 and 20 points: 5 gives 0, 6 gives 1 and 21 gives
            // 3.
            Assert.Equal(score > 20 ? 3 : score > 10 ? 2 : score > 5 ? 1 : 0, Stars());
            Run("tap ReplayButton", "wait 1");
        }
    }
}
