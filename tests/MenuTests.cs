// The menus: splash, main menu start-up and settings, sound, parental gate, purchase, navigation, credits and quitting.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the menu scenes through scripted input, the host log and saved values. Settings are
/// read back from ES2 under the saves file path with a tag suffix, and Restart followed by Menu
/// reloads MainMenu so a test can check what persisted. Parental buttons act only after they are
/// held, and scene changes are checked with Application.loadedLevelName after timed waits; Go
/// bundles a tap, a wait and that check.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// This is the store product id that the purchase and restore tests look for in the log and in
    /// the saves.
    /// </summary>
    const string Product = "com.3dduo.unlockall";

    // No system language matches by default, so the game starts in french.
    public MenuTests() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

    /// <summary>
    /// Gives the ES2 path prefix: the saves file plus a tag query, so appending a key name such as
    /// "language" selects one saved value.
    /// </summary>
    static string Saves { get { return Application.persistentDataPath + "/saves.txt?tag="; } }
    static string Scene { get { return Application.loadedLevelName; } }
    static string Text(string name) { return Get<UILabel>(name).text; }
    /// <summary>
    /// Gives the banner's vertical position: 300 while shown and 480 once it has slid back, as the
    /// tests below check.
    /// </summary>
    static float BannerY { get { return Find("ParentalBanner").transform.localPosition.y; } }

    void Menu()
    {
        // Loads MainMenu directly and steps the host once so the scene's start-up code runs before
        // any assertion.
        Application.LoadLevel("MainMenu");
        Host.Step();
    }

    [Fact]
    public void SplashesStartWithTheExternOneAndAClickSkipsToTheFadeOut()
    {
        // Writing Conf/Splash.jpg into the data folder before Start makes the game begin with this
        // extra splash.
        Directory.CreateDirectory(Host.DataFolder + "/Conf");
        byte[] png = new byte[26];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 8, 0, 0, 0, 8 }.CopyTo(png, 0);
        File.WriteAllBytes(Host.DataFolder + "/Conf/Splash.jpg", png);
        Start();
        // Three splashes of 1 s in, 2 s held, 1 s out; the click cuts the first hold by 1 s.
        Run("wait 2", "down", "up", "wait 8.8");
        // At 10.8 s the last splash is still fading out. Three splashes of 4 s each make 12 s, and
        // with the 1 s cut that is 11 s, so MainMenu is loaded by 11.3 s.
        Assert.Equal("Splash", Scene);
        Run("wait 0.5");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuStartsInTheSystemLanguageAndMakesTheLoadingScreenOnce()
    {
        // An en-US culture set before opening selects the English texts and the English title
        // sprite.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Open("MainMenu");
        Assert.Equal("Play", Text("PlayLabel"));
        Assert.Equal("Hold for 2 seconds", Text("ParentalHintLabel"));
        Assert.Equal("Title_EN", Get<UISprite>("Title").spriteName);
        // Quality starts at level 2, and the theme music plays on a first start.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Logged("Play Theme01_Loop"));
        // Exactly one object with a LoadingManager exists after the menu starts.
        Assert.Single(Host.Objects, o => o.GetComponent<LoadingManager>() != null);
    }

    [Fact]
    public void LanguageButtonSwitchesTheTexts()
    {
        Open("MainMenu");
        // The default language is French; one tap of Language switches to English and saves it.
        Assert.Equal("Jouer", Text("PlayLabel"));
        Run("tap Language");
        Assert.Equal("Play", Text("PlayLabel"));
        Assert.Equal("Title_EN", Get<UISprite>("Title").spriteName);
        Assert.Equal("english", ES2.Load<string>(Saves + "language"));
    }

    [Fact]
    public void SoundButtonsMuteTheirSourcesAndSwapSprites()
    {
        Open("MainMenu");
        AudioSource fx = Get<AudioSource>("AudioFx"), fx2 = Get<AudioSource>("AudioFx2"), music = Get<AudioSource>("AudioAmbiant");
        // SoundFx mutes both effect sources but not the music, and swaps its on sprite for the off
        // sprite.
        Run("tap SoundFx");
        Assert.True(fx.mute && fx2.mute && !music.mute);
        Assert.True(Get<UISprite>("SoundFxOff").enabled && !Get<UISprite>("SoundFxOn").enabled);
        Run("tap SoundFx", "tap SoundMusic");
        Assert.True(!fx.mute && music.mute && Get<UISprite>("SoundMusicOff").enabled);
        Run("tap SoundMusic", "tap SoundBoth");
        // SoundBoth mutes all three sources and saves soundOn as false.
        Assert.True(fx.mute && fx2.mute && music.mute && Get<UISprite>("SoundBothOff").enabled);
        Assert.False(ES2.Load<bool>(Saves + "soundOn"));
    }

    [Fact]
    public void QualityButtonSetsTheLevel()
    {
        Open("MainMenu");
        // From the starting level 2, one tap goes to 0, so the button wraps after the highest
        // level and saves the new level.
        Run("tap Quality");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, ES2.Load<int>(Saves + "quality"));
    }

    [Fact]
    public void LanguageAndQualityCycle()
    {
        Open("MainMenu");
        Run("tap Language", "tap Language");
        Assert.Equal("Jouer", Text("PlayLabel"));
        // Quality cycles 0, 1, 2, so three taps from 2 return to 2 and a fourth gives 0; two
        // Language taps return to French.
        Run("tap Quality", "tap Quality", "tap Quality");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Run("tap Quality");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void SettingsComeBackAfterARestart()
    {
        Open("MainMenu");
        // Two Quality taps leave level 1. After the restart the menu shows English, level 1 and
        // every source muted, and the theme is not logged as played.
        Run("tap Language", "tap Quality", "tap Quality", "tap SoundBoth");
        Restart();
        Menu();
        Assert.Equal("Play", Text("PlayLabel"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.True(Get<AudioSource>("AudioFx").mute && Get<AudioSource>("AudioAmbiant").mute);
        Assert.True(Get<UISprite>("SoundBothOff").enabled);
        Assert.False(Logged("Play Theme01_Loop"));
    }

    void Go(string button, string scene, float seconds = 4)
    {
        // The invariant culture keeps a decimal point in the wait command whatever the current
        // culture is.
        Run("tap " + button, "wait " + seconds.ToString(CultureInfo.InvariantCulture));
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void MenusLeadThroughTheLoadingSceneAndBack()
    {
        Open("MainMenu");
        // The main menu keeps the screen from sleeping.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // Play goes through the Loading scene, which shows the Magic art and turns off
        // landscape-right autorotation. ThemeMenu is open 4 s after the tap, with autorotation
        // back on and the loading content gone.
        Go("Play", "Loading", 1);
        Assert.True(Find("LoadingArtMagic") != null && Find("LoadingArtPlouf") == null);
        Assert.False(Screen.autorotateToLandscapeRight);
        Assert.NotEqual("", Text("LoadingLabel"));
        Run("wait 3");
        Assert.Equal("ThemeMenu", Scene);
        Assert.True(Find("LoadingContent") == null && Screen.autorotateToLandscapeRight);
        Go("Magic", "MagicMenu");
        Go("Back", "ThemeMenu");
        Go("Plouf", "PloufMenu");
        // After PloufMusicalButton the scene is still PloufMenu at 1.9 s and becomes PloufMusical
        // within 4 s more.
        Go("PloufMusicalButton", "PloufMenu", 1.9f);
        Run("wait 4");
        Assert.Equal("PloufMusical", Scene);
        Menu();
        Go("Activities", "Activities");
    }

    [Fact]
    public void ParentalButtonsRunTheirActionAfterAHold()
    {
        Open("MainMenu");
        // One second into a 2 s hold, the banner is shown and the fill is half way. Holding past 2
        // s and then releasing runs the button's action, here opening the web page.
        Run("press ParentalWeb", "wait 1");
        Assert.Equal(300f, BannerY);
        Assert.Equal(0.5f, Find("ParentalFill").transform.localScale.x, 1);
        Run("wait 1.1", "release ParentalWeb");
        Assert.True(Logged("OpenURL https://facebook.com/examplestudio"));
        // MoreGames requests an ad for its placement.
        Run("press ParentalMoreGames", "wait 2.1", "release ParentalMoreGames");
        Assert.True(Logged("ad requested for placement more_games"));
    }

    [Fact]
    public void ParentalReleaseCancelsAndTheBannerSlidesBack()
    {
        Open("MainMenu");
        // Releasing after 1 s cancels the action and empties the fill. The banner is still at 300
        // 1.5 s after the release and is back at 480 by 4.7 s.
        Run("press ParentalWeb", "wait 1", "release ParentalWeb", "wait 1.5");
        Assert.False(Logged("OpenURL"));
        Assert.Equal(0f, Find("ParentalFill").transform.localScale.x);
        Assert.Equal(300f, BannerY);
        Run("wait 3.2");
        Assert.Equal(480f, BannerY);
    }

    [Fact]
    public void PurchaseStaysLockedUnlessBought()
    {
        Open("MainMenu");
        // Opening the menu requests the product data. Holding Purchase attempts the purchase,
        // which reports False here, so the button stays and no key is saved.
        Assert.True(Logged("product data requested: " + Product));
        Run("press ParentalPurchase", "wait 2.1", "release ParentalPurchase");
        Assert.True(Logged("purchasing product " + Product + " result: False"));
        Assert.True(Find("ParentalPurchase").activeSelf);
        Assert.False(ES2.Exists(Saves + Product));
        // Saving the product key as true is enough to hide Purchase after a restart.
        ES2.Save(true, Saves + Product);
        Restart();
        Menu();
        Assert.False(Find("ParentalPurchase").activeSelf);
    }

    [Fact]
    public void RestoreAsksTheStoreAndUnlocksNothingUnpaid()
    {
        Open("MainMenu");
        // Restore only asks the store; on its own it leaves the purchase button and saves no key.
        Run("press ParentalRestore", "wait 2.5", "release ParentalRestore");
        Assert.True(Logged("restore of completed purchases requested"));
        Assert.True(Find("ParentalPurchase").activeSelf);
        Assert.False(ES2.Exists(Saves + Product));
    }

    [Fact]
    public void CreditsScrollAndGoBackOnAClickOrAtTheEnd()
    {
        Open("MainMenu");
        // After 5 s the credits have scrolled up past -500. A key press does not leave, but a
        // click shows the loading panel, and MainMenu is loaded 2 s later.
        Go("Credits", "Credits", 5);
        Assert.True(Find("CreditsContent").transform.localPosition.y > -500f);
        Run("key Space", "wait 4");
        Assert.Equal("Credits", Scene);
        Run("down", "up", "wait 0.5");
        Assert.True(Find("LoadingPanel").activeSelf);
        Run("wait 1.5");
        Assert.Equal("MainMenu", Scene);
        // Left alone, the credits return to MainMenu within 35.5 s.
        Go("Credits", "Credits", 34);
        Run("wait 1.5");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void QuitButtonAndAndroidBackKey()
    {
        Open("ThemeMenu");
        // Escape does nothing off Android. On Android it goes back from ThemeMenu to MainMenu and,
        // on MainMenu, requests quitting, as the Quit button also does.
        Run("key Escape");
        Assert.Equal("ThemeMenu", Scene);
        Host.Platform = RuntimePlatform.Android;
        Run("key Escape", "wait 4");
        Assert.Equal("MainMenu", Scene);
        Run("key Escape");
        Assert.True(Host.QuitRequested);
        Restart();
        Menu();
        Run("tap Quit");
        Assert.True(Host.QuitRequested);
    }
}
