/*
 * Runs the war center scenarios: the arena list and ranking, challenges and buying them, the rank
 * reward, revenge from the reports, territory search and occupation, breaking free, and the
 * commission, rent and rob bubbles. SeedFriends and SeedWar build the server's roles, and most
 * scenarios change them further on top of SeedWar before StartRun logs in. OpenWar logs in and
 * opens the war center. Checks read the labels, the requests the server recorded, and client
 * caches such as CacheManager.SP.userVo and FightManager.SP.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// War center jobs K1–K8, run as the start program runs the game (StartRun).
public class WarTests
{
    // "alice" (password "secret1", role "Alice") and her friend "Bob", both on the server.
    public static void SeedFriends(GameServerStandIn.GameServer s)
    {
        var a = StartRun.Account(s, "alice", "Alice");
        var b = StartRun.Account(s, "bob", "Bob", 2);
        // The player starts with 50000 gold and 500 diamonds; K3 and K8 measure their results from
        // these.
        a.Gold = 50000; a.Diamond = 500;
        // The friendship is set on both roles, so either can find the other.
        a.Friends[b.Ucode] = "1"; b.Friends[a.Ucode] = "1";
    }

    /// <summary>
    /// War prefixes paths under the war center window.
    /// </summary>
    const string War = "UIContainer/warMessage(Clone)";

    // Alice past the guide (no main task) at level 30, so Combat and the territory tab are open; Bob her friend (a territory target); Dan (level 28)
    // no friend. The daily sign-in is done (no reward popup).
    static void SeedWar(GameServerStandIn.GameServer s)
    {
        SeedFriends(s);
        var a = s.State.RoleByName("Alice");
        // Level 30 opens Combat and the territory tab, clearing Tasks removes the main task, and
        // IsSign 0 keeps the sign-in page closed.
        a.Level = 30; a.Tasks.Clear(); a.IsSign = 0;
        var d = s.State.CreateRole(s.State.Register("dan", "x", "", "device-dan").UserId, "Dan", 0);
        // The third role gets level 28 and 9000 gold but no friendship, so it is ranked but never
        // a territory target.
        d.Level = 28; d.Gold = 9000;
    }

    /// <summary>Logs in and opens the war center with MainUI's Button6.</summary>
    static void OpenWar(StartRun run)
    {
        run.LogIn("alice");
        run.CloseNotice();
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button6");
        // On failure the message lists the errors recorded so far.
        Assert.True(run.Until(() => run.Shown(War)), "war center did not open: " + string.Join("\n", run.Errors));
    }

    [Fact] public void K1_open_the_war_center() { StartRun.Fresh(typeof(WarTests), nameof(K1)); }
    static void K1()
    {
        // Cyd, made before Alice, ranks above her (after the server's resident Adam): the list still shows Alice as the player (entry 0), Cyd among the opponents.
        using (var run = new StartRun(s => { s.State.CreateRole(s.State.Register("cyd", "x", "", "device-cyd").UserId, "Cyd", 1); SeedWar(s); }))
        {
            OpenWar(run);
            // Opening the war center sends each of these six requests exactly once.
            foreach (string c in new[] { "getPVPList", "getPvpCdTime", "getPvpLog", "getFieldLog", "strategy", "rank" }) Assert.Equal(1, run.Sent(c));
            // The challenge count keeps its seeded value and reads 5/10; K3 sets RankCount to 0 to
            // get 0/10.
            Assert.Equal("5/10", run.Label(War + "/MainCompetition/explabel"));
            // Entries 1 to 4 are the opponents in rank order; the player fills entry 0, so no
            // entry 5 exists.
            Assert.Equal(new[] { "Adam", "Cyd", "Bob", "Dan" }, new[] { 1, 2, 3, 4 }.Select(i => run.Label(War + "/MainCompetition/roles/everyrole" + i + "/rolename")));
            Assert.Null(run.Find(War + "/MainCompetition/roles/everyrole5"));
            Assert.Null(run.Find(War + "/MainCompetition/everyrole"));   // no blank card beside the players'
            // The rank sprite n3 shows third place, which matches the ranking row LUp2 below.
            Assert.Equal("num_02_003", run.Find(War + "/MainCompetition/rank/n3").GetComponent<UISprite>().spriteName);   // Alice is 3rd
            run.Click(War + "/ButtonRankCom");
            Assert.True(run.Shown(War + "/MainRanking") && !run.Shown(War + "/MainCompetition"));
            Assert.True(run.Until(() => run.Shown(War + "/MainRanking/leftUp/LUp2")));
            Assert.Equal("Alice", run.Label(War + "/MainRanking/leftUp/LUp2/rolename"));   // the ranking in rank order: Adam, Cyd, Alice
            run.Click(War + "/Close");
            Assert.False(run.Shown(War));
            lock (run.Errors) Assert.Empty(run.Errors);
        }
    }

    [Fact] public void K2_challenge_an_arena_opponent() { StartRun.Fresh(typeof(WarTests), nameof(K2)); }
    static void K2()
    {
        using (var run = new StartRun(SeedWar))
        {
            OpenWar(run);
            // Without the extra role made first, the friend role follows the resident role and
            // sits at entry 2.
            run.Click(War + "/MainCompetition/roles/everyrole2");   // after Adam
            Assert.True(run.Shown("UIContainer/popForForma(Clone)"));
            Assert.EndsWith(" Bob", run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(run.Until(() => run.Sent("pvpWithUser") == 1 && EngineHost.LoadedLevelName == "Battle2DScene"), "no battle");
            Assert.Equal(run.Server.State.RoleByName("Bob").Ucode, (string)run.Server.RequestsNamed("pvpWithUser")[0].Json["enemyucode"]);
            // One challenge takes the cached count from 5 to 4.
            Assert.Equal(4, CacheManager.SP.userVo.ChallgeCount);
            Assert.True(run.Until(() => run.Shown("UIContainer/PopPvpUp(Clone)")), "no result");   // won
            run.Click("PopPvpUp(Clone)/close");
            Assert.True(run.Until(() => run.Shown(War) && EngineHost.LoadedLevelName == "World2DScene"), "war center not reopened");
            // The list is asked for again when the war center reopens after the fight, so two
            // requests.
            Assert.Equal(2, run.Sent("getPVPList"));
        }
    }

    [Fact] public void K3_buy_more_arena_challenges() { StartRun.Fresh(typeof(WarTests), nameof(K3)); }
    static void K3()
    {
        using (var run = new StartRun(s => { SeedWar(s); s.State.RoleByName("Alice").RankCount = 0; }))
        {
            OpenWar(run);
            Assert.Equal("0/10", run.Label(War + "/MainCompetition/explabel"));
            run.Click(War + "/MainCompetition/plusBtn");
            Assert.True(run.Shown("UIContainer/popForForma(Clone)"));
            run.Click("popForForma(Clone)/sureBtn");
            // Buying adds 5 challenges, from 0/10 to 5/10, and takes 100 diamonds, from 500 to
            // 400, on both the server and the client cache.
            Assert.True(run.Until(() => run.Label(War + "/MainCompetition/explabel") == "5/10"));
            Assert.Equal(1, run.Sent("buyChallgeCount"));
            Assert.Equal(400, run.Server.State.RoleByName("Alice").Diamond);
            Assert.Equal(400, CacheManager.SP.userVo.Diamond);
            Assert.False(run.Shown("UIContainer/popForForma(Clone)"));
        }
    }

    [Fact] public void K4_claim_the_arena_rank_reward() { StartRun.Fresh(typeof(WarTests), nameof(K4)); }
    static void K4()
    {
        // PvpGiftState 1 makes the rank reward claimable; after the claim the server sets it to
        // -1.
        using (var run = new StartRun(s => { SeedWar(s); s.State.RoleByName("Alice").PvpGiftState = 1; }))
        {
            OpenWar(run);
            run.Click(War + "/MainCompetition/receiveBtn");
            Assert.True(run.Shown("UIContainer/reward(Clone)") && !run.Shown(War));
            Assert.True(run.Until(() => run.Label("reward(Clone)/nexttime") == "00:00:00"));   // the 1st place's reward waits
            run.Click("reward(Clone)/receiveBtn");
            Assert.True(run.Until(() => run.Shown("ShowGoods(Clone)/back/item(Clone)")));
            var gift = run.Server.RequestsNamed("getPvpGift").Single();
            // The gift request sends code "5005" and shows six items, which the server credits on
            // top of the 1 already held.
            Assert.Equal("5005", (string)gift.Json["code"]);
            Assert.Equal("*6", run.Label("ShowGoods(Clone)/back/item(Clone)/item/Label_Num"));
            Assert.Equal(-1, run.Server.State.RoleByName("Alice").PvpGiftState);
            Assert.Equal(1 + 6, (int)run.Server.State.RoleByName("Alice").Props.Single(p => (int)p["propcode"] == 1)["count"]);   // the six shown are credited
            run.Click("ShowGoods(Clone)/back");   // the first tap shows all the gifts, the second closes them
            run.Click("ShowGoods(Clone)/back");
            run.Click("reward(Clone)/close");
            Assert.True(run.Shown(War) && !run.Shown("UIContainer/reward(Clone)"));
        }
    }

    [Fact] public void K5_revenge_from_the_battle_reports() { StartRun.Fresh(typeof(WarTests), nameof(K5)); }
    static void K5()
    {
        using (var run = new StartRun(s =>
        {
            SeedWar(s);
            var a = s.State.RoleByName("Alice"); string bob = s.State.RoleByName("Bob").Ucode;
            a.PvpLogs.Add(GameServerStandIn.Commands.O("startdate", "2026-01-02 10:00:00", "enemyucode", bob, "enemyrname", "Bob", "result", 0, "active", 0, "rank", 2));
            a.FieldLogs.Add(GameServerStandIn.Commands.O("startdate", "2026-01-01 10:00:00", "enemyucode", bob, "enemyrname", "Bob", "result", 0, "active", 0, "times", 1, "type", "1", "logCode", "77"));
            // The friend's first dino gets totalhp 900, so both revenge fights can be traced to it
            // through the enemy's MaxHp.
            s.State.RoleByName("Bob").BattleDragons[0]["totalhp"] = 900;
        }))
        {
            OpenWar(run);
            run.Click(War + "/ButtonReport");
            Assert.False(run.Shown(War + "/MainReport/report") || run.Shown(War + "/MainReport/Terri"));   // the row templates
            // Only the arena reports are read here, and exactly one row, for the friend role, is
            // expected.
            var arena = run.Find(War + "/MainReport/gridCompe").GetComponentsInChildren<record>();
            Assert.Equal("Bob", Assert.Single(arena).enemyName.text);
            // The arena revenge fights Bob's dino as an arena fight: its popup, then back to the war center.
            Assert.True(GameHost.StartScene.Tap(arena[0].revengeBtn));
            Assert.True(run.Until(() => run.Sent("pvpWithUser") == 1 && EngineHost.LoadedLevelName == "Battle2DScene"), "no arena revenge");
            // Key -1 is the enemy side, and its MaxHp of 900 shows the revenge fought the seeded
            // dino.
            Assert.Equal(900, FightManager.SP.Team[-1].MaxHp);
            Assert.True(run.Until(() => run.Shown("UIContainer/PopPvpUp(Clone)"), 60f), "no result popup");
            run.Click("PopPvpUp(Clone)/close");
            Assert.True(run.Until(() => run.Shown(War) && EngineHost.LoadedLevelName == "World2DScene", 60f), "war center not reopened");
            // The report tab is opened again after the war center reloads, and the territory rows
            // are then read from gridCompe.
            run.Click(War + "/ButtonReport");
            var terr = run.Find(War + "/MainReport/gridCompe").GetComponentsInChildren<TerrRecord>();
            Assert.Equal("1", Assert.Single(terr).timesLabel.text);
            Assert.True(GameHost.StartScene.Tap(terr[0].revengeBtn));
            Assert.True(run.Until(() => run.Sent("revenge") == 1 && EngineHost.LoadedLevelName == "Battle2DScene"), "no territory revenge");
            // The territory revenge sends the field log's logCode, 77.
            Assert.Equal("77", (string)run.Server.RequestsNamed("revenge")[0].Json["logCode"]);
            Assert.Equal(900, FightManager.SP.Team[-1].MaxHp);
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }

    [Fact] public void K6_territory_find_targets_and_occupy() { StartRun.Fresh(typeof(WarTests), nameof(K6)); }
    static void K6()
    {
        using (var run = new StartRun(SeedWar))
        {
            OpenWar(run);
            run.Click(War + "/ButtonTerritory");
            run.Click(War + "/MainTerritory/sceneOne/searchBtn");
            string row = War + "/MainTerritory/sceneTwo/grid/rolesel0";
            // The search fills sceneTwo with target rows and hides sceneOne.
            Assert.True(run.Until(() => run.Shown(row)), "no targets");
            Assert.False(run.Shown(War + "/MainTerritory/sceneOne"));
            Assert.Equal("Bob", run.Label(row + "/rolename"));      // a friend; Dan is none: not a target
            Assert.Null(run.Find(War + "/MainTerritory/sceneTwo/grid/rolesel1"));
            Assert.Null(run.Find(War + "/MainTerritory/sceneTwo/rolesel"));   // no blank row beside the targets
            // The target row shows a maximum gain of 500.
            Assert.Equal("500", run.Label(row + "/maxget"));
            run.Click(row + "/occupyBtn");
            Assert.True(run.Until(() => run.Sent("occupyUser") == 1 && EngineHost.LoadedLevelName == "Battle2DScene"), "no battle");
            var bob = run.Server.State.RoleByName("Bob");
            Assert.Equal(bob.Ucode, (string)run.Server.RequestsNamed("occupyUser")[0].Json["enemyucode"]);
            // Won: Bob is occupied, the win popup shows, and its close visits Bob's home.
            Assert.True(run.Until(() => run.Shown("UIContainer/PopPvpUp(Clone)"), 60f), "no result popup");
            // After the win, the server records the player's ucode as the friend role's occupier.
            Assert.Equal(run.Server.State.RoleByName("Alice").Ucode, bob.Bully);
            run.Click("PopPvpUp(Clone)/close");
            // Closing the popup visits the occupied role's home, and the last refreshGame names it
            // as friendcode.
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "WorldFriendScene" && run.Sent("refreshGame") > 0, 60f), "Bob's home not visited");
            Assert.Equal(bob.Ucode, (string)run.Server.RequestsNamed("refreshGame").Last().Json["friendcode"]);
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }

    [Fact] public void K7_break_free_when_occupied() { StartRun.Fresh(typeof(WarTests), nameof(K7)); }
    static void K7()
    {
        using (var run = new StartRun(s =>
        {
            SeedWar(s);
            var a = s.State.RoleByName("Alice");
            // The player has been occupied by the third role since an hour before the seed.
            a.Bully = s.State.RoleByName("Dan").Ucode; a.BullySince = GameServerStandIn.GameState.Now - 3600;
        }))
        {
            OpenWar(run);
            string three = War + "/MainTerritory/sceneThree";
            Assert.True(run.Until(() => run.Shown(three) && run.Label(three + "/roleName") == "Dan"), "occupier not shown");
            int shown = int.Parse(run.Label(three + "/money")), gold = CacheManager.SP.userVo.Gold;
            // The range allows for the seconds that pass between seeding and reading.
            Assert.InRange(shown, 7560, 7600);   // level 30 × ~3600 s × 0.07
            run.Click(three + "/cancle");
            Assert.True(run.Until(() => run.Sent("rescind") == 1));
            Assert.True(run.Shown(War + "/MainTerritory/sceneOne") && !run.Shown(three));
            // Breaking free credits exactly the amount shown, and both the client and the server
            // set the occupier to "none".
            Assert.Equal(gold + shown, CacheManager.SP.userVo.Gold);
            Assert.Equal("none", CacheManager.SP.userVo.bullyucode);
            Assert.Equal("none", run.Server.State.RoleByName("Alice").Bully);
        }
    }

    // K8: the occupied role's commission from the bubble over the occupier's dinos on its own map.
    [Fact] public void K8_territory_commission_when_occupied() { StartRun.Fresh(typeof(WarTests), nameof(K8)); }
    static void K8()
    {
        using (var run = new StartRun(s =>
        {
            SeedWar(s);
            var a = s.State.RoleByName("Alice");
            a.Bully = s.State.RoleByName("Dan").Ucode; a.BullySince = GameServerStandIn.GameState.Now - 3600;
        }))
        {
            run.LogIn("alice");
            // With the player occupied, log-in asks getDragonCode with the occupier's ucode, and
            // the bubble appears over the first machine.
            Assert.True(run.Until(() => run.Find("machine/machine_01_0/worldBubble") != null), "no bubble");
            Assert.Equal(run.Server.State.RoleByName("Dan").Ucode, (string)run.Server.RequestsNamed("getDragonCode").Single().Json["ucode"]);
            int gold = CacheManager.SP.userVo.Gold;
            run.Click("machine/machine_01_0/worldBubble");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal(1, run.Sent("subagentmoney"));
            Assert.EndsWith(" 300", run.Label("popForForma(Clone)/detail"));
            Assert.Equal(gold + 300, CacheManager.SP.userVo.Gold);
            Assert.Equal(50300, run.Server.State.RoleByName("Alice").Gold);
            // The commission is 300, so the server gold reads 50000 + 300, and the bubble is
            // removed.
            Assert.Null(run.Find("machine/machine_01_0/worldBubble"));
        }
    }

    /// <summary>Visits friend Bob (occupied by the named role) from the friend list and taps the bubble over his occupier's dinos.</summary>
    static void TapFriendBubble(StartRun run)
    {
        run.LogIn("alice");
        run.CloseNotice();
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/down/Button3");
        // The friend list's first item is the only friend seeded.
        Assert.True(run.Until(() => run.Shown("defScrollView/defFriendItem(Clone)_0")), "friend list did not open");
        run.Click("defScrollView/defFriendItem(Clone)_0");
        run.Click("FriendUI(Clone)/defWin/defBtnVisit");
        Assert.True(run.Until(() => run.Find("machine/machine_01_0/friendBubble") != null, 60f), "no bubble at Bob's");
        // The one-second wait after the bubble appears lets the friend's map settle before the
        // tap.
        run.Wait(1f);
        run.Click("machine/machine_01_0/friendBubble");
    }

    static System.Action<GameServerStandIn.GameServer> BobOccupiedBy(string occupier)
    {
        // The returned seed runs SeedWar, then marks the friend role occupied by the named role
        // since 600 seconds before the seed.
        return s => { SeedWar(s); var b = s.State.RoleByName("Bob"); b.Bully = s.State.RoleByName(occupier).Ucode; b.BullySince = GameServerStandIn.GameState.Now - 600; };
    }

    [Fact] public void K8_territory_rent_from_an_occupied_friend() { StartRun.Fresh(typeof(WarTests), nameof(K8Rent)); }
    static void K8Rent()
    {
        using (var run = new StartRun(BobOccupiedBy("Alice")))
        {
            TapFriendBubble(run);
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            // With the player as the occupier, the tap asks subagentSelfmoney for the friend's
            // ucode instead of starting a fight.
            Assert.Equal(run.Server.State.RoleByName("Bob").Ucode, (string)run.Server.RequestsNamed("subagentSelfmoney").Single().Json["ucode"]);
            Assert.EndsWith(" 10", run.Label("popForForma(Clone)/detail"));   // Bob's level 1 × 10
            // The rent of 10 lifts the player's gold from 50000 to 50010.
            Assert.Equal(50010, run.Server.State.RoleByName("Alice").Gold);
        }
    }

    [Fact] public void K8_rob_a_friend_occupied_by_another() { StartRun.Fresh(typeof(WarTests), nameof(K8Rob)); }
    static void K8Rob()
    {
        // Bob's strong dino wins: the rob pays nothing, and its return goes back to Bob's home.
        using (var run = new StartRun(s => { BobOccupiedBy("Dan")(s); s.State.RoleByName("Bob").BattleDragons[0]["totalhp"] = 99999; }))
        {
            TapFriendBubble(run);
            Assert.True(run.Until(() => run.Sent("rodTarget") == 1 && EngineHost.LoadedLevelName == "Battle2DScene"), "no battle: " + EngineHost.LoadedLevelName + run.Sent("rodTarget") + string.Join("\n", run.Errors));
            Assert.Equal(4f, FightManager.SP.PvpBattleValue.x);
            Assert.Equal(0, warReportData.SP.RobRewardMoney);
            // A lost rob gives no RobRewardMoney, and the player's gold stays at the seeded 50000.
            Assert.Equal(50000, run.Server.State.RoleByName("Alice").Gold);
            Assert.True(run.Until(() => run.Shown("BattleOverUI(Clone)/Panel/Fail/failReturnButton"), 60f), "no result screen");
            run.Click("BattleOverUI(Clone)/Panel/Fail/failReturnButton");
            // refreshGame was sent once for the first visit, so a count above 1 shows the return
            // reloaded the friend's home.
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "WorldFriendScene" && run.Sent("refreshGame") > 1, 60f), "not back at Bob's");
            run.Wait(2f);
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }

    // K6: with no friend to occupy, the search says so (key 5252) and the search page stays.
    [Fact] public void K6_no_territory_targets() { StartRun.Fresh(typeof(WarTests), nameof(K6None)); }
    static void K6None()
    {
        // With no friends, the search finds no targets.
        using (var run = new StartRun(s => { SeedWar(s); s.State.RoleByName("Alice").Friends.Clear(); }))
        {
            OpenWar(run);
            run.Click(War + "/ButtonTerritory");
            run.Click(War + "/MainTerritory/sceneOne/searchBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            // The popup shows the description of language entry 5252, and the search page stays
            // open.
            Assert.Equal(CacheManager.languageConfigMap["5252"].Desc, run.Label("popForForma(Clone)/detail"));
            Assert.True(run.Shown(War + "/MainTerritory/sceneOne/searchBtn"));
        }
    }

    // K3: buying challenges needs more than 10 diamonds: with 10, a notice (key 5376) and nothing is bought.
    [Fact] public void K3_too_few_diamonds_to_buy_challenges() { StartRun.Fresh(typeof(WarTests), nameof(K3Poor)); }
    static void K3Poor()
    {
        // RankCount 0 and only 10 diamonds make the buy fail.
        using (var run = new StartRun(s => { SeedWar(s); var a = s.State.RoleByName("Alice"); a.RankCount = 0; a.Diamond = 10; }))
        {
            OpenWar(run);
            run.Click(War + "/MainCompetition/plusBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["5376"].Desc, run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            run.Wait(0.5f);
            // Confirming the notice sends no buy request, and the count stays at 0/10.
            Assert.Equal(0, run.Sent("buyChallgeCount"));
            Assert.Equal("0/10", run.Label(War + "/MainCompetition/explabel"));
        }
    }
}
