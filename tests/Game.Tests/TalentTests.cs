/*
 * Drives the talent tree end to end through StartRun. Each Fact passes a scenario name to
 * StartRun.Fresh, and the scenario then seeds the server state, enters the world and clicks UI
 * paths. It checks the labels shown and also the requests and role fields the server recorded.
 * OpenTree is the shared set-up for M2 and M3: it raises the role to level 9 and leaves the tree
 * open. The scenarios pin the order of steps (spend, confirm, then save or reset) and the
 * confirmation popups that guard leaving and resetting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Talent tree jobs M1–M3, run as the start program runs the game (StartRun).
public class TalentTests
{
    /// <summary>
    /// The Fact only forwards to StartRun.Fresh with the scenario's name, so the body runs inside a
    /// fresh run and not in the xunit method.
    /// </summary>
    [Fact] public void M1_open_the_talent_tree_from_the_warehouse() { StartRun.Fresh(typeof(TalentTests), nameof(M1)); }
    static void M1()
    {
        using (var run = new StartRun(s => { CityTests.SeedCarl(s); s.State.RoleByName("Carl").Level = 9; }))
        {
            CityTests.EnterWorld(run);
            // The count is taken before the clicks, so the last check proves that opening the tree
            // adds exactly one request to the one made at log-in: with asked at 1, the count must
            // be 2.
            int asked = run.Sent("talenttree");   // once at log-in (the warehouse level)
            run.Click("build_8");
            run.Click("StorageUI(Clone)/btnSkills");
            Assert.True(run.Until(() => run.Shown("UIContainer/geniusTree(Clone)")));
            Assert.Equal("talent", EngineHost.LoadedLevelName);
            Assert.Equal(asked + 1, run.Sent("talenttree"));

        }
    }

    /// <summary>Carl at battle level 9 (3 talent points), signed in today; opens the talent tree from the warehouse.</summary>
    static StartRun OpenTree(System.Action<GameServerStandIn.Role, GameServerStandIn.GameState> seed = null)
    {
        // The optional seed runs last, after Level and IsSign are set, so a scenario can override
        // them or add props and talent items to the same role.
        var run = new StartRun(s => { CityTests.SeedCarl(s); var r = s.State.RoleByName("Carl"); r.Level = 9; r.IsSign = 0; if (seed != null) seed(r, s.State); });
        CityTests.EnterWorld(run);
        run.Click("build_8");
        run.Click("StorageUI(Clone)/btnSkills");
        // The run is returned with the tree already shown; the caller owns it and must dispose it,
        // as each scenario's using block does.
        Assert.True(run.Until(() => run.Shown("UIContainer/geniusTree(Clone)")));
        return run;
    }

    /// <summary>
    /// Tree prefixes child paths of the tree window; Node is the one battle node the scenarios
    /// spend on and read back.
    /// </summary>
    const string Tree = "geniusTree(Clone)/", Node = "geniusTree(Clone)/views/battle/leveItem";

    [Fact] public void M2_spend_a_talent_point_and_save() { StartRun.Fresh(typeof(TalentTests), nameof(M2)); }
    static void M2()
    {
        using (var run = OpenTree())
        {
            Assert.Equal("3", run.Label(Tree + "skillpoint"));
            run.Click(Tree + "TabbattBtn");
            // The battle tab is clicked first, since Node's path lies under views/battle.
            run.Click(Node);
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Contains("J (5385)", run.Label("popForForma(Clone)/detail"));   // what the talent does
            // Confirming spends the point on the client only: the label drops from 3 to 2 and the
            // node reads 1/1, but the update request goes out only on save.
            run.Click("popForForma(Clone)/sureBtn");
            Assert.Equal("2", run.Label(Tree + "skillpoint"));
            Assert.Equal("1/1", run.Label(Node + "/Label"));
            run.Click(Tree + "save");
            // Until polls, so the save is counted once its request arrives; exactly one update is
            // expected.
            Assert.True(run.Until(() => run.Sent("updatetalenttree") == 1));
            var sent = run.Server.RequestsNamed("updatetalenttree").Single().Json;
            // usepoint is the one point spent in this session, and the single item names the node
            // as battle_2.
            Assert.Equal("1", sent["usepoint"].ToString());
            Assert.Equal("battle_2", sent["items"][0]["talentname"].ToString());
            var role = run.Server.State.RoleByName("Carl");
            Assert.Equal(1, role.TalentPoints);
            Assert.Equal(1, (int)role.TalentItems.Single()["num"]);
            // The short wait lets the save reply redraw the tree; the node must still read 1/1
            // afterwards.
            run.Wait(0.5f);
            Assert.Equal("1/1", run.Label(Node + "/Label"));   // the saved state
            Assert.Empty(CityTests.Exceptions(run));
        }
    }

    [Fact] public void M2_closing_with_unsaved_points_asks_first() { StartRun.Fresh(typeof(TalentTests), nameof(M2Leave)); }
    static void M2Leave()
    {
        using (var run = OpenTree())
        {
            run.Click(Tree + "TabbattBtn");
            run.Click(Node);
            run.Click("popForForma(Clone)/sureBtn");
            // Closing with a confirmed but unsaved point raises a popup and does not leave the
            // level.
            run.Click(Tree + "close");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal("Q (5502)", run.Label("popForForma(Clone)/detail"));
            Assert.Equal("talent", EngineHost.LoadedLevelName);   // still on the tree
            run.Click("popForForma(Clone)/sureBtn");              // leave without saving
            Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)")));
            Assert.Equal(0, run.Sent("updatetalenttree"));
        }
    }

    [Fact] public void M3_reset_the_talent_tree_with_the_reset_card() { StartRun.Fresh(typeof(TalentTests), nameof(M3)); }
    static void M3()
    {
        // The seed gives the role one prop of code 173, which the last check looks for. It also
        // records one point already spent on battle_2, so the tree opens at 2 points with the node
        // at 1/1.
        using (var run = OpenTree((r, st) =>
        {
            r.Props.Add(st.Prop(r, 173, 1));
            r.TalentPoints = 1;
            r.TalentItems.Add(GameServerStandIn.Commands.O("num", 1, "talentname", "battle_2"));
        }))
        {
            Assert.Equal("2", run.Label(Tree + "skillpoint"));
            Assert.Equal("1/1", run.Label(Node + "/Label"));
            run.Click(Tree + "reset");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Contains("Talent reset card", run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            // Confirming the popup sends exactly one reset; the wait after it lets the reply
            // redraw the tree.
            Assert.True(run.Until(() => run.Sent("resettalenttree") == 1));
            run.Wait(0.5f);
            Assert.True(run.Shown("UIContainer/geniusTree(Clone)"));
            // After the reset, the points are back to 3, the node reads 0/1 and the server's item
            // list is empty.
            Assert.Equal("3", run.Label(Tree + "skillpoint"));
            Assert.Equal("0/1", run.Label(Node + "/Label"));
            var role = run.Server.State.RoleByName("Carl");
            Assert.Empty(role.TalentItems);
            // the used card is gone from the props a login loads (getPackage 94), as the package shows them
            run.Click(Tree + "close");
            // The wait also needs LoginProgress to finish, so the package is opened only after the
            // reload that follows leaving the tree.
            Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)") && !LoginProgress.isLoading));
            run.Click("build_7");
            Assert.True(run.Until(() => run.Shown(PackageTests.Pkg) && !run.Shown("LoginProgress(Clone)")), "package did not open");
            run.Click(PackageTests.Pkg + "/Windows/Center/Btn_Tabs/Btn_Tabs_Other");
            run.Wait(0.3f);
            // Every item page in the Other tab is checked; any PropVo whose config code is 173
            // fails the test.
            Assert.DoesNotContain(run.Find(PackageTests.Pkg + "/grid").GetComponentsInChildren<PageItemCs>(), i => i.Data is PropVo && ((PropVo)i.Data).Config.Code == 173);
            Assert.Empty(CityTests.Exceptions(run));
        }
    }

    [Fact] public void M3_reset_without_the_card_names_the_card() { StartRun.Fresh(typeof(TalentTests), nameof(M3NoCard)); }
    static void M3NoCard()
    {
        using (var run = OpenTree())
        {
            run.Click(Tree + "reset");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            // Without the card the popup names it, and no reset request is sent even after the
            // wait.
            Assert.Equal("K (5447) Talent reset card", run.Label("popForForma(Clone)/detail"));
            run.Wait(0.5f);
            Assert.Equal(0, run.Sent("resettalenttree"));
        }
    }
}
