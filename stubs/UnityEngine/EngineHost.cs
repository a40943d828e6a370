// Stand-in for the Unity engine (UnityEngine): EngineHost is NOT a Unity type; it is the stand-in's own driver, used by
// the start program (host/) and tests in place of the real engine's player loop:
//   Tick(dt)                  runs one frame: scene switch asked last frame, FixedUpdate, Start, Update, coroutines,
//                             Invoke, LateUpdate, end-of-frame coroutines, destroys.
//   RegisterScene(i, name, build) / LoadScene(i)   the scene table (LoadScene destroys every root not kept by
//                             DontDestroyOnLoad, then runs build, then OnLevelWasLoaded to all scripts).  Application.LoadLevelAsync asks for it for the next frame.
//   PersistentDataPath / DataPath / Platform   what Application answers.
//   MapHost(host, "127.0.0.1:port")   WWW sends http(s) requests for that host (or "host:port") there; other
//                             hosts fail unless loopback.
//   ApplicationPause(paused)  the app goes to the background (true) or comes back (false): OnApplicationPause to all scripts.
//   QuitRequested             set by Application.Quit.     Reset()  clears all objects, scenes and state (tests).
//   RunFor(seconds) / RunUntil(cond, timeout)  tick with a fixed step; a pending WWW is waited for in real time first.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> s_Invokers = new List<MonoBehaviour>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_Delayed = new List<KeyValuePair<Object, float>>();
        static readonly SortedDictionary<int, KeyValuePair<string, Action>> s_Scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, string> s_Hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static int s_RequestedScene = -1;
        static AsyncOperation s_RequestedOp;
        internal static int s_PendingWww;

        public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-persistent");
        public static string DataPath = System.IO.Directory.GetCurrentDirectory();
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static SystemLanguage Language = SystemLanguage.ChineseSimplified;
        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool QuitRequested;
        /// <summary>Frame step used by RunFor/RunUntil.</summary>
        public static float Step = 1f / 30f;
        /// <summary>Log lines are written to stdout when true.</summary>
        public static bool LogToConsole = true;
        public static int LoadedLevel = -1;
        public static string LoadedLevelName = "";

        // As in Unity, an exception a game's own thread leaves unhandled is logged and ends that thread only (.NET would
        // end the process). The handler is set once a process; it logs through the engine copy loaded last (tests load one a run).
        static EngineHost()
        {
            AppDomain.CurrentDomain.SetData("EngineHost.LogException", (Action<Exception>)Debug.LogException);
            try { System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { ((Action<Exception>)AppDomain.CurrentDomain.GetData("EngineHost.LogException"))(e); return true; }); }
            catch (InvalidOperationException) { }
        }

        public static IEnumerable<GameObject> AllObjects() { return s_Objects.ToArray(); }
        /// <summary>Root objects of the scene (not prefab templates).</summary>
        public static GameObject[] RootObjects() { return s_Objects.Where(g => g.transform.m_Parent == null && g.m_InScene && !g.m_Destroyed).ToArray(); }

        public static void RegisterScene(int index, string name, Action build) { s_Scenes[index] = new KeyValuePair<string, Action>(name, build); }
        public static void LoadScene(int index)
        {
            KeyValuePair<string, Action> scene;
            if (!s_Scenes.TryGetValue(index, out scene)) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject go in RootObjects()) if (!go.m_DontDestroy) go.DestroyNow();
            bool first = LoadedLevel < 0;
            LoadedLevel = index; LoadedLevelName = scene.Key;
            Time.timeSinceLevelLoad = 0f;
            if (scene.Value != null) scene.Value();
            // after a scene change (not the first scene) every active script hears OnLevelWasLoaded(index)
            if (!first) foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.gameObject.activeInHierarchy) { object r; b.CallMethod("OnLevelWasLoaded", new object[] { index }, out r); }
        }
        internal static void RequestScene(int index, AsyncOperation op)
        {
            if (!s_Scenes.ContainsKey(index)) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            s_RequestedScene = index; s_RequestedOp = op;
        }

        public static void MapHost(string hostName, string hostAndPort) { s_Hosts[hostName] = hostAndPort; }
        /// <summary>Keys a person pressed (e.g. the Android Back key, Escape): Input.GetKeyDown answers true during the next frame.</summary>
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        public static void PressKey(KeyCode k) { s_KeysDown.Add(k); }
        internal static string MapUrl(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
            string to;
            if (!s_Hosts.TryGetValue(u.Host + ":" + u.Port, out to) && !s_Hosts.TryGetValue(u.Host, out to))
                return u.IsLoopback ? url : null;
            return u.Scheme + "://" + to + u.PathAndQuery;
        }

        internal static void DelayedDestroy(Object o, float t) { s_Delayed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            // The game's assemblies are those loaded beside the engine (tests load a fresh copy of each for a run).
            var all = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(EngineHost).Assembly).Assemblies.ToArray();
            found = all.Select(asm => asm.GetType(name, false)).FirstOrDefault(t => t != null);
            foreach (var asm in all)
            {
                if (found != null) break;
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                found = types.FirstOrDefault(t => t.Name == name);
            }
            return s_Types[name] = found;
        }

        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.gameObject.activeInHierarchy) { object r; b.CallMethod("OnApplicationPause", new object[] { paused }, out r); }
        }

        public static void Tick(float deltaTime)
        {
            if (s_RequestedOp != null && s_RequestedScene >= 0) { int i = s_RequestedScene; AsyncOperation op = s_RequestedOp; s_RequestedScene = -1; s_RequestedOp = null; LoadScene(i); op.isDone = true; op.progress = 1f; }
            Time.Advance(deltaTime);
            int fixedSteps = 0;
            Time.s_FixedAcc += Time.deltaTime;
            while (Time.s_FixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && fixedSteps < 5)
            {
                Time.s_FixedAcc -= Time.fixedDeltaTime; fixedSteps++;
                ForRunning(true, "FixedUpdate");
            }
            if (fixedSteps == 5) Time.s_FixedAcc = 0f;
            RunStarts();
            ForRunning(true, "Update");
            StepCoroutines(false);
            foreach (MonoBehaviour mb in s_Invokers.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Invokes.Count == 0) { s_Invokers.Remove(mb); continue; }
                mb.RunInvokes();
            }
            ForRunning(true, "LateUpdate");
            s_KeysDown.Clear();
            StepCoroutines(true);
            for (int i = s_Delayed.Count - 1; i >= 0; i--)
                if (Time.time >= s_Delayed[i].Value) { Object.Destroy(s_Delayed[i].Key); s_Delayed.RemoveAt(i); }
            while (s_PendingDestroy.Count > 0)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in list) if (!o.m_Destroyed) o.DestroyNow();
            }
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                MonoBehaviour[] todo = s_Behaviours.Where(b => b.m_Running && !b.m_Started).ToArray();
                if (todo.Length == 0) return;
                foreach (MonoBehaviour b in todo)
                    if (b.m_Running && !b.m_Started && !b.m_Destroyed) { b.m_Started = true; b.Call("Start"); }
            }
        }
        static void ForRunning(bool startedOnly, string method)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Running && (!startedOnly || b.m_Started) && !b.m_Destroyed && MonoBehaviour.FindMethod(b.GetType(), method, 0) != null) b.Call(method);
        }
        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                c.Step(endOfFrame);
                if (c.m_Done) { s_Coroutines.Remove(c); c.m_Owner.m_Coroutines.Remove(c); }
            }
        }

        /// <summary>Ticks with Step for the given game seconds.</summary>
        public static void RunFor(float seconds)
        {
            for (float t = 0f; t < seconds && !QuitRequested; t += Step) TickPaced();
        }
        /// <summary>Ticks with Step until cond() is true (returns true) or timeoutSeconds of game time passed (returns false).</summary>
        public static bool RunUntil(Func<bool> cond, float timeoutSeconds)
        {
            for (float t = 0f; t < timeoutSeconds; t += Step)
            {
                if (cond()) return true;
                TickPaced();
            }
            return cond();
        }
        static void TickPaced()
        {
            // The network's time is not the game's: a pending request is waited for in real time (up to 10 s)
            // before the frame, so a slow reply doesn't let game time run on.
            var clock = Stopwatch.StartNew();
            while (s_PendingWww > 0 && clock.ElapsedMilliseconds < 10000) System.Threading.Thread.Sleep(1);
            Tick(Step);
        }

        /// <summary>Clears every object, scene, pending work, host mapping, time and stored state (between tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in s_Objects.ToArray()) { g.m_Destroyed = true; foreach (Component c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokers.Clear(); s_PendingDestroy.Clear(); s_Delayed.Clear();
            s_Scenes.Clear(); s_Hosts.Clear(); s_RequestedScene = -1; s_RequestedOp = null;
            QuitRequested = false; LoadedLevel = -1; LoadedLevelName = "";
            Time.ResetTime();
            PlayerPrefs.s_Data = null;
            Input.s_Pointed = null;
            Application.ClearLogCallback();
        }
    }

    public static class Time
    {
        internal static float s_FixedAcc;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime; timeSinceLevelLoad += deltaTime;
        }
        internal static void ResetTime() { time = unscaledTime = deltaTime = unscaledDeltaTime = timeSinceLevelLoad = s_FixedAcc = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }
}
