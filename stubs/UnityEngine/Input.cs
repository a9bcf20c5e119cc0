// Stand-in for the engine's Time, Input, Screen, Application, Random, Debug and device settings; the host sets input each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Host.time; } }
        public static float deltaTime { get { return Host.FrameTime; } }
        /// <summary>
        /// Read-only and always equal to the host's frame time, unlike Unity, where fixedDeltaTime
        /// is a separate step that can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return Host.FrameTime; } }
        public static float timeSinceLevelLoad { get { return Host.time - Host.levelLoadTime; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly HashSet<int> pendingDown = new HashSet<int>(), pendingUp = new HashSet<int>();
        static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        static readonly HashSet<string> pendingKeysDown = new HashSet<string>(), pendingKeysUp = new HashSet<string>();
        static readonly List<Touch> touchList = new List<Touch>();
        static int heldFingers, wantedFingers;
        /// <summary>
        /// This is a writable field that only the host sets, unlike Unity's read-only property,
        /// which follows the pointer.
        /// </summary>
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        internal static void Reset()
        {
            buttonsDown.Clear(); buttonsUp.Clear(); pendingDown.Clear(); pendingUp.Clear();
            keysDown.Clear(); keysUp.Clear(); pendingKeysDown.Clear(); pendingKeysUp.Clear();
            touchList.Clear(); heldFingers = wantedFingers = 0;
            mousePosition = Vector3.zero; acceleration = Vector3.zero;
        }

        // Host side: what happens at the next frame.
        public static void HostMouseDown(int button) { pendingDown.Add(button); }
        public static void HostMouseUp(int button) { pendingUp.Add(button); }
        public static void HostKeyDown(string key) { pendingKeysDown.Add(key.ToLowerInvariant()); }
        public static void HostKeyUp(string key) { pendingKeysUp.Add(key.ToLowerInvariant()); }
        public static void HostFingers(int count) { wantedFingers = count; }

        internal static void BeginFrame()
        {
            buttonsDown.UnionWith(pendingDown);
            buttonsUp.UnionWith(pendingUp);
            keysDown.UnionWith(pendingKeysDown);
            keysUp.UnionWith(pendingKeysUp);
            pendingDown.Clear(); pendingUp.Clear(); pendingKeysDown.Clear(); pendingKeysUp.Clear();
            touchList.Clear();
            for (int i = 0; i < Math.Max(heldFingers, wantedFingers); i++)
            {
                TouchPhase phase = i >= wantedFingers ? TouchPhase.Ended : i >= heldFingers ? TouchPhase.Began : TouchPhase.Stationary;
                touchList.Add(new Touch { fingerId = i, position = mousePosition + new Vector3(40 * i, 0, 0), phase = phase });
            }
            heldFingers = wantedFingers;
        }

        internal static void EndFrame()
        {
            buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
        }

        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
        static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(Name(key)); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(Name(key)); }
        /// <summary>
        /// An unknown key name simply gives false here, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string key) { return keysDown.Contains(key.ToLowerInvariant()); }
        public static bool GetKeyUp(string key) { return keysUp.Contains(key.ToLowerInvariant()); }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Count; } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fields that Reset sets to 1024 by 768, unlike Unity, where width and
        /// height are read-only and come from the display.
        /// </summary>
        public static int width, height, sleepTimeout;
        public static ScreenOrientation orientation;
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;

        internal static void Reset()
        {
            width = 1024; height = 768; sleepTimeout = SleepTimeout.SystemSetting;
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
            autorotateToPortrait = autorotateToPortraitUpsideDown = false;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { English, French, German, Spanish, Italian, Portuguese, Dutch, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return System.IO.Path.GetFullPath(Host.SaveFolder); } }
        public static string dataPath { get { return System.IO.Path.GetFullPath(Host.DataFolder); } }
        public static string loadedLevelName { get { return Host.SceneName(Host.loadedLevel); } }
        public static int loadedLevel { get { return Host.loadedLevel; } }

        public static SystemLanguage systemLanguage
        {
            get { return Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown; }
        }

        /// <summary>
        /// Only logs and raises the host's flag, and nothing exits here, unlike a Unity player,
        /// which quits.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
        /// <summary>
        /// Only logs the address; no browser opens.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name), false, null); }
        public static void LoadLevel(int index) { Host.RequestLoad(index, false, null); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(Host.SceneIndex(name), false, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLoad(index, false, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(Host.SceneIndex(name), true, new AsyncOperation()); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set { generator = new System.Random(value); } }
        public static float value { get { return (float)generator.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// value comes from NextDouble, so max itself is never returned, unlike Unity, whose float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Read from an environment variable, else 2048, unlike Unity, which reports the graphics
        /// device's limit.
        /// </summary>
        public static int maxTextureSize = int.TryParse(Environment.GetEnvironmentVariable("GAME_MAX_TEXTURE_SIZE"), out int size) ? size : 2048;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index) { level = index; Debug.Log("Quality level " + index); }
        public static int GetQualityLevel() { return level; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
