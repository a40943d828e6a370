using System.Linq;
using UnityEngine;
using Xunit;

// Main screen and player jobs B1–B10, run as the start program runs the game (StartRun).
public class MainScreenTests
{
    /// <summary>
    /// Root of the main screen's paths; the checks append child names such as "/coinLabel" to it.
    /// </summary>
    const string Main = "UIContainer/MainUI(Clone)";

    // A person with an account "alice" (password "secret1") and a role "Alice" that has signed in today.
    static void SeedAlice(GameServerStandIn.GameServer s)
    {
        // StartRun.Account makes the account and its role, and returns the role record that the
        // next line tunes.
        var r = StartRun.Account(s, "alice", "Alice");
        // These are the numbers the checks rely on: 12345 gold shows as "12,345", and 678 diamonds
        // become 478 after B2's purchase.
        r.Gold = 12345; r.Diamond = 678; r.IsSign = 0;
    }

    /// <summary>Logs in as alice and runs until the main screen is up, its notice board closed.</summary>
    static void Enter(StartRun run)
    {
        run.LogIn("alice");
        // The notice board opens at world entry (see B7), so it is closed before any main-screen
        // tap.
        run.CloseNotice();
        // Gives the game a second of frames after the notice closes, before the body acts.
        run.Wait(1f);
    }

    [Fact] public void B1_main_screen_shows_the_role_and_the_menu_toggles() { StartRun.Fresh(typeof(MainScreenTests), nameof(B1)); }
    static void B1()
    {
        // A point short of full energy, the refill clock started 100 s ago: the next point comes in 200 s.
        using (var run = new StartRun(s => { SeedAlice(s); var r = s.State.RoleByName("Alice"); r.Explore = 29; r.ExploreSince = GameServerStandIn.GameState.Now - 100; }))
        {
            Enter(run);
            // Both requests must have gone out during entry, so the energy and level labels below
            // come from the server.
            Assert.True(run.Sent("getExploreNum") > 0 && run.Sent("getRoleExp") > 0);
            Assert.Equal("12,345", run.Label(Main + "/coinLabel"));
            Assert.Equal("678", run.Label(Main + "/tokenLabel"));
            Assert.Equal("29/30", run.Label(Main + "/exploreLabel"));
            // With 100 s of a 300 s refill gone, 200 s remain, which shows as 00:03:20; the
            // pattern accepts 00:03:00 to 00:03:29, so up to about 20 s may pass between seeding
            // and this check.
            Assert.Matches("00:03:[0-2][0-9]$", run.Find(Main).GetComponent<MainCs>().powerTime.text);
            Assert.Equal("1", run.Label(Main + "/levelLabel"));
            Assert.StartsWith("Time ", run.Label(Main + "/wordTime"));
            // The first tap folds the bottom menu away, and the second tap brings it back.
            run.Click(Main + "/arrowButton2");
            Assert.True(run.Until(() => !run.Shown(Main + "/BottomRightAnchor/downBtns/down")), "the menu did not fold away");
            System.Threading.Thread.Sleep(700);     // the arrow ignores taps within 0.6 s (of the clock) of the last toggle
            run.Click(Main + "/arrowButton2");
            Assert.True(run.Until(() => run.Shown(Main + "/BottomRightAnchor/downBtns/down")), "the menu did not come back");
        }
    }

    [Fact] public void B2_buy_energy_for_diamonds_when_it_runs_out() { StartRun.Fresh(typeof(MainScreenTests), nameof(B2)); }
    static void B2()
    {
        using (var run = new StartRun(s => { SeedAlice(s); s.State.RoleByName("Alice").Explore = 0; }))
        {
            Enter(run);
            Assert.Equal("0/30", run.Label(Main + "/exploreLabel"));
            // The plus beside the energy opens the buy dialog; SpecObj is its purchase panel.
            run.Click(Main + "/plusButton2");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)/SpecObj")));
            run.Click("SpecObj/surebtn");
            // A purchase refills energy to the cap of 30, not by a single point.
            Assert.True(run.Until(() => run.Label(Main + "/exploreLabel") == "30/30"));
            Assert.Equal("2", (string)run.Server.RequestsNamed("buyExplorenum").Single().Json["type"]);
            // 678 − 478 = 200 diamonds for the refill, checked both on screen and on the server.
            Assert.Equal("478", run.Label(Main + "/tokenLabel"));
            Assert.Equal(478, run.Server.State.RoleByName("Alice").Diamond);
            // Once energy is full, the plus button is hidden.
            Assert.False(run.Shown(Main + "/plusButton2"));
        }
    }

    [Fact] public void B2_energy_purchase_refused_for_too_few_diamonds() { StartRun.Fresh(typeof(MainScreenTests), nameof(B2Poor)); }
    static void B2Poor()
    {
        // she owns one energy item (prop code 5), used instead when the diamonds fall short
        using (var run = new StartRun(s => { SeedAlice(s); var r = s.State.RoleByName("Alice"); r.Explore = 0; r.Diamond = 50; r.Props.Add(s.State.Prop(r, 5, 1)); }))
        {
            Enter(run);
            run.Click(Main + "/plusButton2");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)/SpecObj")));
            run.Click("SpecObj/surebtn");
            // With only 50 diamonds the request is still sent; the refusal shows as the nowTipobj
            // panel of the same dialog.
            Assert.True(run.Until(() => run.Sent("buyExplorenum") == 1 && run.Shown("popForForma(Clone)/nowTipobj")));
            run.Wait(1f);
            Assert.True(run.Shown("popForForma(Clone)"));
            // The refusal text is language entry 5367, and energy and diamonds stay as they were.
            Assert.Equal(CacheManager.languageConfigMap["5367"].Desc, run.Find("popForForma(Clone)").GetComponent<popForForma>().detail.text);
            Assert.Equal("0/30", run.Label(Main + "/exploreLabel"));
            Assert.Equal("50", run.Label(Main + "/tokenLabel"));
            run.Click("popForForma(Clone)/sureBtn");
            run.Click(Main + "/plusButton2");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)/SpecObj")));
            // On reopening, the tip ends with entry 5519, its "$" replaced by the item count,
            // which is 1 here.
            Assert.EndsWith(CacheManager.languageConfigMap["5519"].Desc.Replace("$", "1"), run.Find("SpecObj").GetComponent<SpecialTip>().Tip.text);
            // usebtn spends the energy item instead of diamonds; the role then holds no prop with
            // code 5.
            run.Click("SpecObj/usebtn");
            Assert.True(run.Until(() => run.Label(Main + "/exploreLabel") == "30/30"));
            Assert.Empty(run.Server.State.RoleByName("Alice").Props.Where(p => (int)p["propcode"] == 5));
            Assert.Empty(run.Errors);
        }
    }

    // A guest (no account name) whose role "Guest" exists on this device.
    static void SeedGuest(GameServerStandIn.GameServer s)
    {
        // The account is looked up by this device's identifier, which is how the guest login in B3
        // finds the seeded role.
        var a = s.State.AccountByDevice(SystemInfo.deviceUniqueIdentifier);
        s.State.CreateRole(a.UserId, "Guest", 1).IsSign = 0;
    }

    [Fact] public void B3_guest_binds_an_account_from_the_profile() { StartRun.Fresh(typeof(MainScreenTests), nameof(B3)); }
    static void B3()
    {
        using (var run = new StartRun(SeedGuest))
        {
            run.ToLoginScreen();
            run.Click("UIContainer/Login_UI(Clone)/BtnAccount");
            // NoRegister_Btn signs in as a guest, without an account name, straight to the main
            // screen.
            run.Click("Login_Desc_UI(Clone)/NoRegister_Btn");
            Assert.True(run.Until(() => run.Shown(Main), 60f), "main screen did not open");
            run.Click(Main + "/playerIcon");
            Assert.True(run.Until(() => run.Shown("PopUser(Clone)/countView/bind")));
            run.Click("PopUser(Clone)/countView/bind");
            Assert.True(run.Until(() => run.Shown("UserSetting(Clone)/userreg")));
            run.Type("userreg/account", "carol");
            run.Type("userreg/pwd", "pass1");
            run.Type("userreg/pwdConfirm", "pass1");
            run.Type("userreg/email", "carol@example.com");
            run.Click("userreg/bind");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            var bind = run.Server.RequestsNamed("bindRegister").Single().Json;
            Assert.Equal("carol", (string)bind["loginName"]);
            Assert.Equal((string)bind["password"], (string)bind["passwordconfirm"]);   // both hashed
            // If the device's account were gone the ternary gives null and the check fails;
            // otherwise it reads the login name stored under "carol".
            Assert.Equal("carol", run.Server.State.AccountByDevice(SystemInfo.deviceUniqueIdentifier) == null ? null : run.Server.State.AccountByName("carol").LoginName);
            Assert.Equal(CacheManager.languageConfigMap["5413"].Desc, run.Find("popForForma(Clone)").GetComponent<popForForma>().detail.text);
            // The bound name is also kept locally under PlayerUName.
            Assert.Equal("carol", PlayerPrefs.GetString("PlayerUName"));
            run.Click("popForForma(Clone)/sureBtn");
            // Confirming the bind dialog asks the app to quit.
            Assert.True(EngineHost.QuitRequested);
        }
    }

    [Fact] public void B4_settings_turn_music_off_and_change_language() { StartRun.Fresh(typeof(MainScreenTests), nameof(B4)); }
    static void B4()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            run.Click(Main + "/playerIcon");
            Assert.True(run.Until(() => run.Shown("PopUser(Clone)")));
            run.Click("PopUser(Clone)/setBtn");
            // The settings button swaps the account view for the user view within the same popup.
            Assert.True(run.Shown("PopUser(Clone)/userView") && !run.Shown("PopUser(Clone)/countView"));
            // Background music plays from an AudioSource on the parent of the UI camera.
            var music = GameAppCs.SP.uiCamera.transform.parent.GetComponent<AudioSource>();
            Assert.True(music.volume > 0);
            run.Click("userView/backSound");
            // The volume drops at once on the tap, with no waiting, and the toggle's label becomes
            // entry 5400.
            Assert.Equal(0f, music.volume);
            Assert.Equal(CacheManager.languageConfigMap["5400"].Desc, run.Find("userView/backSound").GetComponent<ToggBtn>().labe.text);
            int before = FontManager.SP.nowLanguageType;
            // Choosing English switches nowLanguageType to 3 right away and opens a confirmation.
            run.Click("userView/English_Btn");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(3, FontManager.SP.nowLanguageType);
            run.Click("popForForma(Clone)/closeBtn");
            // Closing that confirmation instead of accepting it restores the language in use
            // before.
            Assert.Equal(before, FontManager.SP.nowLanguageType);
            run.Wait(0.5f);     // the language tab stays open: the in-use language's light spins
            Assert.Empty(run.Errors);
        }
    }

    [Fact] public void B6_online_reward_is_claimed_when_the_time_is_up() { StartRun.Fresh(typeof(MainScreenTests), nameof(B6)); }
    static void B6()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            var alice = run.Server.State.RoleByName("Alice");
            alice.OnlineStep = 3; alice.OnlineSince = GameServerStandIn.GameState.Now - 298;   // step 3: 2 s of its 300 left
            run.Click(Main + "/TopLeftAnchor/OnlineRewardBtn");
            Assert.True(run.Until(() => run.Shown("RewardOnlineReward(Clone)")));
            var get = run.Find("RewardOnlineReward(Clone)/getBtn").GetComponent<UIButton>();
            string first = run.Label("RewardOnlineReward(Clone)/timeLabel");
            // A time starting "00:00:0" means under ten seconds left, so Get starts disabled.
            Assert.StartsWith("00:00:0", first);
            Assert.False(get.isEnabled);
            // The label must change within 1.5 s, which proves the clock ticks on the client.
            Assert.True(run.Until(() => run.Label("RewardOnlineReward(Clone)/timeLabel") != first, 1.5f), "the time does not count down");
            // Get becomes tappable once the 2 s remaining have run out.
            Assert.True(run.Until(() => get.isEnabled, 3f), "Get did not become tappable");
            run.Click("RewardOnlineReward(Clone)/getBtn");
            Assert.True(run.Until(() => run.Shown("ShowGoods(Clone)")));
            Assert.Equal("3", (string)run.Server.RequestsNamed("completeOnline").Single().Json["step"]);
            // The server moves the online step from 3 to 4 after the claim.
            Assert.Equal(4, alice.OnlineStep);
            Assert.True(run.Until(() => run.Label(Main + "/coinLabel") == "12,545"));   // step 3's gift (giftConfig 1001): 200 gold and 2 props 1
            Assert.Equal(1 + 2, (int)alice.Props.Single(p => (int)p["propcode"] == 1)["count"]);   // she had one
            Assert.False(run.Shown("RewardOnlineReward(Clone)"));
        }
    }

    [Fact] public void B5_back_key_asks_then_quits() { StartRun.Fresh(typeof(MainScreenTests), nameof(B5)); }
    static void B5()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            // The back key on the main screen asks before quitting; the question is entry 10261.
            run.Key(KeyCode.Escape);
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["10261"].Desc, run.Find("popForForma(Clone)").GetComponent<popForForma>().detail.text);
            Assert.False(EngineHost.QuitRequested);
            int language = FontManager.SP.nowLanguageType;
            run.Click("popForForma(Clone)/closeBtn");     // Cancel keeps the language in use
            Assert.Equal(language, FontManager.SP.nowLanguageType);
            // The saved preference LanguageType is unchanged as well, not only the value in
            // memory.
            Assert.Equal(language, PlayerPrefs.GetInt("LanguageType"));
            run.Key(KeyCode.Escape);
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            // Confirming the same question requests the quit.
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(EngineHost.QuitRequested);
        }
    }

    [Fact] public void B7_notice_board_shows_at_world_entry_and_closes() { StartRun.Fresh(typeof(MainScreenTests), nameof(B7)); }
    static void B7()
    {
        using (var run = new StartRun(SeedAlice))
        {
            // LogIn without CloseNotice leaves the board open for the checks below.
            run.LogIn("alice");
            run.Wait(1f);
            Assert.True(run.Until(() => run.Shown("NoticeUI(Clone)")));
            // The notice is fetched exactly once on entry.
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
            // The push is sent only after the client's chat.login request has reached the server,
            // plus half a second.
            Assert.True(run.Until(() => run.Server.Requests.Any(r => r.Method == "chat.login")));
            run.Wait(0.5f);
            run.Server.Notice(80001, "Bob", "a T-Rex");
            Assert.True(run.Until(() => run.Shown("ProtocolCamera/EventPop")));
            // The banner text is language entry 80001 formatted with the two arguments given to
            // Notice.
            Assert.Equal(string.Format(CacheManager.languageConfigMap["80001"].Desc, "Bob", "a T-Rex"), run.Label("ProtocolCamera/EventPop/Label_Event"));
            // The banner goes away on its own, without a tap.
            Assert.True(run.Until(() => !run.Shown("ProtocolCamera/EventPop")), "the banner did not fade away");
        }
    }

    [Fact] public void B9_rate_the_game_from_the_bubble() { StartRun.Fresh(typeof(MainScreenTests), nameof(B9)); }
    static void B9()
    {
        // The role is seeded at level 10, the level at which this test expects the rating bubble.
        using (var run = new StartRun(s => { SeedAlice(s); s.State.RoleByName("Alice").Level = 10; }))
        {
            Enter(run);
            Assert.True(run.Until(() => run.Shown("taskPopCreateEvalue")), "no rating bubble");
            run.Click("taskPopCreateEvalue");
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["5525"].Desc, run.Find("popForForma(Clone)").GetComponent<popForForma>().detail.text);
            run.Click("popForForma(Clone)/sureBtn");
            // Confirming sends addEvaluate once, and the server marks the role as having rated.
            Assert.True(run.Until(() => run.Sent("addEvaluate") == 1));
            Assert.Equal(1, run.Server.State.RoleByName("Alice").Evaluated);
            // After rating, the bubble object is removed, not only hidden, so Find returns null.
            Assert.Null(run.Find("taskPopCreateEvalue"));
        }
    }

    [Fact] public void B10_watch_an_ad_for_diamonds() { StartRun.Fresh(typeof(MainScreenTests), nameof(B10)); }
    static void B10()
    {
        using (var run = new StartRun(SeedAlice))
        {
            Enter(run);
            // Tapping the ad box triggers getAdsWards; the reward then shows in the ShowGoods
            // window.
            run.Click("AdBox");
            Assert.True(run.Until(() => run.Shown("ShowGoods(Clone)")));
            Assert.Equal(1, run.Sent("getAdsWards"));
            // The five diamonds are counted as Undiamond on the server and as Diamond_Ustable in
            // the client's cache.
            Assert.Equal(5, run.Server.State.RoleByName("Alice").Undiamond);
            Assert.Equal(5, CacheManager.SP.userVo.Diamond_Ustable);
            // Half a second lets the reward window build its item before its sprite and count are
            // read.
            run.Wait(0.5f);
            var shown = run.Find("ShowGoods(Clone)/back/item(Clone)").GetComponent<ShowGoodsItem>();
            Assert.Equal("public_01_010", shown.item.transform.Find("k_5").GetComponent<UISprite>().spriteName);     // the diamond, five of them
            Assert.Equal("*5", shown.item.transform.Find("Label_Num").GetComponent<UILabel>().text);
            Assert.Empty(run.Errors);
        }
    }
}
