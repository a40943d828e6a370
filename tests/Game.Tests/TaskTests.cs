using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Tasks and activities L1–L7, run as the start program runs the game (StartRun).
public class TaskTests
{
    /// <summary>
    /// Path of the main screen; button paths are built by appending to it, and it equals the window
    /// LogIn waits for by default.
    /// </summary>
    const string Main = "GameApp/UIContainer/MainUI(Clone)";

    /// <summary>
    /// Creates the account "alice" with the role "Alice" through StartRun.Account (password
    /// "secret1") and sets IsSign to 0; the sign-in test overrides it to 1 to make the sign-in page
    /// open on world entry.
    /// </summary>
    static void SeedAlice(GameServerStandIn.GameServer s)
    {
        StartRun.Account(s, "alice", "Alice").IsSign = 0;
    }

    /// <summary>Logs in as alice (seeded, then changed by seed) and waits for the main screen.</summary>
    internal static StartRun World(Action<GameServerStandIn.Role> seed = null)
    {
        // SeedAlice must run first so RoleByName("Alice") finds the role; both run inside the
        // StartRun constructor before the start scene loads, so the game sees the changed role
        // when it logs in.
        var run = new StartRun(s => { SeedAlice(s); if (seed != null) seed(s.State.RoleByName("Alice")); });
        run.LogIn("alice");
        run.Wait(2f);
        return run;
    }

    /// <summary>
    /// nameof keeps the fact tied to its body's name; Fresh looks the method up as static public or
    /// non-public and rethrows the body's own exception, so a failed assertion reports as itself.
    /// </summary>
    [Fact] public void L1_claim_the_finished_main_task() { StartRun.Fresh(typeof(TaskTests), nameof(L1)); }
    static void L1()
    {
        // Progress 3 on the first main task makes it finished: the counter then reads "3/3". After
        // the claim, gold goes from the seeded 5000 to 5100.
        using (var run = World(r => r.Tasks[0]["process"] = "3"))
        {
            // A finished task opens the task list by itself after login.
            Assert.True(run.Until(() => run.Shown("TaskUI(Clone)/mainTask/MComplateBtn")));
            Assert.Equal("3/3", run.Label("TaskUI(Clone)/mainTask/MMissionCount"));
            run.Click("TaskUI(Clone)/mainTask/MComplateBtn");
            // The counter changes only after the server answers, so the test polls; "0/3" shows
            // the counter starting again from zero.
            Assert.True(run.Until(() => run.Label("TaskUI(Clone)/mainTask/MMissionCount") == "0/3"));
            // Single also fails if taskComplete was sent more than once.
            Assert.Equal("1", (string)run.Server.RequestsNamed("taskComplete").Single().Json["taskcode"]);
            Assert.Equal(5100, run.Server.State.RoleByName("Alice").Gold);
            run.Click("TaskUI(Clone)/CloseBtn");
            Assert.False(run.Shown("GameApp/UIContainer/TaskUI(Clone)"));
            // Errors is locked because the log handler adds to it under the same lock.
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    [Fact] public void L2_tap_the_task_bubble_for_a_random_task() { StartRun.Fresh(typeof(TaskTests), nameof(L2)); }
    static void L2()
    {
        // No role change: the default seed is enough to get a task bubble.
        using (var run = World())
        {
            // The bubble sits on a building; a tap asks for a random task and opens the task list's random page.
            Assert.True(run.Until(() => run.Find("taskPop") != null));
            run.Click("taskPop");
            Assert.True(run.Until(() => run.Shown("TaskUI(Clone)/ranTask/misson0/task_title")));
            Assert.Equal("Busy town", run.Label("TaskUI(Clone)/ranTask/misson0/task_title"));
            Assert.Equal("0/5", run.Label("TaskUI(Clone)/ranTask/misson0/task_count"));
            // Only one random task row is filled; the second row stays hidden.
            Assert.False(run.Shown("TaskUI(Clone)/ranTask/misson1"));
            // The bubble is removed from the scene once tapped, not just hidden.
            Assert.Null(run.Find("taskPop"));
            Assert.Equal("0", (string)run.Server.RequestsNamed("randomTask").Single().Json["isAll"]);
            Assert.Contains(run.Server.State.RoleByName("Alice").Tasks, t => (int)t["taskcode"] == 101 && (int)t["type"] == 1);
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    [Fact] public void L3_open_the_first_liveness_chest() { StartRun.Fresh(typeof(TaskTests), nameof(L3)); }
    static void L3()
    {
        // 30 liveness points, shown as "30/100", are enough for the first chest only; the preview
        // test below keeps the default points and taps the second chest.
        using (var run = World(r => r.Active["role_active_num"] = 30))
        {
            // The notice board covers the main screen at world entry and has to be closed before
            // the liveness button can be tapped.
            run.CloseNotice();
            run.Click(Main + "/TopLeftAnchor/LivenessBtn");
            Assert.True(run.Until(() => run.Shown("RewardActive(Clone)/Activetoday") && run.Label("RewardActive(Clone)/Activetoday") == "30/100"));
            run.Click("RewardActive(Clone)/ABox0");
            Assert.True(run.Until(() => run.Shown("ShowGoods(Clone)/back/item(Clone)")));
            Assert.Equal("Material", run.Label("ShowGoods(Clone)/back/item(Clone)/name"));
            // The chest tapped is ABox0, yet the request names box "1"; the server marks it in
            // Active["box_1"].
            Assert.Equal("1", (string)run.Server.RequestsNamed("receiveBox").Single().Json["box"]);
            Assert.Equal(1, run.Server.State.RoleByName("Alice").Active["box_1"]);
            var alice = run.Server.State.RoleByName("Alice");   // the chest's gift (1000: 100 gold and the material shown) is credited
            Assert.Equal(5100, alice.Gold);
            // The material's count goes from the seeded 1 to 2.
            Assert.Equal(1 + 1, (int)alice.Props.Single(p => (int)p["propcode"] == 1)["count"]);
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    // Too few points: the chest shows what it holds and nothing is sent.
    [Fact] public void L3_a_chest_without_enough_points_shows_its_rewards() { StartRun.Fresh(typeof(TaskTests), nameof(L3Preview)); }
    /// <summary>
    /// Same path as the claim test but with default points: tapping the second chest shows a
    /// preview instead of a claim.
    /// </summary>
    static void L3Preview()
    {
        using (var run = World())
        {
            run.CloseNotice();
            run.Click(Main + "/TopLeftAnchor/LivenessBtn");
            run.Click("RewardActive(Clone)/ABox1");
            Assert.True(run.Until(() => run.Shown("popForIcons(Clone)/paren/pa(Clone)")));
            // "*2" is the count the preview shows for the chest's first item.
            Assert.Equal("*2", run.Label("popForIcons(Clone)/paren/pa(Clone)/Label_Num"));
            Assert.Equal(0, run.Sent("receiveBox"));
            run.Click("popForIcons(Clone)/Close");
            // Find returning null means the popup was destroyed, not just hidden.
            Assert.Null(run.Find("GameApp/UIContainer/popForIcons(Clone)"));
        }
    }

    [Fact] public void L4_claim_an_activity_gift_in_the_activities_center() { StartRun.Fresh(typeof(TaskTests), nameof(L4)); }
    static void L4()
    {
        using (var run = World())
        {
            run.CloseNotice();
            // The server's activity (two tiers, gifts 1000 and 1001) is listed after the survive challenge and the seven-day event.
            run.Click(Main + "/BottomRightAnchor/downBtns/right/RewardSign");
            // The server's activity is the third list, RewardItems002, after RewardItems000 and
            // RewardItems001.
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView/grid/RewardItems002/item0")));
            // A short pause of game time before tapping the row, after it first shows.
            run.Wait(0.5f);
            run.Click("RewardUI(Clone)/activityView/grid/RewardItems002/item0");
            const string Pop = "RewardPop(Clone)/pop1";
            Assert.True(run.Until(() => run.Shown(Pop + "/titleLable") && run.Label(Pop + "/titleLable") == "Welcome week"));
            Assert.False(run.Shown("GameApp/UIContainer/RewardUI(Clone)"));
            // Each child of the grid is one tier of the activity; the count of 2 matches the
            // server's two tiers.
            Transform tiers = run.Find(Pop + "/scrollView/itemParentGrid").transform;
            Assert.Equal(2, tiers.childCount);
            Assert.Equal("Log in once", tiers.GetChild(0).Find("TitleLabel").GetComponent<UILabel>().text);
            GameObject claim = tiers.GetChild(0).Find("Button").gameObject;
            // A tier's claim button is enabled only once the activity data has arrived, hence the
            // polling.
            Assert.True(run.Until(() => claim.GetComponent<BoxCollider>().enabled));
            // Day 1: "Log in three days" is not reached yet (the second of the rows of one name).
            Assert.False(run.Find(Pop + "/scrollView/itemParentGrid/item(Clone)#2/Button").GetComponent<BoxCollider>().enabled);
            // The claim button is held as an object, not a path, so it is tapped directly; no Wait
            // follows, and the Until below gives the reply its frames.
            Assert.True(GameHost.StartScene.Tap(claim));
            // The tier's gifts are shown, its button greys out, and the server gave the gift (100 gold, a Material).
            Assert.True(run.Until(() => run.Shown("ShowGoods(Clone)/back") && run.Find("ShowGoods(Clone)/back").transform.childCount == 2));
            // The first shown gift is the 100 gold, shown as "*100".
            Assert.Equal("*100", run.Find("ShowGoods(Clone)/back").transform.GetChild(0).Find("item/Label_Num").GetComponent<UILabel>().text);
            Assert.False(claim.GetComponent<BoxCollider>().enabled);
            // The Disable child being active is how the greyed-out state shows.
            Assert.True(claim.transform.Find("Disable").gameObject.activeSelf);
            Assert.Equal("1", (string)run.Server.RequestsNamed("recevieActivityGift").Single().Json["index"]);
            Assert.Equal(5100, run.Server.State.RoleByName("Alice").Gold);
            Assert.Equal(2, run.Server.State.RoleByName("Alice").Props.Single(p => (int)p["propcode"] == 1)["count"]);
            // "1:1" is the same entry the claimed-tier test seeds to mark this tier as claimed.
            Assert.Contains("1:1", run.Server.State.RoleByName("Alice").ActivityClaims);
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    // A tier claimed before stays greyed out as claimed when the activity is opened again; the next tier (three days logged in) can be claimed.
    [Fact] public void L4_a_claimed_tier_shows_as_claimed() { StartRun.Fresh(typeof(TaskTests), nameof(L4Claimed)); }
    static void L4Claimed()
    {
        // The claim entry marks the first tier as taken; the two login dates are the seed that
        // lets the "three days" tier be claimed.
        using (var run = World(r => { r.ActivityClaims.Add("1:1"); r.LoginDates.UnionWith(new[] { "2024-01-01", "2024-01-02" }); }))
        {
            run.CloseNotice();
            run.Click(Main + "/BottomRightAnchor/downBtns/right/RewardSign");
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView/grid/RewardItems002/item0")));
            run.Wait(0.5f);
            run.Click("RewardUI(Clone)/activityView/grid/RewardItems002/item0");
            Assert.True(run.Until(() => run.Shown("RewardPop(Clone)/pop1/scrollView/itemParentGrid") && run.Find("RewardPop(Clone)/pop1/scrollView/itemParentGrid").transform.childCount == 2));
            Transform tiers = run.Find("RewardPop(Clone)/pop1/scrollView/itemParentGrid").transform;
            Transform first = tiers.GetChild(0).Find("Button"), second = tiers.GetChild(1).Find("Button");
            // The second tier's button turning on shows the data arrived; only then is the first
            // button's disabled state meaningful.
            Assert.True(run.Until(() => second.GetComponent<BoxCollider>().enabled));
            Assert.False(first.GetComponent<BoxCollider>().enabled);
            // The claimed button's label carries this text instead of its claim text.
            Assert.Equal("Button status already get (20048)", first.Find("Label").GetComponent<UILabel>().text);
        }
    }

    // An activity that ends while the list is open shows its tiers with no claim buttons.
    [Fact] public void L4_an_ended_activity_has_no_claim_buttons() { StartRun.Fresh(typeof(TaskTests), nameof(L4Ended)); }
    static void L4Ended()
    {
        // World cannot be used here: the change is to the server's activity list, not the role, so
        // SeedAlice and the activity's lefttime of 10 are set together.
        using (var run = new StartRun(s => { SeedAlice(s); s.State.Activities[0]["lefttime"] = 10; }))
        {
            run.LogIn("alice");
            run.Wait(2f);
            run.CloseNotice();
            run.Click(Main + "/BottomRightAnchor/downBtns/right/RewardSign");
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView/grid/RewardItems002/item0")));
            // Thread.Sleep blocks in wall-clock time with no frames run, long enough for the
            // activity's 10 seconds left to pass.
            System.Threading.Thread.Sleep(10000);   // the activity ends
            run.Wait(0.5f);
            run.Click("RewardUI(Clone)/activityView/grid/RewardItems002/item0");
            Assert.True(run.Until(() => run.Shown("RewardPop(Clone)/pop1/scrollView/itemParentGrid") && run.Find("RewardPop(Clone)/pop1/scrollView/itemParentGrid").transform.childCount == 2));
            run.Wait(1f);
            // Iterating a Transform visits its children, so every tier is checked.
            foreach (Transform tier in run.Find("RewardPop(Clone)/pop1/scrollView/itemParentGrid").transform)
                Assert.False(tier.Find("Button").gameObject.activeSelf);
        }
    }

    [Fact] public void L6_seven_day_event_login_gift_and_a_finished_target() { StartRun.Fresh(typeof(TaskTests), nameof(L6)); }
    static void L6()
    {
        // Seven-day targets for key 1: the first pair starts with 1 and the rest are zero, which
        // the screen shows as the first target finished.
        using (var run = World(r => r.SevenTargets[1] = new[] { new[] { 1, 0 }, new int[2], new int[2] }))
        {
            run.CloseNotice();
            run.Click(Main + "/BottomRightAnchor/downBtns/right/RewardSign");
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView/grid/RewardItems001/item0")));
            run.Wait(0.5f);
            run.Click("RewardUI(Clone)/activityView/grid/RewardItems001/item0");
            const string Seven = "SevenDayActivity(Clone)";
            Assert.True(run.Until(() => run.Shown(Seven + "/days/day6")));
            // Day 1: its login gift and its first target (finished) can be claimed, the charge gift and other targets not.
            Assert.True(run.Find(Seven + "/rightway/receive").GetComponent<BoxCollider>().enabled);
            Assert.False(run.Find(Seven + "/leftway/receive").GetComponent<BoxCollider>().enabled);
            Assert.Equal("Day 1: Collect coins", run.Label(Seven + "/midway/item1/taskdetail"));
            Assert.True(run.Find(Seven + "/midway/item1/receiveBtn").GetComponent<BoxCollider>().enabled);
            Assert.False(run.Find(Seven + "/midway/item2/receiveBtn").GetComponent<BoxCollider>().enabled);
            run.Click(Seven + "/rightway/receive");
            // The claim is confirmed by the button's label changing after the server replies.
            Assert.True(run.Until(() => run.Label(Seven + "/rightway/receive/Label") == "Btn label (5598)"));
            Assert.False(run.Find(Seven + "/rightway/receive").GetComponent<BoxCollider>().enabled);
            run.Click(Seven + "/midway/item1/receiveBtn");
            Assert.True(run.Until(() => run.Label(Seven + "/midway/item1/receiveBtn/Label") == "Btn label (5598)"));
            Assert.False(run.Find(Seven + "/midway/item1/receiveBtn").GetComponent<BoxCollider>().enabled);
            var target = run.Server.RequestsNamed("getActivityTargetGift").Single().Json;
            // dayNum and orderNum are read with ToString since the JSON values may not be strings.
            Assert.Equal("1", target["dayNum"].ToString());
            Assert.Equal("1", target["orderNum"].ToString());
            var alice = run.Server.State.RoleByName("Alice");
            Assert.Equal(2, alice.SevenLogin[0]);
            // The login gift and the target together add 200 + 100 to the starting 5000 gold,
            // 5300.
            Assert.Equal(5000 + 200 + 100, alice.Gold);
            run.Click(Seven + "/closeBtn");
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView")));
            // Only errors logged from RewardItems.Start are tolerated here.
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("RewardItems.Start")), string.Join("\n", run.Errors));
        }
    }

    [Fact] public void L5_daily_sign_in_and_the_three_day_gift() { StartRun.Fresh(typeof(TaskTests), nameof(L5)); }
    static void L5()
    {
        // IsSign 1 makes the sign-in page open by itself; SignTime 2 shows as "2" days signed, one
        // short of the three-day gift.
        using (var run = World(r => { r.IsSign = 1; r.SignTime = 2; }))
        {
            // Not signed today: the sign-in page opens by itself on world entry.
            const string Sign = "RewardUI(Clone)/signView";
            Assert.True(run.Until(() => run.Shown(Sign + "/signBtn")));
            // The sign-in page shows in place of the activity list.
            Assert.False(run.Shown("RewardUI(Clone)/activityView"));
            Assert.Equal("2", run.Label(Sign + "/signDays"));
            Assert.False(run.Find(Sign + "/gift3").GetComponent<UIButton>().isEnabled);
            run.Click(Sign + "/signBtn");
            // Signing raises the count from 2 to 3, which enables the three-day gift and disables
            // the sign button.
            Assert.True(run.Until(() => run.Label(Sign + "/signDays") == "3"));
            Assert.False(run.Find(Sign + "/signBtn").GetComponent<UIButton>().isEnabled);
            Assert.True(run.Find(Sign + "/gift3").GetComponent<UIButton>().isEnabled);
            run.Click(Sign + "/gift3");
            Assert.True(run.Until(() => !run.Find(Sign + "/gift3").GetComponent<UIButton>().isEnabled));
            Assert.Equal("3", (string)run.Server.RequestsNamed("downsigningift").Single().Json["daytype"]);
            // The server's SignTime moved from the seeded 2 to 3.
            Assert.Equal(3, run.Server.State.RoleByName("Alice").SignTime);
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }


    [Fact] public void L7_choose_a_dino_for_the_survive_challenge() { StartRun.Fresh(typeof(TaskTests), nameof(L7)); }
    /// <summary>
    /// The seed adds a copy of the first battle dino with id 99, battle order 0 and no leader flag,
    /// so it sits outside the army.
    /// </summary>
    static void L7()
    {
        // A second dino outside the army: the survive team (both) is larger than the army (one).
        using (var run = World(r => r.BattleDragons.Add(new System.Collections.Generic.Dictionary<string, object>(r.BattleDragons[0]) { ["battledragonid"] = 99, ["battleorder"] = 0, ["leader"] = 0 })))
        {
            run.CloseNotice();
            run.Click(Main + "/BottomRightAnchor/downBtns/right/RewardSign");
            Assert.True(run.Until(() => run.Shown("RewardUI(Clone)/activityView/grid/RewardItems000/item0")));
            run.Wait(0.5f);
            run.Click("RewardUI(Clone)/activityView/grid/RewardItems000/item0");
            // The challenge scene opens on the choice page: the role's dinos, not yet chosen.
            const string Live = "LiveChallenge(Clone)";
            // The challenge opens as a new scene, so the wait is longer; two rows are the role's
            // two dinos.
            Assert.True(run.Until(() => run.Shown(Live + "/chooseView/grid") && run.Find(Live + "/chooseView/grid").transform.childCount == 2, 60f));
            Assert.Equal("livelife", Application.loadedLevelName);
            Transform dino = run.Find(Live + "/chooseView/grid").transform.GetChild(0);
            Assert.StartsWith("Battle dino", dino.Find("Label").GetComponent<UILabel>().text);
            // Tap applies the selection at once: the Select marker is checked with no frame
            // passed.
            Assert.True(GameHost.StartScene.Tap(dino.gameObject));
            Assert.True(dino.Find("Select").gameObject.activeSelf);
            Assert.True(GameHost.StartScene.Tap(run.Find(Live + "/chooseView/grid").transform.GetChild(1).gameObject));
            run.Click(Live + "/chooseView/okBtn");
            // The choice is confirmed in a second popup before the team is sent.
            Assert.True(run.Until(() => run.Shown("popForForma(Clone)/sureBtn")));
            run.Click("popForForma(Clone)/sureBtn");
            // The server keeps the team; the challenge reopens on the team page with the dinos at full life.
            Assert.True(run.Until(() => run.Shown(Live + "/teamView/teamGrid") && run.Find(Live + "/teamView/teamGrid").transform.childCount == 2, 60f));
            Transform member = run.Find(Live + "/teamView/teamGrid").transform.GetChild(0);
            Assert.Equal("Battle dino", member.Find("Label").GetComponent<UILabel>().text);
            // A fill amount of 1 is a full life bar.
            Assert.Equal(1f, member.Find("Life").GetComponent<UISprite>().fillAmount);
            Assert.Equal("0", run.Label(Live + "/teamView/stepLabel"));
            Assert.False(run.Shown(Live + "/chooseView"));
            var alice = run.Server.State.RoleByName("Alice");
            // The team goes as the ids joined by a comma: the seeded dino's id, then 99.
            Assert.Equal(alice.BattleDragons[0]["battledragonid"] + ",99", (string)run.Server.RequestsNamed("addSurviveDragons").Single().Json["dragonIds"]);
            Assert.Equal(2, alice.SurviveTeam.Count);
            // The formation lists the survive team; the second moves to place 3, which the server keeps.
            run.Click(Live + "/teamView/fightBtn");
            // dragon99 and the formation window must both show before positions are compared.
            Assert.True(run.Until(() => run.Shown("dragon99") && run.Shown("UIContainer/FormationUI(Clone)"), 60f), "formation did not open");
            // The second team member starts at place 2.
            Assert.Equal(run.Find("Formation/Pos2").transform.position, run.Find("dragon99").transform.position);
            Assert.Equal("0", run.Label("Formation/bagCountLable"));
            // Edit mode must be on before a dino can be moved; the pause lets it take effect.
            run.Click("FormationUI(Clone)/editBtn");
            run.Wait(0.5f);
            run.Click("dragon99");
            run.Click("Formation/Pos3");
            var order = run.Server.RequestsNamed("setTeamOrder").Single().Json;
            // The id is sent as a string, so the server's value is turned into one by
            // concatenation.
            Assert.Equal("" + alice.SurviveTeam[1]["surviveBattleId"], (string)order["id"]);
            Assert.Equal(3, alice.SurviveTeam[1]["battleOrder"]);
            // The dino now stands on place 3, matching what the server keeps.
            Assert.Equal(run.Find("Formation/Pos3").transform.position, run.Find("dragon99").transform.position);
            run.Click("FormationUI(Clone)/TopLeftArea/Area/RefreshBtn");
            run.Wait(0.5f);
            run.Click("FormationUI(Clone)/fightGroup/fightBtn");
            // The fight is the survive team's (places 1 and 3), begun from the stage dialog; won, the first stage is passed and
            // the hit dino keeps its lost life.
            Assert.True(run.Until(() => run.Shown("UIContainer/SelectGkDescCs(Clone)/cButton"), 60f), "no stage dialog");
            run.Click("SelectGkDescCs(Clone)/cButton");
            Assert.True(run.Until(() => run.Shown("UIContainer/PopPvpUp(Clone)"), 60f), "no result popup: " + string.Join("\n", run.Errors));
            // Keys are sorted so the check does not depend on dictionary order; 1 and 3 are the
            // team's places after the move.
            Assert.Equal(new[] { -1, 1, 3 }, FightManager.SP.Team.Keys.OrderBy(k => k));
            Assert.Equal(1, alice.SurviveStep);
            // 600 is the life the hit dino keeps after the fight.
            Assert.Equal(600, alice.SurviveTeam[0]["dragonLife"]);
            // Its gift (the first stage's, giftConfig 1000: 100 gold and a Material) is credited; the team page shows stage 1.
            run.Click("PopPvpUp(Clone)/close(Clone)");
            // The team page comes back with the step raised from 0 to 1.
            Assert.True(run.Until(() => run.Shown(Live + "/teamView/stepLabel") && run.Label(Live + "/teamView/stepLabel") == "1", 60f), "team page not back");
            Assert.Equal(5100, alice.Gold);
            // Gold and the material count each rose by the first stage's gift: 5000 to 5100 and 1
            // to 2.
            Assert.Equal(2, alice.Props.Single(p => (int)p["propcode"] == 1)["count"]);
            // Only errors whose text contains "prompt" are tolerated after the fight.
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }
}
