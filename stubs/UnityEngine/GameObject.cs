// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, find, messages) and placeholders.
// Placeholder API (for the host/tests): GameObject.CreatePlaceholder(name, scripts) makes a scene object whose missing
// parts are made up on demand: null GameObject/Component fields of its scripts get blank children (depth <= PlaceholderMaxDepth),
// Transform.Find answers missing paths with new children (not names of run-time clones), GetComponent answers a missing concrete component by adding it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's GameObject: each object starts with its own Transform and registers in
    /// EngineHost, activation changes walk the subtree and refresh every component, and placeholder
    /// objects make up missing children, fields and components on demand.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        public static int PlaceholderMaxDepth = 3;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene = true;
        internal bool m_DontDestroy;
        internal int m_PlaceholderDepth;
        /// <summary>A bundle's prefab root: it carries only the game scripts its placeholder names (blanks are engine/NGUI parts).</summary>
        internal bool m_Declared;
        Transform m_Transform;

        /// <summary>True on placeholder objects (made up for missing art/prefabs); children made from them keep it.</summary>
        public bool isPlaceholder;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_InScene = !template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.s_Objects.Add(this);
        }

        /// <summary>Makes a placeholder object (in the scene, or a prefab-like template when template is true) carrying the given scripts.</summary>
        public static GameObject CreatePlaceholder(string name, params Type[] scripts) { return CreatePlaceholder(name, false, scripts); }
        public static GameObject CreatePlaceholder(string name, bool template, params Type[] scripts)
        {
            var go = new GameObject(name, template) { isPlaceholder = true };
            foreach (Type t in scripts) go.AddComponent(t);
            return go;
        }

        internal GameObject MakeChild(string childName)
        {
            var go = new GameObject(childName, false) { isPlaceholder = isPlaceholder, m_PlaceholderDepth = m_PlaceholderDepth + 1, layer = layer };
            go.transform.SetParentRaw(transform);
            return go;
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p != null ? p.gameObject.activeInHierarchy : m_InScene;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            ActivateTree();
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in AllTransforms(m_Transform)) t.gameObject.m_ActiveSelf = state;
            ActivateTree();
        }

        // Brings the scripts of this subtree in line with the activation state (Awake/OnEnable/OnDisable).
        internal void ActivateTree()
        {
            foreach (Transform t in AllTransforms(m_Transform))
                foreach (Component c in t.gameObject.m_Components.ToArray()) c.RefreshState();
        }

        internal static List<Transform> AllTransforms(Transform root)
        {
            var l = new List<Transform> { root };
            for (int i = 0; i < l.Count; i++) l.AddRange(l[i].m_Children);
            return l;
        }

        // ---- components ----
        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour) EngineHost.s_Behaviours.Add((MonoBehaviour)c);
            return c;
        }
        public Component AddComponent(Type type)
        {
            if (type == null || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            if (type == typeof(Transform)) return m_Transform;
            Component c = AddComponentRaw(type);
            if (isPlaceholder) FillPlaceholderFields(c);
            c.RefreshState();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        void FillPlaceholderFields(Component c)
        {
            if (m_PlaceholderDepth >= PlaceholderMaxDepth) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                if (ft.IsArray) { if (f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)) continue;
                if ((f.GetValue(c) as Object) != null) continue;
                // a child the prefab declares under the field's name is the one the field holds
                Transform named = AllTransforms(m_Transform).Find(t => t != m_Transform && string.Equals(t.gameObject.name, f.Name, StringComparison.OrdinalIgnoreCase));
                GameObject child = named != null ? named.gameObject : MakeChild(f.Name);
                f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.GetComponent(ft));
            }
        }

        static bool Match(Component c, Type type) { return c != null && !c.m_Destroyed && type.IsInstanceOfType(c); }
        static bool CanMake(Type type) { return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface; }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components) if (Match(c, type)) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && isPlaceholder && !m_Destroyed && CanMake(type) && (!m_Declared || type.Assembly == typeof(GameObject).Assembly)) c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && TypeNamed(c.GetType(), type)) return c;
            Type t = isPlaceholder ? EngineHost.FindType(type) : null;
            return t != null ? GetComponent(t) : null;
        }
        static bool TypeNamed(Type t, string n) { for (; t != null; t = t.BaseType) if (t.Name == n || t.FullName == n) return true; return false; }

        public Component[] GetComponents(Type type) { return m_Components.FindAll(c => Match(c, type)).ToArray(); }
        public T[] GetComponents<T>() { return Convert<T>(GetComponents(typeof(T))); }
        static T[] Convert<T>(Component[] a) { var r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i]; return r; }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Transform t in AllTransforms(m_Transform))
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.FindComponent(type);
                if (c != null) return c;
            }
            // When the search finds nothing on a placeholder, the component is added to this
            // object itself, where Unity returns null.
            return isPlaceholder && CanMake(type) ? AddComponent(type) : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var l = new List<Component>();
            foreach (Transform t in AllTransforms(m_Transform))
                if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents(type));
            return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return Convert<T>(GetComponentsInChildren(typeof(T), false)); }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) any |= ((MonoBehaviour)c).CallMessage(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                // "/a/b" starts at a root object; "a/b" at any object named a
                bool fromRoot = name.StartsWith("/");
                string p = name.TrimStart('/');
                int i = p.IndexOf('/');
                string rootName = i < 0 ? p : p.Substring(0, i);
                foreach (GameObject go in EngineHost.AllObjects())
                    if ((!fromRoot || go.transform.m_Parent == null) && go.name == rootName && go.activeInHierarchy)
                    {
                        if (i < 0) return go;
                        Transform t = go.transform.FindRaw(p.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject go in EngineHost.AllObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        // ---- destroy ----
        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            m_ActiveSelf = false;
            ActivateTree();
            foreach (Transform t in AllTransforms(m_Transform))
            {
                GameObject g = t.gameObject;
                foreach (Component c in g.m_Components.ToArray()) c.DestroyComponent(false);
                g.m_Destroyed = true;
                EngineHost.s_Objects.Remove(g);
            }
            m_Transform.SetParentRaw(null);
        }
    }
}
