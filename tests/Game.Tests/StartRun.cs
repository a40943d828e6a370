using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using GameHost;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// One run of the game as the start program (host/) joins it: the server stand-in, a fresh persistent-data folder,
/// the start scene, and a person's taps and typing (StartScene.Click / Type). Dispose ends the run.
/// </summary>
public sealed class StartRun : IDisposable
{
    public readonly GameServer Server;
    public readonly string Persistent;
    /// <summary>The errors and exceptions the game logged during the run (text and first stack line).</summary>
    public readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();

    public StartRun(Action<GameServer> seed = null)
    {
        EngineHost.Reset();
        EngineHost.LogToConsole = System.Environment.GetEnvironmentVariable("GAME_LOG") != null;
        Persistent = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Server = StartScene.Start(Persistent);
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception)
                lock (Errors) Errors.Add(type + ": " + text + " @ " + (stack ?? "").Trim().Split('\n')[0].Trim());
        };
        if (seed != null) seed(Server);
        EngineHost.LoadScene(0);
    }

    /// <summary>
    /// Runs a test body (a static method of testClass) as in a new process: the game, the stand-ins, the host and the
    /// tests are loaded anew, so no static state (singletons) is left over from an earlier run.
    /// </summary>
    public static void Fresh(Type testClass, string method)
    {
        var process = new FreshProcess(Path.GetDirectoryName(typeof(StartRun).Assembly.Location));
        Assembly tests = process.LoadFromAssemblyName(typeof(StartRun).Assembly.GetName());
        MethodInfo body = tests.GetType(testClass.FullName).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        try { body.Invoke(null, null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    sealed class FreshProcess : AssemblyLoadContext
    {
        readonly string dir;
        public FreshProcess(string dir) { this.dir = dir; }
        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(dir, name.Name + ".dll");
            bool own = new[] { "Game", "Stubs", "Host", "GameServer", typeof(StartRun).Assembly.GetName().Name }.Contains(name.Name);
            return own && File.Exists(file) ? LoadFromAssemblyPath(file) : null;
        }
    }

    public bool Until(Func<bool> cond, float seconds = 30f) { return EngineHost.RunUntil(cond, seconds); }
    public void Wait(float seconds) { EngineHost.RunFor(seconds); }

    public GameObject Find(string path) { return StartScene.Find(path); }
    public bool Shown(string path) { GameObject g = Find(path); return g != null && g.activeInHierarchy; }
    public string Label(string path) { return Find(path).GetComponent<UILabel>().text; }

    public void Click(string path)
    {
        string error;
        GameObject g = StartScene.Find(path, out error);
        Assert.True(g != null, error);
        Assert.True(StartScene.Tap(g), "not tappable: " + path);
        Wait(0.2f);
    }

    public void Type(string path, string text)
    {
        Assert.True(StartScene.Type(path, text), "cannot type into " + path);
    }

    /// <summary>Presses a device key (e.g. Escape, the Android Back key) and lets a frame pass.</summary>
    public void Key(KeyCode k) { EngineHost.PressKey(k); Wait(0.2f); }

    public int Sent(string name) { return Server.RequestsNamed(name).Count; }

    /// <summary>Registers an account (password "secret1") and creates its role on the server; returns the role.</summary>
    public static Role Account(GameServer s, string account, string role, int type = 1)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        return s.State.CreateRole(s.State.Register(account, md5, account + "@example.com", "device-" + account).UserId, role, type);
    }

    /// <summary>From launch: the title screen, the account's login with "secret1", until the window shown (the main screen).</summary>
    public void LogIn(string account, string shown = "GameApp/UIContainer/MainUI(Clone)")
    {
        ToLoginScreen();
        Click("UIContainer/Login_UI(Clone)/BtnAccount");
        Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        Type("login/login_name_input", account);
        Type("login/login_passwd_input", "secret1");
        Click("login/StartLoginBtn");
        Assert.True(Until(() => Shown(shown), 60f), shown + " did not open " + StartScene.Screen());
    }

    /// <summary>Closes the notice board that opens over the main screen at world entry (a role signed in today), as a person does first.</summary>
    public void CloseNotice()
    {
        Assert.True(Until(() => Shown("UIContainer/NoticeUI(Clone)")), "no notice board " + StartScene.Screen());
        Wait(0.2f);
        Click("NoticeUI(Clone)/closeBtn");
    }

    /// <summary>Taps the intro story's skip button once it shows (a first launch) unless the story is gone, then runs until the login screen is up (A1, A2 done).</summary>
    public void ToLoginScreen()
    {
        if (Find("Story/back") != null)
        {
            Assert.True(Until(() => Shown("Story/back/Gobtn")), "the story did not end");
            Click("Story/back/Gobtn");
        }
        Assert.True(Until(() => Shown("UIContainer/Login_UI(Clone)/ActionBottomRight/BtnPlaye") && Sent("getVersion") > 0), "login screen did not open");
        Wait(0.5f);
    }

    public void Dispose()
    {
        StartScene.Stop();
        EngineHost.Reset();
        try { Directory.Delete(Persistent, true); } catch (IOException) { }
    }
}
