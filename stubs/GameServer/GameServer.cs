// Stand-in for the game's server: the login server, the game gateway (gateway.do), the pay server,
// the config-table and resource download host (HTTP on 127.0.0.1) and the chat socket (ChatServer.cs).
// Replies are built from the request and a small in-memory state (GameState.cs, Commands.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServerStandIn
{
    /// <summary>One request the server received (HTTP or chat socket).</summary>
    public class Received
    {
        public string Channel;   // "http" or "chat"
        public string Path;      // URL path with query (http) or "chat"
        public string Action;    // form field action (trimmed), "" if absent
        public string Method;    // form field method (trimmed) or chat cmd
        public string Name;      // the command name the server answered (e.g. "areaGet", "loginGame", "chat.login")
        public Dictionary<string, string> Form = new Dictionary<string, string>();
        public string Value;     // raw JSON text (form field value / chat data)
        public JsonData Json;    // Value parsed, or null
        public override string ToString() { return Channel + " " + Path + " " + Action + "." + Method + " " + Value; }
    }

    public class GameServer : IDisposable
    {
        public string DataFolder { get; set; }
        public int HttpPort { get; private set; }
        public int ChatPort { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort; } }
        public GameState State { get; private set; }

        readonly List<Received> received = new List<Received>();
        HttpListener http;
        ChatServer chat;
        Commands commands;

        public GameServer(string dataFolder = null)
        {
            DataFolder = dataFolder ?? FindDataFolder();
            State = new GameState(this);
            commands = new Commands(this);
        }

        /// <summary>A snapshot of everything received so far.</summary>
        public List<Received> Requests { get { lock (received) return received.ToList(); } }
        public List<Received> RequestsNamed(string name) { return Requests.Where(r => r.Method == name || r.Name == name).ToList(); }
        internal void Record(Received r) { lock (received) received.Add(r); }
        /// <summary>Announces a live event (language code, values for its {0}, {1}…) on the chat socket to every logged-in player.</summary>
        public void Notice(int code, params string[] data) { chat.Notice(code, data); }

        public void Start()
        {
            for (int attempt = 0; http == null; attempt++)
            {
                int port = FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { l.Start(); http = l; HttpPort = port; }
                catch (HttpListenerException) { if (attempt > 20) throw; }
            }
            new Thread(HttpLoop) { IsBackground = true, Name = "GameServer.http" }.Start();
            chat = new ChatServer(this);
            ChatPort = chat.Start();
        }

        public void Dispose()
        {
            try { if (http != null) http.Close(); } catch { }
            http = null;
            if (chat != null) chat.Dispose();
            chat = null;
        }

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        static string FindDataFolder()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "data", "config"))) return Path.Combine(d.FullName, "data");
            return Path.Combine(Directory.GetCurrentDirectory(), "data");
        }

        void HttpLoop()
        {
            var l = http;
            while (l != null && l.IsListening)
            {
                HttpListenerContext c;
                try { c = l.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(c));
            }
        }

        void Serve(HttpListenerContext c)
        {
            byte[] body;
            string type = "application/json; charset=utf-8";
            int status = 200;
            try
            {
                string path = c.Request.Url.AbsolutePath;
                string body0 = "";
                using (var sr = new StreamReader(c.Request.InputStream, Encoding.UTF8)) body0 = sr.ReadToEnd();
                var form = ParseForm(body0);
                var r = new Received { Channel = "http", Path = c.Request.Url.PathAndQuery, Form = form };
                string v; form.TryGetValue("value", out v);
                r.Value = v ?? "";
                try { r.Json = string.IsNullOrEmpty(r.Value) ? null : JsonMapper.ToObject(r.Value); } catch { r.Json = null; }
                string a, m;
                form.TryGetValue("action", out a); form.TryGetValue("method", out m);
                r.Action = (a ?? "").Trim(); r.Method = (m ?? "").Trim();

                if (path.StartsWith("/login/load/configDownload"))
                {
                    string name = (c.Request.QueryString["fileName"] ?? "").Replace(".hero", "");
                    r.Method = "configDownload"; r.Name = name;
                    Record(r);
                    body = ConfigFile(name);
                    type = "application/octet-stream";
                    if (body == null) status = 404;
                }
                else if (path.StartsWith("/res/"))
                {
                    r.Method = "resource"; r.Name = path;
                    Record(r);
                    body = Resource(path.Substring(5));
                    type = "application/octet-stream";
                    if (body == null) status = 404;
                }
                else
                {
                    if (path.EndsWith("_order/post")) r.Method = path.Split('/').Reverse().Skip(1).First();
                    var reply = commands.Answer(r);
                    Record(r);
                    body = Encoding.UTF8.GetBytes(reply);
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.ToString());
            }
            try
            {
                c.Response.StatusCode = status;
                c.Response.ContentType = type;
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
            catch { }
        }

        static Dictionary<string, string> ParseForm(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (var part in s.Split('&'))
            {
                if (part.Length == 0) continue;
                int i = part.IndexOf('=');
                string k = WebUtility.UrlDecode(i < 0 ? part : part.Substring(0, i));
                d[k] = i < 0 ? "" : WebUtility.UrlDecode(part.Substring(i + 1));
            }
            return d;
        }

        /// <summary>The table file data/config/&lt;name&gt;.xml, gzipped (what configDownload sends).</summary>
        public byte[] ConfigFile(string name)
        {
            string f = Path.Combine(DataFolder, "config", name + ".xml");
            if (!File.Exists(f) && name.StartsWith("languageConfig")) f = Path.Combine(DataFolder, "config", "languageConfigEnglish.xml");
            if (!File.Exists(f)) f = null;
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true))
            {
                var b = f == null ? Encoding.UTF8.GetBytes("<table/>") : File.ReadAllBytes(f);
                gz.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        /// <summary>/res/android/&lt;Name&gt;_&lt;ver&gt;.unity3d → the file &lt;Name&gt;.unity3d under data/assets; other paths map to data/ directly.</summary>
        byte[] Resource(string rel)
        {
            string direct = Path.Combine(DataFolder, rel);
            if (File.Exists(direct)) return File.ReadAllBytes(direct);
            string file = Path.GetFileName(rel);
            if (file.EndsWith(".unity3d"))
            {
                string stem = file.Substring(0, file.Length - 8);
                int us = stem.LastIndexOf('_');
                string name = (us > 0 ? stem.Substring(0, us) : stem) + ".unity3d";
                string root = Path.Combine(DataFolder, "assets");
                if (Directory.Exists(root))
                {
                    var hit = Directory.EnumerateFiles(root, name, SearchOption.AllDirectories).FirstOrDefault();
                    if (hit != null) return File.ReadAllBytes(hit);
                }
            }
            return null;
        }

        /// <summary>Rows of data/config/&lt;table&gt;.xml as attribute maps (for prices, codes, counts).</summary>
        public List<Dictionary<string, string>> Table(string table)
        {
            lock (tables)
            {
                List<Dictionary<string, string>> rows;
                if (tables.TryGetValue(table, out rows)) return rows;
                rows = new List<Dictionary<string, string>>();
                string f = Path.Combine(DataFolder, "config", table + ".xml");
                if (File.Exists(f))
                {
                    var doc = new System.Xml.XmlDocument();
                    doc.Load(f);
                    foreach (System.Xml.XmlNode n in doc.DocumentElement.ChildNodes)
                        if (n is System.Xml.XmlElement e)
                            rows.Add(e.Attributes.Cast<System.Xml.XmlAttribute>().ToDictionary(x => x.Name, x => x.Value));
                }
                tables[table] = rows;
                return rows;
            }
        }
        readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();
    }
}
