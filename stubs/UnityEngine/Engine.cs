// A plain stand-in of the Unity engine: the frame loop, scene loading, input, physics and saved
// settings. Engine holds the few members that the host (the console player) needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double now;
        internal static int loading = -1;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static string scene { get; private set; }
        public static bool hasQuit { get; internal set; }

        /// <summary>Drops every object and scene of the run before, and its quit.</summary>
        public static void Reset()
        {
            destroying.AddRange(objects);
            Clean();
            scenes.Clear();
            hasQuit = false;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void PressKey(KeyCode key) => Input.key = key;

        public static void Click(Vector3 screenPoint)
        {
            Input.click = true;
            Input.mousePosition = screenPoint;
        }

        /// <summary>Runs one frame of 0.02 s times Time.timeScale; true when it loaded a scene.</summary>
        public static bool Frame()
        {
            // Every frame here lasts exactly 0.02 s times timeScale and runs FixedUpdate once,
            // where Unity's frame time follows the real frame rate and FixedUpdate may run zero or
            // several times a frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (var b in behaviours.ToList())
            {
                if (!b.gameObject.activeInHierarchy)
                    continue;
                Awake(b);
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Each("FixedUpdate");
            Touch();
            Each("Update");
            for (var due = NextDue(); due.target != null; due = NextDue())
            {
                invokes.Remove(due);
                Send(due.target, due.method);
            }
            Input.key = null;
            Input.click = false;
            Clean();
            if (loading < 0)
                return false;
            var (name, build) = scenes[loading];
            destroying.AddRange(objects.Where(o => o.transform.parent == null && !o.kept));
            Clean();
            Application.loadedLevel = loading;
            loading = -1;
            scene = name;
            RenderSettings.skybox = null;
            Console.WriteLine("scene: " + name);
            build();
            return true;
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static (MonoBehaviour target, string method, double due) NextDue() =>
            invokes.Where(i => i.due <= now + 1e-4).OrderBy(i => i.due).FirstOrDefault();

        static void Each(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out var method))
                methods[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // DoNotWrapExceptions lets a script's exception escape Frame and end the run, whereas
            // Unity logs it and goes on with the other scripts.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        static void SendAll(Collider to, string message, object argument)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>())
                if (b.enabled && to.gameObject.activeInHierarchy)
                    Send(b, message, argument);
        }

        /// <summary>Tells each pair of boxes that begins to overlap, and each pair with a trigger that stops.</summary>
        static void Touch()
        {
            var live = colliders.Where(c => c.gameObject.activeInHierarchy).Select(c =>
            {
                c.Bounds(out var min, out var max);
                return (c, min, max);
            }).ToList();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                var (a, minA, maxA) = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    var (b, minB, maxB) = live[j];
                    // Overlapping boxes only receive messages here: nothing is pushed apart, and
                    // no Rigidbody is needed, unlike Unity, which sends these messages only where
                    // a Rigidbody takes part and resolves solid contacts.
                    if (a.gameObject == b.gameObject || Enumerable.Range(0, 3).Any(k => minA[k] >= maxB[k] || minB[k] >= maxA[k]))
                        continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a, "OnTriggerEnter", b);
                        SendAll(b, "OnTriggerEnter", a);
                        continue;
                    }
                    var point = new Vector3(Math.Max(minA.x, minB.x) + Math.Min(maxA.x, maxB.x), Math.Max(minA.y, minB.y) + Math.Min(maxA.y, maxB.y),
                        Math.Max(minA.z, minB.z) + Math.Min(maxA.z, maxB.z)) * 0.5f;
                    var collision = new Collision { contacts = new[] { new ContactPoint { point = point } } };
                    SendAll(a, "OnCollisionEnter", collision);
                    SendAll(b, "OnCollisionEnter", collision);
                }
            }
            // Only pairs with a trigger hear of parting; Unity also sends OnCollisionExit for
            // solid ones.
            foreach (var (a, b) in touching.Where(p => !overlapping.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                SendAll(a, "OnTriggerExit", b);
                SendAll(b, "OnTriggerExit", a);
            }
            touching = overlapping;
        }

        /// <summary>Destroys what Destroy asked for, with children and components, at the end of the frame.</summary>
        static void Clean()
        {
            foreach (var o in destroying.ToList())
                Kill(o);
            destroying.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is not GameObject go)
                return;
            go.components.ForEach(c => c.destroyed = true);
            for (int i = 0; i < go.transform.childCount; i++)
                Kill(go.transform.GetChild(i).gameObject);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>What the host pressed or clicked for this frame.</summary>
    public static class Input
    {
        internal static KeyCode? key;
        internal static bool click;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode k) => key == k;

        public static bool GetMouseButtonDown(int button) => click && button == 0;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        /// <summary>The nearest box that the ray enters within maxDistance; a box it starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var c in Engine.colliders.Where(c => c.gameObject.activeInHierarchy))
            {
                c.Bounds(out var min, out var max);
                float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
                for (int k = 0; k < 3; k++)
                {
                    if (direction[k] == 0)
                    {
                        if (origin[k] < min[k] || origin[k] > max[k])
                            enter = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / direction[k], t2 = (max[k] - origin[k]) / direction[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= leave && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.loading = index;

        /// <summary>
        /// An unknown name gives index -1, so nothing loads and nothing is reported, where Unity
        /// logs an error.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.name == name));

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            LoadLevel(levelName);
            return new AsyncOperation();
        }

        /// <summary>
        /// The address is only printed, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.hasQuit = true;
        }
    }

    /// <summary>Ints kept in memory and in playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> saved;

        static Dictionary<string, int> Saved => saved ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Saved.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Saved.GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            Saved[key] = value;
            // Each SetInt rewrites the whole file at once, where Unity writes its prefs to disk on
            // Save or on quit.
            File.WriteAllLines(FileName, Saved.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            saved = new Dictionary<string, int>();
            File.Delete(FileName);
        }
    }
}
