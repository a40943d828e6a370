// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (script life called by reflection, coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs script life by reflection: Awake, OnEnable, OnDisable and OnDestroy are called as the
    /// object's active and enabled state changes. Each coroutine is a stack of enumerators that the
    /// host steps every frame until the value it yielded stops making it wait. Invoke entries fire
    /// once their time comes and are rescheduled when they repeat.
    /// </summary>
    public class YieldInstruction { }
    public class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        /// <summary>
        /// Unity declares this class and keepWaiting abstract. Here the class can be created
        /// directly and keepWaiting is false, so such an instruction never waits.
        /// </summary>
        public virtual bool keepWaiting { get { return false; } }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine; also something to yield on (waits until it ends).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_ResumeFrame;
        internal bool m_Done;
        internal Coroutine() { }

        // Advances the coroutine; endOfFrame: only resumes those waiting for WaitForEndOfFrame.
        internal void Step(bool endOfFrame)
        {
            if (m_Done) return;
            if (m_Owner.m_Destroyed || !m_Owner.gameObject.activeInHierarchy) { m_Done = true; return; }
            object w = m_Wait;
            if (endOfFrame != (w is WaitForEndOfFrame)) return;
            if (!endOfFrame && Time.frameCount < m_ResumeFrame) return;
            if (w is WaitForSeconds) { if (Time.time < m_WaitUntil) return; }
            else if (w is Coroutine) { if (!((Coroutine)w).m_Done) return; }
            else if (w is WWW) { if (!((WWW)w).isDone) return; }
            else if (w is AsyncOperation) { if (!((AsyncOperation)w).isDone) return; }
            Run();
        }

        internal void Run()
        {
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator e = m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); m_Done = true; return; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object cur = e.Current;
                if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { m_Stack.Push((IEnumerator)cur); continue; }
                if (cur is CustomYieldInstruction) { if (((CustomYieldInstruction)cur).keepWaiting) { m_Stack.Push((IEnumerator)cur); m_Wait = null; m_ResumeFrame = Time.frameCount + 1; return; } continue; }
                m_Wait = cur;
                if (cur is WaitForSeconds) m_WaitUntil = Time.time + ((WaitForSeconds)cur).m_Seconds;
                m_ResumeFrame = Time.frameCount + 1;
                return;
            }
            m_Done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Running, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();
        internal class InvokeEntry { public string method; public float at; public float repeat; }

        public static void print(object message) { Debug.Log(message); }

        // ---- life ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            Dictionary<string, MethodInfo> d;
            if (!s_Methods.TryGetValue(type, out d)) s_Methods[type] = d = new Dictionary<string, MethodInfo>();
            string key = name + "/" + argc;
            MethodInfo m;
            if (d.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) { m = mi; break; }
            d[key] = m;
            return m;
        }

        internal bool CallMethod(string name, object[] args, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            if (result is IEnumerator) StartCoroutine((IEnumerator)result);
            return true;
        }
        internal void Call(string name) { object r; CallMethod(name, null, out r); }
        internal bool CallMessage(string name, object value)
        {
            object r;
            if (value != null && CallMethod(name, new[] { value }, out r)) return true;
            if (CallMethod(name, null, out r)) return true;
            return value == null && FindMethod(GetType(), name, 1) != null && CallMethod(name, new object[] { null }, out r);
        }

        internal override void RefreshState()
        {
            if (m_Destroyed) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken) { m_Awoken = true; Call("Awake"); if (m_Destroyed) return; }
            bool run = active && m_Enabled;
            if (run && !m_Running) { m_Running = true; Call("OnEnable"); }
            else if (!run && m_Running) { m_Running = false; Call("OnDisable"); }
            if (!active) StopAllCoroutines();
        }
        internal override void DestroyComponent(bool detach)
        {
            if (m_Destroyed) return;
            if (m_Running) { m_Running = false; Call("OnDisable"); }
            if (m_Awoken) Call("OnDestroy");
            StopAllCoroutines();
            m_Invokes.Clear();
            EngineHost.s_Behaviours.Remove(this);
            base.DestroyComponent(detach);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object r;
            if (!CallMethodNoStart(methodName, value, out r) || !(r is IEnumerator)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin((IEnumerator)r, methodName);
        }
        bool CallMethodNoStart(string name, object value, out object result)
        {
            result = null;
            MethodInfo m = value != null ? FindMethod(GetType(), name, 1) : FindMethod(GetType(), name, 0) ?? FindMethod(GetType(), name, 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            result = m.Invoke(this, args);
            return true;
        }

        Coroutine Begin(IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = this, m_Method = method };
            c.m_Stack.Push(routine);
            m_Coroutines.Add(c);
            EngineHost.s_Coroutines.Add(c);
            c.Run();
            return c;
        }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Method == methodName) Stop(c); }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) Stop(c); }
        void Stop(Coroutine c) { c.m_Done = true; m_Coroutines.Remove(c); }

        // ---- invoke ----
        public void Invoke(string methodName, float time) { AddInvoke(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvoke(methodName, time, repeatRate); }
        void AddInvoke(string m, float time, float repeat)
        {
            m_Invokes.Add(new InvokeEntry { method = m, at = Time.time + time, repeat = repeat });
            if (!EngineHost.s_Invokers.Contains(this)) EngineHost.s_Invokers.Add(this);
        }
        public void CancelInvoke() { m_Invokes.Clear(); }

        internal void RunInvokes()
        {
            foreach (InvokeEntry e in m_Invokes.ToArray())
            {
                if (m_Destroyed) return;
                if (!m_Invokes.Contains(e) || Time.time < e.at) continue;
                if (e.repeat > 0f) e.at += e.repeat; else m_Invokes.Remove(e);
                // When the named method does not exist, Call skips it silently here, whereas Unity
                // logs an error that the method couldn't be called.
                Call(e.method);
            }
        }
    }
}
