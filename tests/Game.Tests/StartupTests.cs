using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Start-up and account jobs A1–A9, run as the start program runs the game (StartRun).
public class StartupTests
{
    /// <summary>
    /// Node paths of the three start screens under UIContainer; once a screen is known to be open,
    /// shorter relative paths such as "login/..." are used instead.
    /// </summary>
    const string Login = "UIContainer/Login_UI(Clone)";
    const string RegOrLogin = "UIContainer/Login_RegOrLogin_UI(Clone)";
    const string CreateRole = "UIContainer/Create_Role_UI(Clone)";

    // A person with an account "alice" (password "secret1") and a role "Alice" on the server.
    static void SeedAlice(GameServerStandIn.GameServer s)
    {
        // StartRun.Account returns the role it made, so the gold and diamonds set here are what A8
        // later expects on the main screen: 678 in tokenLabel and 12345 formatted through
        // ConvertGoldLabel.
        var r = StartRun.Account(s, "alice", "Alice");
        r.Gold = 12345; r.Diamond = 678;
    }

    [Fact] public void A1_first_launch_chooses_the_default_area() { StartRun.Fresh(typeof(StartupTests), nameof(A1)); }
    static void A1()
    {
        using (var run = new StartRun())
        {
            // Waiting for the RegionCode key marks the end of the area step; the single areaGet
            // shows a first launch asked for areas exactly once and took area "1".
            Assert.True(run.Until(() => PlayerPrefs.HasKey("RegionCode")));
            Assert.Equal(1, run.Sent("areaGet"));
            Assert.Equal("1", PlayerPrefs.GetString("RegionCode"));
            Assert.Equal(run.Server.ChatPort.ToString(), PlayerPrefs.GetString("SocketPort"));
            Assert.StartsWith(run.Server.BaseUrl, GameAppCs.SP.gameHttpServicePath);
            run.ToLoginScreen();
            Assert.EndsWith(": Local", run.Label(Login + "/ServerAddress"));
        }
    }

    [Fact] public void A2_resources_tables_and_app_version_are_checked_then_login_opens() { StartRun.Fresh(typeof(StartupTests), nameof(A2)); }
    static void A2()
    {
        using (var run = new StartRun())
        {
            run.ToLoginScreen();
            Assert.Equal(1, run.Sent("urls"));
            Assert.Equal(1, run.Sent("checkVersion"));
            // At least 20 table downloads, roleConfig.hero saved in the persistent folder and a
            // filled language map show the tables were fetched and read before login. The small
            // loading view must be gone by then.
            Assert.True(run.Server.Requests.Count(r => r.Path.Contains("configDownload")) >= 20);
            Assert.True(File.Exists(Path.Combine(run.Persistent, "roleConfig.hero")));
            Assert.NotEmpty(CacheManager.languageConfigMap);
            Assert.False(run.Shown("GameApp/UIContainer/SmallLoadUI"));
        }
    }

    [Fact] public void A3_pick_a_server() { StartRun.Fresh(typeof(StartupTests), nameof(A3)); }
    static void A3()
    {
        using (var run = new StartRun())
        {
            run.ToLoginScreen();
            Assert.False(run.Shown("UIContainer/LoginServer(Clone)"));     // the picker opens only from BtnServer
            run.Click(Login + "/BtnServer");
            Assert.True(run.Until(() => run.Shown("LoginServer(Clone)/uiGrid/serverItems1(Clone)_Local")));
            // Opening the picker asks for areas again, so the count goes from the launch's one
            // request to two.
            Assert.Equal(2, run.Sent("areaGet"));
            run.Click("serverItems1(Clone)_Local/normal_items");
            run.Click("LoginServer(Clone)/BtnConfirm");
            Assert.False(run.Shown("UIContainer/LoginServer(Clone)"));
            Assert.EndsWith(": Local", run.Label(Login + "/ServerAddress"));
            // RegionName is stored URL-escaped, hence the UnEscapeURL before comparing.
            Assert.Equal("Local", WWW.UnEscapeURL(PlayerPrefs.GetString("RegionName")));
        }
    }

    [Fact] public void A4_guest_login_leads_to_role_creation() { StartRun.Fresh(typeof(StartupTests), nameof(A4)); }
    static void A4()
    {
        using (var run = new StartRun())
        {
            run.ToLoginScreen();
            run.Click(Login + "/BtnAccount");
            Assert.True(run.Shown("UIContainer/Login_Desc_UI(Clone)"));
            run.Click("Login_Desc_UI(Clone)/NoRegister_Btn");
            Assert.True(run.Until(() => run.Shown(CreateRole)));
            // Guest login sends exactly one quickLogin, keyed by the device's unique id as phyid,
            // and one checkUcode before role creation opens.
            var quick = run.Server.RequestsNamed("quickLogin").Single();
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)quick.Json["phyid"]);
            Assert.Equal(1, run.Sent("checkUcode"));
        }
    }

    [Fact] public void A5_log_in_with_an_account() { StartRun.Fresh(typeof(StartupTests), nameof(A5)); }
    static void A5()
    {
        // SeedAlice puts the account on the server before the game starts, so the typed name and
        // password match.
        using (var run = new StartRun(SeedAlice))
        {
            run.ToLoginScreen();
            run.Click(Login + "/BtnAccount");
            run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
            Assert.True(run.Shown(RegOrLogin + "/login"));
            run.Type("login/login_name_input", "alice");
            run.Type("login/login_passwd_input", "secret1");
            run.Click("login/StartLoginBtn");
            // loginGame follows an accepted userLogin, so waiting for it shows the password
            // passed; the name is then remembered in PlayerUName.
            Assert.True(run.Until(() => run.Sent("loginGame") > 0));
            Assert.Equal("alice", (string)run.Server.RequestsNamed("userLogin").Single().Json["loginName"]);
            Assert.Equal("alice", PlayerPrefs.GetString("PlayerUName"));
        }
    }

    [Fact] public void A6_register_an_account_after_a_mistake() { StartRun.Fresh(typeof(StartupTests), nameof(A6)); }
    static void A6()
    {
        using (var run = new StartRun())
        {
            run.ToLoginScreen();
            run.Click(Login + "/BtnAccount");
            run.Click("Login_Desc_UI(Clone)/ToRegister_Btn");
            run.Type("register/reg_name_input", "bob");
            run.Type("register/reg_passwd_input", "pass1");
            // The confirmation differs from the password, so the game must refuse on its own with
            // the text of language key 15280 and send no register request.
            run.Type("register/reg_passwd_input1", "pass2");
            run.Type("register/reg_email_input", "bob@example.com");
            run.Click("register/StartRegBtn");
            Assert.True(run.Shown("UIContainer/DinoMessage(Clone)"));
            Assert.Equal(CacheManager.languageConfigMap["15280"].Desc, run.Label("DinoMessage(Clone)/msgLabel"));
            Assert.Equal(0, run.Sent("register"));
            run.Click("DinoMessage(Clone)/okBtn");
            // Only the confirmation is corrected after closing the message; the other fields keep
            // their typed values, so the second try sends one register for bob and the server
            // stores the account.
            run.Type("register/reg_passwd_input1", "pass1");
            run.Click("register/StartRegBtn");
            Assert.True(run.Until(() => run.Shown(CreateRole)));
            Assert.Equal("bob", (string)run.Server.RequestsNamed("register").Single().Json["loginName"]);
            Assert.NotNull(run.Server.State.AccountByName("bob"));
        }
    }

    [Fact] public void A7_create_the_role() { StartRun.Fresh(typeof(StartupTests), nameof(A7)); }
    static void A7()
    {
        using (var run = new StartRun())
        {
            run.ToLoginScreen();
            run.Click(Login + "/BtnAccount");
            run.Click("Login_Desc_UI(Clone)/NoRegister_Btn");
            // Waits for the randomname request as well, so the name typed next is entered after
            // the screen has made that request.
            Assert.True(run.Until(() => run.Shown(CreateRole) && run.Sent("randomname") > 0));
            run.Click(CreateRole + "/BtnRole2");
            run.Type(CreateRole + "/nametex", "Rex");
            run.Click(CreateRole + "/BtnConfirm");
            Assert.True(run.Until(() => run.Server.State.RoleByName("Rex") != null));
            var create = run.Server.RequestsNamed("createRole").Single();
            // BtnRole2 selects role type 2, which createRole carries as the string "2"; the local
            // userVo takes the new name once the game has the answer.
            Assert.Equal("2", (string)create.Json["roletype"]);
            Assert.True(run.Until(() => CacheManager.SP.userVo.Rolename == "Rex"));
        }
    }

    [Fact] public void A8_enter_the_world_shows_the_roles_gold_and_diamonds() { StartRun.Fresh(typeof(StartupTests), nameof(A8)); }
    static void A8()
    {
        using (var run = new StartRun(SeedAlice))
        {
            // LogIn goes all the way into the world scene, unlike ToLoginScreen.
            run.LogIn("alice");
            Assert.Equal("World2DScene", EngineHost.LoadedLevelName);
            Assert.Equal("Alice", CacheManager.SP.userVo.Rolename);
            var main = run.Find("MainUI(Clone)").GetComponent<MainCs>();
            // tokenLabel is polled because the main screen fills it after it appears; diamonds and
            // gold match SeedAlice's 678 and 12345.
            Assert.True(run.Until(() => main.tokenLabel.text == "678"));
            Assert.Equal(ConvertGoldLabel.GetConvertedGoldStr(12345), main.coinLabel.text);
            // Entering the world also logs in on the chat channel.
            Assert.True(run.Until(() => run.Server.Requests.Any(r => r.Channel == "chat" && r.Method == "chat.login")));
            // Errors is read under its own lock; any error logged during the wait fails the test
            // with the full list as the message.
            run.Wait(12f);   // the world's first polls and the delayed release of cached bundles
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    /// <summary>
    /// Two runs in order: the first plays the story to its end and stores its flag, the second
    /// starts with that flag already set and checks the skip.
    /// </summary>
    [Fact] public void A9_intro_story_then_skip_on_a_later_run() { StartRun.Fresh(typeof(StartupTests), nameof(A9)); StartRun.Fresh(typeof(StartupTests), nameof(A9Later)); }
    static void A9()
    {
        using (var run = new StartRun())
        {
            // While the story plays, the login screen is scaled below half; 4 seconds later story
            // text in one of the two languages shows and Go is still hidden.
            Assert.True(run.Until(() => run.Find(Login) != null && run.Find(Login).transform.localScale.x < 0.5f));
            run.Wait(4f);
            Assert.True(run.Shown("Story/pare/detail") || run.Shown("Story/pare/detailEn"));
            Assert.False(run.Shown("Story/back/Gobtn"));
            Assert.True(run.Until(() => run.Shown("Story/back/Gobtn")), "the story did not end");
            // The finished story stores chapterBefore as "done"; Go brings the login screen back
            // to full scale, turns both cameras on and removes the story.
            Assert.Equal("done", PlayerPrefs.GetString("chapterBefore"));
            run.Click("Story/back/Gobtn");
            Assert.Equal(1f, run.Find(Login).transform.localScale.x);
            Assert.True(GameAppCs.SP.CameraFor3D.enabled && GameAppCs.SP.NGUICamera.enabled);
            Assert.Null(run.Find("Story/pare"));
        }
    }

    static void A9Later()
    {
        // The seed ignores the server and only sets the story flag, so the game starts as if the
        // story had been seen and shows Go within 3.5 seconds.
        using (var run = new StartRun(s => PlayerPrefs.SetString("chapterBefore", "done")))
        {
            run.Wait(3.5f);
            Assert.True(run.Shown("Story/back/Gobtn"));
            run.Click("Story/back/Gobtn");
            Assert.Null(run.Find("Story/back"));
            Assert.Equal(1f, run.Find(Login).transform.localScale.x);
        }
    }
}
