// Base of every test: a fresh engine, its own temporary save folder, the scenes of example/ and the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly Runner runner = new Runner();

    protected GameTest()
    {
        Reset();
        Directory.CreateDirectory(saveFolder);
    }

    void Reset()
    {
        Host.Reset();
        Host.SaveFolder = saveFolder;
        Host.DataFolder = Path.Combine(saveFolder, "data");
        Host.Platform = RuntimePlatform.LinuxPlayer;
        UnityEngine.Random.seed = 7;
        Scenes.Register();
    }

    // Starts the program at scene 0, as the start command does; a restart keeps the save folder.
    protected void Start() { Host.Start(); }

    protected void Restart()
    {
        Reset();
        Host.Start();
    }

    // Starts, then opens a scene once the main menu has set up data, sound and language.
    protected void Open(string scene)
    {
        Host.Start();
        Application.LoadLevel("MainMenu");
        Host.Step();
        Application.LoadLevel(scene);
        Host.Step();
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) runner.Execute(c);
    }

    protected static GameObject Find(string name) { return Runner.Find(name); }

    protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    // How many of the stars PREFIXStar1..3 are lit.
    protected static int Stars(string prefix = "") { return Enumerable.Range(1, 3).Count(i => Get<UISprite>(prefix + "Star" + i).spriteName == "StarOn"); }

    protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(saveFolder, true); } catch (IOException) { }
    }
}
