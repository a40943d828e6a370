using System.Linq;
using UnityEngine;
using Xunit;

// City and building jobs C1–C8, run as the start program runs the game (StartRun).
public class CityTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    internal static void SeedCarl(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("carl", md5, "carl@example.com", "device-carl");
        s.State.CreateRole(a.UserId, "Carl", 1);
    }

    /// <summary>Logs in as carl and waits for the main screen.</summary>
    internal static void EnterWorld(StartRun run)
    {
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "carl");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not open");
        run.Wait(1f);
    }

    [Fact] public void Explore() { StartRun.Fresh(typeof(CityTests), nameof(ExploreBody)); }
    static void ExploreBody()
    {
        var log = new System.Text.StringBuilder();
        using (var run = new StartRun(SeedCarl))
        {
            Application.logMessageReceived += (t, st, ty) => { log.Append(ty + ": " + t + (ty == LogType.Exception || ty == LogType.Error ? " @ " + string.Join("\n", st.Split('\n').Take(3)) : "") + "\n"); };
            EnterWorld(run);
            log.Append("===== ENTERED\n");
            var w = new System.IO.StringWriter();
            foreach (var line in System.IO.File.ReadAllLines("/work/tmp/cm/clicks.txt"))
            {
                w.WriteLine("> " + line); log.Append("> " + line + "\n");
                float t = GameHost.StartScene.Execute(line, w);
                run.Wait(System.Math.Max(0.2f, t));
                w.WriteLine(GameHost.StartScene.Screen());
            }
            System.IO.File.WriteAllText("/work/tmp/cm/run.txt", w.ToString());
            System.IO.File.WriteAllText("/work/tmp/cm/log.txt", log.ToString());
        }
    }
}
