using System.Linq;
using UnityEngine;
using Xunit;

// Main screen and player jobs B1–B10, run as the start program runs the game (StartRun).
public class MainScreenTests
{
    const string Main = "UIContainer/MainUI(Clone)";

    // A person with an account "alice" (password "secret1") and a role "Alice" that has signed in today.
    static void SeedAlice(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("alice", md5, "alice@example.com", "device-alice");
        var r = s.State.CreateRole(a.UserId, "Alice", 1);
        r.Gold = 12345; r.Diamond = 678; r.IsSign = 0;
    }

    /// <summary>Logs in as alice and runs until the main screen is up.</summary>
    static void Enter(StartRun run)
    {
        run.ToLoginScreen();
        run.Click("UIContainer/Login_UI(Clone)/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "alice");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown(Main), 60f), "main screen did not open");
        run.Wait(1f);
    }

    [Fact] public void B5_back_key_asks_then_quits() { StartRun.Fresh(typeof(MainScreenTests), nameof(B5)); }
    static void B5()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            run.Key(KeyCode.Escape);
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["10261"].Desc, run.Find("popForForma(Clone)").GetComponent<popForForma>().detail.text);
            Assert.False(EngineHost.QuitRequested);
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(EngineHost.QuitRequested);
        }
    }

    [Fact] public void B7_notice_board_shows_at_world_entry_and_closes() { StartRun.Fresh(typeof(MainScreenTests), nameof(B7)); }
    static void B7()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            Assert.True(run.Until(() => run.Shown("NoticeUI(Clone)")));
            Assert.Equal(1, run.Sent("getNotice"));
            Assert.Equal("Notice", run.Label("NoticeUI(Clone)/title"));
            Assert.Equal("Welcome.", run.Label("NoticeUI(Clone)/content"));
            run.Click("NoticeUI(Clone)/closeBtn");
            Assert.False(run.Shown("NoticeUI(Clone)"));
        }
    }

    [Fact] public void B8_live_event_pushed_by_the_server_scrolls_across() { StartRun.Fresh(typeof(MainScreenTests), nameof(B8)); }
    static void B8()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            Assert.True(run.Until(() => run.Server.Requests.Any(r => r.Method == "chat.login")));
            run.Wait(0.5f);
            run.Server.Notice(80001, "Bob", "a T-Rex");
            Assert.True(run.Until(() => run.Shown("ProtocolCamera/EventPop")));
            Assert.Equal(string.Format(CacheManager.languageConfigMap["80001"].Desc, "Bob", "a T-Rex"), run.Label("ProtocolCamera/EventPop/Label_Event"));
            Assert.True(run.Until(() => !run.Shown("ProtocolCamera/EventPop")), "the banner did not fade away");
        }
    }

    [Fact] public void Explore() { StartRun.Fresh(typeof(MainScreenTests), nameof(ExploreBody)); }
    static void ExploreBody()
    {
        var log = new System.Text.StringBuilder();
        using (var run = new StartRun(SeedAlice))
        {
            Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception || ty == LogType.Error) log.Append(ty + ": " + t + "\n" + st + "\n"); };
            Enter(run);
            run.Wait(3f);
            System.IO.File.WriteAllText("/tmp/b-errs.txt", log.ToString());
            System.IO.File.WriteAllText("/tmp/b-show.txt", GameHost.StartScene.Screen() + "\n" + GameHost.StartScene.Show());
        }
    }
}
