using System.Linq;
using UnityEngine;
using Xunit;

// Package jobs G1–G7, run as the start program runs the game (StartRun).
public class PackageTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    // A person with an account "rex" (password "secret1") and a role "Rex" on the server.
    public static void SeedRex(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("rex", md5, "rex@example.com", "device-rex");
        var r = s.State.CreateRole(a.UserId, "Rex", 1);
        r.Gold = 5000; r.Diamond = 500;
    }

    /// <summary>Logs in as rex and waits for the main screen.</summary>
    public static void EnterWorld(StartRun run)
    {
        if (System.Environment.GetEnvironmentVariable("GAME_STACK") != null)
            Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception) System.Console.WriteLine("  @ " + st.Replace("\n", "\n  @ ")); };
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "rex");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
        run.Wait(1f);
        if (run.Shown("RewardUI(Clone)")) run.Click("RewardUI(Clone)/closeBtn");
    }
}
public class PackageExplore
{
    [Fact] public void G1x() { StartRun.Fresh(typeof(PackageExplore), nameof(G1)); }
    static void G1()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            PackageTests.EnterWorld(run);
            PackageCs_New.PrepareData(1);
            System.Console.WriteLine("SHOWN " + run.Until(() => run.Shown("PackageCs_New(Clone)") && !run.Shown("LoginProgress(Clone)"), 15f));
            run.Wait(1f);
            System.Console.WriteLine(GameHost.StartScene.Show(run.Find("PackageCs_New(Clone)/grid/item_00001")));
        }
    }
}
