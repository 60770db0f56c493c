// Stand-in for the Unity engine: the frame loop, its clock, input, scenes and the main-thread context.
// Engine is the host's side: the start registers its scenes and prefabs here and runs frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly ConcurrentQueue<Action> nextFrame = new ConcurrentQueue<Action>();
        static readonly LoopContext context = new LoopContext();
        static readonly Stopwatch clock = new Stopwatch();
        static string pendingScene;
        static int building;
        static long frames, paced;

        internal class Timer { public MonoBehaviour target; public string method; public float due, repeat; }

        /// <summary>Runs an action at the start of the next frame, as a server's answer arrives.</summary>
        public static void Later(Action action) { nextFrame.Enqueue(action); }

        /// <summary>Active, enabled scripts of a type, in creation order.</summary>
        public static List<T> Active<T>() where T : MonoBehaviour
        {
            return behaviours.OfType<T>().Where(b => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>Builds objects without waking them, then wakes every active one.</summary>
        public static T Build<T>(Func<T> build) where T : class
        {
            building++;
            T result;
            try { result = build(); } finally { building--; }
            if (building == 0) foreach (var go in objects.ToList()) if (go.activeInHierarchy) Awaken(go);
            return result;
        }

        public static GameObject Instantiate(string prefab, Vector3 position, Quaternion rotation, Action<GameObject> setup = null)
        {
            return Build(() =>
            {
                var go = Prefabs[prefab]();
                go.transform.position = position;
                go.transform.rotation = rotation;
                setup?.Invoke(go);
                return go;
            });
        }

        /// <summary>Wakes the scripts of an object that has become active, and of its active children.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building > 0) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
        }

        /// <summary>Loads a scene now: every object goes, the host's builder runs, every active object wakes.</summary>
        public static void LoadScene(string name)
        {
            Clear();
            SceneName = name;
            Build<object>(() => { Scenes[name](); return null; });
        }

        internal static void RequestScene(string name)
        {
            if (!Scenes.ContainsKey(name)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings."); return; }
            pendingScene = name;
        }

        /// <summary>Clears the world, the clock and the input, as a fresh start of the program.</summary>
        public static void Reset()
        {
            Clear();
            SceneName = null;
            while (nextFrame.TryDequeue(out _)) { }
            Time.timeScale = 1f; Time.time = 0f; frames = paced = 0; pendingScene = null; QuitRequested = false;
            Input.Reset(); PlayerPrefs.DeleteAll(); RenderSettings.fog = false; Cursor.lockState = CursorLockMode.None;
            clock.Restart();
        }

        static void Clear()
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var b in behaviours) b.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
        }

        /// <summary>Runs frames for the given seconds of game time, paced in real time.</summary>
        public static void Run(float seconds)
        {
            if (!clock.IsRunning) clock.Start();
            long end = frames + (long)Math.Round(seconds * 50);
            while (frames < end && !QuitRequested)
            {
                Frame();
                paced++;
                long ahead = paced * 20 - clock.ElapsedMilliseconds;
                if (ahead > 0) Thread.Sleep((int)ahead);
                else if (ahead < -200) { paced = 0; clock.Restart(); }
            }
        }

        /// <summary>One frame in Unity's order.</summary>
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            frames++;
            Input.BeginFrame();
            while (nextFrame.TryDequeue(out var action)) Guard(action);
            // Start is called by name and its return value is dropped, so an IEnumerator Start
            // does not run as a coroutine here, unlike in Unity.
            foreach (var b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // One FixedUpdate and one physics step per frame, unlike Unity, which runs
                // FixedUpdate once for each fixed time step that has passed; here it always keeps
                // pace with the frame rate.
                foreach (var b in Live()) if (b.started) Send(b, "FixedUpdate");
                Physics.Step();
            }
            foreach (var b in Live()) if (b.started) Send(b, "Update");
            foreach (var co in coroutines.ToList())
                if (co.owner.destroyed || (Ready(co.routine.Current) && !Step(co))) coroutines.Remove(co);
            Time.time += Time.deltaTime;
            foreach (var t in invokes.ToList())
            {
                if (t.target.destroyed) { invokes.Remove(t); continue; }
                if (Time.time + 1e-4f < t.due) continue;
                if (t.repeat < 0) invokes.Remove(t); else t.due += t.repeat;
                Send(t.target, t.method);
            }
            foreach (var b in Live()) if (b.started) Send(b, "LateUpdate");
            context.Drain();
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (var obj in destroyQueue.ToList())
            {
                if (obj is GameObject go) Remove(go);
                else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            }
            destroyQueue.Clear();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
        }

        static List<MonoBehaviour> Live()
        {
            return behaviours.Where(b => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy).ToList();
        }

        static bool Ready(object current) { return !(current is AsyncOperation op) || op.isDone; }

        /// <summary>Advances a coroutine; false when it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            try { return co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, at any access level; an exception is printed and the loop goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Guard(Action action)
        {
            try { action(); } catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Like Unity's: continuations posted from any thread run on the loop at the frame's end.</summary>
        class LoopContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }
            /// <summary>
            /// Send runs the callback at once on the caller's thread, unlike Unity's context, which
            /// makes a call from another thread wait until the main thread has run it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public void Drain()
            {
                int n = queue.Count;
                while (n-- > 0 && queue.TryDequeue(out var item)) Guard(() => item.Item1(item.Item2));
            }
        }
    }

    public class AsyncOperation { public virtual bool isDone { get; internal set; } }

    /// <summary>
    /// deltaTime is fixed at 0.02 times timeScale, unlike Unity, where it is the measured length of
    /// the last frame.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        /// <summary>50 frames a second of game time.</summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    /// <summary>
    /// Only these keys exist, and their numbers differ from Unity's KeyCode values, so code that
    /// relies on a key's integer value behaves differently.
    /// </summary>
    public enum KeyCode { None, Tab, Space, E, Q, F12, LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Mouse0, Mouse1, Mouse2 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode, bool)> queued = new List<(KeyCode, bool)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
        /// axis not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

        /// <summary>The host's side: a key goes down or up at the next frame; a press is down one frame, up the next.</summary>
        public static void Hold(KeyCode key) { queued.Add((key, true)); }
        public static void Release(KeyCode key) { queued.Add((key, false)); }
        public static void Press(KeyCode key) { Hold(key); Release(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void BeginFrame()
        {
            var seen = new HashSet<KeyCode>();
            var later = new List<(KeyCode, bool)>();
            foreach (var (key, pressed) in queued)
            {
                if (!seen.Add(key)) { later.Add((key, pressed)); continue; }
                if (pressed && held.Add(key)) down.Add(key);
                if (!pressed && held.Remove(key)) up.Add(key);
            }
            queued.Clear();
            queued.AddRange(later);
        }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Applied at the end of the frame; an unknown name logs an error and loads nothing.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
