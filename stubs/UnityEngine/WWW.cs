// Stand-in for the Unity engine (UnityEngine): WWW (real HTTP GET/POST on a background task, file:// and jar:file://X!/Y
// read as local files, host names mapped by EngineHost.MapHost), WWWForm, AssetBundle (placeholder bundles).
// Placeholder bundle file (".unity3d"): plain text; line 1 = the main asset's name; following lines = type names:
// scripts (Components) the prefab carries, or one non-Component asset type (e.g. Font) that mainAsset then is.
// A line holding '/' or ':' declares a child of the prefab: "path/to/Child: ScriptA, ScriptB" (path from the root, the
// scripts it carries; the word "inactive" among them: saved hidden); "path: Script.field = path1, path2" sets an inspector
// field of that script to the objects at those paths (a GameObject, the field's component on them, or a list/array of them;
// "null": the field stays empty; a Color is written "r g b a", a Vector2 "x y", a named record (an atlas's UISpriteData) by
// its name); an empty path is the root.
// A field or property of number, bool, enum or string type takes the literal after '=' ("path: UILabel.text = 0/5",
// "path: FactoryItem.rule_idx = 1"); with no script named, the GameObject's own member ("path: layer = 14", the layer of the
// object and of the objects under it, as a UI prefab's are saved).
// Empty/other content => a blank GameObject named after the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return new FormUrlEncodedContent(m_Fields).ReadAsByteArrayAsync().Result; } }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;
        Texture2D m_Texture;
        public Dictionary<string, string> responseHeaders { get; private set; }

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            responseHeaders = new Dictionary<string, string>();
            string local = LocalPath(url);
            if (local != null)
            {
                try { m_Bytes = File.ReadAllBytes(local); }
                catch (Exception) { m_Error = "Couldn't open file " + local; }
                m_Done = true;
                return;
            }
            string target = EngineHost.MapUrl(url);
            if (target == null) { m_Error = "Cannot resolve destination host"; m_Done = true; return; }
            System.Threading.Interlocked.Increment(ref EngineHost.s_PendingWww);
            Task.Run(async () =>
            {
                try
                {
                    var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", headers != null && headers.ContainsKey("Content-Type") ? headers["Content-Type"] : "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage resp = await s_Http.SendAsync(req))
                    {
                        m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                        var h = new Dictionary<string, string>();
                        h["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (var kv in resp.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(",", kv.Value);
                        foreach (var kv in resp.Content.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(",", kv.Value);
                        responseHeaders = h;
                        if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e) { m_Error = e is TaskCanceledException ? "Timed out" : (e.InnerException ?? e).Message; }
                finally { System.Threading.Interlocked.Decrement(ref EngineHost.s_PendingWww); m_Done = true; }
            });
        }

        /// <summary>Local file path for file:// and jar:file://X!/Y urls (X + "/" + Y), else null.</summary>
        static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                string rest = url.Substring(11);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                return bang < 0 ? FixPath(rest) : FixPath(rest.Substring(0, bang)) + "/" + Uri.UnescapeDataString(rest.Substring(bang + 2));
            }
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return FixPath(url.Substring(5));
            return url.Contains("://") ? null : url;
        }
        static string FixPath(string p)
        {
            p = Uri.UnescapeDataString(p);
            while (p.StartsWith("//", StringComparison.Ordinal)) p = p.Substring(1);
            if (p.Length >= 3 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
            return p;
        }

        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text
        {
            get
            {
                if (!m_Done) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        /// <summary>A blank 2x2 texture (images are not decoded by the stand-in).</summary>
        public Texture2D texture { get { return m_Texture ?? (m_Texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(m_Url) }); } }
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                return m_Bundle ?? (m_Bundle = AssetBundle.FromPlaceholder(text, Path.GetFileNameWithoutExtension(new Uri(m_Url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(m_Url).AbsolutePath : m_Url)));
            }
        }
        public void Dispose() { }

        public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
    }

    public sealed class AssetBundle : Object
    {
        Object m_Main;
        readonly string m_MainName;
        readonly List<Type> m_Types = new List<Type>();
        readonly List<string> m_Children = new List<string>();
        readonly List<Object> m_Loaded = new List<Object>();

        AssetBundle(string mainName) { m_MainName = mainName; name = mainName; }

        internal static AssetBundle FromPlaceholder(string text, string fileName)
        {
            string[] lines = text.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var b = new AssetBundle(lines.Length > 0 && lines[0].Trim().Length > 0 ? lines[0].Trim() : fileName);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].IndexOf('/') >= 0 || lines[i].IndexOf(':') >= 0) { b.m_Children.Add(lines[i].Trim()); continue; }
                Type t = EngineHost.FindType(lines[i].Trim());
                if (t != null && typeof(Object).IsAssignableFrom(t)) b.m_Types.Add(t);
            }
            return b;
        }

        /// <summary>The main asset: a placeholder prefab (inactive template, not in the scene) or the asset type named in the file.</summary>
        public Object mainAsset
        {
            get
            {
                if (m_Main != null) return m_Main;
                Type asset = m_Types.Find(t => !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject));
                m_Main = asset != null ? MakeAsset(asset, m_MainName) : MakePrefab();
                if (m_Main is GameObject) ((GameObject)m_Main).m_Declared = true;
                m_Loaded.Add(m_Main);
                return m_Main;
            }
        }

        // The placeholder prefab: its declared children first (so the root's fields can take them), then the root's scripts, then the field lines.
        GameObject MakePrefab()
        {
            GameObject root = GameObject.CreatePlaceholder(m_MainName, true);
            var fields = new List<string[]>();
            foreach (string line in m_Children)
            {
                int colon = line.IndexOf(':');
                GameObject go = ChildAt(root, colon < 0 ? line : line.Substring(0, colon));
                if (colon < 0) continue;
                string rest = line.Substring(colon + 1);
                if (rest.IndexOf('=') >= 0) { fields.Add(new[] { line.Substring(0, colon) }.Concat(rest.Split(new[] { '=' }, 2)).ToArray()); continue; }
                foreach (string n in rest.Split(','))
                {
                    if (n.Trim() == "inactive") { go.SetActive(false); continue; }   // saved hidden (a row template)
                    Type t = EngineHost.FindType(n.Trim());
                    if (t != null && go.FindComponent(t) == null) go.AddComponent(t);
                }
            }
            foreach (Type t in m_Types) if (typeof(Component).IsAssignableFrom(t)) root.AddComponent(t);
            foreach (string[] f in fields) SetField(root, ChildAt(root, f[0]), f[1].Trim(), f[2]);
            return root;
        }

        // The declared child at a path (made with its parents when missing); declared children have their fields filled as a root's are.
        static GameObject ChildAt(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Trim().Trim('/').Split('/'))
            {
                string n = part.Trim();
                if (n.Length == 0) continue;
                Transform next = t.FindRaw(n);
                if (next == null) { next = t.gameObject.MakeChild(n).transform; next.gameObject.m_PlaceholderDepth = 0; }
                t = next;
            }
            return t.gameObject;
        }

        static void SetField(GameObject root, GameObject go, string scriptField, string text)
        {
            int dot = scriptField.LastIndexOf('.');
            Type st = dot < 0 ? null : EngineHost.FindType(scriptField.Substring(0, dot).Trim());
            object c = dot < 0 ? (object)go : st != null ? go.GetComponent(st) : null;
            const System.Reflection.BindingFlags bf = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            string name = scriptField.Substring(dot + 1).Trim();
            System.Reflection.FieldInfo f = c == null ? null : c.GetType().GetField(name, bf);
            System.Reflection.PropertyInfo p = c == null || f != null ? null : c.GetType().GetProperty(name, bf);
            if (f == null && (p == null || !p.CanWrite)) return;
            Type ft = f != null ? f.FieldType : p.PropertyType, et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : ft;
            object v;
            var values = new List<object>();
            if (ft == typeof(string) || ft.IsPrimitive || ft.IsEnum)   // a literal value
                v = ft.IsEnum ? Enum.Parse(ft, text.Trim()) : Convert.ChangeType(text.Trim(), ft, System.Globalization.CultureInfo.InvariantCulture);
            else if (text.Trim() == "null") v = null;   // "Script.field = null": left empty in the prefab
            else
            {
                foreach (string path in text.Split(','))
                {
                    if (et == typeof(Color)) { float[] n = path.Trim().Split(' ').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); values.Add(new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f)); continue; }
                    if (et == typeof(Vector2)) { float[] n = path.Trim().Split(' ').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); values.Add(new Vector2(n[0], n[1])); continue; }
                    if (!typeof(Object).IsAssignableFrom(et) && et.GetField("name") != null) { object o = Activator.CreateInstance(et); et.GetField("name").SetValue(o, path.Trim()); values.Add(o); continue; }
                    GameObject g = ChildAt(root, path);
                    values.Add(et == typeof(GameObject) ? (object)g : g.GetComponent(et));
                }
                if (ft.IsArray) { Array a = Array.CreateInstance(et, values.Count); for (int i = 0; i < a.Length; i++) a.SetValue(values[i], i); v = a; }
                else if (ft.IsGenericType) { var l = (System.Collections.IList)Activator.CreateInstance(ft); foreach (object o in values) l.Add(o); v = l; }
                else v = values[0];
            }
            // the blank child filled in for the field gives way to the objects the line names (or to none)
            object old = f != null ? f.GetValue(c) : null;
            GameObject blank = old is Component ? ((Component)old).gameObject : old as GameObject;
            if (blank != null && blank.m_PlaceholderDepth > 0 && blank.transform.parent == go.transform
                && !values.Any(o => (o is Component ? ((Component)o).gameObject : o as GameObject) == blank)) blank.DestroyNow();
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            if (c is GameObject && name == "layer") foreach (Transform t in go.GetComponentsInChildren(typeof(Transform), true)) t.gameObject.layer = (int)v;   // its objects' layer too
        }
        static Object MakeAsset(Type t, string n)
        {
            Object o = t == typeof(Texture) || t == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(t, true);
            o.name = n;
            return o;
        }
        public Object Load(string assetName, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || type.IsInstanceOfType(mainAsset))
                return type.IsInstanceOfType(mainAsset) ? mainAsset : null;
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject main = mainAsset as GameObject;
                Component c = main != null ? main.FindComponent(type) : null;
                if (c != null) return c;
                GameObject go = GameObject.CreatePlaceholder(assetName, true, type);
                m_Loaded.Add(go);
                return go.FindComponent(type);
            }
            if (type.IsAbstract) return null;
            Object o = MakeAsset(type, assetName);
            m_Loaded.Add(o);
            return o;
        }
        /// <summary>Unload(true) also destroys the assets loaded from the bundle (clones made from them stay).</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_Loaded) DestroyImmediate(o is Component ? ((Component)o).gameObject : o);
            m_Loaded.Clear();
        }
    }
}
