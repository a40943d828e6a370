// Stand-in for the Unity engine (UnityEngine): base Object (name, null-on-destroyed ==, Instantiate deep copy, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Mirrors Unity's Object: a destroyed object compares equal to null, and Destroy queues
    /// objects for the host. Instantiate rebuilds a GameObject tree, maps each original to its
    /// copy, and copies serialized fields with references into the tree redirected to the copies.
    /// </summary>
    public class Object
    {
        static int s_NextId = 1;
        readonly int m_Id = s_NextId++;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
        public int GetInstanceID() { return m_Id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_Destroyed); }
        public override int GetHashCode() { return m_Id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { EngineHost.DelayedDestroy(obj, t); return; }
            obj.m_DestroyPending = true;
            EngineHost.s_PendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }
        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // Here the mark goes on the root of the hierarchy even when the target is a child,
            // whereas Unity only keeps root objects and warns for others.
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.AllObjects())
                if (go.activeInHierarchy) { Component c = go.FindComponent(type); if (c != null) return c; }
            return null;
        }

        // ---- instantiate ----
        public static Object Instantiate(Object original) { return CloneObject(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, null); }

        static Object CloneObject(Object original, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                // An object outside any GameObject is cloned shallowly here, so its arrays and
                // lists stay shared with the original; Unity copies its serialized data.
                Object c = (Object)original.MemberwiseClone();
                c.m_Destroyed = false; c.name = original.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(srcGo, null, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
            if (pos.HasValue) copy.transform.position = pos.Value;
            if (rot.HasValue) copy.transform.rotation = rot.Value;
            copy.transform.localScale = srcGo.transform.localScale;
            copy.ActivateTree();
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf; go.layer = src.layer; go.tag = src.tag;
            go.isPlaceholder = src.isPlaceholder; go.m_PlaceholderDepth = src.m_PlaceholderDepth; go.m_Declared = src.m_Declared;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            if (parent != null) t.SetParentRaw(parent);
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component nc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = nc;
            }
            foreach (Transform ch in st.m_Children) CopyTree(ch.gameObject, t, map);
            return go;
        }

        // Copies the serialized fields (public or [SerializeField], not delegates; all fields of engine components); remaps references into the copied tree.
        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> l;
            if (s_Fields.TryGetValue(type, out l)) return l;
            l = new List<FieldInfo>();
            // engine components (not scripts): all their state is serialized
            bool builtIn = type.Namespace == "UnityEngine" && !typeof(MonoBehaviour).IsAssignableFrom(type);
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || builtIn) l.Add(f);
                }
            s_Fields[type] = l;
            return l;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
                return na;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
                return nl;
            }
            // Any other class instance is returned as the same reference, so nested serializable
            // objects are shared between original and clone; Unity copies them.
            return v;
        }
    }
}
