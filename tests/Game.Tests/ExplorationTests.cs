using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

// Exploration jobs D1–D6, run as the start program runs the game (StartRun).
public class ExplorationTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    // A player "ann" (password "secret1") whose role "Ann" has explored chapter 1.
    public static void SeedExplorer(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("ann", md5, "ann@example.com", "device-ann");
        s.State.CreateRole(a.UserId, "Ann", 1);
    }

    /// <summary>Logs in as ann and waits for the main screen.</summary>
    public static void EnterWorld(StartRun run)
    {
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "ann");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
        run.Wait(1f);
    }
}
