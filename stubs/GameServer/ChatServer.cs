// Stand-in for the game's chat server: TCP on 127.0.0.1, frames = 4-byte big-endian length + UTF-8 text.
// Answers raw "ping" with "pong" and the JSON commands {"cmd":"chat.x","data":{…}} with ["chat.y", data].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServerStandIn
{
    class ChatServer : IDisposable
    {
        class Client { public TcpClient Tcp; public NetworkStream S; public string Ucode = "", RoleName = ""; }

        readonly GameServer server;
        readonly List<Client> clients = new List<Client>();
        TcpListener listener;

        public ChatServer(GameServer s) { server = s; }

        public int Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient t;
                    try { t = listener.AcceptTcpClient(); } catch { return; }
                    var c = new Client { Tcp = t, S = t.GetStream() };
                    lock (clients) clients.Add(c);
                    new Thread(() => Run(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true, Name = "GameServer.chat" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            try { listener.Stop(); } catch { }
            lock (clients) { foreach (var c in clients) try { c.Tcp.Close(); } catch { } clients.Clear(); }
        }

        void Run(Client c)
        {
            try
            {
                while (true)
                {
                    var len = ReadN(c.S, 4);
                    if (len == null) break;
                    int n = (len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3];
                    var b = ReadN(c.S, n);
                    if (b == null) break;
                    Handle(c, Encoding.UTF8.GetString(b));
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (clients) clients.Remove(c);
            try { c.Tcp.Close(); } catch { }
        }

        static byte[] ReadN(Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) return null;
                got += k;
            }
            return b;
        }

        void Send(Client c, string text)
        {
            var b = Encoding.UTF8.GetBytes(text);
            var f = new byte[b.Length + 4];
            f[0] = (byte)(b.Length >> 24); f[1] = (byte)(b.Length >> 16); f[2] = (byte)(b.Length >> 8); f[3] = (byte)b.Length;
            Buffer.BlockCopy(b, 0, f, 4, b.Length);
            lock (c) try { c.S.Write(f, 0, f.Length); } catch { }
        }

        void Send(Client c, string cmd, object data) { Send(c, JsonMapper.ToJson(new List<object> { cmd, data })); }

        void Handle(Client c, string text)
        {
            if (text == "ping")
            {
                server.Record(new Received { Channel = "chat", Path = "chat", Method = "ping", Name = "pong", Value = "" });
                Send(c, "pong");
                return;
            }
            JsonData j = JsonMapper.ToObject(text);
            string cmd = j["cmd"].ToString();
            JsonData data = j.Keys.Contains("data") ? j["data"] : null;
            server.Record(new Received { Channel = "chat", Path = "chat", Method = cmd, Name = cmd, Value = data == null ? "" : data.ToJson(), Json = data });
            switch (cmd)
            {
                case "chat.login":
                    {
                        var role = server.State.RoleByToken(Str(data, "token"));
                        if (role != null) { c.Ucode = role.Ucode; c.RoleName = role.RoleName; }
                        Send(c, "chat.loginReturn", Commands.O("messages", server.State.RecentChat(), "systemMessages", server.State.SystemMessages.Cast<object>().ToList(), "status", role != null ? "ok" : "fail"));
                        break;
                    }
                case "chat.room":
                    {
                        var model = Model(c, data);
                        server.State.AddChat(model);
                        Send(c, "chat.roomReturn", model);
                        foreach (var o in Others(c)) Send(o, "chat.room", model);
                        break;
                    }
                case "chat.toUserName":
                case "chat.toUser":
                    {
                        if (data != null && data.IsString) data = JsonMapper.ToObject(data.ToString());
                        var model = Model(c, data);
                        var to = Others(c).Where(o => o.RoleName == (string)model["toRoleName"] || o.Ucode == (string)model["toUcode"]).ToList();
                        Send(c, "chat.toUserNameReturn", new Dictionary<string, object>(model) { ["isReaded"] = true });   // the own line is read
                        foreach (var o in to) Send(o, "chat.toUserName", model);
                        break;
                    }
                case "chat.checkUser":
                    {
                        var ids = Str(data, "userIds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        List<string> online;
                        lock (clients) online = clients.Select(o => o.Ucode).ToList();
                        Send(c, "chat.checkUser", ids.Select(u => (object)Commands.O("ucode", u, "status", online.Contains(u) ? "1" : "0")).ToList());
                        break;
                    }
            }
        }

        List<Client> Others(Client c) { lock (clients) return clients.Where(o => o != c && o.Ucode != "").ToList(); }

        /// <summary>A live event the server announces (marquee): chat.notice {code, data} to every logged-in client.</summary>
        public void Notice(int code, params string[] data)
        {
            List<Client> to;
            lock (clients) to = clients.Where(o => o.Ucode != "").ToList();
            foreach (var o in to) Send(o, "chat.notice", Commands.O("code", code, "data", data.Cast<object>().ToList()));
        }

        static string Str(JsonData d, string k) { return d != null && d.IsObject && d.Keys.Contains(k) && d[k] != null ? d[k].ToString() : ""; }

        // The ChatModel as the client reads it (NetModel.cs), with the sender filled in and time = ms since 1970.
        Dictionary<string, object> Model(Client c, JsonData d)
        {
            string time = Str(d, "time");
            if (time == "") time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            return Commands.O("fromUcode", Str(d, "fromUcode") == "" ? c.Ucode : Str(d, "fromUcode"),
                "fromRoleName", Str(d, "fromRoleName") == "" ? c.RoleName : Str(d, "fromRoleName"),
                "toUcode", Str(d, "toUcode"), "toRoleName", Str(d, "toRoleName"), "time", time,
                "message", Str(d, "message"), "dataType", Str(d, "dataType"), "isReaded", false);
        }
    }
}
