// Stand-in for the Unity engine: the player loop that the engine's host runs. Scenes are built by
// what the start registers for each build index; each frame advances time, calls Start, steps
// the plain physics, calls Update, runs Invoke timers and coroutines, then destroys and loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        internal static int frame;
        internal static int pendingLevel = -1;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects;
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.OrderBy(p => p.Key);

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        // The first object of that name, an active one before an inactive one.
        public static GameObject Find(string name) =>
            objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

        public static void LoadScene(int buildIndex)
        {
            Unload();
            Application.loadedLevel = buildIndex;
            building = true;
            try { scenes[buildIndex](); }
            finally { building = false; }
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) g.Activated(true);
        }

        // A new start: no scene, no settings, time and the ad service as at launch.
        public static void Reset()
        {
            Unload();
            PlayerPrefs.values.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            QuitRequested = false;
            Advertisements.Advertisement.showingUntil = -1;
        }

        static void Unload()
        {
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) g.Activated(false);
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            Physics.pairs.Clear();
            pendingLevel = -1;
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameStep); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameStep;
            foreach (var m in Behaviours())
                if (!m.started && m.awoken && Live(m)) { m.started = true; m.Send("Start"); }
            // Start and Update are the only per-frame messages sent; FixedUpdate and LateUpdate
            // never run here, unlike Unity, which calls FixedUpdate on each fixed physics step and
            // LateUpdate after every Update.
            Physics.Step();
            foreach (var m in Behaviours())
                if (m.started && Live(m)) m.Send("Update");
            foreach (var m in Behaviours())
                if (!m.destroyed && m.gameObject.activeInHierarchy) m.RunTimers();
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel >= 0) LoadScene(pendingLevel);
        }

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var subtree = g.transform.Subtree().ToList();
                foreach (var x in subtree)
                    if (x.activeInHierarchy) x.Activated(false);
                g.transform.parent?.children.Remove(g.transform);
                foreach (var x in subtree) { x.destroyed = true; objects.Remove(x); }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && c.gameObject.activeInHierarchy) m.Sleep();
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        // Unity calls its messages by name, private methods too.
        internal static void Call(MonoBehaviour target, string name, object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            // The return value is dropped, so a Start or other message written as an IEnumerator
            // never runs its body here, unlike Unity, which runs an IEnumerator Start as a
            // coroutine.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
