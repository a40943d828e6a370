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
}
