// Stand-in for the Unity engine: the scene, its frame loop and the engine's static services, written from what the
// game's scripts call. The host (the start program) builds the scene and calls Engine.Frame to play each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit: the host stops playing.
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wake;
        }

        // Empties the scene and starts time, input and the random sequence again.
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            doomed.Clear();
            quit = false;
            Time.frameCount = 0;
            Time.time = 0;
            Random.Reset();
            Input.Reset();
            RenderSettings.skybox = null;
        }

        // Takes a root out of the scene: a prefab, or a part of a scene that is not loaded yet. Nothing runs on it.
        public static GameObject Asset(GameObject root)
        {
            roots.Remove(root);
            return root;
        }

        // Puts a root into the scene: its active behaviours get Awake and OnEnable.
        public static void Load(GameObject root)
        {
            roots.Add(root);
            if (root.activeSelf) Enable(root, true);
        }

        // The active objects of the scene, parents before their children.
        public static IEnumerable<GameObject> Active() => roots.ToList().Where(r => r.activeSelf).SelectMany(r => Walk(r, false));

        internal static IEnumerable<GameObject> Walk(GameObject g, bool all)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                if (all || child.gameObject.activeSelf)
                    foreach (GameObject d in Walk(child.gameObject, all)) yield return d;
        }

        internal static bool Live(GameObject g)
        {
            Transform root = g.transform;
            while (root.parent != null) root = root.parent;
            return g.activeInHierarchy && roots.Contains(root.gameObject);
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        // Activation wakes the behaviours below an object; deactivation disables them and stops their coroutines.
        internal static void Enable(GameObject g, bool on)
        {
            foreach (MonoBehaviour b in Behaviours(Walk(g, false)))
            {
                if (on && Live(b.gameObject)) Wake(b);
                if (!on) Disable(b);
            }
        }

        static void Disable(MonoBehaviour b)
        {
            Send(b, "OnDisable");
            routines.RemoveAll(r => r.owner == b);
        }

        // Messages are found by name whatever their access, on base classes too.
        internal static object Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, an exception is logged and the frame goes on.
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            r.frame = Time.frameCount;
            r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (Live(g)) Enable(g, false);
                List<GameObject> all = Walk(g, true).ToList();
                foreach (MonoBehaviour b in Behaviours(all).Where(b => b.awoken)) Send(b, "OnDestroy");
                foreach (GameObject d in all)
                {
                    d.destroyed = true;
                    d.components.ForEach(c => c.destroyed = true);
                }
                routines.RemoveAll(r => r.owner.destroyed);
                if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (Live(b.gameObject)) Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        // Plays one frame: pending Starts, Update, coroutines, LateUpdate, then the destroys that are due.
        public static void Frame()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours(Active()).Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in pending.Where(b => !b.started && Live(b.gameObject)))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Behaviours(Active()).Where(b => b.started && Live(b.gameObject))) Send(b, "Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < Time.frameCount && Time.time >= r.wake && !Step(r)) routines.Remove(r);
            foreach (MonoBehaviour b in Behaviours(Active()).Where(b => b.started && Live(b.gameObject))) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            Input.Reset(false);
            Time.frameCount++;
            Time.time += Time.deltaTime;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1 / 60f;
        public static int frameCount { get; internal set; }
        internal static float time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape }

    // The host sets the buttons and keys for one frame, and the tilt until it changes it.
    public static class Input
    {
        public static Vector3 acceleration;
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void PressButton(string buttonName) => down.Add(buttonName);
        public static void ReleaseButton(string buttonName) => up.Add(buttonName);
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void Reset(bool tilt = true)
        {
            down.Clear();
            up.Clear();
            keys.Clear();
            if (tilt) acceleration = Vector3.zero;
        }
    }

    // One fixed seed, so that a play can be repeated.
    public static class Random
    {
        static System.Random random = new System.Random(1);

        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        internal static void Reset() => random = new System.Random(1);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        // The player that the game is built for.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "persistent");

        public static void Quit() => Engine.quit = true;
    }

    // Kept in a file under Application.persistentDataPath, so that they survive a restart.
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => !File.Exists(FilePath) ? new Dictionary<string, int>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Assets are the files of the Resources folder beside the program; their placeholders hold no data.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || !Directory.EnumerateFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path)) return null;
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }

        // Nothing is held in memory for a placeholder, so there is nothing to free.
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }
}
