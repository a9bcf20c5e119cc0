// The menu scenes: splash, main menu (data, sound, language, settings, parental gate, purchases), loading, theme and game menus, credits.
using System.Linq;
using PlayHaven;
using UnityEngine;

public static partial class Scenes
{
    const string UnlockAll = "com.3dduo.unlockall";
    // One asset, so coming back to the main menu does not restart the music.
    static readonly AudioClip mainTheme = Kit.Clip("Theme01_Loop", 60f);

    static void Splash()
    {
        Kit.Camera();
        Kit.Add<SplashScreenManager>(Kit.Go("SplashScreen"), "splashesSetup", new[] { Kit.Blank("Splash1", 1024, 768), Kit.Blank("Splash2", 1024, 768) },
            "blackPixel", Kit.Blank("BlackPixel", 1, 1));
    }

    static void MainMenu()
    {
        Kit.Camera().gameObject.AddComponent<PreventDeviceSleep>();
        GameObject data = Kit.Go("DataManager");
        data.AddComponent<LocalizationManager>();
        data.AddComponent<PlayerDataManager>();
        Kit.Add<DataManager>(data, "productsName", new[] { UnlockAll }, "splashScreenPrefab", LoadingScreenPrefab());
        // On a later visit this scene's DataManager removes itself, so the buttons talk to the one kept from the first.
        DataManager live = DataManager.GetInstance() ? DataManager.GetInstance() : data.GetComponent<DataManager>();
        GameObject sound = Kit.Go("SoundManager");
        Kit.Add<SoundManager>(sound, "audioFx", Kit.Add<AudioSource>(Kit.Go("AudioFx", sound)),
            "audioFx2", Kit.Add<AudioSource>(Kit.Go("AudioFx2", sound)),
            "audioAmbiant", Kit.Add<AudioSource>(Kit.Go("AudioAmbiant", sound), "loop", true));
        Kit.Add<SoundLaunch>(Kit.Go("MainMusic"), "clip", mainTheme, "playOnEnable", true, "defaultSound", eSoundType.Ambiant);
        SceneTransitionManager transition = Kit.TransitionManager("Activities");
        InAppManager inApp = Kit.Add<InAppManager>(Kit.Go("InAppManager"), "iosProductIds", new[] { UnlockAll }, "androidSkus", new[] { UnlockAll });
        LocalizationRefresh refresh = Kit.Add<LocalizationRefresh>(Kit.Go("Localization"));

        UISprite title = Kit.Sprite("Title", null, 0, 260);
        LocalizedSprite titleSprite = Kit.Add<LocalizedSprite>(title.gameObject, "sprite", title, "keyText", "title_sprite");
        GameObject credits = Kit.Button("Credits", null, 0, -140, 240, 80, live, "LoadScene");
        credits.GetComponent<UIEventTrigger>().onClick[0].parameter = "Credits";
        LocalizedText[] texts = {
            Text(Kit.Button("Play", null, 0, 100, 240, 100, transition, "showThemeMenuScene"), "play"),
            Text(Kit.Button("Activities", null, 0, -20, 240, 80, transition, "showCustomLevel"), "activities"),
            Text(credits, "credits"),
            Text(Kit.Button("Language", null, -420, -300, 140, 80, refresh, "OnChangeLanguage"), "language"),
            Text(Kit.Button("Quality", null, -260, -300, 140, 80, live, "changeQuality"), "quality"),
            Text(ParentalBanner(), "parental_hint") };
        Kit.Set(refresh, "localisedLabels", texts, "localisedSprites", new[] { titleSprite });
        Toggle("SoundFx", 260, eSoundType.Fx);
        Toggle("SoundMusic", 360, eSoundType.Ambiant);
        Toggle("SoundBoth", 460, eSoundType.Both);

        Hold<ParentalOpenWebPage>("ParentalWeb", 170, "pressButton");
        ParentalPlayhavenMoreGames moreGames = Hold<ParentalPlayhavenMoreGames>("ParentalMoreGames", 270, "pressButton");
        Kit.Set(moreGames, "requester", Kit.Add<PlayHavenContentRequester>(moreGames.gameObject, "placement", "more_games"));
        ParentalInApp purchase = Hold<ParentalInApp>("ParentalPurchase", 370, "pressButton", "m_inAppManager", inApp, "m_packageName", UnlockAll);
        Kit.HoldButton("ParentalRestore", null, 470, 330, 80, 80, purchase, "pressButtonRestore", "releaseButton");
        Kit.Button("Quit", null, -460, 330, 80, 80, null, null).AddComponent<AndroidButtonQuit>();
    }

    // The loading screen that DataManager makes once: a panel that fades in, hides the load, and fades out.
    static GameObject LoadingScreenPrefab()
    {
        GameObject root = Kit.Go("LoadingScreen");
        GameObject panel = Kit.Go("LoadingPanel", root, 0, 0, -60);
        Kit.Add<UITexture>(panel).color = Color.black;
        TweenAlpha fade = Kit.Tween<TweenAlpha>(panel, 1.5f, false, "from", 0f, "to", 1f);
        Kit.Add<LoadingManager>(root, "loadingScreen", panel, "uiTweener", fade);
        return Host.MakePrefab(root);
    }

    // The banner that slides in while a parental button is held, its fill growing for the 2 s; returns its hint's object.
    static GameObject ParentalBanner()
    {
        GameObject control = Kit.Go("ParentalControl");
        GameObject banner = Kit.Go("ParentalBanner", control, 0, 480);
        Kit.Add<UITexture>(banner, "mainTexture", Kit.Blank("Banner"));
        Transform fill = Kit.Add<UITexture>(Kit.Go("ParentalFill", banner, 0, -30), "mainTexture", Kit.Blank("Fill")).transform;
        fill.localScale = new Vector3(0, 1, 1);
        Kit.Add<ParentalControlManager>(control, "parentalControlGO", banner, "fillTextureTransform", fill,
            "parentalControlTweenPosition", Kit.Tween<TweenPosition>(banner, 0.5f, false, "from", new Vector3(0, 480, 0), "to", new Vector3(0, 300, 0)));
        banner.SetActive(false);
        return Kit.Go("ParentalHint", banner, 0, 20);
    }

    // A label on the object showing the current language's text for the key.
    static LocalizedText Text(GameObject on, string key)
    {
        UILabel label = Kit.Label(on.name + "Label", on, 0, 0);
        return Kit.Add<LocalizedText>(label.gameObject, "label", label, "keyText", key);
    }

    // A sound button: toggles its sources and shows its on or off sprite.
    static void Toggle(string name, float x, eSoundType type)
    {
        GameObject button = Kit.Button(name, null, x, -300, 80, 80, null, "toggleSound");
        Own(button, Kit.Add<SoundButton>(button, "soundType", type, "soundOnSprite", Kit.Sprite(name + "On", button), "soundOffSprite", Kit.Sprite(name + "Off", button)));
    }

    // A parental button: its own script starts the gate on press and cancels it on release.
    static T Hold<T>(string name, float x, string press, params object[] fields) where T : MonoBehaviour
    {
        GameObject button = Kit.HoldButton(name, null, x, 330, 80, 80, null, press, "releaseButton");
        return Own(button, Kit.Add<T>(button, fields));
    }

    // Makes the button's own script the target of its delegates.
    static T Own<T>(GameObject button, T script) where T : MonoBehaviour
    {
        UIEventTrigger trigger = button.GetComponent<UIEventTrigger>();
        foreach (EventDelegate d in trigger.onPress.Concat(trigger.onRelease).Concat(trigger.onClick)) d.target = script;
        return script;
    }

    // The way back runs on press, so Android's back key (AndroidButtonReturn) does the same.
    static void Back(SceneTransitionManager transition, string method)
    {
        GameObject button = Kit.Button("Back", null, -450, 330, 80, 80, null, null);
        button.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(transition, method));
        button.AddComponent<AndroidButtonReturn>();
    }

    // Shown between a transition's fade and the next scene, which it stays over until revealed.
    static void Loading()
    {
        Kit.Camera();
        GameObject content = Kit.Go("LoadingContent");
        content.AddComponent<DestroyAfterTransition>();
        content.AddComponent<DeviceRotationBlock>();
        foreach (eBundleType bundle in new[] { eBundleType.Magic, eBundleType.Plouf })
            Kit.Add<ActiveInBundle>(Kit.Add<UITexture>(Kit.Go("LoadingArt" + bundle, content), "mainTexture", Kit.Blank("Loading" + bundle)).gameObject,
                "validBundles", new[] { bundle });
        Kit.Add<LabelProgressiveDisplay>(Kit.Label("LoadingLabel", content, 0, -300).gameObject, "text", "...", "charDelay", 0.3f);
    }

    static void ThemeMenu()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager();
        foreach (string theme in new[] { "Magic", "Plouf" })
            Kit.Button(theme, null, theme == "Magic" ? -220 : 220, 0, 300, 300, transition, "showCustomLevel")
                .GetComponent<UIEventTrigger>().onClick[0].parameter = theme + "Menu";
        Back(transition, "showMainMenuScene");
    }

    static void MagicMenu() { GameMenu("MagicNumber", "MagicJourney", "ChloeSpace"); }

    static void PloufMenu() { GameMenu("PloufTreasures", "PloufMusical"); }

    // Each game's button passes itself to LoadGameName, which starts that game 2 s later.
    static void GameMenu(params string[] games)
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager();
        LoadGameName loader = Kit.Add<LoadGameName>(Kit.Go("GameChoice"));
        ObjectStringPair[] pairs = new ObjectStringPair[games.Length];
        for (int i = 0; i < games.Length; i++)
        {
            GameObject button = Kit.Button(games[i] + "Button", null, (i - (games.Length - 1) / 2f) * 300, 0, 260, 260, loader, "onGameChoosed", null);
            button.GetComponent<UIEventTrigger>().onClick[0].parameter = button;
            pairs[i] = new ObjectStringPair { m_gameObject = button, m_string = games[i] };
        }
        Kit.Set(loader, "buttonReferences", pairs);
        Back(transition, "showThemeMenuScene");
    }

    // Reached through DataManager.LoadScene and the loading screen; CreditsManager scrolls the content and goes back.
    static void Credits()
    {
        Kit.Camera();
        GameObject content = Kit.Go("CreditsContent", null, 0, -500);
        string[] lines = { "Magic Number", "Magic Journey", "Chloe Space", "Plouf Treasures", "Plouf Musical", "Thanks for playing!" };
        for (int i = 0; i < lines.Length; i++) Kit.Label("CreditsLine" + (i + 1), content, 0, -80 * i, lines[i]);
        Kit.Add<CreditsManager>(Kit.Go("CreditsManager"), "creditsContent", content, "yToReach", 900f);
    }
}
