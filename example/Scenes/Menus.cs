// The menu scenes: splash, main menu (data, sound, language, settings, parental gate, purchases), loading, theme and game menus, credits.
using UnityEngine;

public static partial class Scenes
{
    static void Splash() { Kit.Camera(); }

    static void MainMenu()
    {
        Kit.Camera();
        GameObject data = Kit.Go("DataManager");
        data.AddComponent<LocalizationManager>();
        data.AddComponent<PlayerDataManager>();
        Kit.Add<DataManager>(data, "productsName", new[] { "com.3dduo.unlockall" }, "splashScreenPrefab", LoadingScreenPrefab());
        GameObject sound = Kit.Go("SoundManager");
        Kit.Add<SoundManager>(sound, "audioFx", Kit.Add<AudioSource>(Kit.Go("AudioFx", sound)),
            "audioFx2", Kit.Add<AudioSource>(Kit.Go("AudioFx2", sound)),
            "audioAmbiant", Kit.Add<AudioSource>(Kit.Go("AudioAmbiant", sound), "loop", true));
        Kit.Add<SoundLaunch>(Kit.Go("MainMusic"), "clip", Kit.Clip("Theme01_Loop", 60f), "playOnEnable", true, "defaultSound", eSoundType.Ambiant);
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

    static void Loading() { Kit.Camera(); }
    static void ThemeMenu() { Kit.Camera(); }
    static void MagicMenu() { Kit.Camera(); }
    static void PloufMenu() { Kit.Camera(); }
    static void Credits() { Kit.Camera(); }
}
