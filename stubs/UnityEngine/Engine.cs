// Stand-in for the Unity host: not part of Unity's API. The start program and the tests use this class
// to step frames, register scenes and prefabs, set the data folder and feed input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal enum Phase { Immediate, AfterFixed, AfterUpdate, EndOfFrame }
        internal static readonly object NextFrame = new object();

        internal sealed class Invocation
        {
            internal readonly string method;
            internal float time;
            internal readonly float repeat;
            internal Invocation(string method, float time, float repeat) { this.method = method; this.time = time; this.repeat = repeat; }
        }

        static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static string pendingScene;
        static float fixedAccumulator;

        /// <summary>Every error and exception the game logged, for the tests to read.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Every line the game logged.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Whether Debug.Log lines are printed to the console.</summary>
        public static bool Echo = true;
        /// <summary>Raised when the host taps an object on the screen (the EasyTouch stand-in listens).</summary>
        public static event Action<GameObject> Tapped;

        /// <summary>Clears the world, the time, the input and the registered scenes and prefabs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in world.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            world.Clear(); toDestroy.Clear(); scenes.Clear(); sceneOrder.Clear(); prefabs.Clear();
            Errors.Clear(); Log.Clear();
            pendingScene = null; fixedAccumulator = 0;
            Time.Reset();
            Random.Reset();
            Input.Reset();
            SceneManager.current = new Scene("", 0);
            Tapped = null;
            SystemInfo.memoryOverride = null;
            ResetThirdParty();
        }

        // ---- registry of the world ----
        internal static void Register(GameObject go)
        {
            if (!world.Contains(go)) world.Add(go);
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }
        internal static IEnumerable<GameObject> AllObjects() { return world.Where(g => !g.destroyed && !g.IsAsset).ToList(); }

        // ---- scenes and prefabs ----
        /// <summary>Registers the code that builds a scene; its index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }
        internal static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : "Scene" + index; }
        internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Makes a new prefab: a hierarchy outside the scene, awakened only in its instances.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name, false);
            go.asset = true;
            return go;
        }
        /// <summary>Registers a prefab or asset that Resources.Load finds under this path.</summary>
        public static void RegisterPrefab(string path, Object asset) { prefabs[path] = asset; }
        internal static Object FindPrefab(string path) { return prefabs.TryGetValue(path, out Object o) ? o : null; }

        /// <summary>Builds a registered scene now, as loading it would.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in world.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
            toDestroy.RemoveAll(d => !Object.IsAlive(d.obj));
            SceneManager.current = new Scene(name, SceneIndex(name));
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.Log("[host] scene '" + name + "' has no builder: it is empty");
        }

        // ---- frames ----
        public static void Step() { Step(1f / 60f); }
        public static void Step(float dt)
        {
            Time.BeginFrame(dt);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                FixedStep();
            }
            RunStarts();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.Running && mb.started) Messages.Call(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours()) Resume(mb, Phase.AfterUpdate);
            RunInvokes();
            foreach (Component c in Components()) if (c.Running) c.EngineUpdate(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.Running && mb.started) Messages.Call(mb, "LateUpdate");
            foreach (MonoBehaviour mb in Behaviours()) Resume(mb, Phase.EndOfFrame);
            DestroyDue();
            Input.EndFrame();
            Time.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        static void FixedStep()
        {
            Time.fixedTime += Time.fixedDeltaTime;
            foreach (MonoBehaviour mb in Behaviours()) if (mb.Running && mb.started) Messages.Call(mb, "FixedUpdate");
            foreach (Component c in Components()) if (c.Running) c.EngineFixedUpdate(Time.fixedDeltaTime);
            Physics.Simulate();
            foreach (MonoBehaviour mb in Behaviours()) Resume(mb, Phase.AfterFixed);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.Running && !mb.started) { mb.started = true; Messages.Call(mb, "Start"); }
        }

        static void Resume(MonoBehaviour mb, Phase phase)
        {
            if (mb.coroutines.Count == 0) return;
            foreach (Coroutine co in mb.coroutines.ToArray()) co.Advance(phase);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.invokes.Count == 0 || mb.destroyed) continue;
                foreach (Invocation inv in mb.invokes.ToArray())
                {
                    if (inv.time > Time.time + 1e-5f || !mb.invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.time += inv.repeat; else mb.invokes.Remove(inv);
                    if (!Messages.Call(mb, inv.method))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            }
        }

        static List<Component> Components() { return world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).ToList(); }
        static List<MonoBehaviour> Behaviours() { return world.Where(g => !g.destroyed && !g.IsAsset).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            // A delayed or plain Destroy on a prefab or other asset is dropped here without a
            // message, unlike Unity, which refuses to destroy an asset and logs an error saying
            // so.
            if (obj is GameObject go && go.IsAsset) return;
            toDestroy.Add((obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            foreach (var d in toDestroy.ToArray())
            {
                if (d.at > Time.time + 1e-5f) continue;
                toDestroy.Remove(d);
                if (Object.IsAlive(d.obj)) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.SetParent(null, false);
                world.Remove(go);
            }
            else if (obj is Component c && !(obj is Transform)) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            c.DoDisable();
            c.DoDestroy();
            c.destroyed = true;
        }

        internal static void ReportException(Exception e, Object context, string where)
        {
            string line = e.GetType().Name + ": " + e.Message + " (in " + context?.GetType().Name + "." + where + ")\n" + e.StackTrace;
            Errors.Add(line);
            if (Echo) Console.Error.WriteLine(line);
        }

        // ---- input from the host ----
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void SetMouseButton(int button, bool down) { Input.SetMouse(button, down); }
        public static void SetMousePosition(Vector3 position) { Input.mousePositionValue = position; }
        public static void SetTouches(params Touch[] touches) { Input.touchesValue = touches; }
        /// <summary>A virtual axis, as read by Input.GetAxis, CrossPlatformInputManager and ETCInput.</summary>
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        /// <summary>Holds or releases a virtual button, as read by Input.GetButton, CrossPlatformInputManager and ETCInput.</summary>
        public static void SetButton(string name, bool down) { Input.SetButton(name, down); }
        /// <summary>Taps an object on the screen.</summary>
        public static void Tap(GameObject target) { Tapped?.Invoke(target); }
        /// <summary>Makes SystemInfo report this memory size in MB (null: this machine's).</summary>
        public static void SetMemorySize(int? megabytes) { SystemInfo.memoryOverride = megabytes; }
    }
}
