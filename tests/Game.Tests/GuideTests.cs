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

    // From the intro story's skip, a new role's main task is guide 1: the task window opens on entry, the hand points at its
    // close button; closing it starts guide 1 (the see-through hatchery and the guide's text); tapping the hatchery makes it
    // whole, the task window opens again with its claim button lit; claiming it sends taskComplete and the server moves the
    // main line to guide 2. Guides 2–16 follow in order by their hands, each claimed, with their guide battles (5000–5006),
    // guide 11's stage battle and guide 16's arena battle; the friend is the server's resident Adam; the tasks of guides
    // 11–15 give the levels 5, 7, 10, 14 and 20 the next guides wait for.
    [Fact] public void N1_a_new_role_follows_the_guides_1_to_16() { StartRun.Fresh(typeof(GuideTests), nameof(N1)); }
    static void N1()
    {
        const string Bar = "MainUI(Clone)/BottomRightAnchor/downBtns", Won = "BattleOverUI(Clone)/Panel/Win/retButton";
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

            run.Click("TaskUI(Clone)/CloseBtn");   // 2: the hatchery, the first DNA category, its book, the hatch, the lab's close
            Tap(run, 6, "build_10");
            Tap(run, 7, "DNABook(Clone)/DnaDinosCs/cat0");
            Tap(run, 7, "DnaDinosSubItemCs(Clone)_0");
            Tap(run, 9, "DnaDinosSubCs/btns/do1");
            Tap(run, 10, "DinoPop(Clone)/Incubation");
            Tap(run, 12, "DNABook(Clone)/CloseButton");
            Claim(run, 14);
            run.Click("TaskUI(Clone)/CloseBtn");   // 3: the army's arrange button, the hatched dino onto the first free place
            Tap(run, 1, Bar + "/right/Button7");
            Tap(run, 2, "Army(Clone)/Dragon/Btns/arrangeBtn");
            Tap(run, 3, "dragon" + CacheManager.SP.worldVo.pkgdragonDataMap.Values.Single(d => d.battledragoncode == 231).battledragonid);
            Tap(run, 4, "Formation/Pos2");
            Tap(run, 5, "FormationUI(Clone)/TopLeftArea/Area/RefreshBtn");
            Claim(run, 15);
            run.Click("TaskUI(Clone)/CloseBtn");   // 4: the see-through trade centre's battle
            Tap(run, 1, "build_12_x");
            Tap(run, 2, Won);
            Claim(run, 16);
            run.Click("TaskUI(Clone)/CloseBtn");   // 5: the gear on the weapon slot, the see-through tech centre's battle
            Tap(run, 1, Bar + "/right/Button7");
            Tap(run, 2, "Dragon/bottomContainer/epq_1");
            Tap(run, 3, "Equip/Scroll View/UIGrid/item_0");
            Tap(run, 4, "Equip_Info/Btn_Equip");
            Tap(run, 5, "Equip/eqpCloseBtn");
            Tap(run, 6, "Dragon/Btns/armyCloseBtn");
            Tap(run, 7, "build_11");
            Tap(run, 8, Won);
            Claim(run, 17);
            run.Click("TaskUI(Clone)/CloseBtn");   // 6: a mount from the tech centre's shop onto the mount slot (unlocked), the warehouse's battle
            Tap(run, 1, "build_11");
            Tap(run, 2, "EquipBuy(Clone)/refreshBtn");
            Tap(run, 3, "threePage_1/item1", () => !run.Shown("EquipBuy(Clone)/rayBar"));   // once the new offers swept in
            Tap(run, 4, "EquipPop(Clone)/btn_buy");
            Tap(run, 5, "EquipPop(Clone)/btn_Close");
            Tap(run, 6, "EquipBuy(Clone)/closeBtn");
            Tap(run, 7, Bar + "/right/Button7");
            Tap(run, 8, "Dragon/bottomContainer/epq_0");
            Tap(run, 8, "popForForma(Clone)/sureBtn");
            Tap(run, 8, "Dragon/bottomContainer/epq_0", () => !run.Shown("epq_0/Lock"));
            Tap(run, 9, "Equip/Scroll View/UIGrid/item_0");
            Tap(run, 10, "Equip_Info/Btn_Equip");
            Tap(run, 11, "Equip/eqpCloseBtn");
            Tap(run, 12, "Dragon/Btns/armyCloseBtn");
            Tap(run, 13, "build_8");
            Tap(run, 14, Won);
            Claim(run, 18);
            run.Click("TaskUI(Clone)/CloseBtn");   // 7: the friends window's add tab finds Adam: the request, which he takes at once
            Tap(run, 1, Bar + "/down/Button3");
            Tap(run, 2, "FriendUI(Clone)/BtnAdd");
            Tap(run, 3, "WinAdd/ScrollView/UIGrid/FriendItems1(Clone)_0");
            Tap(run, 4, "FriendUI(Clone)/WinAdd/BtnAddTo");
            Tap(run, 5, "FriendUI(Clone)/btnClose");
            Claim(run, 19);
            Assert.Equal("1", run.Server.State.RoleByName("Newt").Friends[run.Server.State.Adam.Ucode]);
            run.Click("TaskUI(Clone)/CloseBtn");   // 8: the see-through factories one after another, each with its battle; the first one's production
            Tap(run, 1, "build_2");
            Tap(run, 2, Won);
            Tap(run, 3, "build_2");
            Tap(run, 4, "FactoryUI(Clone)/Goods/FactoryItem1/BtnProduction");
            Tap(run, 5, "FactoryConfirm(Clone)/okBtn");
            Assert.True(run.Until(() => BubbleManager.SP.timeMap.ContainsKey(2)), "the production does not count down");
            Tap(run, 6, "build_15");
            Tap(run, 7, Won);
            Tap(run, 8, "build_13");
            Tap(run, 9, Won);
            Tap(run, 10, "build_14");
            Tap(run, 11, Won);
            Claim(run, 20);
            Assert.Equal(new[] { "5000", "5001", "5002", "5003", "5004", "5005", "5006" }, run.Server.RequestsNamed("guideBattle").Select(q => q.Json["guancode"].ToString()));
            Begin(run, 9);   // the role has a trade dino: done
            Claim(run, 21);
            Begin(run, 10);  // trade: the factory's goods, Adam's route, the trip, its income at Adam's
            Tap(run, 1, "build_2/BubbleGoods(Clone)");
            Tap(run, 2, "build_17");
            Tap(run, 3, "WinDef/ScrollView/UIGrid/FriendItems1(Clone)_0");
            Tap(run, 4, "FriendTradeUI(Clone)/WinDef/BtnTrade");
            Tap(run, 5, "TradeKnapsackUI(Clone)/ScrollView/UIGrid/Item1(Clone)_0");
            Tap(run, 6, "TradeKnapsackUI(Clone)/child/BtnYes");
            Tap(run, 7, "StorageGoods1(Clone)_0/btnMy");
            Tap(run, 8, "TradeUI(Clone)/BackUp/BtnAdd");
            Tap(run, 9, "TradeUI(Clone)/BackUp/BtnDeparture");
            Assert.True(run.Until(() => run.Shown("dino_2_s/BubbleTime(Clone)")), "no trip");
            var dino = run.Server.State.RoleByName("Newt").EconDragons[0];
            dino["startsec"] = (long)dino["startsec"] - (int)dino["waitsec"];   // the trip's minute passes
            Tap(run, 10, "dino_2_s/BubbleMoney(Clone)");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "WorldFriendScene"), "Adam's home did not open");
            Tap(run, 11, "dino_2_s/BubbleMoney(Clone)");
            Tap(run, 12, "TradeRouteUI(Clone)/dino_close");
            Tap(run, 13, "FriendHomeUI(Clone)/TopLeftAnchor/ReturnBtn");
            Claim(run, 22);
            Assert.Equal(1, run.Sent("dragonCollectCoin"));
            Begin(run, 11);  // exploration
            Tap(run, 1, "MainUI(Clone)/BottomRightAnchor/downBtns/right/Button5");
            Tap(run, 2, "Map2dCs/Chapter1");
            Tap(run, 3, "SelectGkCs(Clone)/Level1");
            Tap(run, 4, "SelectGkDescCs(Clone)/aButton");
            Tap(run, 7, "BattleOverUI(Clone)/Panel/Win/retButton");
            Claim(run, 23, 5);
            foreach (int id in new[] { 12, 13 })   // talents: a battle talent point, saved
            {
                Begin(run, id);
                Tap(run, 1, "MainUI(Clone)/BottomRightAnchor/downBtns/down/skillBtn");
                Tap(run, id == 12 ? 2 : 14, "geniusTree(Clone)/TabbattBtn");
                Tap(run, id == 12 ? 3 : 15, id == 12 ? "geniusTree(Clone)/views/battle/leveItem" : "geniusTree(Clone)/views/battle/test3/leveItem001");
                Tap(run, id == 12 ? 4 : 16, "popForForma(Clone)/sureBtn");
                Tap(run, id == 12 ? 5 : 17, "geniusTree(Clone)/save");
                Tap(run, id == 12 ? 6 : 18, "geniusTree(Clone)/close");
                if (id == 12) Tap(run, 6, "MainUI(Clone)/BottomRightAnchor/downBtns/right/Button8", () => NewbieGuideManager.Instance.stepID == 3);   // the hand on the task button
                Claim(run, id + 12, id == 12 ? 7 : 10);
            }
            Begin(run, 14); // the DNA lab: collect
            Tap(run, 1, "MainUI(Clone)/BottomRightAnchor/downBtns/down/DNABtn");
            Tap(run, 2, "DNABook(Clone)/tabs/collect");
            Tap(run, 3, "DNABook(Clone)/DnaCollectCs/collectBtn");
            Tap(run, 40, "DNABook(Clone)/DnaCollectCs/tipPop/close");
            Tap(run, 4, "DNABook(Clone)/CloseButton");
            Claim(run, 26, 14);
            Begin(run, 0);  // level 14 starts no guide by itself: the task window once more
            run.Click("MainUI(Clone)/BottomRightAnchor/downBtns/right/Button8");
            Begin(run, 15); // the DNA lab: convert
            Tap(run, 1, "MainUI(Clone)/BottomRightAnchor/downBtns/down/DNABtn");
            Tap(run, 2, "DNABook(Clone)/tabs/convert");
            Tap(run, 3, "DNABook(Clone)/DnaTransformCs/convert1");
            Tap(run, 4, "DNABook(Clone)/CloseButton");
            Claim(run, 27, 20);
            Begin(run, 16); // the arena: challenge Adam
            Tap(run, 1, "MainUI(Clone)/BottomRightAnchor/downBtns/right/Button6");
            Tap(run, 2, "warMessage(Clone)/MainCompetition/roles/everyrole1");
            Tap(run, 40, "popForForma(Clone)/sureBtn");
            Tap(run, 3, "PopPvpUp(Clone)/close");
            Claim(run, 28);
            Assert.Equal("Town life", run.Label("TaskUI(Clone)/mainTask/MMissionTitle"));   // the main line after the tutorial
            Assert.Equal(29, (int)run.Server.State.RoleByName("Newt").Tasks.Single(t => (int)t["type"] == 0)["taskcode"]);
            Assert.True(run.Sent("discoverBattle") == 1 && run.Sent("pvpWithUser") == 1);
            Assert.Empty(CityTests.Exceptions(run));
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

    /// <summary>Closing the task window starts guide id (0: none).</summary>
    static void Begin(StartRun run, int id)
    {
        run.Click("TaskUI(Clone)/CloseBtn");
        Assert.True(id == 0 || run.Until(() => NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == id), "guide " + id + " did not start");
    }
    /// <summary>Taps path once the guide points at its step clickNo (its touch area there).</summary>
    static void Tap(StartRun run, int clickNo, string path, System.Func<bool> also = null)
    {
        Assert.True(run.Until(() => NewbieGuideManager.Instance.nowGuide.clickNo == clickNo && NewbieGuideManager.Instance.transform.Find("Lead").gameObject.activeSelf && run.Shown(path) && (also == null || also()), 90f), "guide " + NewbieGuideManager.Instance.newbieGuideID + " step " + clickNo + ": " + path);
        run.Click(path);
    }
    /// <summary>Claims the guide's task in the task window that opens; the server moves the main line on (and the role to level, if given).</summary>
    static void Claim(StartRun run, int code, int level = 0)
    {
        Assert.True(run.Until(() => run.Shown("UIContainer/TaskUI(Clone)") && run.Find("TaskUI(Clone)/mainTask/MComplateBtn").GetComponent<BoxCollider>().enabled, 90f), "no claim for task " + code + " " + GameHost.StartScene.Screen());
        run.Click("TaskUI(Clone)/mainTask/MComplateBtn");
        Assert.True(run.Until(() => CacheManager.SP.taskVo.mainTask.taskcode == code + 1 && !NewbieGuideManager.Instance.isGuide));
        Assert.True(level == 0 || run.Server.State.RoleByName("Newt").Level == level, "level " + run.Server.State.RoleByName("Newt").Level + " after task " + code);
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
