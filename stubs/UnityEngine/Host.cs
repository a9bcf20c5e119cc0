// Stand-in for the engine's player loop: scenes in build order, frames of 1/30 s, lifecycle messages, Invoke, coroutines and end-of-frame destruction and loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<ScriptableObject> assets = new List<ScriptableObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int pendingLevel = -1;
        static bool pendingAdditive;
        static AsyncOperation pendingOperation;
        internal static bool building;
        internal static int frame;
        internal static float time, levelLoadTime;
        internal static int loadedLevel = -1;
        public const float FrameTime = 1f / 30f;

        // Settings: save folder, data folder, platform and random seed.
        public static string SaveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
        public static string DataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data";
        public static RuntimePlatform Platform = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> Log = new List<string>();

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        // A prefab lives outside the scene: it gets no message and is only copied by Instantiate.
        public static GameObject MakePrefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        // Clears every object, scene, timer and input state, for a new start in the same process.
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            foreach (ScriptableObject so in assets) so.destroyed = true;
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); assets.Clear(); scenes.Clear(); Log.Clear(); Collision2D.contacts.Clear();
            pendingLevel = -1; pendingOperation = null; building = false;
            frame = 0; time = 0; levelLoadTime = 0; loadedLevel = -1; QuitRequested = false;
            Input.Reset(); Screen.Reset();
            QualitySettings.level = 0; AudioListener.volume = 1f;
            UnityEngine.Random.seed = int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed) ? seed : Environment.TickCount;
        }

        public static void Start()
        {
            RequestLoad(0, false, null);
            LoadPending();
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            frame++;
            // Time moves exactly 1/30 s per frame whatever the real clock, so frame 45 is at 1.5
            // s; Unity's Time.time follows the real frame time.
            time = frame * FrameTime;
            Input.BeginFrame();
            // Press and click messages arrive before any FixedUpdate or Update; the UI kit's
            // camera sends them from its own Update.
            UICamera.ProcessInput();
            // FixedUpdate runs exactly once per frame and may reach a behaviour before its Start;
            // Unity runs it zero or more times per frame on its fixed clock, and after Start.
            ForEachBehaviour(b => Call(b, "FixedUpdate", null, false));
            Collision2D.EndLost();
            ForEachBehaviour(b => { if (!b.started) { b.started = true; Call(b, "Start", null, false); } });
            // No LateUpdate is sent in this stub; Unity calls it on each active, enabled behaviour
            // after every Update.
            ForEachBehaviour(b => { if (b.started) Call(b, "Update", null, false); });
            foreach (Invocation i in invokes.Where(i => i.time <= time + 1e-4f).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method, null, false);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (coroutines.Contains(c) && c.Ready()) c.Advance();
            }
            // OnGUI runs once per frame here; Unity may call it several times a frame, once for
            // each GUI event.
            ForEachBehaviour(b => Call(b, "OnGUI", null, false));
            ForEachBehaviour(b => { if (b.GetComponent<Camera>() != null) Call(b, "OnPostRender", null, false); });
            // Queued destruction happens after OnGUI and OnPostRender, so both still see the
            // objects; Unity destroys them after the Update loop, before rendering.
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            LoadPending();
            Input.EndFrame();
        }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b && b.enabledFlag && b.awoken && !b.destroyed && go.activeInHierarchy) action(b);
            }
        }

        internal static AsyncOperation RequestLoad(int index, bool additive, AsyncOperation op)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            pendingLevel = index;
            pendingAdditive = additive;
            pendingOperation = op;
            return op;
        }

        static void LoadPending()
        {
            if (pendingLevel < 0) return;
            int index = pendingLevel;
            bool additive = pendingAdditive;
            AsyncOperation op = pendingOperation;
            pendingLevel = -1;
            pendingOperation = null;
            if (!additive)
            {
                foreach (GameObject go in objects.ToList())
                    if (go.transform.parent == null && !go.persistent && !go.destroyed) DestroyNow(go);
                loadedLevel = index;
                levelLoadTime = time;
            }
            Build(scenes[index].Value);
            if (op != null) op.isDone = true;
            if (!additive)
                foreach (GameObject go in objects.ToList())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.components.ToList())
                            if (c is MonoBehaviour b && !b.destroyed) Call(b, "OnLevelWasLoaded", index, false);
        }

        // Builds objects without any message, then wakes them in creation order, as a scene load does.
        public static void Build(Action build)
        {
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.awoken && !go.destroyed && go.activeInHierarchy)
                {
                    go.awoken = true;
                    foreach (Component c in go.components.ToList()) WakeComponent(c);
                }
        }

        internal static void Wake(GameObject root)
        {
            if (root.destroyed || !root.activeInHierarchy) return;
            root.awoken = true;
            foreach (Component c in root.components.ToList()) WakeComponent(c);
            foreach (Transform child in root.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void WakeComponent(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, false);
            }
            if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour b && b.awoken && b.enabledFlag) Call(b, "OnDisable", null, false);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToList()) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                Deactivate(go);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParentRaw(null);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabledFlag && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject)) Call(b, "OnDisable", null, false);
                    Call(b, "OnDestroy", null, false);
                }
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
            }
            o.destroyed = true;
        }

        internal static MethodInfo Find(Type type, string name, bool withArgument)
        {
            string key = type.FullName + "." + name + withArgument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).ToArray();
                if (candidates.Length > 0) found = withArgument ? candidates.Last() : candidates.First();
            }
            methods[key] = found;
            return found;
        }

        // Calls a message on a component; a method may omit the message's parameter.
        internal static bool Call(Component target, string name, object value, bool message)
        {
            MethodInfo m = Find(target.GetType(), name, value != null);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
            {
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(ps[0].ParameterType)) value = Convert.ChangeType(value, ps[0].ParameterType);
                else return false;
            }
            if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType) value = Activator.CreateInstance(ps[0].ParameterType);
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace); }
            return true;
        }
    }
}
