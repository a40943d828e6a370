// Stand-in for the Unity engine (UnityEngine): WWW (real HTTP GET/POST on a background task, file:// and jar:file://X!/Y
// read as local files, host names mapped by EngineHost.MapHost), WWWForm, AssetBundle (placeholder bundles).
// Placeholder bundle file (".unity3d"): plain text; line 1 = the main asset's name; following lines = type names:
// scripts (Components) the prefab carries, or one non-Component asset type (e.g. Font) that mainAsset then is.
// Empty/other content => a blank GameObject named after the file.
using System;
using System.Collections.Generic;
using System.IO;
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
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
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

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public float uploadProgress { get { return m_Done ? 1f : 0f; } }
        public int bytesDownloaded { get { return m_Done ? m_Bytes.Length : 0; } }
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
        public void LoadImageIntoTexture(Texture2D tex) { }
        public void Dispose() { }

        public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
    }

    public sealed class AssetBundle : Object
    {
        Object m_Main;
        readonly string m_MainName;
        readonly List<Type> m_Types = new List<Type>();
        readonly List<Object> m_Loaded = new List<Object>();
        readonly List<string> m_Children = new List<string>();   // "path/Child: Script, Script"

        AssetBundle(string mainName) { m_MainName = mainName; name = mainName; }

        internal static AssetBundle FromPlaceholder(string text, string fileName)
        {
            string[] lines = text.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var b = new AssetBundle(lines.Length > 0 && lines[0].Trim().Length > 0 ? lines[0].Trim() : fileName);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Contains(":")) { b.m_Children.Add(lines[i].Trim()); continue; }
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
                m_Main = asset != null ? MakeAsset(asset, m_MainName) : GameObject.CreatePlaceholder(m_MainName, true, m_Types.FindAll(t => typeof(Component).IsAssignableFrom(t)).ToArray());
                var made = new List<Transform>();
                var declared = new List<Transform>();
                foreach (string c in m_Children)
                {
                    string[] kv = c.Split(':');
                    Transform t = ((GameObject)m_Main).transform;
                    foreach (string n in kv[0].Trim().Split('/'))
                    {
                        Transform next = null;
                        for (int k = 0; k < t.childCount && next == null; k++) if (t.GetChild(k).name == n) next = t.GetChild(k);
                        if (next == null) { next = t.gameObject.MakeChild(n).transform; next.gameObject.m_PlaceholderDepth = 0; declared.Add(next); }   // declared prefab structure
                        t = next;
                    }
                    foreach (string sn in kv[1].Split(','))
                    {
                        Type st = sn.Trim().Length > 0 ? EngineHost.FindType(sn.Trim()) : null;
                        if (st != null && t.gameObject.GetComponent(st) == null) t.gameObject.AddComponent(st);
                    }
                    made.Add(t);
                }
                // Declared children come first, in their order (GetChild(0) is the prefab's first child).
                for (int k = declared.Count - 1; k >= 0; k--) declared[k].SetAsFirstSibling();
                // An inspector list of a component type holds the object's children carrying it.
                foreach (Transform t in made)
                    foreach (Component c in t.gameObject.GetComponents<Component>())
                        foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                        {
                            var list = f.GetValue(c) as System.Collections.IList;
                            Type et = f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
                            if (list == null || list.Count > 0 || et == null || !typeof(Component).IsAssignableFrom(et)) continue;
                            for (int k = 0; k < t.childCount; k++) { Component e = t.GetChild(k).gameObject.FindComponent(et); if (e != null) list.Add(e); }
                        }
                m_Loaded.Add(m_Main);
                return m_Main;
            }
        }
        static Object MakeAsset(Type t, string n)
        {
            Object o = t == typeof(Texture) || t == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(t, true);
            o.name = n;
            return o;
        }
        public Object Load(string assetName) { return Load(assetName, typeof(Object)); }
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
        public T LoadAsset<T>(string assetName) where T : Object { return Load(assetName, typeof(T)) as T; }
        public Object LoadAsset(string assetName, Type type) { return Load(assetName, type); }
        public bool Contains(string n) { return true; }
        /// <summary>Unload(true) also destroys the assets loaded from the bundle (clones made from them stay).</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_Loaded) DestroyImmediate(o is Component ? ((Component)o).gameObject : o);
            m_Loaded.Clear();
        }
    }
}
