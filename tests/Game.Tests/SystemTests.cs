using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Background and system jobs O1–O5, run as the start program runs the game (StartRun).
public class SystemTests
{
    const string Login = "UIContainer/Login_UI(Clone)";

    /// <summary>
    /// Unlike StartupTests' seed, it sets no gold or diamonds; only the account is needed.
    /// </summary>
    static void SeedAlice(GameServerStandIn.GameServer s)
    {
        StartRun.Account(s, "alice", "Alice");
    }

    [Fact] public void O1_a_server_error_shows_its_message() { StartRun.Fresh(typeof(SystemTests), nameof(O1)); }
    static void O1()
    {
        using (var run = new StartRun(SeedAlice))
        {
            run.ToLoginScreen();
            run.Click(Login + "/BtnAccount");
            run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
            run.Type("login/login_name_input", "alice");
            // A wrong password gets a server error that the game shows as the locale-prefixed key
            // 2002, and it goes no further than login: no loginGame is sent.
            run.Type("login/login_passwd_input", "wrong1");
            run.Click("login/StartLoginBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)/detail")));
            Assert.Equal(CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "2002"].Desc, run.Label("popForForma(Clone)/detail"));
            Assert.Equal(0, run.Sent("loginGame"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.False(run.Shown("UIContainer/popForForma(Clone)"));
        }
    }

    [Fact] public void O2_an_error_the_game_logs_is_uploaded() { StartRun.Fresh(typeof(SystemTests), nameof(O2)); }
    static void O2()
    {
        using (var run = TaskTests.World())
        {
            // A plain Debug.LogError is enough to upload a report carrying the logged-in name and
            // the message as text1.
            Debug.LogError("something broke");
            Assert.True(run.Until(() => run.Sent("collectionErros") > 0));
            var report = run.Server.RequestsNamed("collectionErros").Single();
            Assert.Equal("alice", (string)report.Json["userName"]);
            Assert.Equal("something broke", (string)report.Json["text1"]);
        }
    }

    [Fact] public void O3_screens_are_downloaded_in_the_background() { StartRun.Fresh(typeof(SystemTests), nameof(O3)); }
    static void O3()
    {
        using (var run = TaskTests.World())
        {
            // Waits up to 60 seconds, since the whole background queue must finish before the flag
            // is set and isLoadBackground cleared.
            Assert.True(run.Until(() => PlayerPrefs.GetInt("IsBackgroundLoadOver") == 1, 60f));
            Assert.False(GameAppCs.SP.isLoadBackground);
            // each queued screen was fetched from the resource server's android/ folder and saved
            var fetched = run.Server.RequestsNamed("resource").Select(r => r.Name).ToList();
            // Fetched with a "_0" suffix, but saved in the persistent folder without it.
            Assert.Contains("/res/android/popForIcons_0.unity3d", fetched);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(run.Persistent, "popForIcons.unity3d")));
            Assert.Empty(run.Errors);
        }
    }

    [Fact] public void O4_reminders_are_scheduled_in_the_background_and_cleared_on_return() { StartRun.Fresh(typeof(SystemTests), nameof(O4)); }
    static void O4()
    {
        using (var run = TaskTests.World())
        {
            int before = run.Sent("getExploreNum");
            // Pausing schedules five reminders; entry 1 is about 24 hours ahead, with its two
            // texts from language keys 10278 and 10273.
            GameHost.StartScene.Execute("pause", Console.Out);
            Assert.Equal(5, LocalNotification.Scheduled.Count);
            var day1 = LocalNotification.Scheduled[1];
            Assert.Equal(CacheManager.languageConfigMap["10278"].Desc, day1.Value[0]);
            Assert.Equal(CacheManager.languageConfigMap["10273"].Desc, day1.Value[1]);
            Assert.InRange((day1.Key - DateTime.Now).TotalHours, 23.9, 24.1);
            // Resuming clears every reminder and asks the server for getExploreNum again.
            GameHost.StartScene.Execute("resume", Console.Out);
            Assert.Empty(LocalNotification.Scheduled);
            Assert.True(run.Until(() => run.Sent("getExploreNum") > before));
        }
    }

    [Fact] public void O5_server_clock_and_chat_keep_alive() { StartRun.Fresh(typeof(SystemTests), nameof(O5)); }
    static void O5()
    {
        using (var run = TaskTests.World())
        {
            Assert.True(run.Sent("getCurrentSec") > 0);
            Assert.InRange(TimeIni.SP.currentTime - GameServerStandIn.GameState.Now, -2, 2);
            Assert.True(run.Until(() => run.Server.Requests.Any(r => r.Channel == "chat" && r.Method == "ping")));
        }
    }
}
