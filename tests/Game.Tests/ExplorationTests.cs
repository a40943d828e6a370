/*
 * Walks the exploration flow (map, chapter 1's stage list, stage dialog, battle and result)
 * through StartRun. It checks screens, scene names, the requests the server received and the role
 * the server stores. Seed creates the account and role and then applies an optional change, so a
 * test can open more stages or set the level and instance fields before login. EnterWorld,
 * OpenChapter1 and FightStage1 each build on the one before and start from a login, so a test
 * calls only the deepest one it needs. Energy starts at 30: opening a stage dialog takes 1 and a
 * sweep takes 10.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Exploration jobs D1–D6, run as the start program runs the game (StartRun).
public class ExplorationTests
{
    /// <summary>
    /// Roots of the map, the stage list and the stage dialog.
    /// </summary>
    const string Map = "UIContainer/MapUICs(Clone)", Levels = "UIContainer/SelectGkCs(Clone)", Dialog = "UIContainer/SelectGkDescCs(Clone)";
    /// <summary>
    /// Root of the result panel; a won battle shows Win under it.
    /// </summary>
    const string Over = "UIContainer/BattleOverUI(Clone)/Panel";

    // A player "ann" (password "secret1") whose role "Ann" has opened stage 1 of chapter 1.
    public static void SeedExplorer(GameServerStandIn.GameServer s) { Seed(s, null); }
    /// <summary>
    /// change runs after the account and role exist, so it can edit r.Instances, whose entry 0 is
    /// stage 1. A null change leaves the default role.
    /// </summary>
    static void Seed(GameServerStandIn.GameServer s, System.Action<GameServerStandIn.Role> change)
    {
        var r = StartRun.Account(s, "ann", "Ann");
        if (change != null) change(r);
    }

    /// <summary>Logs in as ann and waits for the main screen.</summary>
    public static void EnterWorld(StartRun run)
    {
        // LogIn is given the reward popup's path. After 0.5 s its close button is clicked, and
        // only then is the main screen polled; the failure message carries what
        // StartScene.Screen() reports.
        run.LogIn("ann", "GameApp/UIContainer/RewardUI(Clone)");
        run.Wait(0.5f);
        run.Click("RewardUI(Clone)/closeBtn");
        Assert.True(run.Until(() => run.Shown("GameApp/UIContainer/MainUI(Clone)")), "main screen did not show " + GameHost.StartScene.Screen());
    }

    /// <summary>From the main screen: the explore button, then chapter 1's stage list.</summary>
    static void OpenChapter1(StartRun run)
    {
        EnterWorld(run);
        // Button5 opens the map. The poll waits for both the map and a getChaptercodeByUcode
        // request, so the chapter buttons have the server's answer before Chapter1 is clicked.
        run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button5");
        Assert.True(run.Until(() => run.Shown(Map) && run.Sent("getChaptercodeByUcode") > 0));
        run.Wait(0.5f);
        run.Click("Map2dCs/Chapter1");
        Assert.True(run.Until(() => run.Shown(Levels)));
    }

    /// <summary>Stage 1 from the list, then the stage dialog's fight button; runs until the result screen.</summary>
    static void FightStage1(StartRun run)
    {
        OpenChapter1(run);
        run.Click(Levels + "/Level1");
        Assert.True(run.Until(() => run.Shown(Dialog)));
        run.Click(Dialog + "/aButton");
        // A battle gets up to 60 s to reach the Win panel.
        Assert.True(run.Until(() => run.Shown(Over + "/Win"), 60f), "no result screen");
    }

    [Fact] public void D1_open_the_map_and_a_chapter_then_return() { StartRun.Fresh(typeof(ExplorationTests), nameof(D1)); }
    static void D1()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            OpenChapter1(run);
            // The stage list opens inside the "map" scene.
            Assert.Equal("map", EngineHost.LoadedLevelName);
            Assert.Equal("30 / 30", run.Label(Map + "/TopLeft/PowerText"));
            // Only chapter 1 is open, so Chapter2's collider is disabled and a tap on it does
            // nothing.
            Assert.False(run.Find("Map2dCs/Chapter2").GetComponent<BoxCollider>().enabled);
            // Single() also proves that one getInstancesOfChapter request went out; chaptercode is
            // sent as the string "1".
            Assert.Equal("1", (string)run.Server.RequestsNamed("getInstancesOfChapter").Single().Json["chaptercode"]);
            Assert.Equal("First stage", run.Label(Levels + "/Level1/NameTxt"));
            // The unplayed stage 1 shows 0% progress.
            Assert.Equal("0%", run.Label(Levels + "/Level1/ProTxt"));
            run.Click(Levels + "/CloseButton");
            run.Click(Map + "/ReturnButton");
            // Returning from the map loads World2DScene and the main screen again.
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "World2DScene" && run.Shown("GameApp/UIContainer/MainUI(Clone)")));
        }
    }

    [Fact] public void D2_choose_a_stage_and_its_battle_opens() { StartRun.Fresh(typeof(ExplorationTests), nameof(D2)); }
    static void D2()
    {
        // Stage 2 opened too: its dialog is stage 2's.
        using (var run = new StartRun(s => Seed(s, r => r.Instances.Add(s.State.Instance(1, 2)))))
        {
            OpenChapter1(run);
            run.Click(Levels + "/Level2");
            Assert.True(run.Until(() => run.Shown(Dialog)));
            // Opening a stage dialog already loads Battle2DScene.
            Assert.Equal("Battle2DScene", EngineHost.LoadedLevelName);
            var info = run.Server.RequestsNamed("discoverInfo").Single();
            // The instanceid sent with discoverInfo must be the stored one, compared as a string.
            Assert.Equal("" + run.Server.State.RoleByName("Ann").Instances[1]["instanceid"], (string)info.Json["instanceid"]);
            Assert.Equal("Second stage", run.Label(Dialog + "/descTxt"));
            // Opening the dialog costs one energy: 30 → 29.
            Assert.Equal(29, run.Server.State.RoleByName("Ann").Explore);
        }
    }

    // A stage with no instance yet (stage 2) is locked: the tap shows why and sends nothing.
    [Fact] public void D2_a_locked_stage_only_says_so() { StartRun.Fresh(typeof(ExplorationTests), nameof(D2Locked)); }
    static void D2Locked()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            OpenChapter1(run);
            run.Click(Levels + "/Level2");
            // Text 5514 must appear in what ShowInfo shows; Contains is used, so other text may
            // surround it.
            Assert.Contains(CacheManager.languageConfigMap["5514"].Desc, GameHost.StartScene.Show(run.Find("GameApp/UIContainer/ShowInfo")));
            // A locked stage sends no discoverInfo.
            Assert.Equal(0, run.Sent("discoverInfo"));
        }
    }

    [Fact] public void D3_the_stage_dialog_fights() { StartRun.Fresh(typeof(ExplorationTests), nameof(D3)); }
    static void D3()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            OpenChapter1(run);
            run.Click(Levels + "/Level1");
            Assert.True(run.Until(() => run.Shown(Dialog)));
            Assert.Equal("First stage", run.Label(Dialog + "/descTxt"));
            Assert.Equal("Fight", run.Label(Dialog + "/aButton/Label"));
            run.Click(Dialog + "/aButton");
            Assert.True(run.Until(() => run.Sent("discoverBattle") > 0));
            // Stage 1's discoverBattle sends guancode "1", and Single() checks that it was sent
            // once.
            Assert.Equal("1", (string)run.Server.RequestsNamed("discoverBattle").Single().Json["guancode"]);
            Assert.True(run.Until(() => run.Shown(Over + "/Win"), 60f), "no result screen");
            // After the win, stage 1's stored progress becomes 1.
            Assert.Equal(1, (int)run.Server.State.RoleByName("Ann").Instances[0]["progress"]);
        }
    }

    [Fact] public void D3_retreat_goes_back_to_the_map() { StartRun.Fresh(typeof(ExplorationTests), nameof(D3Retreat)); }
    static void D3Retreat()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            OpenChapter1(run);
            run.Click(Levels + "/Level1");
            Assert.True(run.Until(() => run.Shown(Dialog)));
            // cButton leaves the dialog without fighting and goes back to the map scene.
            run.Click(Dialog + "/cButton");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "map" && run.Shown(Map)));
            Assert.Equal(0, run.Sent("discoverBattle"));
        }
    }

    [Fact] public void D4_pause_and_speed_up_the_battle() { StartRun.Fresh(typeof(ExplorationTests), nameof(D4)); }
    static void D4()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            OpenChapter1(run);
            run.Click(Levels + "/Level1");
            Assert.True(run.Until(() => run.Shown(Dialog)));
            run.Click(Dialog + "/aButton");
            const string Controls = "UIContainer/BattleControlUICs(Clone)/Panel/TopRight";
            // Both the pause button and battleUI must be up, so the battle is running before it is
            // paused.
            Assert.True(run.Until(() => run.Shown(Controls + "/Pause") && run.Shown("UIContainer/battleUI(Clone)")));
            run.Click(Controls + "/Pause");
            // Pause sets Time.timeScale to 0 and shows the Play icon with text 20045; a second tap
            // restores 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(run.Shown(Controls + "/Pause/Play"));
            Assert.Equal(CacheManager.languageConfigMap["20045"].Desc, run.Label(Controls + "/Pause/Label"));
            run.Click(Controls + "/Pause");
            Assert.Equal(1f, Time.timeScale);
            // Rate doubles the speed to 2, stores 2 under BattleSpeed in PlayerPrefs, and
            // activates child "2".
            run.Click(Controls + "/Rate");
            Assert.Equal(2f, Time.timeScale);
            Assert.Equal(2, PlayerPrefs.GetInt("BattleSpeed"));
            Assert.True(run.Find(Controls + "/Rate/2").activeSelf);
        }
    }

    [Fact] public void D5_result_next_stage_then_return_to_the_map() { StartRun.Fresh(typeof(ExplorationTests), nameof(D5)); }
    static void D5()
    {
        using (var run = new StartRun(SeedExplorer))
        {
            FightStage1(run);
            // The result lists 100 as a reward, and the server's role holds 5100 gold after it.
            Assert.Equal("*   100", run.Label(Over + "/Win/PageItem_3/Label"));
            Assert.Equal(5100, run.Server.State.RoleByName("Ann").Gold);
            // goButton opens the next stage's dialog. That is the second discoverInfo, sent with
            // carbonopen "0".
            run.Click(Over + "/Win/goButton");
            Assert.True(run.Until(() => run.Sent("discoverInfo") == 2 && run.Shown(Dialog)));
            Assert.Equal("0", (string)run.Server.RequestsNamed("discoverInfo")[1].Json["carbonopen"]);
            run.Click(Dialog + "/aButton");
            Assert.True(run.Until(() => run.Shown(Over + "/Win"), 60f));
            // retButton leaves the result for the map scene.
            run.Click(Over + "/Win/retButton");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "map" && run.Shown(Map)));
        }
    }

    [Fact] public void D6_sweep_a_cleared_stage() { StartRun.Fresh(typeof(ExplorationTests), nameof(D6)); }
    static void D6()
    {
        // Stage 1 is marked cleared (status 1, progress 10, avgrating 6) and the role is set to
        // level 20, the level a sweep needs.
        using (var run = new StartRun(s => Seed(s, r => { r.Level = 20; r.Instances[0]["status"] = 1; r.Instances[0]["progress"] = 10; r.Instances[0]["avgrating"] = 6; })))
        {
            OpenChapter1(run);
            // BrushBtns/Button1 asks for a sweep; the confirm text is entry 5523 and sureBtn
            // starts it.
            run.Click(Levels + "/BrushBtns/Button1");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")));
            Assert.Equal(CacheManager.languageConfigMap["5523"].Desc, run.Label("popForForma(Clone)/detail"));
            run.Click("popForForma(Clone)/sureBtn");
            Assert.True(run.Until(() => run.Sent("sweepFight") > 0));
            // The sweep costs 10 energy: 30 → 20 on the server, then "20 / 30" on the map once the
            // results end.
            Assert.Equal(20, run.Server.State.RoleByName("Ann").Explore);
            Assert.True(run.Until(() => run.Shown(Over + "/Win/overButton"), 10f), "sweep results did not end");
            Assert.Equal("20 / 30", run.Label(Map + "/TopLeft/PowerText"));
        }
    }

    // Below level 20 a sweep is refused on the spot with its reason.
    [Fact] public void D6_sweep_needs_level_20() { StartRun.Fresh(typeof(ExplorationTests), nameof(D6Low)); }
    static void D6Low()
    {
        // The stage is cleared but Level is left unset, so the role is below 20.
        using (var run = new StartRun(s => Seed(s, r => { r.Instances[0]["status"] = 1; r.Instances[0]["avgrating"] = 6; })))
        {
            OpenChapter1(run);
            run.Click(Levels + "/BrushBtns/Button1");
            // No sweepFight is sent, and the reason, entry 50270, is shown at once.
            Assert.Equal(0, run.Sent("sweepFight"));
            Assert.Contains(CacheManager.languageConfigMap["50270"].Desc, GameHost.StartScene.Show());
        }
    }
}
