using System.Linq;
using UnityEngine;
using Xunit;

// War center jobs K1–K8, run as the start program runs the game (StartRun).
public class WarTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    // "alice" (password "secret1", role "Alice") and her friend "Bob", both on the server.
    public static void SeedFriends(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.CreateRole(s.State.Register("alice", md5, "", "device-alice").UserId, "Alice", 1);
        var b = s.State.CreateRole(s.State.Register("bob", md5, "", "device-bob").UserId, "Bob", 2);
        a.Gold = 50000; a.Diamond = 500;
        a.Friends[b.Ucode] = "1"; b.Friends[a.Ucode] = "1";
    }

    /// <summary>Logs in as alice and runs until the main screen is up.</summary>
    public static void LogIn(StartRun run)
    {
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "alice");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
    }
}
