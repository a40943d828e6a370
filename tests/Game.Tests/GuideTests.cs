using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial N1 (guides 1–16 and its guide battles), run as the start program runs the game (StartRun).
public class GuideTests
{
    const string Login = "UIContainer/Login_UI(Clone)";
    const string CreateRole = "UIContainer/Create_Role_UI(Clone)";

    /// <summary>Guest login, a new role "Newt", into the world.</summary>
    static void NewRole(StartRun run)
    {
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/NoRegister_Btn");
        Assert.True(run.Until(() => run.Shown(CreateRole) && run.Sent("randomname") > 0));
        run.Type(CreateRole + "/nametex", "Newt");
        run.Click(CreateRole + "/BtnConfirm");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)"), 60f), "main screen did not show " + GameHost.StartScene.Screen());
    }

    static bool HandShown() { return NewbieGuideManager.Instance.transform.Find("Hand").gameObject.activeSelf; }
    static string Bubble(StartRun run) { return run.Label("NewbieGuideDesc(Clone)/Left/Label_left"); }

    // A new role's main task is guide 1: the task window opens on entry, the hand points at its close button; closing it
    // starts guide 1 (the see-through hatchery and the guide's text); tapping the hatchery makes it whole, the task window
    // opens again with its claim button lit; claiming it sends taskComplete and the server moves the main line to guide 2.
    [Fact] public void N1_a_new_role_follows_the_first_guide_to_its_claim() { StartRun.Fresh(typeof(GuideTests), nameof(N1)); }
    static void N1()
    {
        using (var run = new StartRun())
        {
            NewRole(run);
            Assert.True(run.Until(() => run.Shown("UIContainer/TaskUI(Clone)")), "no task window");
            Assert.Equal("Tutorial 1", run.Label("TaskUI(Clone)/mainTask/MMissionTitle"));
            Assert.False(run.Find("TaskUI(Clone)/mainTask/MComplateBtn").GetComponent<BoxCollider>().enabled);
            Assert.True(run.Until(HandShown));
            run.Click("TaskUI(Clone)/CloseBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/NewbieGuideDesc(Clone)")), "guide 1 did not start");
            Assert.Equal(1, NewbieGuideManager.Instance.newbieGuideID);
            Assert.Equal(CacheManager.languageConfigMap["15138"].Desc, Bubble(run));
            Assert.True(HandShown());
            Assert.True(BuildingManager.SP.GetBuildVoByBuildCode(10).isX_Ray);
            run.Click("build_10_x");
            Assert.True(run.Until(() => run.Shown("UIContainer/TaskUI(Clone)")), "the task window did not come back");
            Assert.False(BuildingManager.SP.GetBuildVoByBuildCode(10).isX_Ray);
            Assert.True(run.Until(() => run.Find("TaskUI(Clone)/mainTask/MComplateBtn").GetComponent<BoxCollider>().enabled));
            Assert.Equal(0, run.Sent("taskComplete"));
            run.Click("TaskUI(Clone)/mainTask/MComplateBtn");
            Assert.True(run.Until(() => run.Sent("taskComplete") == 1 && CacheManager.SP.taskVo.mainTask.taskcode == 14));
            Assert.Equal("13", (string)run.Server.RequestsNamed("taskComplete").Single().Json["taskcode"]);
            var main = run.Server.State.RoleByName("Newt").Tasks.Single(t => (int)t["type"] == 0);
            Assert.Equal(14, (int)main["taskcode"]);
            Assert.False(NewbieGuideManager.Instance.isGuide);
            Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    /// <summary>Logs in as ann (ExplorationTests.SeedExplorer) whose main task is the guide task code; waits for the task window.</summary>
    static void EnterAtGuideTask(StartRun run)
    {
        run.LogIn("ann", "GameApp/UIContainer/TaskUI(Clone)");
    }
    static System.Action<GameServerStandIn.GameServer> AtTask(int code, int level)
    {
        return s => { ExplorationTests.SeedExplorer(s); var r = s.State.RoleByName("Ann"); s.State.SetMainTask(r, code); r.Level = level; };
    }

    // Guide 4 (main task 16): the trade centre shows see-through; tapping it fights guide battle 5000; the result
    // screen's return button leads back to the town, where the task window opens with its claim lit.
    [Fact] public void N1_guide_4_fights_its_guide_battle_and_is_claimed() { StartRun.Fresh(typeof(GuideTests), nameof(N1Battle)); }
    static void N1Battle()
    {
        using (var run = new StartRun(AtTask(16, 1)))
        {
            EnterAtGuideTask(run);
            run.Click("TaskUI(Clone)/CloseBtn");
            Assert.True(run.Until(() => NewbieGuideManager.Instance.newbieGuideID == 4 && run.Shown("build_12_x")), "guide 4 did not start");
            Assert.True(HandShown());
            run.Click("build_12_x");
            Assert.True(run.Until(() => run.Shown("BattleOverUI(Clone)/Panel/Win/retButton"), 60f), "no result screen");
            Assert.Equal("5000", run.Server.RequestsNamed("guideBattle").Single().Json["guancode"].ToString());
            Assert.Equal("Battle2DScene", EngineHost.LoadedLevelName);
            run.Wait(0.5f);
            run.Click("BattleOverUI(Clone)/Panel/Win/retButton");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "World2DScene" && run.Shown("UIContainer/TaskUI(Clone)")), "no task window in town");
            Assert.True(run.Until(() => run.Find("TaskUI(Clone)/mainTask/MComplateBtn").GetComponent<BoxCollider>().enabled));
            run.Click("TaskUI(Clone)/mainTask/MComplateBtn");
            Assert.True(run.Until(() => run.Sent("taskComplete") == 1 && CacheManager.SP.taskVo.mainTask.taskcode == 17));
            Assert.Equal(17, (int)run.Server.State.RoleByName("Ann").Tasks.Single(t => (int)t["type"] == 0)["taskcode"]);
        }
    }

    // Guide 12 (main task 24) waits for level 5: at level 4 closing the task window starts no guide.
    [Fact] public void N1_a_later_guide_waits_for_its_level() { StartRun.Fresh(typeof(GuideTests), nameof(N1Level)); }
    static void N1Level()
    {
        using (var run = new StartRun(AtTask(24, 4)))
        {
            EnterAtGuideTask(run);
            Assert.Equal("Tutorial 12", run.Label("TaskUI(Clone)/mainTask/MMissionTitle"));
            run.Click("TaskUI(Clone)/CloseBtn");
            Assert.True(run.Until(() => run.Sent("getPackage") >= 6 && !run.Shown("UIContainer/TaskUI(Clone)")));
            run.Wait(1f);
            Assert.False(NewbieGuideManager.Instance.isGuide);
            Assert.Equal(0, NewbieGuideManager.Instance.newbieGuideID);
            Assert.False(run.Shown("UIContainer/NewbieGuideDesc(Clone)"));
        }
    }
}
